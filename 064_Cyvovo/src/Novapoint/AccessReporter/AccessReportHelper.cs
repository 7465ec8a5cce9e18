/*
 * Supplies the text and settings a report is built from: fixed labels for access status and
 * license mode, the machine's first IPv4 address, and service credentials. GetCredentials picks
 * the production or staging keys and config file from the current environment. It copies the file
 * key into unmanaged memory for the native options. When CredFromFile finds both encrypted values
 * in the config XML, it decrypts them with the source key through AccessReportEncoding.
 * AccessReportService.StartReport frees the unmanaged key block after its first native call.
 */
using System;
using System.Diagnostics.Eventing.Reader;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Xml.Linq;
using log4net;
using PhdlClient;
using Cyvovo.Core.AccessManagement;
using Cyvovo.Core.Application;
using Cyvovo.Novapoint.Core.Licensing;
using Cyvovo.Novapoint.Core.Toolkits;
using Cyvovo.Novapoint.Properties;

namespace Cyvovo.Novapoint.AccessReporter
{
    /// <summary>
    /// Report helper services
    /// </summary>
    public static class AccessReportHelper
    {
        /// <summary>
        /// Gets the access status.
        /// </summary>
        /// <param name="accessStatus">The access status.</param>
        /// <returns></returns>
        public static string GetAccessStatus(AccessStatus accessStatus)
        {
            // Maps each known AccessStatus to a fixed label. Any other value, such as an integer
            // cast to the enum, gives "No value".
            switch (accessStatus)
            {
                case AccessStatus.Error:
                    return "Error";
                case AccessStatus.Offline:
                    return "Offline";
                case AccessStatus.SignedIn:
                    return "SignedIn";
                case AccessStatus.SignedOut:
                    return "SignedOut";
                case AccessStatus.Undefined:
                    return "Undefined";
                default:
                    return "No value";
            }
        }

        /// <summary>
        /// Gets the license mode.
        /// </summary>
        /// <param name="licenseEnum">The license enum.</param>
        /// <returns></returns>
        public static string GetLicenseMode(NovapointLicenseModeEnum licenseEnum)
        {
            // Known license modes map to fixed labels. Anything else gives "No Value", spelled
            // with a capital V unlike GetAccessStatus.
            switch (licenseEnum)
            {
                case NovapointLicenseModeEnum.FlexLM:
                    return "Flex_LM";
                case NovapointLicenseModeEnum.Free:
                    return "FREE";
                case NovapointLicenseModeEnum.None:
                    return "NONE";
                case NovapointLicenseModeEnum.SaaS:
                    return "SAAS";
                default:
                    return "No Value";
            }
        }

        /// <summary>
        /// Gets the Ip address.
        /// </summary>
        /// <returns></returns>
        public static string GetIpAddress()
        {
            IPHostEntry hostEntry = null;

            // Get host name
            string hostName = Environment.MachineName;

            // If the machine name cannot be resolved, the exception from the DNS lookup propagates
            // to the caller.
            hostEntry = Dns.GetHostEntry(hostName);

            // Only IPv4
            string ipAddress = string.Empty;
            // Keeps the first InterNetwork (IPv4) address in resolver order and skips IPv6
            // entries. When no IPv4 address exists, the result stays an empty string.
            foreach (IPAddress addr in hostEntry?.AddressList)
            {
                if (addr.AddressFamily == AddressFamily.InterNetwork)
                {
                    ipAddress = Convert.ToString(addr);
                    break;
                }
            }

            return ipAddress;
        }

        /// <summary>
        /// These are the names read from the credentials config. Each smCred element carries a name
        /// attribute and a value attribute, and the entries named smUser and smPassword hold the
        /// Base64 ciphertexts.
        /// </summary>
        private const string SmUser = "smUser";
        private const string SmPw = "smPassword";
        private const string SmCred = "smCred";
        private const string Name = "name";
        private const string Value = "value";

        private static readonly ILog m_Log =
            LogManager.GetLogger(MethodBase.GetCurrentMethod()?.DeclaringType);

        /// <summary>
        /// options is updated in place through ref. mUrl returns the environment's SmartFlowUrl.
        /// </summary>
        internal static void GetCredentials(ref PhdlOptions options, out string mUrl)
        {
            // get encryption key and source config file for credentials decryption
            byte[] keyFile, keySource;
            string sourceCred = EnvironmentBase.AppPath;
            sourceCred += "\\Configuration";
            var env = Novapoint.Instance.Environment.EnvironmentInfo.Environment;
            // Any environment other than Production uses the staging keys and the staging config
            // file.
            if (env == Environments.Production)
            {
                keySource = System.Convert.FromBase64String(Settings.Default.SmKeyProduction);
                sourceCred += "\\service.production.config";
                keyFile = System.Convert.FromBase64String(Settings.Default.CyKeyProduction);
            }
            else
            {
                keySource = System.Convert.FromBase64String(Settings.Default.SmKeyStaging);
                sourceCred += "\\service.staging.config";
                keyFile = System.Convert.FromBase64String(Settings.Default.CyKeyStaging);
            }

            mUrl = Novapoint.Instance.Environment.EnvironmentInfo.SmartFlowUrl;

            // pack encryption key for c++
            options.EncryptionKey = System.Runtime.InteropServices.Marshal.AllocHGlobal(System.Runtime.InteropServices.Marshal.SizeOf<byte>(keyFile[0]) * keyFile.Length);
            // The block is sized as byte size times key length, so a 32-byte key gets 32 bytes. An
            // empty keyFile would already throw at keyFile[0] when sizing the allocation.
            System.Runtime.InteropServices.Marshal.Copy(keyFile, 0, options.EncryptionKey, keyFile.Length);

            // get encrypted and decrypt credentials
            // if file is found overwrite credentials
            if (CredFromFile(sourceCred, out var xUser, out var xPw))
            {
                // Username and password are overwritten only when both encrypted values were found
                // and are non-empty. Otherwise the options keep the values they already had.
                options.Username = AccessReportEncoding.DecryptString(keySource, xUser);
                options.Password = AccessReportEncoding.DecryptString(keySource, xPw);
            }
        }

        public static bool CredFromFile(string path, out string xUser, out string xPw)
        {
            xUser = string.Empty;
            xPw = string.Empty;

            try
            {
                if (!System.IO.File.Exists(path))
                {
                    m_Log.ErrorFormat("SmartFlow config file not found at {0}", path);
                    return false;
                }

                var xml = XDocument.Load(path);
                // ToDictionary throws on a duplicate name attribute or a missing one (a null key).
                // The catch below turns that into a logged error and false.
                var credDict = xml.Descendants(SmCred).ToDictionary(p => (string)p.Attribute(Name), p => (string)p.Attribute(Value));

                if (credDict.ContainsKey(SmUser) && credDict.ContainsKey(SmPw))
                {
                    xUser = credDict[SmUser];
                    xPw = credDict[SmPw];
                }

                // Returns true only when both values are present and non-empty. A file holding
                // just one of them yields false.
                return (!string.IsNullOrEmpty(xUser) && !string.IsNullOrEmpty(xPw));
            }
            catch (Exception ex)
            {
                // show SmartFlow Exception
                m_Log.Error(ex.Message);
                // On any exception the out values stay empty, as they were set at the top.
                return false;
            }
        }
    }
}
