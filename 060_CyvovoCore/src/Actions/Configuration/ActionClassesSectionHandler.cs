/*
 * Reads a configuration section that lists action classes and has the application's action creator
 * make actions from each listed type. Each ActionClass element under the section gives a type name
 * in its ClassID attribute. The type is resolved by reflection and, if it is a class, passed to
 * ActionCreator.MakeActionsFromClass. Each failure is logged with the configuration context, and
 * the loop goes on to the next element, so one bad entry does not stop the rest.
 */
using System;
using System.Xml;
using Cyvovo.Core.Application;
using Cyvovo.Core.Configuration;
using Cyvovo.Core.UI;
#pragma warning disable 1591

namespace Cyvovo.Core.Actions.Configuration
{
    public class ActionClassesSectionHandler : ConfigurationSectionHandlerBase
    {
        #region Constructor
        public ActionClassesSectionHandler()
        {
        }
        #endregion

        #region IConfigurationSectionHandler implementation

        public override void Read(XmlNode node, string configurationContext)
        {
            XmlElement element = node as XmlElement;
            if (element != null)
            {
                // make all actions of defined types:
                ActionCreator actionCreator = ApplicationBase.Instance.ActionCreator;
                // GetElementsByTagName searches all descendants, not only direct children, and
                // matches on the qualified tag name.
                XmlNodeList classList = element.GetElementsByTagName("ActionClass");
                foreach (XmlElement classElement in classList)
                {
                    string classAttr = classElement.GetAttribute("ClassID");
                    if (!String.IsNullOrEmpty(classAttr))
                    {
                        try
                        {
                            // With both flags true, an unknown type throws instead of returning
                            // null, and the outer catch logs it; the name is matched ignoring
                            // case.
                            Type type = Type.GetType(classAttr, true, true);
                            if (type.IsClass)
                            {
                                // This has its own try so that errors thrown while making actions
                                // are logged apart from errors in resolving the type.
                                try
                                {
                                    int nrOfMadeActions = actionCreator.MakeActionsFromClass(type) ;
                                }
                                catch (Exception e)
                                {
                                    m_Log.Error(string.Format("{0} thrown when making actions from '{1}' (Config: {2})", e.GetType().Name, type.AssemblyQualifiedName, XmlInterpreterTools.GetConfigContext(node)), e);
                                }
                            }
                            else
                            {
                                m_Log.ErrorFormat("The Type '{0}' is not a class (Config: {1})", type, XmlInterpreterTools.GetConfigContext(node));

                            }
                        }
                        catch (Exception e)
                        {
                            m_Log.Error(string.Format("Couldn't make a type from ClassID '{0}'  (Config: {1})", classAttr, XmlInterpreterTools.GetConfigContext(node)), e);
                        }
                    }
                    else
                    {
                        m_Log.ErrorFormat("Required attribute '{0}' not found in ActionClass XML (Config: {1})", "ClassID", XmlInterpreterTools.GetConfigContext(node));
                    }
                }
            }
            else
            {
                m_Log.Warn("node is not an XMLElement");
            }
        }

        #endregion

        #region Private Properties
        private static log4net.ILog m_Log = log4net.LogManager.GetLogger(typeof(ActionClassesSectionHandler));
        #endregion
    }
}
