using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using log4net;
using Cyvovo.Core.Actions;

namespace Cyvovo.Core.Application {
  /// <summary>
  /// Every value comes from one configuration file per environment, read once in the constructor
  /// and never reloaded.
  /// </summary>
  public class EnvironmentInfo {
    private static readonly log4net.ILog m_Log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

    public EnvironmentInfo(Environments type) {
      Environment = type;
      m_Log.Info(String.Format("Started in environment '{0}'.", type));

      // A missing file, a missing required key or an unparseable value throws out of the
      // constructor, so no partly filled instance is returned.
      SetInfoFromConfigFile();
    }

    /// <summary>
    /// The environment being used.
    /// </summary>
    public Environments Environment { get; private set; }

    /// <summary>
    /// The name of the environment config file.
    /// </summary>
    public string Filename { get; private set; }


    public struct ServerInfo {
      public bool UseSSL;
      public string Host;
      public string AppName;
      public string Port; // NOTE: We keep this as a string so as not to change the existing behaviors of the code that read its value (initially from config file.)
    }

    /// <summary>
    ///  The Cloud Server URL key/value pairs being used.
    /// </summary>
    public ServerInfo EU_QuadriCloudServer { get; private set; }
    public ServerInfo US_QuadriCloudServer { get; private set; }

    /// <summary>
    /// The TCP server URL being used.
    /// </summary>
    public string TcpsUrl { get; private set; }

    /// <summary>
    /// The QuadriForBrowser URL being used.
    /// </summary>
    public string QuadriForBrowserUrl { get; private set; }

    /// <summary>
    /// The QuadriMaps URL being used.
    /// </summary>
    public string QuadriMapsUrl { get; private set; }

    /// <summary>
    /// The Product Services URL being used.
    /// </summary>
    public string ProductServicesUrl { get; private set; }

    /// <summary>
    /// The Quadri Configuration URL being used.
    /// </summary>
    public string QuadriConfigurationUrl { get; private set; }

    /// <summary>
    /// The Quadri Configuration FrontEnd URL being used.
    /// </summary>
    public string QuadriConfigurationFrontEndUrl { get; private set; }

    /// <summary>
    /// The Brimeto Connect Api URL being used.
    /// </summary>
    public string BrimetoConnectApiUrl { get; private set; }

    /// <summary>
    /// The Brimeto Connect Topics URL being used.
    /// </summary>
    public string BrimetoConnectTopicsUrl { get; private set; }

    /// <summary>
    /// The Quest Api URL being used.
    /// </summary>
    public string QuestApiUrl { get; private set; }

    /// <summary>
    /// The "QuadriDirect DataOceanEnvironment" being used.
    /// </summary>
    public bool DataOceanStaging { get; private set; }

    /// <summary>
    /// The "QuadriDirect BrimetoIdEnvironment" being used.
    /// </summary>
    public bool BrimetoIdStaging { get; private set; }

    /// <summary>
    /// The Brimeto ID (identity service) address the sign-in talks to.
    /// </summary>
    public string BrimetoIdUrl { get; private set; }

    /// <summary>
    /// The Analytics Service Identifier being used.
    /// </summary>
    public string AnalyticsServiceIdentifier { get; private set; }

    /// <summary>
    /// The Google Analytics Measurement ID being been used.
    /// </summary>
    public string AnalyticsMeasurementID { get; private set; }

    /// <summary>
    /// The Gainsight GTM tag being been used.
    /// </summary>
    public string GainsightTagKey { get; private set; }

    /// <summary>
    /// The status page URL being used.
    /// </summary>
    public string StatusPageUrl { get; private set; }

    /// <summary>
    /// The live sharng URL being used.
    /// </summary>
    public string LiveSharingUrl { get; private set; }

    /// <summary>
    /// The feedback site URL being used.
    /// </summary>
    public string SmartFlowUrl { get; private set; }

    /// <summary>
    /// The my brimeto subscription page URL being used.
    /// </summary>
    public string MyBrimetoSubscriptionsUrl { get; private set; }

    /// <summary>
    /// This string is shown as text in the side panel, as well as the "About" dialog.
    /// </summary>
    public string EnvironmentText {
      get
      {
        string environmentTextString;
        switch (Environment)
        {
          case Environments.Default:
            environmentTextString = string.Empty;
            break;
          case Environments.QA:
          case Environments.Staging:
          case Environments.Production:
            environmentTextString = string.Format("Cloud Environment: {0}", Environment);
            break;
          default:
            environmentTextString = string.Format("Cloud Environment: ?? ({0})", Environment);
            break;
        }

        // The null-conditional treats debug settings that are not yet set as debug mode off.
        if (ApplicationBase.Instance.DebugSettings?.ShowDeveloperInfo ?? false)
          environmentTextString += " (DebugMode)";

        return environmentTextString;
      }
    }

