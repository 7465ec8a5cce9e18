/*
 * Builds a new AccessManager from a license and an environment and runs its SetUp. The identifiers
 * passed depend on the license mode. The service list holds two configurations, a web sign-in
 * factory and a VPS factory, each with its own registry key. Their links share the host taken from
 * the environment's product services URL.
 */
using Cyvovo.Core.AccessManagement;
using Cyvovo.Novapoint.Core.Licensing;
using System.Security.Cryptography;
using System;
using System.Windows.Forms;
using System.Collections.Generic;

namespace Cyvovo.Novapoint.AccessManagement
{
  public class NovapointAccessManagerSetup
  {
    /// <summary>
    /// License-server and DEVELOP modes pass the license's identifiers and, after setup, hide the
    /// auto-login option through AccessManager.Instance. Surveyor-client mode passes "0" for all
    /// four identifiers and leaves that option alone. Any other mode throws.
    /// </summary>
    public void Setup(NovapointLicense license, NovapointEnvironment environment)
    {

      switch (license.LicenseMode)
      {
        case NovapointLicenseModeEnum.LicenseServerAccess:
          Setup(null, environment, license.ApplicationId, license.GetHardwareId(), license.ProductID,
            license.ProductItemID, license.EncryptSessionData);
          AccessManager.Instance.CurrentUiConfiguration.AutoLoginVisible = false;
          break;
        case NovapointLicenseModeEnum.DEVELOP:
          Setup(null, environment, license.ApplicationId, license.GetHardwareId(), license.ProductID,
            license.ProductItemID, license.EncryptSessionData);
          AccessManager.Instance.CurrentUiConfiguration.AutoLoginVisible = false;
          break;
        case NovapointLicenseModeEnum.SurveyorClient:
          Setup(null, environment, license.ApplicationId, "0", "0", "0", "0");
          break;
        default:
          throw new InvalidOperationException($"Unknown license mode [{license.LicenseMode}]");
      }
    }
    #region Setup methods
    // connection point of the base class for AccessManagerBase.Instance
    internal void Setup(Form mainForm,
        NovapointEnvironment environment,
        int appID,
        string hardwareId = "0",
        string requireAccessToProductID = "0",
        string requireAccessToProductItemID = "0",
        string encryptSessionData = "0")
    {
      // A fresh manager on every call. DEVELOP mode, read through Novapoint.Instance, hides
      // auto-login before SetUp runs.
      AccessManager manager = AccessManager.Create();

      if ( ( Novapoint.Instance != null ) &&
           ( Novapoint.Instance.NovapointLicense.LicenseMode == NovapointLicenseModeEnum.DEVELOP ) )
      {
        manager.CurrentUiConfiguration.AutoLoginVisible = false;
      }

      var webBrowserSignInConfiguration = SetupWebBrowserSignInConfiguration(environment);
      var vpsConfiguration = SetupVpsConfiguration(environment);
      var list = new List<IAccessServiceConfiguration>();
      list.Add(webBrowserSignInConfiguration);
      list.Add(vpsConfiguration);
      // The list order is the order in which LoadExternalLibraries registers the two factories.
      manager.SetUp(new AccessManagerConfiguration(appID, hardwareId,
          requireAccessToProductID, requireAccessToProductItemID, encryptSessionData,
          list, mainForm));
    }

    public static void InitAccessManager(NovapointLicense lic, NovapointEnvironment environment)
    {
      var accessManagerSetup = new NovapointAccessManagerSetup();
      accessManagerSetup.Setup(lic, environment);
    }

    #region  Internal methods
    internal IAccessServiceConfiguration SetupWebBrowserSignInConfiguration(NovapointEnvironment environment)
    {
      // The factory is named by type and assembly, and LoadExternalLibraries resolves it through
      // Type.GetType.
      return new AccessServiceConfiguration("Cyvovo.Novapoint.Core.AccessManagement.Web.AccessServiceFactory, Novapoint.Core.AccessManagement.Web",
        "Software\\Brimeto\\Novapoint\\Access\\Web")
      {
        ForgottenPasswordLink = SetupForgottenPasswordLink(environment),
        SignInIssuesLink = SetupSignInIssuesLink(environment),
      };
    }

    /// <summary>
    /// Same shape as the web configuration, with the VPS factory type and registry key.
    /// </summary>
    internal IAccessServiceConfiguration SetupVpsConfiguration(NovapointEnvironment environment)
    {
      string vaFactoryIdAsTypeFullName = @"Cyvovo.Novapoint.Core.AccessManagement.VPS.AccessServiceFactory, Novapoint.Core.AccessManagement.VPS";
      string vaRegistryKey = "Software\\Brimeto\\Novapoint\\Access\\VPS";

      var configuration = new AccessServiceConfiguration(vaFactoryIdAsTypeFullName, vaRegistryKey);

      configuration.ForgottenPasswordLink = SetupForgottenPasswordLink(environment);
      configuration.SignInIssuesLink = SetupSignInIssuesLink(environment);

      return configuration;
    }

    /// <summary>
    /// new Uri throws UriFormatException unless the product services URL is absolute; only its host
    /// is kept.
    /// </summary>
    internal IAccessLinkInfo SetupForgottenPasswordLink(NovapointEnvironment environment)
    {
      return new AccessLinkInfo
      {
        Host = new Uri( environment.EnvironmentInfo.ProductServicesUrl ).Host,
        Route = "BrimetoID/ResetPassword",
        UseSSL = true
      };
    }

    /// <summary>
    /// Same host as the password link, but no route is set.
    /// </summary>
    internal IAccessLinkInfo SetupSignInIssuesLink(NovapointEnvironment environment)
    {
      return new AccessLinkInfo
      {
        Host = new Uri( environment.EnvironmentInfo.ProductServicesUrl ).Host,
        UseSSL = true
      };
    }

    #endregion
    #endregion
  }
}
