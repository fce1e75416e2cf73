/*
 * A product row for a company; Id defaults to a new GUID string.
 */
namespace EntityLayer
{
    public class ProductEntity
    {
        public string Id { get; set; } = Guid.NewGuid().ToString();
        public string CompanyId { get; set; }
    }
}
