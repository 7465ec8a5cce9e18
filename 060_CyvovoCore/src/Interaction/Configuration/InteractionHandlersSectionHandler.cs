using System;
using System.Reflection;
using System.Xml;
using log4net;
using Cyvovo.Core.Application;
using Cyvovo.Core.Configuration;

namespace Cyvovo.Core.Interaction.Configuration
{
    /// <summary>
    /// Reads the InteractionHandlers section: each FSMInteractionHandler element names the class
    /// of a handler, which is made and registered with the application's FSM interaction
    /// manager; it then starts its state machine whenever a controller of its type becomes
    /// active.
    /// </summary>
    public class InteractionHandlersSectionHandler : ConfigurationSectionHandlerBase
    {
        private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public override void Read(XmlNode node, string configurationContext)
        {
            var element = node as XmlElement;
            if (element == null)
            {
                m_Log.Warn("The InteractionHandlers node was not an XmlElement");
                return;
            }

            foreach (XmlElement handlerElement in element.GetElementsByTagName(InteractionHandlersConfigurationXmlTags.TAG_FSMINTERACTIONHANDLER))
            {
                string classId = handlerElement.GetAttribute(InteractionHandlersConfigurationXmlTags.TAG_ATTRIBUTE_CLASSID);
                Type type = string.IsNullOrEmpty(classId) ? null : Type.GetType(classId, false, true);
                var handler = type == null ? null : Activator.CreateInstance(type) as FSMInteractionHandlerBase;
                if (handler == null)
                {
                    m_Log.ErrorFormat("Couldn't make an FSM interaction handler from ClassID '{0}' ({1})", classId, configurationContext);
                    continue;
                }

                ApplicationBase.Instance.FsmInteractionManager.RegisterInteractionHandler(handler);
            }
        }
    }
}
