/*
 * Links a product code to a transaction type; Id starts as a new GUID string.
 */
using CommonLib;

namespace EntityLayer
{
    public class TransactionProductCodeEntity
    {
        public string Id { get; set; } = Guid.NewGuid().ToString();
        public string ProductCodeId { get; set; }
        public TransactionType TransactionType { get; set; }
    }
}
