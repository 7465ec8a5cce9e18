/*
 * Discovers import/export format adapters from XML config files under the application's
 * Plugins\ImportExport folder and keeps them in a registry keyed by the full type name of each
 * adapter. UpdateSupportedPluginFormats collects the *Config.xml files and lets files in a
 * subfolder named after the current country code replace same-named general files or join the
 * list. It then reads each file with ImExSectionHandler and registers the first adapter the file
 * yields. Lookups by format name, filter or extension scan the Adapters snapshot. Unlike
 * ConverterManager, the registry throws on null arguments instead of ignoring them.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reflection;
using log4net;
using Cyvovo.Core.Application;
using Cyvovo.Core.Configuration;
using Cyvovo.Core.IO.IE;
using Cyvovo.Core.Plugins;

namespace Cyvovo.Core.IO
{
    /// <summary>
    /// Section-read arguments that also carry the options file path resolved for the config file
    /// being read.
    /// </summary>
    internal class ImExArgs : SectionReadArgs
    {
        public string OptionsFileName { get; set; }
    }

    public class ImExAdapterManager : IServiceManager
    {
        /// <summary>
        /// Country code of the current environment, used both as the name of the override subfolder
        /// and as a substring test on config paths.
        /// </summary>
        private static string CurrentConfigString => ApplicationBase.Instance.Environment.CountryCode;

        #region Plugin/Adapter Management
        public void UpdateSupportedPluginFormats()
        {
            var pluginSectionHandler = new ImExSectionHandler();
            if (!Directory.Exists(ImportExportPluginFolder))
            {
                return;
            }

            {
                var files = ConfigurationFileToolkit.FindAppFiles(ImportExportPluginFolder, "*Config.xml", true);

                // Country-specific overrides live in a subfolder named after the country code.
                var userConfigDirectory = Path.Combine(ImportExportPluginFolder, CurrentConfigString);

                var configFiles = ConfigurationFileToolkit.FindAppFiles(userConfigDirectory, "*Config.xml", true);
                foreach (var configFile in configFiles)
                {
                    var currentConfigFile = configFile;
                    var pluginName = Path.GetFileName(configFile);
                    var pluginConfigA = Path.Combine(ImportExportPluginFolder, pluginName);

                    // A country file whose general counterpart sits directly in the plugin folder
                    // takes that file's place in the list, which keeps the list order; any other
                    // country file is appended as an extra plugin.
                    if (files.Contains(pluginConfigA))
                    {
                        var pluginConfigAIndex = files.FindIndex(delegate (string path) { return Path.GetFileName(path) == Path.GetFileName(currentConfigFile); });
                        if (pluginConfigAIndex >= 0)
                        {
                            files[pluginConfigAIndex] = configFile;
                        }
                    }
                    else
                    {
                        files.Add(configFile);
                    }
                }

                //LoadAdapters
                foreach (var file in files)
                {
                    var uFile = file;
                    // Options are resolved from the general folder, so a country config path is
                    // mapped back to the same file name in the plugin folder, while the config
                    // itself is still read from the country path. The test is a plain substring
                    // match on the whole path.
                    if (file.Contains(CurrentConfigString))
                    {
                        var ufn = Path.GetFileName(file);
                        uFile = Path.Combine(ImportExportPluginFolder, ufn);
                    }
                    var args = new ImExArgs { OptionsFileName = GetAdapterOptionsFileName(uFile) };
                    var list = pluginSectionHandler.Read(file, args);
                    // Only the first item read from each file is considered, and only if it is an
                    // ImExFormatAdapterBase.
                    if (list.Count > 0)
                    {
                        var adapter = list[0] as ImExFormatAdapterBase;
                        if (adapter != null)
                            RegisterAdapter(adapter);
                    }
                }
            }
        }

        /// <summary>
        /// Example: folder\IfcConfig.xml has base name IfcConfig; the last 6 characters are cut
        /// off, leaving Ifc, which gives folder\IfcOptions.xml. If that file exists and
        /// folder\&lt;country&gt;\IfcOptions.xml also exists, the country file is returned. If the
        /// general options file is missing, an empty string is returned even when a country file
        /// exists.
        /// </summary>
        private static string GetAdapterOptionsFileName(string filename)
        {
            var optionsFileName = string.Empty;
            var settingsFilenameBase = Path.GetFileNameWithoutExtension(filename);
            if (settingsFilenameBase != null)
            {
                var directory = Path.GetDirectoryName(filename);
                if (directory != null)
                {
                    var generalOptionsPath = Path.Combine(directory, settingsFilenameBase.Substring(0, settingsFilenameBase.Length - "Config".Length) + "Options.xml");

                    if (File.Exists(generalOptionsPath))
                    {
                        // check if config country specific dir exists. 
                        var optionsFilePathForCountry = Path.Combine(directory, CurrentConfigString, Path.GetFileName(generalOptionsPath));
                        if (File.Exists(optionsFilePathForCountry))
                        {
                            m_Log.DebugFormat("Adapter Options FileName: {0}", optionsFilePathForCountry);
                            optionsFileName = optionsFilePathForCountry;
                        }
                        else
                        {
                            m_Log.DebugFormat("Adapter Options FileName: {0}", generalOptionsPath);
                            optionsFileName = generalOptionsPath;
                        }
                    }
                }
            }
            return optionsFileName;
        }

        /// <summary>
        /// Case-insensitive exact match that returns the first hit in the order the registry
        /// enumerates, or null.
        /// </summary>
        public ImExFormatAdapterBase FindAdapterWithSupportedFormatName(string formatName)
        {
            foreach (var adapter in Adapters)
            {
                if (string.Compare(adapter.SupportedFormatName, formatName, true) == 0)
                    return adapter;
            }
            return null;
        }

        public ImExFormatAdapterBase FindAdapterWithFilter(string filter)
        {
            var adapters = Adapters;
            foreach (var adapter in adapters)
            {
                if (string.Compare(adapter.Filter, filter, true) == 0)
                    return adapter;
            }
            return null;
        }

        /// <summary>
        /// Leaves the check of the filter's extensions to each adapter and returns the first one
        /// that accepts all of them, or null.
        /// </summary>
        public ImExFormatAdapterBase FindAdapterFromFilterExtensions(string ffilter)
        {
            return Adapters.FirstOrDefault(adapter => adapter.IsAllFilterExtensionsSupported(ffilter));
        }

        public List<ImExFormatAdapterBase> FindAdaptersForExtension(string extension)
        {
            var results = new List<ImExFormatAdapterBase>();
            var ext = extension;
            // Accepts the extension with or without a leading dot: .ifc and ifc both become ifc.
            if (ext.Length > 0 && ext[0] == '.')
                ext = ext.Substring(1);
            var adapters = Adapters;
            foreach (var adapter in adapters)
            {
                if (adapter.IsExtensionSupported(ext))
                {
                    results.Add(adapter);
                }
            }
            return results;
        }

        /// <summary>
        /// The key is the adapter's runtime type, so a second adapter of the same class replaces
        /// the first.
        /// </summary>
        public void RegisterAdapter(ImExFormatAdapterBase adapter)
        {
            if (adapter == null)
                return;
            AddService(adapter.GetType(), adapter);
            m_Log.InfoFormat($"Register Adapter {adapter.DisplayName} [{string.Join(",", adapter.SupportedExtensions)}]");
        }

        #endregion

        /// <summary>
        /// list of all registred ImportExport Adapters
        /// </summary>
        public ReadOnlyCollection<ImExFormatAdapterBase> Adapters
        {
            // Factory entries are skipped here, so adapters registered only as callbacks never
            // appear in the Find lookups.
            get
            {
                var adapters = new List<ImExFormatAdapterBase>();
                foreach (var service in m_Services)
                {
                    if (service.Value is ImExFormatAdapterBase)
                    {
                        var ad = service.Value as ImExFormatAdapterBase;
                        adapters.Add(ad);
                    }
                }
                return adapters.AsReadOnly();
            }
        }

        /// <summary>
        /// These two maps are keyed by Type.FullName: one holds the type, and the other holds
        /// either an instance or a factory callback.
        /// </summary>
        private readonly Dictionary<string, Type> m_ServiceTypes = new Dictionary<string, Type>();
        private readonly Dictionary<string, object> m_Services = new Dictionary<string, object>();
        /// <summary>
        /// Only exposed through the PluginManager property; nothing else in this class uses it.
        /// </summary>
        private readonly PluginManager m_PluginManager = new PluginManager();
        private static readonly ILog m_Log =
            LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Built from the application path on every access.
        /// </summary>
        public static string ImportExportPluginFolder => Path.Combine(EnvironmentBase.AppPath, @"Plugins\ImportExport");

        #region IServiceManager

        /// <summary>
        /// Throws ArgumentException for a null type or for a type whose FullName is null, such as a
        /// generic type parameter.
        /// </summary>
        private void AddServiceType(Type serviceType)
        {
            if (null == serviceType)
            {
                throw new ArgumentException("serviceType");
            }

            if (serviceType.FullName != null)
            {
                m_ServiceTypes[serviceType.FullName] = serviceType;
                return;
            }
            throw new ArgumentException("FullName can't be null!");
        }

        private void AddService(Type serviceType, object serviceInstance)
        {
            if (null == serviceType)
            {
                throw new ArgumentException("serviceType");
            }

            if (null == serviceInstance)
            {
                throw new ArgumentException("serviceInstance");
            }

            if (serviceType.FullName != null)
            {
                m_Services[serviceType.FullName] = serviceInstance;
                return;
            }
            throw new ArgumentException("FullName can't be null!");
        }

        /// <summary>
        /// Both public overloads store the type first and then the entry, and both go through
        /// private helpers that throw ArgumentException on null input.
        /// </summary>
        public void AddService(Type serviceType, ServiceFactoryCallback creatorCallback, bool propagate)
        {
            AddServiceType(serviceType);
            AddService(serviceType, (object)creatorCallback);
        }

        public void AddService(Type serviceType, IService serviceInstance, bool propagate)
        {
            AddServiceType(serviceType);
            AddService(serviceType, (object)serviceInstance);
        }

        public void AddService(Type serviceType, ServiceFactoryCallback creatorCallback)
        {
            AddService(serviceType, creatorCallback, false);
        }

        public void AddService(Type serviceType, IService serviceInstance)
        {
            AddService(serviceType, serviceInstance, false);
        }

        public void RemoveService(Type serviceType, bool propagate)
        {
            if (null == serviceType)
            {
                return;
            }

            string typeName = serviceType.FullName;
            if (m_Services.ContainsKey(typeName))
            {
                m_Services.Remove(typeName);
                m_ServiceTypes.Remove(typeName);
            }
        }

        public void RemoveService(Type serviceType)
        {
            RemoveService(serviceType, false);
        }

        /// <summary>
        /// Unlike the Adapters property, this lookup calls factory callbacks, passing this manager
        /// and the stored type; an unknown key returns null.
        /// </summary>
        public IService GetService(string classID)
        {
            IService service = null;

            if (m_Services.ContainsKey(classID))
            {
                object serviceObject = m_Services[classID];
                if (serviceObject is ServiceFactoryCallback)
                {
                    var factory = serviceObject as ServiceFactoryCallback;
                    service = factory(this, m_ServiceTypes[classID]);
                }
                else
                {
                    service = serviceObject as IService;
                }
            }
            return service;
        }

        public IService GetService(Type type)
        {
            IService service = null;

            if (null != type)
            {
                service = GetService(type.FullName);
            }

            return service;
        }

        public int NumServices
        {
            get { return m_ServiceTypes.Count; }
        }

        public ReadOnlyCollection<Type> ServiceTypes
        {
            get
            {
                // Copies the types into a new list, so later registrations do not show up in a
                // collection already returned.
                var list = new List<Type>();
                foreach (var kvp in m_ServiceTypes)
                {
                    list.Add(kvp.Value);
                }
                return list.AsReadOnly();
            }
        }

        public PluginManager PluginManager => m_PluginManager;
        #endregion
    }
}
