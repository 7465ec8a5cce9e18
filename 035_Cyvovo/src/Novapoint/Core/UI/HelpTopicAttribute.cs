using System;

namespace Cyvovo.Novapoint.Core.UI
{
    /// <summary>
    /// Names the page of the help that tells of a control (its context help topic).
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
    public sealed class HelpTopicAttribute : Attribute
    {
        public HelpTopicAttribute(string topic)
        {
            Topic = topic;
        }

        /// <summary>
        /// The help page, e.g. "PROPERTY_EDITOR.htm".
        /// </summary>
        public string Topic { get; }
    }
}
