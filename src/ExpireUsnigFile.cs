/*
 * Decides whether the installed software's licence period has run out. It reads the software type,
 * start date, key and mobile number from a plain "Name = value" settings file or, failing that,
 * from an XML companion file next to it. IsExpired chooses the source: when the machine reports a
 * connection, it looks the key up in the inventory key repository, using the trial or licence
 * sheet according to the type; when offline or when any step throws, it falls back to the dates in
 * the local files. Every path ends in IsExpire, which compares elapsed days with a duration and,
 * once expired, writes a marker file whose presence keeps every later check expired. Key, start
 * date and mobile are static, so all instances share them, and WriteExpireSettings writes whatever
 * was set before it is called.
 */
using UnitOfWorkDemo.Infrastructure.Repositories;
using System;
using System.Linq;
using System.IO;
using log4net;
using System.Runtime.InteropServices;
using System.Net.NetworkInformation;
using CommonLib;
using Common;

namespace DataLayer
{
    public class ExpireUsnigFile : IExpire
    {
        private readonly CommonLib.IFileConfig _fileConfig;
        /// <summary>
        /// IsExpired sets this repository's SheetName and SpreadSheetId before any server lookup
        /// goes through it.
        /// </summary>
        private readonly IInventoryKeyRepository _inventoryKeyRepository;
        private AldavelCommonLib.SheetDetail _sheetDetail;

        private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        private const string STARTING_DATE = "Starting Date";
        private const string SOFTWARE_TYPE = "Software Type";
        private const string KEY = "Key";
        private const string MOBILE = "Mobile";

        /// <summary>
        /// These static backing fields are shared by every instance, so a key, start date or mobile
        /// set through one object is seen by all of them.
        /// </summary>
        private static string _key = null;
        private static DateTime _startDate = default(DateTime);
        private static string _mobile = null;


        private CommonLib.SoftwareType _softwareType;

        /// <summary>
        /// Win32 call that reports whether the system sees any connection; CheckNet discards the
        /// flags it outputs.
        /// </summary>
        [DllImport("wininet.dll", EntryPoint = "InternetGetConnectedState")]
        extern private static bool InternetGetConnectedState(out int Description, int ReservedValue);
        /// <summary>
        /// Starts true, so payment counts as received until a server check overwrites it.
        /// </summary>
        private bool _isPaymentReceived = true;
        private int _remainingDays;

        public DateTime _endDate;
        public ExpireUsnigFile(CommonLib.IFileConfig fileConfig, IInventoryKeyRepository inventoryKeyRepository, AldavelCommonLib.SheetDetail sheetDetail)
        {
            _fileConfig = fileConfig;
            _inventoryKeyRepository = inventoryKeyRepository;
            _sheetDetail = sheetDetail;
        }

        public bool CheckNet()
        {
            return InternetGetConnectedState(out int _, 0);
        }
        /// <summary>
        /// Sends one echo with a 3000 ms timeout; any exception, such as a failed name lookup, is
        /// swallowed and reported as false.
        /// </summary>
        public bool IsConnectedToInternet()
        {
            string pingurl = "www.google.com";

            bool result = false;
            Ping p = new Ping();
            try
            {
                var reply = p.Send(pingurl, 3000);
                if (reply.Status == IPStatus.Success)
                    return true;
            }
            catch { }

            return result;
        }

        public static string Directory
        {
            get
            {
                return DatabaseConnection.Directory;
            }
        }

        public static string DbName
        {
            get
            {
                return DatabaseConnection.DbName;
            }
        }

        public SoftwareType SoftwareType
        {
            get
            {
                return _softwareType;
            }

            set
            {
                _softwareType = value;
            }
        }

        public string Key
        {
            get
            {
                return _key;
            }

            set
            {
                _key = value;
            }
        }

        public DateTime StartDate
        {
            get
            {
                return _startDate;
            }

            set
            {
                _startDate = value;
            }
        }
        public string Mobile
        {
            get
            {
                return _mobile;
            }

            set
            {
                _mobile = value;
            }
        }
        public bool IsPaymentReceived
        {
            get
            {
                return _isPaymentReceived;
            }
            set
            {
                _isPaymentReceived = value;
            }
        }

