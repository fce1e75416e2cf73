/*
 * Row whose CreatedTime may be null; Id starts as a new GUID string.
 */
namespace EntityLayer.TableEntity
{
    public class BarcodeEntity
    {
        public string Id { get; set; } = Guid.NewGuid().ToString();
        public DateTime? CreatedTime { get; set; }
    }
}
