/*
 * Declares the licence-expiry state a caller works with: a payment flag, the software type, a key,
 * start and end dates, a mobile number and the remaining days. It also declares expiry checks
 * against a given date or a server, a network check, and reading, writing and deleting expiry
 * settings.
 */
using CommonLib;
using EntityLayer;
using System.Net.NetworkInformation;
using System.Security.Cryptography;


namespace DataLayer
{
    public interface IExpire 
    {
        public bool IsPaymentReceived { get; set; }
        SoftwareType SoftwareType { get; set; }
        public string _settingFile { get; }
        public string ExpireFile { get; }
        public string Key { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public string Mobile { get; set; }
        public int RemainingDays { get; set; }

        bool CheckNet();
        bool DelteExpireSettingsFile();
        bool IsExpired(DateTime currentDate);
        bool IsExpireCheckServer(DateTime currentDate);
        void ReadDbSettingsFor(string key, ref string keyValue);
        void WriteExpireSettings(DateTime startingDate = default);
    }
}
