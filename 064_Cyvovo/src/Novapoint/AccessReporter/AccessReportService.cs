/*
 * Builds one report for a single access result and sends it through the native Phdl client. The
 * constructor captures the current license and access result and prepares the options. Those
 * options first go to Phdl.IO; AccessReportHelper then adds the URL, credentials and unmanaged
 * key, and the product name and version come from the WinForms application. StartReport passes the
 * options to Phdl.IC, frees the key, sets info fields with Phdl.SIF, calls Phdl.SDOTF and ends
 * with Phdl.PIC.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.Eventing.Reader;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using log4net;
using PhdlClient;
using Cyvovo.Core.AccessManagement;
using Cyvovo.Core.Application;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.Licensing;
using Cyvovo.Novapoint.Core.Toolkits;

namespace Cyvovo.Novapoint.AccessReporter
{
    /// <summary>
    /// Report service interface
    /// </summary>
    /// <remarks>
    ///   <threadsafety static="false" instance="false"/>
    /// </remarks>
    public class AccessReportService
    {
        private Phdl.SDOTFACallback m_SDOTFACall;
        private NovapointLicense m_AvailableLicense;
        private IAccessResult m_CurrentAccessResult;
        private PhdlOptions m_PhdlOptions;

        private static readonly ILog m_Log =
            LogManager.GetLogger(MethodBase.GetCurrentMethod()?.DeclaringType);

        /// <summary>
        /// The license is read once here, so a license change after construction is not reflected.
        /// AccessReportManager creates a fresh service for each report.
        /// </summary>
        internal AccessReportService(IAccessResult accessResult)
        {
            m_AvailableLicense = Novapoint.Instance.NovapointLicense;
            m_CurrentAccessResult = accessResult;
            m_PhdlOptions = InitializeSettings();
            m_SDOTFACall = SDOTFACall;
        }


        internal PhdlOptions InitializeSettings()
        {
            PhdlOptions options = new PhdlOptions();
            int result = Phdl.IO(ref options);

            string mUrl;
            // GetCredentials allocates the encryption key in unmanaged memory, and StartReport
            // frees it. Each options value is therefore meant for a single StartReport.
            AccessReportHelper.GetCredentials(ref options, out mUrl);
            // Exactly one server URL is passed: the count is an IntPtr set to 1, and the array is
            // built from the single environment URL.
            options.NumberOfServerUrls = (IntPtr) 1;
            options.ArrayOfServerUrls = Phdl.StringArrayToIntPtr(new string[] { mUrl });
            options.ProductName = System.Windows.Forms.Application.ProductName;
            options.ProductVersion = System.Windows.Forms.Application.ProductVersion;
            return options;
        }

        //Action when access to smartflow server is performed
        private static void SDOTFACall(int success, IntPtr param)
        {   
            // A success value of exactly 1 is printed as true and any other value as false, to
            // debug output only.
            var codeMessage =  success == 1 ? "true" : "false" ;
            System.Diagnostics.Debug.WriteLine("success :" + codeMessage);
        }

        /// <summary>
        /// Start the report towards the Smart Flow Service
        /// </summary>
        /// <param name="accessResult">Optional access result.</param>
        public void StartReport(IAccessResult accessResult = null)
        {
            int retCode = Phdl.IC(ref m_PhdlOptions);
            // This frees the key block allocated during InitializeSettings, after Phdl.IC has
            // received the options. The options must not be passed on again afterwards.
            Marshal.FreeHGlobal(m_PhdlOptions.EncryptionKey);

            retCode = Phdl.SIF(EnumPhdlInfoField.EventType, 0);

            // An explicit accessResult takes precedence over the one captured at construction.
            // When both are null, no Custom1 field is set.
            if (accessResult != null)
            {
                retCode = Phdl.SIF(EnumPhdlInfoField.Custom1, "AccessResult: " + AccessReportHelper.GetAccessStatus(accessResult.Status));
            }
            else if (m_CurrentAccessResult != null)
            {
                retCode = Phdl.SIF(EnumPhdlInfoField.Custom1, "AccessResult: " + AccessReportHelper.GetAccessStatus(m_CurrentAccessResult.Status));
            }

            //send license info
            if (m_AvailableLicense != null)
            {
                // License fields are sent only when a license was available at construction. The
                // user's ID and sign-in name are added only when a user is also signed in.
                string licenseInfo = "License information: mode: " + AccessReportHelper.GetLicenseMode(m_AvailableLicense.LicenseMode) + " Product Item Id: " + m_AvailableLicense.ProductItemID + " Application Version: " + ApplicationBase.ApplicationVersion;
                Phdl.SIF(EnumPhdlInfoField.ValidLicenseInfo, licenseInfo);
                Phdl.SIF(EnumPhdlInfoField.LicenseType, AccessReportHelper.GetLicenseMode(m_AvailableLicense.LicenseMode));
                if (ApplicationBase.AccessManager.CurrentUser != null)
                {
                    Phdl.SIF(EnumPhdlInfoField.LicenseSerialNumber, ApplicationBase.AccessManager.CurrentUser.ID);
                    Phdl.SIF(EnumPhdlInfoField.LicensedTo, ApplicationBase.AccessManager.CurrentUser.SignInName);
                }
            }

            //get and send last accessed binder file name information
            var infos = RecentlyUsed.RecentlyUsedBinders;
            if (infos != null && infos.Count >= 1)
            {
                // Only the first entry of RecentlyUsedBinders is sent.
                string lastAccessed = infos.First().Path;
                retCode = Phdl.SIF(EnumPhdlInfoField.LastAccessedFile, lastAccessed);
            }

            // 0 from SDOTF counts as success and any positive code is logged as an error. Negative
            // values pass without a log entry.
            var webResult = Phdl.SDOTF();

            //result 0 is ok, anyting above is an error
            if (webResult > 0)
            {
                m_Log.ErrorFormat("Unable to get licence info, code: {0}", webResult);
            }

            Task.Delay(1000);
            Phdl.PIC();
        }
    }
}
