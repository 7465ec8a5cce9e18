using System;
using System.Collections.Generic;
using System.Reflection;
using System.Xml;
using Cyvovo.Core.Configuration;

namespace Cyvovo.Core.UI.Configuration
{
    /// <summary>
    /// Knows which handler class reads which configuration element: the classes marked with
    /// <see cref="HandlesAttribute"/>, and those the SectionHandlers section of the application
    /// configuration names (SectionHandler elements with SectionName and ClassID). Each request
    /// makes a new handler.
    /// </summary>
    public class SectionHandlersConfiguration
    {
        private static SectionHandlersConfiguration m_Instance;
        private readonly Dictionary<string, Type> m_HandlerTypes = new Dictionary<string, Type>();

        public static SectionHandlersConfiguration Instance
        {
            get { return m_Instance ?? (m_Instance = new SectionHandlersConfiguration()); }
        }

        private SectionHandlersConfiguration()
        {
            RegisterHandlersOf(typeof(SectionHandlersConfiguration).Assembly);
        }

        /// <summary>
        /// Registers the classes of the assembly marked with <see cref="HandlesAttribute"/>.
        /// </summary>
        public void RegisterHandlersOf(Assembly assembly)
        {
            Type[] types;
            try
            {
                types = assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                types = Array.FindAll(e.Types, t => t != null);
            }
            foreach (Type type in types)
            {
                foreach (HandlesAttribute handles in type.GetCustomAttributes(typeof(HandlesAttribute), false))
                {
                    Register(handles.ElementName, type);
                }
            }
        }

        /// <summary>
        /// Registers the handler class of an element; a later registration replaces an earlier one.
        /// </summary>
        public void Register(string sectionName, Type handlerType)
        {
            if (string.IsNullOrEmpty(sectionName))
            {
                throw new ArgumentNullException("sectionName");
            }
            if (handlerType == null || !typeof(ConfigurationSectionHandlerBase).IsAssignableFrom(handlerType) || handlerType.IsAbstract)
            {
                throw new ArgumentException(string.Format("{0} is no section handler", handlerType), "handlerType");
            }
            m_HandlerTypes[sectionName] = handlerType;
        }

        /// <summary>
        /// Reads a SectionHandlers element: each SectionHandler child registers the class its
        /// ClassID names for its SectionName. A class that cannot be found is logged and skipped.
        /// </summary>
        public void Read(XmlNode sectionHandlersNode, string configurationContext)
        {
            foreach (XmlNode child in sectionHandlersNode.ChildNodes)
            {
                if (child.NodeType != XmlNodeType.Element || child.LocalName != "SectionHandler")
                {
                    continue;
                }
                string sectionName = XmlInterpreterTools.FindAttributeValue("SectionName", child.Attributes);
                string classId = XmlInterpreterTools.FindAttributeValue("ClassID", child.Attributes);
                Type type = Type.GetType(classId, false);
                if (type == null || sectionName.Length == 0)
                {
                    m_Log.ErrorFormat("Section handler '{0}' for '{1}' not found (Config: {2})", classId, sectionName, configurationContext);
                    continue;
                }
                Register(sectionName, type);
            }
        }

        /// <summary>
        /// A new handler for the element with the given name, or null when none is registered.
        /// </summary>
        public ConfigurationSectionHandlerBase CreateSectionHandler(string sectionName)
        {
            Type type;
            if (sectionName == null || !m_HandlerTypes.TryGetValue(sectionName, out type))
            {
                return null;
            }
            return (ConfigurationSectionHandlerBase)Activator.CreateInstance(type, true);
        }

        private static readonly log4net.ILog m_Log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    }
}
