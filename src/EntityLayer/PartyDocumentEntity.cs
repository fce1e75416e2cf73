/*
 * A stored file that belongs to a partner through PartnerId, with its name, bytes and time; Id
 * starts as a new GUID string.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace EntityLayer
{
    public class PartyDocumentEntity
    {
        public string Id { get; set; } = Guid.NewGuid().ToString();
        public string PartnerId { get; set; }
        public string FileName { get; set; }
        public byte[] Data { get; set; }
        public DateTime CreatedTime { get; set; }
        /// <summary>
        /// NotMapped keeps TempFilePath in memory only; it is never a column.
        /// </summary>
        [NotMapped]
        public string TempFilePath { get; set; }
    }
}
