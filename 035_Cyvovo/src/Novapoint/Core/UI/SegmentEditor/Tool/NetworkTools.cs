/*
 * Routes tool activation and editor state queries to bridge objects, chosen by the full type name
 * of the tool manager's active comprehensive tool. NetworkToolIntegrator is a singleton whose
 * constructor fills a map from those type names to bridges. Names not in the map get a NoChange or
 * false answer from the state queries, and the default base bridge in the date query and both
 * activation methods. The base bridge adds a tool as a subtool of the active comprehensive tool
 * and activates it, reads the tool's current date by reflection over its options, and can redirect
 * a feature edit to an "Edit" subtool of a matching object tool. Subclasses override the object
 * tool name, the requested editor control or the date source.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Cyvovo.Core.Actions;
using Cyvovo.Core.Application;
using Cyvovo.Core.Tools;
using Cyvovo.Core.UI.Forms;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Core.Interaction;
using Cyvovo.Core.Selection;
using Cyvovo.Novapoint.Core.Network;
using Cyvovo.Novapoint.Core.Network.Interactions;
using Cyvovo.Novapoint.Core.Network.Tools;
using Cyvovo.Novapoint.Core.Tools;
using Cyvovo.Novapoint.Core.Tools.Interactions;

using Cyvovo.Novapoint.Core.UI.PropertyEditor;
using Cyvovo.Beldalio.Core.UI.SegmentEditor;
using Cyvovo.Beldalio.Core.UI.SegmentEditor.Tool;

namespace Cyvovo.Novapoint.Core.UI.SegmentEditor.Tool
{
    /// <summary>
    /// Default behaviour, also used by NetworkToolIntegrator for unmapped tools in CurrentDate and
    /// both activation methods.
    /// </summary>
    public class NetworkToolBridgeBase
    {
        public virtual bool ActivateFindRouteTool(ToolManager toolManager, ComprehensiveTool comprehensiveTool, ToolBase tool)
        {
            // The tool is added only once; a tool already among the subtools is activated as it
            // is.
            if (!comprehensiveTool.Tools.Contains(tool))
                comprehensiveTool.AddSubTool(tool);
            // Since we cannot remove or activate a subtool during SID 
            // we must attach a event handler waiting for it to finish:
            comprehensiveTool.IsActiveChanged += ComprehensiveTool_IsActiveChanged;
            toolManager.Activate(tool);
            // Always true here; a false result comes only from the Edit branch of
            // ActivateEditLocationalObjectTool.
            return true;
        }

        /// <summary>
        /// Unsubscribes itself on the first IsActiveChanged event it sees. It removes the
        /// CreateRouteFSMTool subtool only when that event finds the comprehensive tool inactive;
        /// if the tool is still active at that moment, the subtool stays and no further cleanup is
        /// scheduled.
        /// </summary>
        private void ComprehensiveTool_IsActiveChanged(object sender, EventArgs e)
        {
            ComprehensiveTool ct = sender as ComprehensiveTool;
            ToolBase tool = ct.FindToolOfType(typeof(CreateRouteFSMTool));
            if (!ct.IsActive && tool != null)
                ct.RemoveSubTool(tool);
            ct.IsActiveChanged -= ComprehensiveTool_IsActiveChanged;
        }

        /// <summary>
        /// Simple class name, not the full name. ActivateEditLocationalObjectTool compares it with
        /// tool class names, and IsObjectToolActivated tests it as a suffix of the active type's
        /// full name.
        /// </summary>
        public virtual string ObjectToolTypeName
        {
            get
            {
                return "ObjectEditTool";
            }
        }

        /// <summary>
        /// Suffix test for IsNetworkEditToolActivated; the mapped "...NetworkEditTool" type names
        /// end with it.
        /// </summary>
        public virtual string NetworkEditToolTypeName
        {
            get
            {
                return "NetworkEditTool";
            }
        }

        /// <summary>
        /// ToolID of the InteractionTool subtool that ActivateEditLocationalObjectTool looks for; a
        /// null from an override skips the object-tool search entirely.
        /// </summary>
        protected virtual string EditObjectToolId
        {
            get
            {
                return "Edit";
            }
        }

        /// <summary>
        /// Editor control the segment editor should switch to while a tool mapped to this bridge is
        /// active; the base asks for no change.
        /// </summary>
        public virtual ActivateControl RequireEditor
        {
            get
            {
                return ActivateControl.NoChange;
            }
        }

        /// <summary>
        /// Works with any options type that exposes a SettingOptions property, or failing that a
        /// NetworkSettings property, whose value has a CurrentDate property holding a
        /// QuadriDateTime. Any missing property, null value, other value type, or QuadriDateTime
        /// without a value yields null.
        /// </summary>
        public virtual DateTime? GetToolCurrentDate(ToolManager toolManager, ComprehensiveTool comprehensiveTool)
        {
            ToolOptions options = comprehensiveTool.Options;
            // GetProperty inspects the runtime type of the options, so public properties declared
            // on subclasses are found.
            PropertyInfo propertyInfo = options.GetType().GetProperty("SettingOptions");
            if (null == propertyInfo)
                propertyInfo = options.GetType().GetProperty("NetworkSettings");

            if (null == propertyInfo)
                return null;
            object settingOptions = propertyInfo.GetValue(options);
            if (settingOptions == null)
                return null;

            PropertyInfo cdPropertyInfo = settingOptions.GetType().GetProperty("CurrentDate");
            if (null == cdPropertyInfo)
                return null;
            object oCurrentDate = cdPropertyInfo.GetValue(settingOptions);
            if (oCurrentDate is QuadriDateTime)
            {
                QuadriDateTime currentDate = (QuadriDateTime)oCurrentDate;
                if (currentDate.HasValue)
                    return currentDate.DateTime;
            }
            return null;
        }

        /// <summary>
        /// First tries to hand the feature to the "Edit" interaction tool of an object tool,
        /// returning false without activating anything when that tool's controller has no
        /// ModifyDate. When no qualifying Edit tool exists, it falls back to the same subtool
        /// handling as ActivateFindRouteTool, using the given tool.
        /// </summary>
        public virtual bool ActivateEditLocationalObjectTool(ToolManager toolManager, ComprehensiveTool comprehensiveTool, InteractionTool tool, QuadriFeatureItem feature)
        {
            if (ObjectToolTypeName != null && EditObjectToolId != null)
            {
                // Find a ComprehensiveTool to activate if an appropriate one is available:
                ComprehensiveTool genericComprehensiveTool = null;
                // The active comprehensive tool may itself be the object tool. Otherwise only its
                // direct subtools are searched and the first with a matching class name is taken;
                // a match that is not a ComprehensiveTool gives null and ends the search.
                if (comprehensiveTool.GetType().Name == ObjectToolTypeName)
                    genericComprehensiveTool = comprehensiveTool;
                else foreach (ToolBase subTool in comprehensiveTool.Tools)
                {
                    // check if there's any object tool suitable to handle given KAS feature:
                    if (subTool.GetType().Name == ObjectToolTypeName)
                    { genericComprehensiveTool = subTool as ComprehensiveTool; break; }
                }

                // Check if the ComprehensiveTool contains a Edit tool and activate it
                if (genericComprehensiveTool != null)
                {
                    IEnumerable<InteractionTool> tools = genericComprehensiveTool.Tools.OfType<InteractionTool>();
                    foreach (InteractionTool subTool in tools)
                    {
                        if (subTool.ToolID == EditObjectToolId)
                        {
                            // If the tool has an edit tool, prepare it and activate it
                            if (subTool.CurrentModel != null)
                            {
                                EditLocationalObjectInteractionController editLocationalObjectInteractionController = subTool.InteractionController as EditLocationalObjectInteractionController;
                                if (editLocationalObjectInteractionController != null)
                                {
                                    // not enough info to insert new feature object...
                                    if (!editLocationalObjectInteractionController.ModifyDate.HasValue)
                                        return false;

                                    // An object tool found among the subtools is activated before
                                    // its Edit tool. When it is already the active comprehensive
                                    // tool, this step is skipped.
                                    if (genericComprehensiveTool != comprehensiveTool)
                                    {
                                        toolManager.Activate(genericComprehensiveTool);
                                    }
                                    editLocationalObjectInteractionController.Parent = feature;

                                    // An existing project on the controller is kept; only a null
                                    // one is filled from the feature's project.
                                    if (editLocationalObjectInteractionController.CurrentProject == null)
                                        editLocationalObjectInteractionController.CurrentProject = (QuadriProject)feature.Project;
                                    toolManager.Activate(subTool);
                                    return true;
                                }
                            }
                        }
                    }
                }
            }

            // Fallback reached when no object tool or qualifying Edit tool was found.
            if (!comprehensiveTool.Tools.Contains(tool))
                comprehensiveTool.AddSubTool(tool);
            // Since we cannot remove or activate a subtool during SID 
            // we must attach a event handler waiting for it to finish:
            comprehensiveTool.IsActiveChanged += ComprehensiveTool_IsActiveChanged;
            toolManager.Activate(tool);
            return true;
        }
    }
    
    /// <summary>
    /// Reads CurrentDate directly from the options object instead of going through SettingOptions
    /// or NetworkSettings. It keeps the base Edit tool id and editor control.
    /// </summary>
    public class ClassifyObjectsToolBridge : NetworkToolBridgeBase
    {
        public override string ObjectToolTypeName
        {
            get
            {
                return "ClassificationLocationTool";
            }
        }

        public override DateTime? GetToolCurrentDate(ToolManager toolManager, ComprehensiveTool comprehensiveTool)
        {
            ToolOptions options = comprehensiveTool.Options;
            PropertyInfo propertyInfo = options.GetType().GetProperty("CurrentDate");
            if (null == propertyInfo)
                return null;
            object oCurrentDate = propertyInfo.GetValue(options);
            if (oCurrentDate is QuadriDateTime) 
            {
                QuadriDateTime currentDate = (QuadriDateTime)oCurrentDate;
                if (currentDate.HasValue)
                    return currentDate.DateTime;
            }
            return null;
        }
    }

    /// <summary>
    /// Configured per registration with an object tool class name and the editor control to
    /// request.
    /// </summary>
    public class ObjectToolBridge : NetworkToolBridgeBase
    {
        private string m_objToolTypeName;
        private ActivateControl m_requiredControl = ActivateControl.NoChange;

        public ObjectToolBridge(string objToolTypeName, ActivateControl requiredControl)
        {
            m_objToolTypeName = objToolTypeName;
            m_requiredControl = requiredControl;
        }

        public override string ObjectToolTypeName
        {
            get
            {
                return m_objToolTypeName;
            }
        }

        public override ActivateControl RequireEditor
        {
            get
            {
                return m_requiredControl;
            }
        }

        public override DateTime? GetToolCurrentDate(ToolManager toolManager, ComprehensiveTool comprehensiveTool)
        {
            // The local clock at query time, not a value taken from the tool's options.
            return DateTime.Now;
        }
    }

    /// <summary>
    /// Every query reads the active comprehensive tool at call time, so its answers follow tool
    /// switches without any notification.
    /// </summary>
    public class NetworkToolIntegrator
    {
        private NetworkToolBridgeBase m_defBridge = new NetworkToolBridgeBase();
        private Dictionary<string, NetworkToolBridgeBase> m_integrators = new Dictionary<string, NetworkToolBridgeBase>();

        /// <summary>
        /// Keys are full type names, compared exactly with GetType().FullName. Each group of three
        /// names shares one bridge instance. Dictionary.Add throws on a duplicate key, and since
        /// this runs from the static field initializer, such a failure would surface as a type
        /// initialization error.
        /// </summary>
        private NetworkToolIntegrator()
        {
            NetworkToolBridgeBase bridge;

            bridge = new NvdbNetworkToolBridge();
            m_integrators.Add("Cyvovo.Novapoint.Extensions.NvdbNetworkEditor.RoadNetworkTool", bridge);
            m_integrators.Add("Cyvovo.Novapoint.Extensions.NvdbNetworkEditor.ObjectEditTool", bridge);
            m_integrators.Add("Cyvovo.Novapoint.Extensions.NvdbNetworkEditor.NetworkEditTool", bridge);

            bridge = new NetworkToolBridgeBase();
            m_integrators.Add("Cyvovo.Novapoint.Trase.Tools.RailwayNetworkTool", bridge);
            m_integrators.Add("Cyvovo.Novapoint.Trase.Tools.ObjectEditTool", bridge);
            m_integrators.Add("Cyvovo.Novapoint.Trase.Tools.NetworkEditTool", bridge);

            bridge = new NetworkToolBridgeBase();
            m_integrators.Add("Cyvovo.Novapoint.Extensions.AndaNetworkEditor.RoadNetworkTool", bridge);
            m_integrators.Add("Cyvovo.Novapoint.Extensions.AndaNetworkEditor.ObjectEditTool", bridge);
            m_integrators.Add("Cyvovo.Novapoint.Extensions.AndaNetworkEditor.NetworkEditTool", bridge);

            bridge = new NetworkToolBridgeBase();
            m_integrators.Add("Cyvovo.Novapoint.Farled.Tools.WaterwayNetworkTool", bridge);
            m_integrators.Add("Cyvovo.Novapoint.Farled.Tools.ObjectEditTool", bridge);
            m_integrators.Add("Cyvovo.Novapoint.Farled.Tools.NetworkEditTool", bridge);

            bridge = new NetworkToolBridgeBase();
            m_integrators.Add("Cyvovo.Novapoint.Extensions.RoadNetworkEditor.RoadNetworkTool", bridge);
            m_integrators.Add("Cyvovo.Novapoint.Extensions.RoadNetworkEditor.ObjectEditTool", bridge);
            m_integrators.Add("Cyvovo.Novapoint.Extensions.RoadNetworkEditor.NetworkEditTool", bridge);

            // These object tool names equal the last segment of their keys, so
            // IsObjectToolActivated is true for these tools; each tool requests its own editor
            // control.
            bridge = new ObjectToolBridge("ClassificationLocationTool", ActivateControl.LinkSequenceControl);
            m_integrators.Add("Cyvovo.Novapoint.Core.NetworkTools.ClassificationLocationTool", bridge);
            bridge = new ObjectToolBridge("FeatureClassificationTool", ActivateControl.FeatureControl);
            m_integrators.Add("Cyvovo.Novapoint.Core.NetworkTools.FeatureClassificationTool", bridge);
            bridge = new ObjectToolBridge("SegmentedClassificationTool", ActivateControl.FeatureControl);
            m_integrators.Add("Cyvovo.Novapoint.Core.NetworkTools.SegmentedClassificationTool", bridge);

            bridge = new PropertyToolBridge();
            m_integrators.Add("Cyvovo.Novapoint.Core.UI.SegmentEditor.Tool.PropertyTool", bridge);

            bridge = new PropertyEditor.Tool.AddPropertyToolBridge();
            m_integrators.Add("Cyvovo.Beldalio.Core.UI.PropertyEditor.Tool.AddPropertyTool", bridge);
        }

        /// <summary>
        /// Built once, in the static initializer, before Ins is first read.
        /// </summary>
        private static NetworkToolIntegrator m_ins = new NetworkToolIntegrator();
        public static NetworkToolIntegrator Ins
        {
            get
            {
                return m_ins;
            }
        }

        /// <summary>
        /// An absent or unmapped tool gives NoChange; a mapped tool gives its bridge's choice.
        /// </summary>
        public ActivateControl RequireEditor
        {
            get
            {
                ToolManager toolManager = ApplicationBase.Instance.ToolManager;
                ComprehensiveTool comprehensiveTool = toolManager.ActiveComprehensiveTool;
                if (comprehensiveTool == null)
                    return ActivateControl.NoChange;
                string typeName = comprehensiveTool.GetType().FullName;
                NetworkToolBridgeBase bridge = null;
                if (m_integrators.TryGetValue(typeName, out bridge))
                    return bridge.RequireEditor;
                else
                    return ActivateControl.NoChange;
            }
        }

        public bool IsUndoableToolActivated
        {
            get
            {
                ToolManager toolManager = ApplicationBase.Instance.ToolManager;
                ComprehensiveTool comprehensiveTool = toolManager.ActiveComprehensiveTool;
                if (comprehensiveTool == null)
                    return false;
                string typeName = comprehensiveTool.GetType().FullName;
                // True exactly when the active tool's full type name is a key in the map.
                return m_integrators.ContainsKey(typeName);
            }
        }

        /// <summary>
        /// Example: "Cyvovo.Novapoint.Trase.Tools.ObjectEditTool" ends with "ObjectEditTool", so
        /// this gives true. "...Trase.Tools.RailwayNetworkTool" gives false.
        /// </summary>
        public bool IsObjectToolActivated
        {
            get
            {
                ToolManager toolManager = ApplicationBase.Instance.ToolManager;
                ComprehensiveTool comprehensiveTool = toolManager.ActiveComprehensiveTool;
                if (comprehensiveTool == null)
                    return false;
                string typeName = comprehensiveTool.GetType().FullName;
                NetworkToolBridgeBase bridge = null;
                if (m_integrators.TryGetValue(typeName, out bridge))
                    return typeName.EndsWith(bridge.ObjectToolTypeName);
                else
                    return false;
            }
        }

        /// <summary>
        /// Example: "...Farled.Tools.NetworkEditTool" ends with "NetworkEditTool" and gives true.
        /// "...SegmentEditor.Tool.PropertyTool" maps to a bridge that keeps the base name, so it
        /// gives false.
        /// </summary>
        public bool IsNetworkEditToolActivated
        {
            get
            {
                ToolManager toolManager = ApplicationBase.Instance.ToolManager;
                ComprehensiveTool comprehensiveTool = toolManager.ActiveComprehensiveTool;
                if (comprehensiveTool == null)
                    return false;
                string typeName = comprehensiveTool.GetType().FullName;
                NetworkToolBridgeBase bridge = null;
                if (m_integrators.TryGetValue(typeName, out bridge))
                    return typeName.EndsWith(bridge.NetworkEditToolTypeName);
                else
                    return false;
            }
        }

        /// <summary>
        /// Unlike the bool queries, an unmapped tool still gets an answer from the default bridge's
        /// reflection lookup; only a missing comprehensive tool gives null.
        /// </summary>
        public DateTime? CurrentDate
        {
            get
            {
                ToolManager toolManager = ApplicationBase.Instance.ToolManager;
                ComprehensiveTool comprehensiveTool = toolManager.ActiveComprehensiveTool;
                if (comprehensiveTool == null)
                    return null;
                string typeName = comprehensiveTool.GetType().FullName;
                NetworkToolBridgeBase bridge = null;
                if (!m_integrators.TryGetValue(typeName, out bridge))
                    bridge = m_defBridge;
                return bridge.GetToolCurrentDate(toolManager, comprehensiveTool);
            }
        }

        /// <summary>
        /// With no active comprehensive tool, the tool is activated on its own. Otherwise the
        /// bridge for the active type, or the default bridge, decides how it joins as a subtool.
        /// </summary>
        public bool ActivateFindRouteTool(ToolManager toolManager, ToolBase tool)
        {
            ComprehensiveTool comprehensiveTool = toolManager.ActiveComprehensiveTool;
            if (comprehensiveTool == null)
            {
                toolManager.Activate(tool);
                return true;
            }
            string typeName = comprehensiveTool.GetType().FullName;
            NetworkToolBridgeBase bridge = null;
            if (!m_integrators.TryGetValue(typeName, out bridge))
                bridge = m_defBridge;
            return bridge.ActivateFindRouteTool(toolManager, comprehensiveTool, tool);
        }

        public bool ActivateEditLocationalObjectTool(ToolManager toolManager, InteractionTool tool, QuadriFeatureItem feature)
        {
            ComprehensiveTool comprehensiveTool = toolManager.ActiveComprehensiveTool;
            // Without an active comprehensive tool, the feature is not passed to anything and only
            // the tool is activated.
            if (comprehensiveTool == null)
            {
                toolManager.Activate(tool);
                return true;
            }
            string typeName = comprehensiveTool.GetType().FullName;
            NetworkToolBridgeBase bridge = null;
            if (!m_integrators.TryGetValue(typeName, out bridge))
                bridge = m_defBridge;
            return bridge.ActivateEditLocationalObjectTool(toolManager, comprehensiveTool, tool, feature);
        }

        /// <summary>
        /// Returns the Tag of the active tool when it is a TaskPerformerComprehensiveTool,
        /// otherwise the Tag of the first such tool met while enumerating ToolStack. Returns an
        /// empty string when there is none.
        /// </summary>
        public string FindActiveToolTag()
        {
            string tag = String.Empty;
            ToolManager toolManager = ApplicationBase.Instance.ToolManager;
            TaskPerformerComprehensiveTool tpct = toolManager.ActiveTool as TaskPerformerComprehensiveTool;
            if (tpct != null)
            {
                tag = tpct.Tag;
            }
            else foreach (ToolBase tool in toolManager.ToolStack)
            {
                tpct = tool as TaskPerformerComprehensiveTool;
                if (tpct != null)
                {
                    tag = tpct.Tag;
                    break;
                }
            }
            return tag;
        }
    }

    /// <summary>
    /// Adds no overrides, so it behaves like NetworkToolBridgeBase; the three NvdbNetworkEditor
    /// keys share one instance of it.
    /// </summary>
    public class NvdbNetworkToolBridge : NetworkToolBridgeBase
    {
    }
}
