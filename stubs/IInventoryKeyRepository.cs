// Stand-in: the contract of the spreadsheet-backed licence key service, which can't be had here.
using GoogleSheetHelper.Models;

namespace UnitOfWorkDemo.Infrastructure.Repositories
{
    public interface IInventoryKeyRepository
    {
        string SheetName { get; set; }
        string SpreadSheetId { get; set; }

        InventoryKey Get(string key);
        IEnumerable<InventoryKey> GetByDeviceId(string deviceId, bool isLicensed);
    }
}
