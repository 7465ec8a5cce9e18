using System;
using System.ComponentModel;
using System.Reflection;
using System.Resources;

namespace Cyvovo.Core.SystemComponent
{
    /// <summary>
    /// A description read from the resources of a generated resource class (one with a static ResourceManager
    /// property), in the current UI culture.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public class LocalizedDescriptionAttribute : DescriptionAttribute
    {
        private readonly string m_ResourceKey;
        private readonly Type m_ResourceType;

        /// <summary>Initializes a new instance of the <see cref="LocalizedDescriptionAttribute"/> class.</summary>
        /// <param name="resourceKey">The name of the text in the resources.</param>
        /// <param name="rm">The generated resource class holding the text.</param>
        public LocalizedDescriptionAttribute(string resourceKey, Type rm)
            : base(resourceKey)
        {
            m_ResourceKey = resourceKey;
            m_ResourceType = rm;
        }

        /// <summary>Gets the text from the resources, or the key itself when the resources do not hold it.</summary>
        public override string Description
        {
            get
            {
                PropertyInfo property = null == m_ResourceType ? null : m_ResourceType.GetProperty("ResourceManager",
                    BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
                ResourceManager resourceManager = null == property ? null : property.GetValue(null, null) as ResourceManager;
                string text = null == resourceManager ? null : resourceManager.GetString(m_ResourceKey);
                return text ?? m_ResourceKey;
            }
        }
    }
}