        /// <summary>
        /// Creates the system folder on first access and guarantees a trailing backslash, so
        /// ExpireFile can append a file name by plain concatenation.
        /// </summary>
        private static string _baseDir
        {
            get
            {
                var folder = CommonInfo.SystemFilePath;
                if (!System.IO.Directory.Exists(folder))
                {
                    System.IO.Directory.CreateDirectory(folder);
                }

                if (!folder.EndsWith("\\"))
                {
                    folder += "\\";
                }

                return folder;
            }
        }

        public string _settingFile
        {
            get
            {
                return CommonInfo.SETTING_FILE_PATH;
            }
        }

        /// <summary>
        /// Expiry marker path; IsExpire treats the file's mere existence as expired.
        /// </summary>
        public string ExpireFile
        {
            get
            {
                return _baseDir + "exwin.dll";

            }
        }
        public int RemainingDays
        {
            get
            {
                return _remainingDays;
            }

            set
            {
                _remainingDays = value;
            }
        }
        public DateTime EndDate
        {
            get
            {
                return _endDate;
            }

            set
            {
                _endDate = value;
            }
        }

        /// <summary>
        /// Returns the text after the first '=' on the first line that starts with the given key,
        /// so "Key = ABC" yields " ABC" with its leading space, which callers trim; only the
        /// segment up to any second '=' is kept. Because the match is a prefix test, a search for
        /// "Key" also matches any line that begins with those letters. The result is null when the
        /// file is missing, nothing matches, or the matched line has no '='; read errors are logged
        /// and never thrown.
        /// </summary>
        public void ReadDbSettingsFor(string key, ref string keyValue)
        {
            try
            {
                log.Info("ISWin File Path : " + _settingFile);
                // Cleared first so a value the caller passed in never survives a miss.
                keyValue = null;
                if (!File.Exists(_settingFile))
                    return;
                using (StreamReader reader = new StreamReader(_settingFile))
                {
                    string line = "";
                    while ((line = reader.ReadLine()) != null)
                    {
                        log.Info("line : " + line);
                        if (line.StartsWith(key))
                        {
                            if (!line.Contains('='))
                            {
                                break;
                            }
                            keyValue = (line.Split('='))[1];
                            break;
                        }
                    }
                    log.Info("keyValue : " + keyValue);

                }

            }
            catch (Exception exp)
            {
                log.Error(exp.Message + " Inner Exception : " + exp.InnerException + " StackTrace: " + exp.StackTrace);
            }

        }
        /// <summary>
        /// Writes the plain settings file only when it does not yet exist, but always rewrites the
        /// XML companion; substituting the current time for a missing date happens only inside the
        /// new-file branch.
        /// </summary>
        public void WriteExpireSettings(DateTime startingDate = default(DateTime))
        {
            if (!File.Exists(_settingFile))
            {
                using (StreamWriter writer = new StreamWriter(_settingFile))
                {
                    if (startingDate == default(DateTime))
                    {
                        startingDate = DateTime.Now;
                    }
                    // These line prefixes are the ones ReadDbSettingsFor searches for, and the " =
                    // " separator is why values read back carry a leading space.
                    writer.WriteLine("Software Type = " + this._softwareType.ToString());
                    writer.WriteLine("Starting Date = " + startingDate.ToString("MM-dd-yyyy"));
                    writer.WriteLine("Key = " + _key);
                    writer.WriteLine("Mobile = " + _mobile);
                }
            }

            var newDllSetting = GetNewSettingFilePath();
            CreateLicenseXml(newDllSetting, this._softwareType, startingDate, _key, _mobile);
        }
        /// <summary>
        /// Stores the date as yyyy-MM-dd element text plus an MM-dd-yyyy display attribute;
        /// ReadLicense parses only the element text. Save overwrites any existing file.
        /// </summary>
        public void CreateLicenseXml(string filePath, CommonLib.SoftwareType softwareType, DateTime startingDate, string key, string mobile)
        {
            var xml = new System.Xml.Linq.XDocument(
                new System.Xml.Linq.XElement("LicenseInfo",
                    new System.Xml.Linq.XElement("SoftwareType", softwareType.ToString()),
                    new System.Xml.Linq.XElement("StartingDate",
                        new System.Xml.Linq.XAttribute("display", startingDate.ToString("MM-dd-yyyy")),
                        startingDate.ToString("yyyy-MM-dd")
                    ),
                    new System.Xml.Linq.XElement(KEY, key),
                    new System.Xml.Linq.XElement(MOBILE, mobile)
                )
            );

            xml.Save(filePath);
        }

