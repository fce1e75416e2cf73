// Stand-in for the licence key service: it always refuses, holding no key for any key or device.
using GoogleSheetHelper.Models;

namespace UnitOfWorkDemo.Infrastructure.Repositories
{
    public class RefusingInventoryKeyRepository : IInventoryKeyRepository
    {
        public string SheetName { get; set; }
        public string SpreadSheetId { get; set; }

        public InventoryKey Get(string key)
        {
            return null;
        }

        public IEnumerable<InventoryKey> GetByDeviceId(string deviceId, bool isLicensed)
        {
            return Enumerable.Empty<InventoryKey>();
        }
    }
}
