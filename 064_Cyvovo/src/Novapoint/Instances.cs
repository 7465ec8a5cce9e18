/*
 * Reads and writes per-user registry settings for the AutoCAD integration and the DCM connection,
 * and defines a plain result holder for version checks. WindowsRegistryHandler's static members
 * each open their own key under HKEY_CURRENT_USER, so calls need no particular order. The readers
 * fall back to 0, false or a default port when a key or value is absent. SetDCMConnect writes the
 * port that DcmConnectPort later reads back.
 */
using System;
using System.Reflection;
using Microsoft.Win32;

namespace Cyvovo.Novapoint
{
    internal class VPSVersionCheck
    {
        /// <summary>
        /// Starts in the "nothing to report" state: all flags false and an empty version text.
        /// </summary>
        public VPSVersionCheck()
        {
            NewVersionAvailable = false;
            ProductStopped = false;
            ForceUpdate = false;
            VersionText = string.Empty;
        }

        public bool NewVersionAvailable { get; set; }
        public bool ProductStopped { get; set; }
        public bool ForceUpdate { get; set; }
        public string VersionText { get; set; }

        public override string ToString()
        {
            return string.Format("Returned: {0} [new:{1}, force:{2}, stopped:{3}]", VersionText, NewVersionAvailable, ForceUpdate, ProductStopped);
        }
    }

    internal class WindowsRegistryHandler
    {
        /// <summary>
        /// Computed once, when the type is first used, from the AutoCAD version reported by
        /// Novapoint.Instance, so every member that uses it reads the same versioned key.
        /// </summary>
        internal static readonly string KernelServicesKey = string.Format(@"Software\Brimeto\Novapoint\{0}\NP_Acad\Kernel Services", Novapoint.Instance.Environment.AcadVersion);

        private static readonly log4net.ILog m_Log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private const string AUTOCAD_INSTALLED_KEY = @"AutoCAD Registry Key - x64";
        private const string AUTOCAD_PID_KEY = @"AcadPID";

        private const string DCMCONNECT_KEY = @"Software\Brimeto\Novapoint\DCMConnect";
        private const string DCMCONNECT_KEY_VALUE = "DCMConnect19";

        private const string DCMPORT_KEY_VALUE = "DCMPort";
        private const ushort DCMPORT_DEFAULTVALUE = 49152;

        public static int LastAutoCadPID
        {
            get
            {
                try
                {
                    // Returns 0 when the key or value is missing; any exception, such as a value
                    // stored as a string that fails the int cast, is logged and also yields 0.
                    using (
                        RegistryKey userPointManagerKey = Registry.CurrentUser.OpenSubKey(KernelServicesKey)
                        )
                    {
                        if (userPointManagerKey != null)
                        {
                            object value = userPointManagerKey.GetValue(AUTOCAD_PID_KEY);

                            if (value != null)
                            {
                                return (int)value;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    m_Log.Error("Exception reading last AutoCad PID.", ex);
                }
                return 0;
            }
        }

        public static bool AutoCadInstalled
        {
            get
            {
                // Unlike LastAutoCadPID, there is no try/catch here, so registry exceptions reach
                // the caller.
                using (
                    RegistryKey userPointManagerKey =
                        Registry.CurrentUser.OpenSubKey(KernelServicesKey))
                {
                    if (userPointManagerKey != null)
                    {
                        object value = userPointManagerKey.GetValue(AUTOCAD_INSTALLED_KEY);
                        // True only when the value exists and its text is non-empty.
                        return value != null && !string.IsNullOrEmpty(value.ToString());
                    }
                }
                return false;
            }
        }

        public static ushort DcmConnectPort
        {
            get
            {
                using (
                    RegistryKey dcmConnected = Registry.CurrentUser.OpenSubKey(DCMCONNECT_KEY))
                {
                    if (dcmConnected == null)
                    {
                        return DCMPORT_DEFAULTVALUE;
                    }

                    ushort port;
                    // The default is used when the key exists but the value is missing, or when
                    // the text is not a valid ushort; for example, a stored 70000 exceeds 65535,
                    // fails TryParse and gives 49152.
                    return !ushort.TryParse(dcmConnected.GetValue(DCMPORT_KEY_VALUE, DCMPORT_DEFAULTVALUE).ToString(),
                        out port)
                        ? DCMPORT_DEFAULTVALUE
                        : port;
                }
            }
        }

        public static ushort DcmDefaultPortNumber
        {
            get { return DCMPORT_DEFAULTVALUE; }
        }

        public static void SetDCMConnect(int connectValue, int portNumber)
        {
            // Creates the key first so the writable open below can succeed on a first run.
            if (Registry.CurrentUser.OpenSubKey(DCMCONNECT_KEY) == null)
            {
                Registry.CurrentUser.CreateSubKey(DCMCONNECT_KEY);
            }


            using (RegistryKey dcmConnected = Registry.CurrentUser.OpenSubKey(DCMCONNECT_KEY, true))
            {
                if (dcmConnected != null)
                {
                    dcmConnected.SetValue(DCMCONNECT_KEY_VALUE, connectValue);
                    // Stored as an int, so a port outside 0 to 65535 can be written but reads back
                    // as the default.
                    dcmConnected.SetValue(DCMPORT_KEY_VALUE, portNumber);
                }
            }
        }
    }
}