        /// <summary>
        /// Removes the plain settings file and the expiry marker but not the XML companion, so
        /// IsExpired can still find the type there afterwards.
        /// </summary>
        public bool DelteExpireSettingsFile()
        {
            File.Delete(_settingFile);
            File.Delete(this.ExpireFile);
            return true;
        }
        public bool IsExpired(DateTime currentDate)
        {
            string softwareTypeRead = null;
            try
            {
                var newDllSetting = GetNewSettingFilePath();

                // Having neither settings source counts as expired.
                if (!File.Exists(_settingFile) && !File.Exists(newDllSetting))
                    return true;

                if (File.Exists(_settingFile))
                {
                    ReadDbSettingsFor(SOFTWARE_TYPE, ref softwareTypeRead);
                }

                // Falls back to the XML companion when the plain file is absent or its type line
                // is empty.
                if (string.IsNullOrEmpty(softwareTypeRead) || softwareTypeRead.Trim() == "")
                {
                    if (File.Exists(newDllSetting))
                    {

                        var license = ReadLicense(newDllSetting);
                        softwareTypeRead = license.SoftwareType;
                    }
                }

                (bool, bool) x = GetSoftwareType(softwareTypeRead, out SoftwareType softwareType);
                // An unknown or missing type returns x.Item2, which GetSoftwareType always sets to
                // false, so this reports not expired; for example, a type of "Foo" fails to parse
                // and the method returns false here.
                if (!x.Item1)
                    return x.Item2;

                softwareType = (SoftwareType)softwareType;
                SoftwareType = softwareType;

                // Trial keys are looked up in the trial sheet and all others in the licence sheet,
                // both within the same spreadsheet id.
                if (softwareType == SoftwareType.Trial)
                {
                    _inventoryKeyRepository.SheetName = _sheetDetail.TrialSheetName;
                    _inventoryKeyRepository.SpreadSheetId = _sheetDetail.SheetId;
                }
                else
                {
                    _inventoryKeyRepository.SheetName = _sheetDetail.LicenseSheetName;
                    _inventoryKeyRepository.SpreadSheetId = _sheetDetail.SheetId;
                }

                // The server is consulted only when connected and only for the four listed types;
                // other types, offline runs and any exception thrown by the server checks all go
                // through the local file check.
                if (CheckNet())
                {
                    if (softwareType == SoftwareType.Licensed || softwareType == SoftwareType.Montly || softwareType == SoftwareType.Daily || softwareType == SoftwareType.Trial)
                    {
                        try
                        {
                            if (softwareType == SoftwareType.Trial)
                            {
                                return IsExpireCheckServerForTrial(currentDate);
                            }
                            else
                            {
                                return IsExpireCheckServer(currentDate);
                            }

                        }
                        catch (Exception)
                        {
                            return IsExpireCheckLocal(currentDate);
                        }
                    }

                }
                else
                {
                    return IsExpireCheckLocal(currentDate);
                }
                return IsExpireCheckLocal(currentDate);
            }
            catch (Exception exp)
            {
                log.Error(exp.StackTrace);
                return IsExpireCheckLocal(currentDate);
            }


        }

        /// <summary>
        /// Item1 says whether a type was parsed; Item2 is the result the caller returns when it was
        /// not, and is always false. On failure, softwareType is left as Licensed. This
        /// Enum.TryParse overload is case-sensitive and also accepts numeric text.
        /// </summary>
        private static (bool, bool) GetSoftwareType(String type, out SoftwareType softwareType)
        {
            softwareType = CommonLib.SoftwareType.Licensed;
            if (type != null)
            {
                if (Enum.TryParse(typeof(CommonLib.SoftwareType), type, out object result))
                {
                    softwareType = (CommonLib.SoftwareType)result;

                }
                else
                {
                    log.Error("Software type not found in dll file.");
                    return (false, false);
                }
            }
            else
            {
                log.Error("Software type not found in dll file.");
                return (false, false);
            }

            return (true, false);
        }


