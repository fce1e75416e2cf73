/*
 * Row scoped to a company by CompanyId; Id starts as a new GUID string.
 */
namespace EntityLayer
{
    public class BalanceSheetEntity
    {
        public string Id { get; set; } = Guid.NewGuid().ToString();
        public string CompanyId { get; set; }
    }
}
