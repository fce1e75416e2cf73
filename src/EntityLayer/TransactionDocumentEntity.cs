/*
 * A stored file that belongs to a transaction head through TransactionHeadEntityId, with its name,
 * bytes and time; Id starts as a new GUID string.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace EntityLayer
{
    public class TransactionDocumentEntity
    {
        public string Id { get; set; } = Guid.NewGuid().ToString();
        public string TransactionHeadEntityId { get; set; }
        public string FileName { get; set; }
        public byte[] Data { get; set; }
        public DateTime CreatedTime { get; set; }
        /// <summary>
        /// NotMapped keeps this path in memory only, so it never reaches the table.
        /// </summary>
        [NotMapped]
        public string TempFilePath { get; set; }
    }
}