        /// <summary>
        /// On 64-bit systems the record is found by device id, taking the first match; otherwise it
        /// is found by the key from the settings file. A missing record counts as expired.
        /// </summary>
        private bool IsExpireCheckServerForTrial(DateTime currentDate)
        {

            string keyRead = null;
            GoogleSheetHelper.Models.InventoryKey inventoryKey = null;
            string deviceId = null;

            if (Environment.Is64BitOperatingSystem)
            {
                deviceId = CommonLib.CommonFunc.GetDeviceId();
                inventoryKey = _inventoryKeyRepository.GetByDeviceId(deviceId, false).FirstOrDefault();
            }
            else
            {
                ReadDbSettingsFor(KEY, ref keyRead);
                inventoryKey = _inventoryKeyRepository.Get(keyRead);
            }

            if (inventoryKey == null)
                return true;

            // The start date comes from the server record, not from local files, so editing the
            // local files does not move it.
            DateTime startingDate = inventoryKey.StartDate;
            if (IsExpire(currentDate, SoftwareType.Trial, startingDate))
                return true;

            // Past the date check, payment decides the result: a trial still within its duration
            // but with IsPaymentReceived false returns true, meaning expired.
            _isPaymentReceived = inventoryKey.IsPaymentReceived;
            CommonInfo.InstallationDate = inventoryKey.InstallationDate;
            CommonInfo.StoreMobileNumberForDatabase = inventoryKey.MobileNumber;
            return !inventoryKey.IsPaymentReceived;
        }


        /// <summary>
        /// Takes the key from the plain file, else from the XML companion, then updates the shared
        /// Key and mobile from the server record. Any exception along the way falls back to the
        /// local check.
        /// </summary>
        public bool IsExpireCheckServer(DateTime currentDate)
        {
            try
            {
                string keyRead = null;
                ReadDbSettingsFor(KEY, ref keyRead);
                if (string.IsNullOrEmpty(keyRead))
                {
                    var newDllSetting = GetNewSettingFilePath();
                    if (File.Exists(newDllSetting))
                    {
                        var license = ReadLicense(newDllSetting);
                        keyRead = license.Key.ToString();
                    }
                }
                keyRead = keyRead.Trim();
                GoogleSheetHelper.Models.InventoryKey inventoryKey = _inventoryKeyRepository.Get(keyRead);

                DateTime startingDate = inventoryKey.StartDate;
                _mobile = inventoryKey.MobileNumber;
                Key = keyRead;
                if (IsExpire(currentDate, SoftwareType.Licensed, startingDate))
                    return true;

                _isPaymentReceived = inventoryKey.IsPaymentReceived;
                CommonInfo.InstallationDate = inventoryKey.InstallationDate;
                CommonInfo.StoreMobileNumberForDatabase = inventoryKey.MobileNumber;

                _mobile = inventoryKey.MobileNumber;

                return !inventoryKey.IsPaymentReceived;
            }
            catch (Exception exp)
            {

                log.Error(exp.StackTrace);
                return IsExpireCheckLocal(currentDate);
            }
        }


