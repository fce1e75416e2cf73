// Stand-in: a key row of the licence key service, which can't be had here.
namespace GoogleSheetHelper.Models
{
    public class InventoryKey
    {
        public DateTime StartDate { get; set; }
        public DateTime InstallationDate { get; set; }
        public bool IsPaymentReceived { get; set; }
        public string MobileNumber { get; set; }
    }
}
