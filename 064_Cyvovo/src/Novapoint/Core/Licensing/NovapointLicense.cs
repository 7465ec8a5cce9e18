using System;
using System.Linq;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using log4net;
using Cyvovo.Core.AccessManagement;

namespace Cyvovo.Novapoint.Core.Licensing
{
    /// <summary>
    /// The licence of the running program. The viewer needs none: it runs as the surveyor client.
    /// Every other mode takes its licence from the licence server when <see cref="Start"/> is
    /// called, and gives it back on <see cref="Stop"/> or when disposed.
    /// </summary>
    public class NovapointLicense : IDisposable
    {
        private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public NovapointLicense(int applicationId, NovapointLicenseModeEnum environmentLicenseMode, string[] args)
        {
            ApplicationId = applicationId;
            EnvironmentLicenseMode = environmentLicenseMode;

            LicenseMode = environmentLicenseMode == NovapointLicenseModeEnum.ViewerOnly
                ? NovapointLicenseModeEnum.SurveyorClient
                : NovapointLicenseModeEnum.LicenseServerAccess;

            ProductID = applicationId.ToString();
            ProductItemID = "0";
            EncryptSessionData = "0";
            Status = ConnectStatusEnum.NONE;

            m_Log.InfoFormat("License for application {0}: environment mode {1}, license mode {2}", applicationId, environmentLicenseMode, LicenseMode);
        }

        public int ApplicationId { get; }

        /// <summary>The licence mode of the environment the program was started in.</summary>
        public NovapointLicenseModeEnum EnvironmentLicenseMode { get; }

        /// <summary>How this licence is reached: SurveyorClient for the viewer, else LicenseServerAccess.</summary>
        public NovapointLicenseModeEnum LicenseMode { get; }

        public ConnectStatusEnum Status { get; private set; }

        /// <summary>Days left before a licence held offline expires; 0 while none is held.</summary>
        public int DaysRemainingUntilExpired { get; private set; }

        public string ProductID { get; }

        public string ProductItemID { get; }

        public string EncryptSessionData { get; }

        /// <summary>
        /// Identifies this machine to the licence server: a hash of the machine name and the
        /// address of its first network card.
        /// </summary>
        public string GetHardwareId()
        {
            var mac = NetworkInterface.GetAllNetworkInterfaces()
                .Where(n => n.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                .Select(n => n.GetPhysicalAddress().ToString())
                .FirstOrDefault(a => !string.IsNullOrEmpty(a)) ?? string.Empty;

            using (var sha = SHA1.Create())
            {
                var hash = sha.ComputeHash(Encoding.UTF8.GetBytes(System.Environment.MachineName + "|" + mac));
                return string.Concat(hash.Select(b => b.ToString("X2")));
            }
        }

        /// <summary>
        /// Takes the licence from the licence server for the signed-in user. Returns true when the
        /// licence is held; the surveyor client holds none and needs none.
        /// </summary>
        public bool Start(IAccessManager accessManager)
        {
            if (LicenseMode == NovapointLicenseModeEnum.SurveyorClient)
            {
                return false;
            }

            if (Status == ConnectStatusEnum.AccessGranted)
            {
                return true;
            }

            Status = ConnectStatusEnum.AccessStarted;
            var server = new LicenseServer.LicenseServer();
            var user = accessManager?.CurrentUser?.SignInName ?? string.Empty;
            if (server.Checkout(ApplicationId, ProductID, ProductItemID, GetHardwareId(), user, out var daysRemaining, out var message))
            {
                DaysRemainingUntilExpired = daysRemaining;
                Status = ConnectStatusEnum.AccessGranted;
                return true;
            }

            m_Log.Warn($"License server refused a license for application {ApplicationId}: {message}");
            DaysRemainingUntilExpired = 0;
            Status = ConnectStatusEnum.NONE;
            return false;
        }

        /// <summary>Gives a held licence back to the licence server.</summary>
        public void Stop()
        {
            if (Status == ConnectStatusEnum.NONE)
            {
                return;
            }

            new LicenseServer.LicenseServer().Checkin(ApplicationId, ProductID, GetHardwareId());
            DaysRemainingUntilExpired = 0;
            Status = ConnectStatusEnum.NONE;
        }

        public void Dispose()
        {
            Stop();
        }
    }
}
