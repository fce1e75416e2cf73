/*
 * Holds only an Id, which starts as a new GUID string.
 */
namespace EntityLayer
{
    public class UserEntity
    {
        public string Id { get; set; } = Guid.NewGuid().ToString();
    }
}
