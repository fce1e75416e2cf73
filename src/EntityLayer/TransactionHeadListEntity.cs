namespace EntityLayer
{
    /// <summary>
    /// A transaction head with its partner, or a partner with an amount; sorts by the head's date.
    /// </summary>
    public class TransactionHeadListEntity : IComparable<TransactionHeadListEntity>
    {
        public TransactionHeadListEntity(TransactionHeadEntity head, PartnerEntity partner)
        {
            Head = head;
            Partner = partner;
        }

        public TransactionHeadListEntity(TransactionHeadEntity head, PartnerEntity partner, decimal amount, string text)
            : this(head, partner)
        {
            Amount = amount;
            Text = text;
        }

        public TransactionHeadEntity Head { get; set; }
        public PartnerEntity Partner { get; set; }
        public decimal Amount { get; set; }
        public string Text { get; set; }

        public int CompareTo(TransactionHeadListEntity other)
        {
            return Nullable.Compare(Head?.Date, other?.Head?.Date);
        }
    }
}
