namespace CommonLib
{
    /// <summary>
    /// Stored as int, so the numbers must not change.
    /// </summary>
    public enum TransactionType
    {
        Purchase = 0,
        Sales = 1,
        Sale = 2,
        Payment = 3,
        SalesReturn = 4,
        OpeningClosing = 6,
        SalesPurchase = 8
    }
}
