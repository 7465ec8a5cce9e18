using System;
using System.ComponentModel;

namespace Cyvovo.Core.Configuration
{
    /// <summary>
    /// Display name of a property, read from a resource table so that property grids show it in
    /// the user's language.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Class | AttributeTargets.Method | AttributeTargets.Event)]
    public class LocalizableDisplayNameAttribute : DisplayNameAttribute
    {
        private readonly string m_BaseName;
        private readonly string m_AssemblyName;
        private string m_DisplayName;

        /// <param name="resourceName">Name of the text in the resource table.</param>
        /// <param name="baseName">Base name of the resource table.</param>
        /// <param name="assemblyName">Assembly that holds the resource table.</param>
        public LocalizableDisplayNameAttribute(string resourceName, string baseName, string assemblyName)
            : base(resourceName)
        {
            m_BaseName = baseName;
            m_AssemblyName = assemblyName;
        }

        public override string DisplayName
        {
            get { return m_DisplayName ?? (m_DisplayName = LocalizableResource.GetString(DisplayNameValue, m_BaseName, m_AssemblyName)); }
        }
    }
}
