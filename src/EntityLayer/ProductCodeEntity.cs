using System.ComponentModel.DataAnnotations.Schema;

namespace EntityLayer
{
    /// <summary>
    /// Mapped to table ProductCode; only an Id, defaulting to a new GUID.
    /// </summary>
    [Table("ProductCode")]
    public class ProductCodeEntity
    {
        public string Id { get; set; } = Guid.NewGuid().ToString();
    }
}
