using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Concurrent;
using JetBrains.Annotations;
using log4net;
using System.Resources;
using System.Reflection;

namespace Cyvovo.Core.Configuration
{
    /// <summary>
    /// Complements the ResourceManager with a string cache. Once a name has been translated,
    /// the cached value is returned for all later lookups of that name.
    /// </summary>
    public class CachedResourceManager
    {
        private static readonly ILog m_Log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// The cache is never cleared, so a translation stays fixed for the life of this instance
        /// even if the UI culture changes later.
        /// </summary>
        private readonly ConcurrentDictionary<string,string> m_ResourceCache = new ConcurrentDictionary<string, string>(StringComparer.InvariantCulture);

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="resourceTableName">Name of the resource table</param>
        /// <param name="assembly">The assembly that contains the embedded resource table.</param>
        /// <param name="assemblyName">Name of embedded assembly - this is set in the project file: RootName</param>
        public CachedResourceManager([NotNull] string resourceTableName, [NotNull] Assembly assembly, string assemblyName)
        {
            if (resourceTableName == null)
                throw new ArgumentNullException("resourceTableName");

            if (assembly == null)
                throw new ArgumentNullException("assembly");

            ResourceManager = new ResourceManager(resourceTableName, assembly);
            AssemblyName = assemblyName;
        }

        /// <summary>Gets the embedded resource manager.</summary>
        [PublicAPI]
        public ResourceManager ResourceManager { get; private set; }

        /// <summary>Gets the name of the embedded assembly.</summary>
        [PublicAPI]
        public string AssemblyName { get; private set; }

        /// <summary>Translates the string according to the current resourcetable.</summary>
        /// <param name="name">The name.</param>
        /// <returns>The translated string.</returns>
        public string TranslateString(string name)
        {
            string st;

            // A null name throws ArgumentNullException from ConcurrentDictionary.
            if (m_ResourceCache.TryGetValue(name, out st))
                return st;

            // Two threads that miss the cache at the same moment can both look the name up;
            // GetOrAdd keeps the first value stored, so both callers get the same string.
            st = ResourceAssemblyMap.GetLocalizedString(name, ResourceManager);

            return m_ResourceCache.GetOrAdd(name, st);
        }
    }

    /// <summary>
    /// The used to mark dependent parameters to make coupling between parameters clear.
    /// </summary>
    public class ConnectedAttribute : Attribute
    {
        private string m_connectedAttribute;
        private bool m_usedWhen;
        private bool m_isController;

        /// <summary>
        /// Contructor
        /// </summary>
        /// <param name="connectedToAttribute">The connected attribute used to sync the attribute.</param>
        /// <param name="usedWhen">The value of the connected attribute for which this attribute is used.</param>
        /// <param name="thisIsController">if set to <c>true</c> [this is controller].</param>
        public ConnectedAttribute(string connectedToAttribute, bool usedWhen, bool thisIsController)
        {
            m_connectedAttribute = connectedToAttribute;
            m_usedWhen = usedWhen;
            m_isController = thisIsController;
        }

        /// <summary>
        /// Gets the connected attribute on what the attributes value is derived on. 
        /// This is normally a function of another attribute.
        /// </summary>
        /// <value>The connected attr.</value>
        public string ConnectedAttr
        {
            get { return m_connectedAttribute; }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is used when.
        /// </summary>
        /// <value><c>true</c> if this instance is used when; otherwise, <c>false</c>.</value>
        public bool UsedWhen
        {
            get { return m_usedWhen; }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is controller.
        /// </summary>
        /// <value><c>true</c> if this instance is controller; otherwise, <c>false</c>.</value>
        public bool Controller
        {
            get { return m_isController; }
        }
    } 
}
