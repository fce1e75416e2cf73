using System.ComponentModel.DataAnnotations.Schema;

namespace EntityLayer
{
    /// <summary>
    /// Mapped to the ProdCategory table; Id defaults to a new GUID.
    /// </summary>
    [Table("ProdCategory")]
    public class ProductCategoryEntity
    {
        public string Id { get; set; } = Guid.NewGuid().ToString();
    }
}
