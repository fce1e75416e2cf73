using System.ComponentModel.DataAnnotations.Schema;

namespace EntityLayer
{
    /// <summary>
    /// A named sub-category stored in table ProdSubCategory and linked to a category by CategoryId;
    /// Id starts as a new GUID.
    /// </summary>
    [Table("ProdSubCategory")]
    public class ProductSubCategoryEntity
    {
        public string Id { get; set; } = Guid.NewGuid().ToString();
        public string Name { get; set; }
        public string CategoryId { get; set; }
    }
}
