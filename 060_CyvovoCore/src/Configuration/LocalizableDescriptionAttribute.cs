using System;
using System.ComponentModel;

namespace Cyvovo.Core.Configuration
{
    /// <summary>
    /// Description of a property or enum value, read from a resource table so that property grids
    /// show it in the user's language.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public class LocalizableDescriptionAttribute : DescriptionAttribute
    {
        private readonly string m_BaseName;
        private readonly string m_AssemblyName;
        private string m_Description;

        /// <param name="resourceName">Name of the text in the resource table.</param>
        /// <param name="baseName">Base name of the resource table.</param>
        /// <param name="assemblyName">Assembly that holds the resource table.</param>
        public LocalizableDescriptionAttribute(string resourceName, string baseName, string assemblyName)
            : base(resourceName)
        {
            m_BaseName = baseName;
            m_AssemblyName = assemblyName;
        }

        public override string Description
        {
            get { return m_Description ?? (m_Description = LocalizableResource.GetString(DescriptionValue, m_BaseName, m_AssemblyName)); }
        }
    }
}
