/*
 * Process-wide static settings that any code can read or change: which database provider to use,
 * the database file name and folder, and company and install details. Values set at start-up are
 * seen by every later reader.
 */
namespace Common
{
    public static class CommonInfo
    {
        public static bool UseSqlServerProvider { get; set; }
        public static bool UseSqlLiteProvider { get; set; }
        public static bool UseMySQLProvider { get; set; }
        public static string DatabaseName { get; set; }
        public static string SystemFilePath { get; set; }
        public static bool IsSeparateCustomersForEveryCompany { get; set; }
        public static string SelectedCompanyId { get; set; }
        public static DateTime InstallationDate { get; set; }
        public static string StoreMobileNumberForDatabase { get; set; }

        /// <summary>
        /// The licence settings (ISWin) file in the system file path.
        /// </summary>
        public static string SETTING_FILE_PATH
        {
            // Path.Combine adds a separator only when SystemFilePath lacks one, and it throws
            // ArgumentNullException while SystemFilePath is still null.
            get { return Path.Combine(SystemFilePath, "iswin.dll"); }
        }
    }
}