        /// <summary>
        /// Missing elements yield null strings; StartingDate is parsed with DateTime.Parse under
        /// the current culture from the yyyy-MM-dd text, and a missing element makes Parse throw.
        /// </summary>
        private LicenseInfo ReadLicense(string filePath)
        {
            var xml = System.Xml.Linq.XDocument.Load(filePath);
            System.Xml.Linq.XElement root = xml.Element("LicenseInfo");
            return new LicenseInfo()
            {
                SoftwareType = root.Element("SoftwareType")?.Value,
                StartingDate = DateTime.Parse(root.Element("StartingDate")?.Value),
                Key = root.Element(KEY)?.Value,
                Mobile = root.Element(MOBILE)?.Value
            };

        }
        /// <summary>
        /// Both sources end up as an MM-dd-yyyy string, so the same ParseExact below handles the
        /// plain file and the XML alike.
        /// </summary>
        private bool IsExpireCheckLocal(DateTime currentDate)
        {
            string startingDateRead = null;
            string softwareTypeRead = null;
            string mobileNumberRead = null;

            if (File.Exists(_settingFile))
            {
                ReadDbSettingsFor(STARTING_DATE, ref startingDateRead);
                ReadDbSettingsFor(SOFTWARE_TYPE, ref softwareTypeRead);
                ReadDbSettingsFor(MOBILE, ref mobileNumberRead);
            }
            else if (!File.Exists(_settingFile) || string.IsNullOrEmpty(softwareTypeRead))
            {
                var filePath = GetNewSettingFilePath();
                if (File.Exists(filePath))
                {

                    var license = ReadLicense(filePath);
                    startingDateRead = license.StartingDate.ToString("MM-dd-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    softwareTypeRead = license.SoftwareType;
                    mobileNumberRead = license.Mobile;
                }
            }

         
            (bool, bool) x = GetSoftwareType(softwareTypeRead, out SoftwareType softwareType);
            if (!x.Item1)
                return x.Item2;

            softwareType = (SoftwareType)softwareType;
            SoftwareType = softwareType;

            System.Globalization.CultureInfo enUS = System.Globalization.CultureInfo.InvariantCulture;
            // Accepts month-first dates separated by dots, dashes or slashes under the invariant
            // culture, after trimming the leading space that the settings file leaves.
            DateTime startingDate = DateTime.ParseExact(startingDateRead.Trim(), new string[] { "MM.dd.yyyy", "MM-dd-yyyy", "MM/dd/yyyy" }, enUS, System.Globalization.DateTimeStyles.None);

            // The locally read date and mobile are published as the installation date and store
            // mobile, just as the server checks do.
            CommonInfo.InstallationDate = startingDate;
            CommonInfo.StoreMobileNumberForDatabase = mobileNumberRead;
            _mobile = mobileNumberRead;
            return IsExpire(currentDate, softwareType, startingDate);
        }

        /// <summary>
        /// Builds the XML companion path in the settings file's folder, for example settings.ini
        /// becomes settingsnew.dll.
        /// </summary>
        private string GetNewSettingFilePath()
        {
            return Path.Combine(Path.GetDirectoryName(_settingFile), Path.GetFileNameWithoutExtension(_settingFile) + "new.dll");
        }
        /// <summary>
        /// Licensed, Montly and Daily share the licensed duration, and every other type uses the
        /// trial duration. RemainingDays is that duration minus whole days elapsed: with a 30-day
        /// duration, 10 days gives 20 and not expired, while 30 days gives 0 and expired. A current
        /// date before the start date also counts as expired.
        /// </summary>
        private bool IsExpire(DateTime currentDate, CommonLib.SoftwareType softwareType, DateTime startingDate)
        {
            int duration;
            if (softwareType == SoftwareType.Montly || softwareType == SoftwareType.Licensed || softwareType == SoftwareType.Daily)
                duration = Constant.LicensedVersionDuration;
            else
                duration = Constant.TrialVersionDuration;

            TimeSpan dateCompare = currentDate - startingDate;
            this.RemainingDays = duration - dateCompare.Days;
            if (dateCompare.Days >= duration || File.Exists(ExpireFile) || dateCompare.Days < 0)
            {
                // The marker is written once, holding the elapsed TimeSpan text; from then on
                // every call returns true regardless of dates until DelteExpireSettingsFile
                // removes it.
                if (!File.Exists(ExpireFile))
                    File.WriteAllText(ExpireFile, dateCompare.ToString());
                return true;
            }


            return false;
        }
    }

    /// <summary>
    /// Plain holder for the XML companion's values; SoftwareType stays a string so that
    /// GetSoftwareType does the parsing.
    /// </summary>
    public class LicenseInfo
    {
        public string SoftwareType { get; set; }
        public DateTime StartingDate { get; set; }
        public string Key { get; set; }
        public string Mobile { get; set; }
    }
}
