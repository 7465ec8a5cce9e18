using System;

namespace Cyvovo.Core.UI
{
    /// <summary>
    /// Names the configuration element a section handler class reads, so that
    /// <see cref="Configuration.SectionHandlersConfiguration"/> makes it for that element.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = false)]
    public sealed class HandlesAttribute : Attribute
    {
        public HandlesAttribute(string elementName)
        {
            ElementName = elementName;
        }

        public string ElementName { get; }
    }
}
