/*
 * Tests the argument checks of the IxveliaSyncSettings constructor: Create builds valid settings,
 * and each check changes one argument.
 */
using System;
using NorbeVel;
using Xunit;

namespace NorbeVel.Tests
{
    public class SyncSettingsTests
    {
        /// <summary>
        /// All defaults are valid, so batch size 0, an empty domain and zero lag are accepted.
        /// </summary>
        static IxveliaSyncSettings Create(int interval = 60, int batch = 0, string url = "http://localhost/sync", string domain = "",
            string user = "station", string password = "secret", string ftpUrl = "ftp://localhost", string ftpUser = "ftp",
            string ftpPassword = "pw", long lagTicks = 0)
        {
            return new IxveliaSyncSettings(true, interval, new DateTime(2026, 1, 1, 3, 0, 0), batch, url, domain, user, password,
                ftpUrl, ftpUser, ftpPassword, new TimeSpan(lagTicks));
        }

        [Fact]
        public void ValidSettings_AreAccepted()
        {
            // The smallest interval, 1, and a negative lag of one hour are both accepted.
            IxveliaSyncSettings settings = Create(interval: 1, lagTicks: -TimeSpan.TicksPerHour);

            Assert.Equal(1, settings.SyncInterval);
            Assert.Equal(TimeSpan.FromHours(-1), settings.ServerTimeLag);
        }

        [Fact]
        public void EachArgumentCheck_RefusesItsArgument()
        {
            // Interval 0 and batch -1 are out of range. Null texts are refused, though an empty
            // domain passes.
            Assert.Throws<ArgumentOutOfRangeException>("syncInterval", () => Create(interval: 0));
            Assert.Throws<ArgumentOutOfRangeException>("syncBatchSize", () => Create(batch: -1));
            Assert.Throws<ArgumentNullException>("serviceUrl", () => Create(url: null));
            Assert.Throws<ArgumentNullException>("serviceCredentialsDomain", () => Create(domain: null));
            Assert.Throws<ArgumentNullException>("serviceCredentialsUsername", () => Create(user: null));
            Assert.Throws<ArgumentNullException>("serviceCredentialsPassword", () => Create(password: null));
            Assert.Throws<ArgumentNullException>("ftpUrl", () => Create(ftpUrl: null));
            Assert.Throws<ArgumentNullException>("ftpUser", () => Create(ftpUser: null));
            Assert.Throws<ArgumentNullException>("ftpPassword", () => Create(ftpPassword: null));
            // A lag of TimeSpan.MinValue counts as no value and is refused as null under
            // serverTimeLag.
            Assert.Throws<ArgumentNullException>("serverTimeLag", () => Create(lagTicks: TimeSpan.MinValue.Ticks));
        }
    }
}