    /// <summary>
    /// This method sets the info based on the environment that has been set.
    /// </summary>
    private void SetInfoFromConfigFile() {
      System.Configuration.Configuration config = LoadConfigFile();
      Filename = config.FilePath;

      //
      // Quadri Cloud
      //
      EnvironmentInfo.ServerInfo server = new EnvironmentInfo.ServerInfo();
      // Boolean.Parse accepts only "True" or "False" in any letter case; any other text throws
      // FormatException.
      server.UseSSL = Boolean.Parse(GetOrThrow(config, "EU_QuadriCloudUseSSL"));
      server.Host = GetOrThrow(config, "EU_QuadriCloudHost");
      server.AppName = GetOrThrow(config, "EU_QuadriCloudAppName");
      server.Port = GetOrThrow(config, "EU_QuadriCloudPort");
      EU_QuadriCloudServer = server;

      // ServerInfo is a struct, so EU_QuadriCloudServer holds its own copy and reusing server for
      // the US values leaves it unchanged.
      server.UseSSL = Boolean.Parse(GetOrThrow(config, "US_QuadriCloudUseSSL"));
      server.Host = GetOrThrow(config, "US_QuadriCloudHost");
      server.AppName = GetOrThrow(config, "US_QuadriCloudAppName");
      server.Port = GetOrThrow(config, "US_QuadriCloudPort");
      US_QuadriCloudServer = server;

      //
      // TCP server, QfB, QM and other service URLs
      //
      TcpsUrl = GetOrThrowUrl(config, "VPSServerUrl");
      QuadriForBrowserUrl = GetOrThrowUrl(config, "QuadriForBrowserUrl");
      QuadriMapsUrl = GetOrThrowUrl(config, "QuadriMapsUrl");
      ProductServicesUrl = GetOrThrowUrl(config, "ProductServicesUrl");
      QuadriConfigurationUrl = GetOrThrowUrl(config, "QuadriConfigurationUrl");
      QuadriConfigurationFrontEndUrl = GetOrThrowUrl(config, "QuadriConfigurationFrontEndUrl");
      BrimetoConnectApiUrl = GetOrThrowUrl(config, "BrimetoConnectApiUrl");
      BrimetoConnectTopicsUrl = GetOrThrowUrl(config, "BrimetoConnectTopicsUrl");
      QuestApiUrl = GetOrThrowUrl(config, "QuestApiUrl");

      // Data Ocean environment (staging or production)
      string dataOceanEnvironment = GetOrThrow(config, "DataOceanEnvironment");
      // The comparison is exact and case-sensitive; any value other than these two throws.
      if (dataOceanEnvironment == "Production") {
        DataOceanStaging = false;
      } else if (dataOceanEnvironment == "Staging") {
        DataOceanStaging = true;
      } else {
        throw new InvalidOperationException("Unsupported Data Ocean environment '" + dataOceanEnvironment + "'.");
      }

      // Brimeto ID environment (staging or production)
      string brimetoIdEnvironment = GetOrThrow(config, "BrimetoIdEnvironment");
      if (brimetoIdEnvironment == "Production") {
        BrimetoIdStaging = false;
      } else if (brimetoIdEnvironment == "Staging") {
        BrimetoIdStaging = true;
      } else {
        throw new InvalidOperationException("Unsupported Brimeto ID environment '" + brimetoIdEnvironment + "'.");
      }

      BrimetoIdUrl = GetOrThrow(config, "BrimetoIdUrl");

      // Analytics service identifier
      AnalyticsServiceIdentifier = GetOrThrow(config, "AnalyticsServiceIdentifier");

      AnalyticsMeasurementID = GetOrThrow(config, "AnalyticsMeasurementID");

      GainsightTagKey = GetOrThrow(config, "GainsightTagKey");

      // Optional keys fall back to an empty string and, unlike the required URLs, get no trailing
      // slash.
      SmartFlowUrl = "";
      if (config.AppSettings.Settings["SmartFlowUrl"] != null) {
      SmartFlowUrl = config.AppSettings.Settings["SmartFlowUrl"].Value;
      }

      StatusPageUrl = "";
      if (config.AppSettings.Settings["StatusPageUrl"] != null) {
        StatusPageUrl = config.AppSettings.Settings["StatusPageUrl"].Value;
      }

      // This key is required, but its value is kept as is, without the trailing-slash step of
      // GetOrThrowUrl.
      LiveSharingUrl = GetOrThrow(config, "LiveSharingUrl");

      MyBrimetoSubscriptionsUrl = "";
      if (config.AppSettings.Settings["MyBrimetoSubscriptionsUrl"] != null) {
        MyBrimetoSubscriptionsUrl = config.AppSettings.Settings["MyBrimetoSubscriptionsUrl"].Value;
      }
    }

    private System.Configuration.Configuration LoadConfigFile() {
      // Example: for Environments.Staging this is "<startup
      // folder>\Configuration\Environment.Staging.config".
      string environmentFilename = Path.Combine(System.Windows.Forms.Application.StartupPath, "Configuration", string.Format("Environment.{0}.config", Environment));

      if (!System.IO.File.Exists(environmentFilename)) {
        throw new InvalidOperationException("Configuration file '" + environmentFilename + "' not found.");
      }

      // Mapping the file lets it be read through the standard appSettings API instead of the
      // executable's own config; ConfigurationUserLevel.None adds no per-user file.
      ExeConfigurationFileMap map = new ExeConfigurationFileMap {
        ExeConfigFilename = environmentFilename,
      };

      m_Log.Info("Loading environment specific settings from '" + environmentFilename + "'.");
      return ConfigurationManager.OpenMappedExeConfiguration(map, ConfigurationUserLevel.None);
    }

    private string GetOrThrow(System.Configuration.Configuration config, string key) {
      // A missing key gives null through ?. and throws below; a key present with an empty value is
      // returned as is.
      string result = config.AppSettings.Settings[key]?.Value;
      if (result == null) {
        throw new KeyNotFoundException("Key '" + key + "' not found in configuration file '" + config.FilePath + "'.");
      }

      return result;
    }

    /// <summary>
    /// Example: a value ending in "/api" becomes "/api/"; a value already ending in "/" is returned
    /// unchanged.
    /// </summary>
    private string GetOrThrowUrl(System.Configuration.Configuration config, string key) {
      string result = GetOrThrow(config, key);

      // Ensure the URL ends with a forward slash so it can be used as the base address.
      if (!result.EndsWith("/")) {
        result += "/";
      }

      return result;
    }
  }
}
