/*
 * Applies per-action settings from an Actions configuration section to actions that already exist
 * in the application's action manager. Each direct child element whose local name is Action is
 * found by its ID, in any namespace. Its attributes override the action's text, tooltip, super
 * tooltip, icons, shortcut and visibility. Its Param descendants set named parameters on actions
 * that take them. All changes to one action run between BeginUpdate and EndUpdate. Missing IDs,
 * unknown IDs and unknown parameter names are logged and skipped.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using Cyvovo.Core.Application;
using Cyvovo.Core.Configuration;
using Cyvovo.Core.UI;

namespace Cyvovo.Core.Actions.Configuration
{
#pragma warning disable 1591
    public class ActionsSectionHandler : ConfigurationSectionHandlerBase
    {
        public override void Read(XmlNode node, string configurationContext)
        {
            XmlElement element = node as XmlElement;
            if (element != null)
            {
                foreach (var actionElement in element.ChildNodes.OfType<XmlElement>().Where(elem => string.Equals(elem.LocalName, "Action")))
                {
                    string idUsedInXml = actionElement.GetAttribute("ID");
                    if (!string.IsNullOrEmpty(idUsedInXml))
                    {
                        ActionBase action = ApplicationBase.Instance.ActionManager.Find(idUsedInXml);
                        if (null != action)
                        {
                            // These locals start at the action's current values and are handed to
                            // ParseCommonAttributes by ref; a value the element does not replace
                            // keeps what the action already had.
                            string actionId = string.Empty;
                            string actionName = action.Text;
                            string actionTooltip = action.ToolTip;
                            SuperToolTip superToolTip = action.SuperToolTip;
                            string superToolTipTitle = superToolTip?.Title;
                            string superToolTipDecription = superToolTip?.Description;
                            Image superToolTipImage = GetTooltipImage(actionElement.Attributes);
                            IconHandler actionIcons = null;
                            ParseCommonAttributes(actionElement.Attributes, ref actionId, ref actionName, ref actionTooltip, ref superToolTipTitle, ref superToolTipDecription, ref actionIcons);
                            Shortcut actionShortcut = ParseShortcutKey(actionElement, action);
                            // EndUpdate is in the finally block, so the update bracket is closed
                            // even when a setter or parameter parse throws.
                            action.BeginUpdate();
                            try
                            {
                                if (null != actionName)
                                {
                                    action.Text = actionName;
                                }
                                if (null != actionTooltip)
                                {
                                    action.ToolTip = actionTooltip;
                                }
                                bool hasTitle = !string.IsNullOrEmpty(superToolTipTitle);
                                bool hasDescription = !string.IsNullOrEmpty(superToolTipDecription);
                                bool hasImage = null != superToolTipImage;
                                // A new super tooltip is built only when its title, description or
                                // image is non-empty. An empty title or description falls back to
                                // the action's text or tooltip as just assigned above. The help id
                                // is the action's full id only when HelpUtility contains it,
                                // otherwise null.
                                if (hasTitle || hasDescription || hasImage)
                                {
                                    string helpId = HelpUtility.ContainsHelpId(action.FullId) ? action.FullId : null;
                                    action.SuperToolTip = new SuperToolTip(string.IsNullOrEmpty(superToolTipTitle) ? action.Text : superToolTipTitle,
                                        string.IsNullOrEmpty(superToolTipDecription) ? action.ToolTip : superToolTipDecription,
                                        superToolTipImage, helpId);
                                }
                                if (null != actionIcons)
                                {
                                    action.Icons = actionIcons;
                                }
                                // Shortcut and Visible are always assigned. A missing ShortcutKey
                                // keeps the current shortcut, but a missing Visible attribute
                                // makes the action visible even if it was hidden before.
                                action.Shortcut = actionShortcut;
                                action.Visible = ParseVisibleKey(actionElement);

                                ParseParams(action as IParameterizedAction, actionElement);
                            }
                            finally
                            {
                                action.EndUpdate();
                            }
                        }
                        else
                        {
                            m_Log.ErrorFormat("Action with id '{0}' not found (Config: {1}).", idUsedInXml, XmlInterpreterTools.GetConfigContext(node));
                        }
                    }
                    else
                    {
                        m_Log.ErrorFormat("Required attribute 'ID' not found in Actions section of XML file (Config: {0})!", XmlInterpreterTools.GetConfigContext(node));
                    }
                }
            }
            else
            {
                m_Log.Warn("node is not an XMLElement");
            }
        }

        /// <summary>
        /// A missing or empty attribute means visible. Otherwise Boolean.Parse accepts "true" or
        /// "false" in any case and throws FormatException for anything else, which is not caught
        /// here.
        /// </summary>
        private static bool ParseVisibleKey(XmlElement actionElement)
        {
            string visible = actionElement.GetAttribute("Visible");
            return String.IsNullOrEmpty(visible) || Boolean.Parse(visible);
        }

        /// <summary>
        /// Returns the action's current shortcut when the attribute is missing or does not parse.
        /// Enum.TryParse ignores case and also accepts numeric strings, so "ctrls" yields
        /// Shortcut.CtrlS.
        /// </summary>
        private static Shortcut ParseShortcutKey(XmlElement actionElement, ActionBase action)
        {
            Shortcut shortcut = action.Shortcut;
            string shortcutAttr = actionElement.GetAttribute("ShortcutKey");
            if (string.IsNullOrEmpty(shortcutAttr))
            {
                return shortcut;
            }
            if (Enum.TryParse(shortcutAttr, true, out shortcut))
            {
                return shortcut;
            }
            else
            {
                m_Log.Warn("'" + shortcutAttr + "' is not a valid shortcut for Action '" + action.Text + "'");
            }
            return action.Shortcut;
        }

        /// <summary>
        /// Runs only for actions that implement IParameterizedAction. Each Param element at any
        /// depth below the Action element, if its Name is one the action already declares, has its
        /// trimmed inner text passed to SetParameter. Checking ContainsKey first avoids the
        /// KeyNotFoundException the dictionary indexer in MethodActionBase would throw.
        /// </summary>
        private void ParseParams(IParameterizedAction paramAction, XmlElement actionElement)
        {
            if (null != paramAction)
            {
                XmlNodeList users = actionElement.GetElementsByTagName("Param");
                foreach (XmlElement paramElement in users)
                {
                    string nameAttr = paramElement.GetAttribute("Name");
                    if (!String.IsNullOrEmpty(nameAttr))
                    {
                        if (paramAction.Parameters.ContainsKey(nameAttr))
                        {
                            paramAction.SetParameter(nameAttr, paramElement.InnerText.Trim());
                        }
                        else
                        {
                            m_Log.ErrorFormat("Param '{0}' doesn't exist in action '{1}'", nameAttr, ((ActionBase)paramAction).Id);
                        }
                    }
                    else
                    {
                        m_Log.ErrorFormat("Action with id '{0}' has a parameter with no name in XML (Config: {1})", ((ActionBase)paramAction).Id, XmlInterpreterTools.GetConfigContext(actionElement));
                    }
                }
            }
        }

        private static readonly log4net.ILog m_Log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    }
}
#pragma warning restore 1591
