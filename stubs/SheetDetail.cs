// Stand-in: where the licence key service keeps its trial and licence sheets.
namespace AldavelCommonLib
{
    public class SheetDetail
    {
        public string SheetId { get; set; }
        public string TrialSheetName { get; set; }
        public string LicenseSheetName { get; set; }
    }
}
