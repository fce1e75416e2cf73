/*
 * Checks two CommonLib helpers: a salted password hash with its confirmation, and a trial licence
 * expiry check. The hash test runs once for each supported algorithm. The expiry tests build a
 * fresh object through NewExpire and write trial settings with WriteExpireSettings. They then ask
 * IsExpired or IsExpireCheckServer about dates counted from a fixed start day.
 */
using CommonLib;
using Xunit;

namespace DataLayer.Tests
{
    public class PasswordTests : TestFolder
    {
        [Theory]
        [InlineData(EncriptionProvider.Supported_HA.SHA256)]
        [InlineData(EncriptionProvider.Supported_HA.SHA384)]
        [InlineData(EncriptionProvider.Supported_HA.SHA512)]
        public void ComputeHash_ThenConfirm_HoldsForTheRightPasswordOnly(EncriptionProvider.Supported_HA algorithm)
        {
            string hash = EncriptionProvider.ComputeHash("secret", algorithm, null);

            Assert.True(EncriptionProvider.Confirm("secret", hash, algorithm));
            Assert.False(EncriptionProvider.Confirm("Secret", hash, algorithm));
            // A second hash of the same password must differ, so each call with null as the third
            // argument has to give a new hash.
            Assert.NotEqual(hash, EncriptionProvider.ComputeHash("secret", algorithm, null));
        }
    }

    /// <summary>
    /// The licence expiry check on trial settings, with the refusing key service stand-in.
    /// </summary>
    public class ExpiryTests : TestFolder
    {
        private static readonly DateTime Start = new DateTime(2026, 12, 1);

        /// <summary>
        /// Passing startTrial false leaves no trial settings, which is why the first check reports
        /// expired.
        /// </summary>
        public ExpiryTests() : base(startTrial: false)
        {
        }

        [Fact]
        public void Trial_IsOpenInsideItsDays_ExpiredFromItsLastDayOn_AndStaysExpired()
        {
            var expire = NewExpire();
            Assert.True(expire.IsExpired(Start));

            expire.WriteExpireSettings(Start);
            string softwareType = null;
            expire.ReadDbSettingsFor("Software Type", ref softwareType);
            Assert.Equal("Trial", softwareType.Trim());
            Assert.False(expire.IsExpired(Start.AddDays(10)));
            // RemainingDays follows the last date checked: ten days in leaves the trial duration
            // minus ten.
            Assert.Equal(Constant.TrialVersionDuration - 10, expire.RemainingDays);

            Assert.True(expire.IsExpired(Start.AddDays(Constant.TrialVersionDuration)));
            Assert.True(File.Exists(expire.ExpireFile));
            // Once the last day has been reached an expire file exists, and from then on even an
            // earlier date counts as expired.
            Assert.True(expire.IsExpired(Start.AddDays(10)));

            Assert.True(expire.DelteExpireSettingsFile());
            Assert.False(File.Exists(expire._settingFile));
            Assert.False(File.Exists(expire.ExpireFile));
        }

        [Fact]
        public void ServerCheck_ThroughTheRefusingKeyService_FallsBackToTheLocalCheck()
        {
            var expire = NewExpire();
            expire.WriteExpireSettings(Start);

            Assert.False(expire.IsExpireCheckServer(Start.AddDays(1)));
            Assert.True(expire.IsExpireCheckServer(Start.AddDays(Constant.TrialVersionDuration)));
            // A date before the start day is also treated as expired.
            Assert.True(expire.IsExpireCheckServer(Start.AddDays(-1)));
        }
    }
}
