/*
 * Reads tool definitions from configuration XML and registers them with the application's tool
 * manager. Each Tool element is routed by its attributes: one with SubToolOf becomes a subtool of
 * an already registered comprehensive tool, while one with only a ClassID creates a top-level
 * tool. Tools are instantiated by reflection from the ClassID type name through a parameterless
 * constructor, and each added tool gets a matching action from the application's ActionCreator.
 * Because a subtool finds its parent by ID, the parent must already be in the tool manager when
 * the subtool's element is read.
 */
using log4net;
using System;
using System.Reflection;
using System.Xml;

using Cyvovo.Core.Actions;
using Cyvovo.Core.Application;
using Cyvovo.Core.Configuration;
using Cyvovo.Core.Tools;
using Cyvovo.Core.UI;

namespace Cyvovo.Core.Tools.Configuration
{
	public class ToolsSectionHandler : ConfigurationSectionHandlerBase
	{
		private static readonly ILog m_Log =
			LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// GetElementsByTagName finds Tool elements at any depth below the node, not only direct
		/// children, and returns them in document order.
		/// </summary>
		public override void Read(XmlNode toolsNode, string configurationContext)
		{
			var element = toolsNode as XmlElement;
			// A non-element node only logs a warning and reads nothing.
			if (element == null)
			{
				m_Log.Warn("The Tools node was not an XmlElement");
				return;
			}
			XmlNodeList nodes = element.GetElementsByTagName("Tool");

			// Each tool is handled in turn; an exception while creating one is logged and
			// rethrown, which stops the remaining Tool elements from being read.
			foreach (XmlElement node in nodes)
			{
				ParseTool(node, configurationContext);
			}
		}

		private void ParseTool(XmlElement toolElement, string configurationContext)
		{
			ToolManager toolManager = ApplicationBase.Instance.ToolManager;
			ActionCreator actionCreator = ApplicationBase.Instance.ActionCreator;

			string classId = toolElement.GetAttribute("ClassID");
			string subToolOf = toolElement.GetAttribute("SubToolOf");

			// SubToolOf takes precedence: an element with both attributes becomes a subtool, and
			// one with neither attribute is ignored.
			if (!String.IsNullOrEmpty(subToolOf))
			{
				CreateSubTool(toolElement, classId, subToolOf);
			}
			else if (!String.IsNullOrEmpty(classId))
			{
				CreateTool(toolElement, classId);
			}
		}

		private void CreateTool(XmlElement toolElement, string classID)
		{
			ToolManager toolManager = ApplicationBase.Instance.ToolManager;
			ActionCreator actionCreator = ApplicationBase.Instance.ActionCreator;

			if (!String.IsNullOrEmpty(classID))
			{
				try
				{
					// Type lookup ignores case and returns null when the name can't be resolved,
					// which leads to the error log below.
					var type = Type.GetType(classID, false, true);
					if (type != null)
					{
						// Calls the public parameterless constructor; a type that isn't a ToolBase
						// yields null here and is logged as an error.
						var instance = type.InvokeMember(string.Empty, BindingFlags.CreateInstance, null, null, null) as ToolBase;
						if (instance != null)
						{
							// Duplicates are detected by ToolID, which for a non-subtool is by
							// default the type's full name, so a second element naming the same
							// class is only warned about.
							if (toolManager.Contains(instance.ToolID))
							{
								m_Log.WarnFormat("Tool with ID '{0}' already exist in tool manager! (Config: {1})", instance.ToolID,
									XmlInterpreterTools.GetConfigContext(toolElement));
							}
							else
							{
								toolManager.Add(instance);
								actionCreator.MakeActionForTool(instance);
							}
						}
						else
						{
							m_Log.ErrorFormat("Couldn't make a ToolBase instance from Type '{0}' (Config: {1})", type.FullName,
								XmlInterpreterTools.GetConfigContext(toolElement));
						}
					}
					else m_Log.ErrorFormat("Couldn't make a type from ClassID '{0}' (Config: {1})", classID,
								XmlInterpreterTools.GetConfigContext(toolElement));
				}
				catch (Exception exception)
				{
					m_Log.Error(string.Format("{0} thrown when configuring Tool '{1}' (Config: {2})",
						exception.GetType().Name, classID, XmlInterpreterTools.GetConfigContext(toolElement)), exception);
					// Rethrows after logging so the caller sees the failure, while the log entry
					// adds the configuration context.
					throw;
				}
			}
		}

        private void CreateSubTool(XmlElement toolElement, string classID, string parentId)
        {
            ToolManager toolManager = ApplicationBase.Instance.ToolManager;
            ActionCreator actionCreator = ApplicationBase.Instance.ActionCreator;

            // Both the class and the parent ID are required; otherwise the element is skipped
            // without a log entry.
            if (string.IsNullOrEmpty(classID)||string.IsNullOrEmpty(parentId))
            {
                return;
            }

            try
            {
                // If no registered tool has parentId as its ToolID, the subtool is skipped without
                // logging, so the parent must have been registered earlier.
                if (toolManager.Contains(parentId))
                {
                    var parentTool = toolManager.Get(parentId);
                    if (parentTool == null || !toolManager.Contains(parentTool.ToolID))
                    {
                        m_Log.WarnFormat("Parent Tool with ID '{0}' does not exist in tool manager! Unable to create subtool for '{1}'",
                            parentTool.ToolID, classID);
                        return;
                    }
                    // Only a ComprehensiveTool can hold subtools; any other parent is warned about
                    // and skipped.
                    if (!(parentTool is ComprehensiveTool comprehensiveTool))
                    {
                        m_Log.WarnFormat("Unable to add subtool for '{1}'to this tool'{0}' as its not a comprehensive tool.", parentTool.ToolID, classID);
                        return;
                    }

                    var type = Type.GetType(classID, false, true);
                    if (type != null)
                    {
                        var instance = type.InvokeMember(string.Empty, BindingFlags.CreateInstance, null, null, null) as ToolBase;
                        if (instance == null)
                        {
                            return;
                        }

                        comprehensiveTool.RemoveSubTool(instance);
                        comprehensiveTool.AddSubTool(instance);
                        // Subtool actions are made through the parent, unlike top-level tools,
                        // which use MakeActionForTool.
                        actionCreator.MakeActionForSubTool(comprehensiveTool, instance);
                    }
                    else m_Log.ErrorFormat("Couldn't make a type from ClassID '{0}' (Config: {1})", classID,
                                XmlInterpreterTools.GetConfigContext(toolElement));
                }
            }
            catch (Exception exception)
            {
                // Unlike in CreateTool, the parent checks also sit inside the try, so any failure
                // there is logged with the configuration context and rethrown.
                m_Log.Error(string.Format("{0} thrown when configuring Tool '{1}' (Config: {2})",
                    exception.GetType().Name, classID, XmlInterpreterTools.GetConfigContext(toolElement)), exception);
                throw;
            }
        }
    }
}
