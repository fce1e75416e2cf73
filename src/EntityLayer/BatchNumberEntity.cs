/*
 * Row tied to a product by ProductId; Id defaults to a new GUID string.
 */
namespace EntityLayer
{
    public class BatchNumberEntity
    {
        public string Id { get; set; } = Guid.NewGuid().ToString();
        public string ProductId { get; set; }
    }
}
