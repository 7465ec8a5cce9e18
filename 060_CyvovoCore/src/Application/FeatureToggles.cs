/*
 * Holds boolean switches read once, at construction, from "_FeatureToggles.config" in the startup
 * folder. Each named property takes its value from the appSettings key of the same name, or a
 * fixed default when the file or key is missing, and a value that does not parse throws.
 * Separately, every appSettings entry is copied into a dictionary that IsEnabled and GetAllKeys
 * expose, so keys without a property can still be queried. OverrideValue changes named properties
 * afterwards but leaves that dictionary unchanged.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Reflection;
using log4net;

namespace Cyvovo.Core.Application
{
    public class FeatureToggles
    {
        /// <summary>
        /// Reads the file synchronously, so a named toggle that does not parse surfaces here as
        /// InvalidOperationException.
        /// </summary>
        public FeatureToggles()
        {
            SetInfoFromConfigFile();
        }

        /// <summary>
        /// The setters are private, so after construction only OverrideValue can change these
        /// properties.
        /// </summary>
        public bool UseDevExpressGridViews { get; private set; }

        public bool UseDevExDynamicQuery { get; private set; }

        public bool UseDevExPresentationSetup { get; private set; }

        public bool UseQuadriConfigurationUtilities { get; private set; }

        public bool UseUpdateService { get; private set; }

        public bool VolumeToolDevInfo { get; private set; }

        public bool EnableSecondLinearRefSystem { get; private set; }

        public bool NPRoadMaterialSplitting { get; private set; }

        public bool EnableDrawinglessTools { get; private set; }

        public bool Enable3DTiles { get; private set; }

        public bool UseDevExTaskGrid { get; private set; }

        public bool DwgEnableSubModel { get; private set; }

        public bool IfcEnableSubModel { get; private set; }

        public bool NPRoad_DesignObjects_Make3D { get; private set; }

        public bool StoreQuadriModelInSqlite { get; private set; }

        public bool ShowAllWindowsForTest { get; private set; }

        public bool EnableLiveSharing { get; private set; }

        public bool UseBreakdownStructure { get; private set; }

        public bool EnableConicCurves { get; private set; }

        public bool UseDevExPropertyView { get; private set; }

        public bool EnableGeosuiteBricks { get; private set; }

        public bool EnableIfc4X4 { get; private set; }

        public bool EnableNVDBAutoUpdateAttributes { get; private set; }

        public bool EnableMarkUpMode { get; private set; }

        public bool EnableBackgroundMap { get; private set; }

        public bool AllowDebugMode { get; private set; }

        /// <summary>
        /// Only UseDevExpressGridViews, UseDevExDynamicQuery, UseUpdateService and UseDevExTaskGrid
        /// default to true; every other named toggle defaults to false.
        /// </summary>
        private void SetInfoFromConfigFile()
        {
            System.Configuration.Configuration featureToggleConfig = LoadConfigFile();
            this.UseDevExpressGridViews = this.TryGet(featureToggleConfig, "UseDevExpressGridViews", true);
            this.UseDevExDynamicQuery = this.TryGet(featureToggleConfig, "UseDevExDynamicQuery", true);
            this.UseDevExPresentationSetup = this.TryGet(featureToggleConfig, "UseDevExPresentationSetup", false);
            this.UseQuadriConfigurationUtilities = this.TryGet(featureToggleConfig, "UseQuadriConfigurationUtilities", false);
            this.UseUpdateService = this.TryGet(featureToggleConfig, "UseUpdateService", true);
            this.VolumeToolDevInfo = this.TryGet(featureToggleConfig, "VolumeToolDevInfo", false);
            this.EnableSecondLinearRefSystem = this.TryGet(featureToggleConfig, "EnableSecondLinearRefSystem", false);
            this.NPRoadMaterialSplitting = this.TryGet(featureToggleConfig, "NPRoadMaterialSplitting", false);
            this.EnableDrawinglessTools = this.TryGet(featureToggleConfig, "EnableDrawinglessTools", false);
            this.Enable3DTiles = this.TryGet(featureToggleConfig, "Enable3DTiles", false);
            this.UseDevExTaskGrid = this.TryGet(featureToggleConfig, "UseDevExTaskGrid", true);
			this.DwgEnableSubModel = this.TryGet(featureToggleConfig, "DwgEnableSubModel", false);
			this.IfcEnableSubModel = this.TryGet(featureToggleConfig, "IfcEnableSubModel", false);
            this.NPRoad_DesignObjects_Make3D = this.TryGet(featureToggleConfig, "NPRoad_DesignObjects_Make3D", false);
            // This key has a suffix after the property name, so the file entry must use
            // "AllowDebugMode-7ac1", whereas OverrideValue takes the plain "AllowDebugMode".
            this.AllowDebugMode = this.TryGet(featureToggleConfig, "AllowDebugMode-7ac1", false);
            this.StoreQuadriModelInSqlite = this.TryGet(featureToggleConfig, "StoreQuadriModelInSqlite", false);
            this.ShowAllWindowsForTest = this.TryGet(featureToggleConfig, "ShowAllWindowsForTest", false);
            this.EnableLiveSharing = this.TryGet(featureToggleConfig, "EnableLiveSharing", false);
            this.UseBreakdownStructure = this.TryGet(featureToggleConfig, "UseBreakdownStructure", false);
            this.EnableConicCurves = this.TryGet(featureToggleConfig, "EnableConicCurves", false);
            this.UseDevExPropertyView = this.TryGet(featureToggleConfig, "UseDevExPropertyView", false);
            // The key read here is spelled "EnableGeousiteBricks", unlike the property name that
            // OverrideValue matches, so the file entry must use this spelling.
            this.EnableGeosuiteBricks = this.TryGet(featureToggleConfig, "EnableGeousiteBricks", false);
            this.EnableIfc4X4 = this.TryGet(featureToggleConfig, "EnableIfc4X4", false);
            this.EnableNVDBAutoUpdateAttributes = this.TryGet(featureToggleConfig, "EnableNVDBAutoUpdateAttributes", false);
            this.EnableMarkUpMode = this.TryGet(featureToggleConfig, "EnableMarkUpMode", false);
            this.EnableBackgroundMap = this.TryGet(featureToggleConfig, "EnableBackgroundMap", false);
            // Runs after the named toggles, so the dictionary receives every key, including those
            // already read into properties.
            this.LoadEnableItems(featureToggleConfig);
        }
		
		/// <summary>
		/// Matches the property name exactly and with case. An unknown name falls through the
		/// switch and changes nothing, and the IsEnabled dictionary keeps its loaded value either
		/// way.
		/// </summary>
		public void OverrideValue(string propertyName, bool value)
		{
			switch (propertyName)
			{
				case "UseDevExpressGridViews":
					this.UseDevExpressGridViews = value;
					break;
				case "UseDevExDynamicQuery":
					this.UseDevExDynamicQuery = value;
					break;
				case "UseDevExPresentationSetup":
					this.UseDevExPresentationSetup = value;
					break;
				case "UseQuadriConfigurationUtilities":
					this.UseQuadriConfigurationUtilities = value;
					break;
				case "UseUpdateService":
					this.UseUpdateService = value;
					break;
				case "VolumeToolDevInfo":
					this.VolumeToolDevInfo = value;
					break;
				case "EnableSecondLinearRefSystem":
					this.EnableSecondLinearRefSystem = value;
					break;
				case "NPRoadMaterialSplitting":
					this.NPRoadMaterialSplitting = value;
					break;
				case "EnableDrawinglessTools":
					this.EnableDrawinglessTools = value;
					break;
				case "Enable3DTiles":
					this.Enable3DTiles = value;
					break;
				case "UseDevExTaskGrid":
					this.UseDevExTaskGrid = value;
					break;
				case "DwgEnableSubModel":
					this.DwgEnableSubModel = value;
					break;
				case "IfcEnableSubModel":
					this.IfcEnableSubModel = value;
					break;
				case "NPRoad_DesignObjects_Make3D":
					this.NPRoad_DesignObjects_Make3D = value;
					break;
				case "AllowDebugMode":
					this.AllowDebugMode = value;
					break;
				case "StoreQuadriModelInSqlite":
					this.StoreQuadriModelInSqlite = value;
					break;
				case "ShowAllWindowsForTest":
					this.ShowAllWindowsForTest = value;
					break;
				case "EnableLiveSharing":
					this.EnableLiveSharing = value;
					break;
				case "UseBreakdownStructure":
					this.UseBreakdownStructure = value;
					break;
				case "EnableConicCurves":
					this.EnableConicCurves = value;
					break;
				case "UseDevExPropertyView":
					this.UseDevExPropertyView = value;
					break;
				case "EnableGeosuiteBricks":
					this.EnableGeosuiteBricks = value;
					break;
				case "EnableIfc4X4":
					this.EnableIfc4X4 = value;
					break;
				case "EnableNVDBAutoUpdateAttributes":
					this.EnableNVDBAutoUpdateAttributes = value;
					break;
				case "EnableMarkUpMode":
					this.EnableMarkUpMode = value;
					break;
				case "EnableBackgroundMap":
					this.EnableBackgroundMap = value;
					break;
			}
		}

        private void LoadEnableItems(System.Configuration.Configuration config)
        {
            // A null configuration, which comes from a missing file, leaves the dictionary empty.
            KeyValueConfigurationCollection col = config?.AppSettings?.Settings;
            
            if (col == null)
            {
                return;
            }

            foreach (KeyValueConfigurationElement item in col)
            {
                // The first occurrence of a key wins, and later duplicates are skipped.
                if (this.m_enableItems.ContainsKey(item.Key))
                {
                    continue;
                }

                bool value;
                // Unlike TryGet, a value that does not parse, such as "1" or "yes", is stored as
                // false instead of throwing.
                if (!Boolean.TryParse(item.Value, out value))
                {
                    value = false;
                }

                this.m_enableItems.Add(item.Key, value);
            }
        }

        /// <summary>
        /// Filled once at construction from every appSettings entry; no other code writes to it.
        /// </summary>
        private readonly Dictionary<string, bool> m_enableItems = new Dictionary<string, bool>();

        /// <summary>
        /// Keys that are not present in the file give false.
        /// </summary>
        public bool IsEnabled(string key)
        {
            bool value = false;
            if (this.m_enableItems.TryGetValue(key, out value))
            {
                return value;
            }

            return false;
        }

        /// <summary>
        /// Returns a new list, so changes to it do not affect the toggles.
        /// </summary>
        public List<string> GetAllKeys()
        {
            return this.m_enableItems.Keys.ToList();
        }

        /// <summary>
        /// Returns null when the file is missing, and TryGet and LoadEnableItems treat null as "use
        /// the defaults".
        /// </summary>
        private System.Configuration.Configuration LoadConfigFile()
        {
            string filePath = System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "_FeatureToggles.config");
            if (!System.IO.File.Exists(filePath))
            {
                m_Log.Info($"Feature toggle settings file '{filePath}' does not exist, using default values.");
                return null;
            }

            ExeConfigurationFileMap fileMap = new ExeConfigurationFileMap { ExeConfigFilename = filePath  };
            m_Log.Info($"Loading feature toggle settings from '{filePath}'.");
            return ConfigurationManager.OpenMappedExeConfiguration(fileMap, ConfigurationUserLevel.None);
        }

        /// <summary>
        /// A null configuration or a missing key gives defaultValue. A present value must parse as
        /// true or false in any case, so "1" throws InvalidOperationException and stops
        /// construction.
        /// </summary>
        private bool TryGet(System.Configuration.Configuration config, string key, bool defaultValue)
        {
            // The ?. operator short-circuits the whole chain when config is null, so setting
            // becomes null and the default is used.
            KeyValueConfigurationElement setting = config?.AppSettings.Settings[key];
            if (setting == null)
            {
                return defaultValue;
            }

            if (!bool.TryParse(setting.Value, out bool value))
            {
                throw new InvalidOperationException($"Feature toggle with key '{key}' could not be parsed into a bool.");
            }

            return value;
        }

        private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    }
}
