/*
 * Holds only an Id, which defaults to a new GUID string.
 */
namespace EntityLayer
{
    public class CompanyInformationEntity
    {
        public string Id { get; set; } = Guid.NewGuid().ToString();
    }
}
