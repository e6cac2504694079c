using System;

namespace NorbeVel
{
    /// <summary>
    /// Contains immutable synchronization settings.
    /// </summary>
    public class IxveliaSyncSettings
    {
        /// <summary>
        /// Indicates whether synchronization is enabled.
        /// </summary>
        public bool SyncEnabled { get; private set; }
        /// <summary>
        /// Interval in seconds.
        /// </summary>
        public int SyncInterval { get; private set; }
        /// <summary>
        /// Server start time of day in UTC
        /// </summary>
        public DateTime SyncStartTime { get; private set; }
        /// <summary>
        /// Maximum number of documents in one packet
        /// </summary>
        public int SyncBatchSize { get; private set; }
        /// <summary>
        /// Server URL
        /// </summary>
        public string ServiceUrl { get; private set; }
        /// <summary>
        /// Authentication domain
        /// </summary>
        public string ServiceCredentialsDomain { get; private set; }
        /// <summary>
        /// Authentication username
        /// </summary>
        public string ServiceCredentialsUsername { get; private set; }
        /// <summary>
        /// Authentication password
        /// </summary>
        public string ServiceCredentialsPassword { get; private set; }
        /// <summary>
        /// Ftp server url
        /// </summary>
        public string FtpUrl { get; private set; }
        /// <summary>
        /// Ftp server user
        /// </summary>
        public string FtpUsername { get; private set; }
        /// <summary>
        /// Ftp server password
        /// </summary>
        public string FtpPassword { get; private set; }
        /// <summary>
        /// Diference server time - retailStation time  
        /// </summary>
        public TimeSpan ServerTimeLag { get; private set; }

        /// <summary>
        /// Creates new instance with specified parameters.
        /// </summary>
        /// <param name="syncEnabled">Indicates whether synchronization is enabled.</param>
        /// <param name="syncInterval">Interval in seconds.</param>
        /// <param name="syncStartTime">Server start time of day in UTC</param>
        /// <param name="syncBatchSize">Maximum number of documents in one packet</param>
        /// <param name="serviceUrl">Server URL</param>
        /// <param name="serviceCredentialsDomain">Authentication domain</param>
        /// <param name="serviceCredentialsUsername">Authentication username</param>
        /// <param name="serviceCredentialsPassword">Authentication password</param>
        /// <param name="ftpUrl">Ftp server url</param>
        /// <param name="ftpUser">Ftp server user</param>
        /// <param name="ftpPassword">Ftp server password</param>
        /// <param name="serverTimeLag">Diference server time - retailStation time</param>
        /// <exception cref="ArgumentOutOfRangeException">syncInterval is less than 1 or syncBatchSize is negative</exception>
        /// <exception cref="ArgumentNullException">any of the string paremeters is null or serverTimeLag is TimeSpan.MinValue</exception>
        public IxveliaSyncSettings(
            bool syncEnabled, int syncInterval, DateTime syncStartTime, int syncBatchSize, string serviceUrl,
            string serviceCredentialsDomain, string serviceCredentialsUsername, string serviceCredentialsPassword,
            string ftpUrl, string ftpUser, string ftpPassword, TimeSpan serverTimeLag)
        {
            if (syncInterval < 1)
            {
                throw new ArgumentOutOfRangeException("syncInterval");
            }
            if (syncBatchSize < 0)
            {
                throw new ArgumentOutOfRangeException("syncBatchSize");
            }
            if (serviceUrl == null)
            {
                throw new ArgumentNullException("serviceUrl");
            }
            if (serviceCredentialsDomain == null)
            {
                throw new ArgumentNullException("serviceCredentialsDomain");
            }
            if (serviceCredentialsUsername == null)
            {
                throw new ArgumentNullException("serviceCredentialsUsername");
            }
            if (serviceCredentialsPassword == null)
            {
                throw new ArgumentNullException("serviceCredentialsPassword");
            }
            if (ftpUrl == null)
            {
                throw new ArgumentNullException("ftpUrl");
            }
            if (ftpUser == null)
            {
                throw new ArgumentNullException("ftpUser");
            }
            if (ftpPassword == null)
            {
                throw new ArgumentNullException("ftpPassword");
            }
            if (serverTimeLag == TimeSpan.MinValue)
            {
                throw new ArgumentNullException("serverTimeLag");
            }

            SyncEnabled = syncEnabled;
            SyncInterval = syncInterval;
            SyncStartTime = syncStartTime;
            SyncBatchSize = syncBatchSize;
            ServiceUrl = serviceUrl;
            ServiceCredentialsDomain = serviceCredentialsDomain;
            ServiceCredentialsUsername = serviceCredentialsUsername;
            ServiceCredentialsPassword = serviceCredentialsPassword;
            FtpUrl = ftpUrl;
            FtpUsername = ftpUser;
            FtpPassword = ftpPassword;
            ServerTimeLag = serverTimeLag;
        }
    }
}
