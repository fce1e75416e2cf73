/*
 * Holds only an Id, which starts as a new GUID string.
 */
namespace EntityLayer
{
    public class ClientEntity
    {
        public string Id { get; set; } = Guid.NewGuid().ToString();
    }
}
