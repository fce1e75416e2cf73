using CommonLib;

namespace EntityLayer
{
    public class TransactionHeadEntity
    {
        /// <summary>
        /// Starts null: a null, empty or "0" id marks a new head.
        /// </summary>
        public string Id { get; set; }
        public string CompanyId { get; set; }
        public string PartnerId { get; set; }
        public DateTime Date { get; set; }
        public DateTime InvoiceDate { get; set; }
        public TransactionType TransactionType { get; set; }
        public TransactionType ReferenceTransactionType { get; set; }
        public decimal TotalPrice { get; set; }
    }
}
