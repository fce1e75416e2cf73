using System.ComponentModel.DataAnnotations.Schema;

namespace EntityLayer
{
    /// <summary>
    /// Mapped to table MessageSent; only an Id, which starts as a new GUID.
    /// </summary>
    [Table("MessageSent")]
    public class SentMessageEntity
    {
        public string Id { get; set; } = Guid.NewGuid().ToString();
    }
}
