using System;
using System.Collections.Concurrent;
using System.Reflection;
using System.Resources;
using System.Threading;

namespace Cyvovo.Core.Configuration
{
    /// <summary>
    /// Looks up the texts of the Localizable* attributes: a resource table (base name) in a named
    /// assembly. Where that assembly is not loaded on its own, the table is looked for in the
    /// assembly that holds this class. A text that is not found is its resource name.
    /// </summary>
    internal static class LocalizableResource
    {
        private static readonly ConcurrentDictionary<string, ResourceManager> m_Managers = new ConcurrentDictionary<string, ResourceManager>();

        public static string GetString(string resourceName, string baseName, string assemblyName)
        {
            if (string.IsNullOrEmpty(resourceName) || string.IsNullOrEmpty(baseName))
            {
                return resourceName;
            }
            ResourceManager manager = m_Managers.GetOrAdd(baseName + "," + assemblyName, key => new ResourceManager(baseName, FindAssembly(assemblyName)));
            try
            {
                return manager.GetString(resourceName, Thread.CurrentThread.CurrentUICulture) ?? resourceName;
            }
            catch (MissingManifestResourceException)
            {
                return resourceName;
            }
        }

        private static Assembly FindAssembly(string assemblyName)
        {
            if (!string.IsNullOrEmpty(assemblyName))
            {
                try
                {
                    return Assembly.Load(assemblyName);
                }
                catch (Exception e)
                {
                    m_Log.Debug("Resource assembly '" + assemblyName + "' not found, looking in " + typeof(LocalizableResource).Assembly.GetName().Name, e);
                }
            }
            return typeof(LocalizableResource).Assembly;
        }

        private static readonly log4net.ILog m_Log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    }
}
