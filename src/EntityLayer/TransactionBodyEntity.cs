/*
 * One line of a transaction: TransactionId links it to its head and ProductId to a product.
 */
namespace EntityLayer
{
    public class TransactionBodyEntity
    {
        public string Id { get; set; } = Guid.NewGuid().ToString();
        public string TransactionId { get; set; }
        public string ProductId { get; set; }
        public string CompanyId { get; set; }
    }
}
