/*
 * A partner within a company. Customer is a flag, and OpeningBalance may be null. Id starts as a
 * new GUID string.
 */
namespace EntityLayer
{
    public class PartnerEntity
    {
        public string Id { get; set; } = Guid.NewGuid().ToString();
        public string CompanyId { get; set; }
        public string Name { get; set; }
        public bool Customer { get; set; }
        public decimal? OpeningBalance { get; set; }
    }
}
