/*
 * Runs the topic-marker tool as a finite state machine whose transitions come from a graph file: a
 * click either places a new point on the model or, when it hits an existing marker in Add mode,
 * opens a menu to move or remove it. The state classes share data through the FSM object:
 * CurrentArgs holds the last click, Point and FeatureId the picked location,
 * SelectedTopicItemMarker the marker in focus, and Mode what the result means. A click subscribes
 * SelectionChanged, which feeds StorePointCoordinate when the selection next changes; Commit sends
 * an AddTopicPointResult and clears the round. A memento keeps the view's pick-handler flags.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using Cyvovo.Core.Application;
using Cyvovo.Core.FSM;
using Cyvovo.Core.Interaction;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Core.Selection;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.UI;
using Cyvovo.Novapoint.Core.UI.OSG;
using Cyvovo.Beldalio.Extensions.Topics.Properties;

namespace Cyvovo.Novapoint.Extensions.Topics.Tools.AddTopicPointFSM
{
    /// <summary>
    /// Holds the Highlight, Selection and Rectangle pick-handler flags of a view, the same three
    /// flags EnsureEnvironment overwrites.
    /// </summary>
    internal class AddTopicPointFSMMementoItem : FSMEnvironmentMementoItem
    {
        // Tool
        protected bool m_prevHighlight;
        protected bool m_prevSelection;
        protected bool m_prevRectangle;

        public AddTopicPointFSMMementoItem(FiniteStateMachine srcFSM, object environmentObject) : base(srcFSM, environmentObject)
        { }

        /// <summary>
        /// Environment objects that are not OsgControlBase are ignored, leaving the stored flags at
        /// their default false.
        /// </summary>
        public override void Remember(object environmentObject)
        {
            OsgControlBase osgControl = environmentObject as OsgControlBase;
            if (osgControl != null)
            {
                m_prevHighlight = osgControl.IsPickHandlerEnabled("Highlight");
                m_prevSelection = osgControl.IsPickHandlerEnabled("Selection");
                m_prevRectangle = osgControl.IsPickHandlerEnabled("Rectangle");
            }
        }

        /// <summary>
        /// Writes the remembered flags back; if nothing was remembered, all three end up false.
        /// </summary>
        public override void Restore(object src)
        {
            OsgControlBase osgControl = src as OsgControlBase;
            if (osgControl != null)
            {
                osgControl.SetPickHandlerEnabled("Highlight", m_prevHighlight);
                osgControl.SetPickHandlerEnabled("Selection", m_prevSelection);
                osgControl.SetPickHandlerEnabled("Rectangle", m_prevRectangle);
            }
        }
    }

    /// <summary>
    /// Supplies the item type above so the base memento records pick-handler state.
    /// </summary>
    internal class AddTopicPointFSMMemento : FSMEnvironmentMemento
    {
        protected override FSMEnvironmentMementoItem CreateEnvironmentMementoItem(FiniteStateMachine srcFSM, object environmentObject)
        {
            return new AddTopicPointFSMMementoItem(srcFSM, environmentObject);
        }
    }

    public class FSM : FiniteStateMachine
    {
        private static ILog m_Log = LogManager.GetLogger(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType);

        public Point3D? Point { get; set; }
        public string FeatureId { get; set; }
        public TopicItemMarker SelectedTopicItemMarker { get; set; }
        /// <summary>
        /// Set to Move by MoveMarker and to Delete by RemoveMarker, and put back to Add by Commit,
        /// so a non-Add mode lasts for one round only.
        /// </summary>
        public InteractionMode Mode;
        public OsgHTMLWidgetWrapper InfoWidget { get; set; }

        public FSM(string gvPath) : base(gvPath)
        {
            Mode = InteractionMode.Add;
        }

        /// <summary>
        /// Reloads the state graph when the gvFile property changes; other properties are ignored
        /// here.
        /// </summary>
        public override void OnPropertyChanged(string propName, object propValue)
        {
            if (propName == "gvFile")
            {
                LoadFromGv((string)propValue);
                CreateEnvironmentMemento();
            }
        }

        /// <summary>
        /// Passes the stored click args rather than the selection event, so StorePointCoordinate
        /// sees the intersection data of the click that led to this selection.
        /// </summary>
        public void SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Consume("StorePointCoordinate", CurrentArgs);
        }

        protected override FSMEnvironmentMemento CreateEnvironmentMemento()
        {
            return new AddTopicPointFSMMemento();
        }

        /// <summary>
        /// Turns on point picking (highlight and selection on, rectangle off), focuses the view so
        /// it receives input and sets the add-selection cursor; sources that are not OsgControlBase
        /// are ignored.
        /// </summary>
        public void EnsureEnvironment(object src)
        {
            OsgControlBase osgControl = src as OsgControlBase;
            if (osgControl != null)
            {
                // picking of points on model
                osgControl.SetPickHandlerEnabled("Highlight", true);
                osgControl.SetPickHandlerEnabled("Selection", true);
                osgControl.SetPickHandlerEnabled("Rectangle", false);
                osgControl.Focus();

                osgControl.ActivateCursor("SelectionProfile", "cursor_select_add");
            }
        }

        /// <summary>
        /// Restores the cursor of the view behind the last stored args; before any args are stored
        /// it does nothing.
        /// </summary>
        public void RestoreEnvironment()
        {
            if (CurrentArgs != null)
            {
                ((CurrentArgs.Source as OsgControlBase)).RestoreCursor();
            }
        }

        /// <summary>
        /// FeatureId is copied only together with a point, so a Delete result, which needs no new
        /// point, carries Mode and Marker.
        /// </summary>
        public void SendInteractionResult()
        {
            AddTopicPointResult result = new AddTopicPointResult();
            result.Mode = Mode;
            if (Point != null)
            {
                result.Point = Point.Value;
                result.FeatureId = FeatureId;
            }
            if(SelectedTopicItemMarker != null)
            {
                result.Marker = SelectedTopicItemMarker;
            }
            OnResultReady(result);
        }

        /// <summary>
        /// Menu handler that needs SelectedTopicItemMarker set, which UserClicked does before
        /// showing the menu. The marker leaves the model's temporary objects so it disappears while
        /// the user picks its new spot; the next click, now in Move mode, skips marker detection
        /// and goes straight to point picking.
        /// </summary>
        public void MoveMarker(object sender, EventArgs args)
        {
            m_Log.DebugFormat("Moving!! {0}", SelectedTopicItemMarker.Point.Z);

            Mode = InteractionMode.Move;

            //remove the marker object. This will be added after a new 3dPoint is set
            QuadriModel model = ApplicationBase.DataManager.ActiveModel as QuadriModel;

            model.TemporaryObjects.RemoveTemporaryObject(SelectedTopicItemMarker);

            ShowHelpMessage();
            EnableToolTip(true);
            ShowToolTip(TopicResources.ToolTipMoveMarker);
            Consume("Wait", CurrentArgs);
        }

        /// <summary>
        /// Menu handler for removal: no new point is needed, so it goes straight to Commit with
        /// Mode Delete and the selected marker in the result.
        /// </summary>
        public void RemoveMarker(object sender, EventArgs args)
        {
            m_Log.DebugFormat("Removing!! {0}", SelectedTopicItemMarker.Point.Z);

            Mode = InteractionMode.Delete;
            Consume("Commit", CurrentArgs);
        }

        /// <summary>
        /// Wraps the localized move message in a small HTML page for the HUD widget.
        /// </summary>
        private void ShowHelpMessage()
        {
            string message = TopicResources.PanelMoveMarkerMessage;
            string content = "<html><head>  <meta http-equiv = 'Content-Type' content = 'text/html; charset=utf-8' /></head>" +
                "<body style = 'background-color:227,221,237,220;border-radius:14px;font-size:13px;font-family:Segoe UI;color:0,0,0'>" +
                "    <p/>    <p>  " + message + "</p>    <p/>  </body></html>";

            // Get the window position
            OSGParamArgs e = CurrentArgs as OSGParamArgs;
            // With OSG args a new widget is made on their HUD at screen position 450,200;
            // otherwise the widget from an earlier call receives the text.
            if (e != null)
            {
                InfoWidget = new OsgHTMLWidgetWrapper(e.HUD);
               
                InfoWidget.SetScreenPosition(450, 200);
            }

            InfoWidget.SetText(content);
        }

        /// <summary>
        /// Does nothing when no widget exists, so Commit can call it every round.
        /// </summary>
        public void HideHelpMessage()
        {
            if(InfoWidget != null)
            {
                InfoWidget.Hide();
            }
        }

    }

    internal class StartState : FSMStartState
    {
        public StartState() : base("StartState") { }
        public StartState(string name) : base(name) { }

        /// <summary>
        /// Prepares a new round: picking is enabled on the args' source, the cursor of the last
        /// stored args is restored, and Point is cleared so an earlier pick cannot reach the next
        /// result.
        /// </summary>
        protected override void ExecuteAction(FSMStateArgs args)
        {
            FSM fsm = FSM as FSM;

            if (fsm == null)
                return;

            // Ensure the initial environment for interaction
            if (args != null)
            {
                fsm.EnsureEnvironment(args.Source);
            }

            fsm.RestoreEnvironment();

            fsm.Point = null;
        }
    }

    internal class Wait : FSMRegularState
    {
        public Wait() : base("Wait") { }
        public Wait(string name) : base(name) { }

        /// <summary>
        /// Only OSG events whose source text contains the active window's text re-apply the
        /// environment, so events from other views leave their picking settings untouched.
        /// </summary>
        protected override void ExecuteAction(FSMStateArgs args)
        {
            FSM fsm = FSM as FSM;

            if (fsm == null)
                return;

            OSGParamArgs e = args as OSGParamArgs;

            if (e != null)
            {
                //only for events coming from the active window
                var wnd = ((ApplicationBase)Novapoint.Instance).UI.WindowManager.FindActiveWindow();
                if(wnd != null && args.Source.ToString().Contains(wnd.ToString()))
                    fsm.EnsureEnvironment(args.Source);
            }
        }
    }

    internal class UserClicked : FSMRegularState
    {
        public UserClicked() : base("UserClicked") { }
        public UserClicked(string name) : base(name) { }

        /// <summary>
        /// Stores the click as CurrentArgs for the later states. In Add mode the first
        /// TopicItemMarker among the hit items becomes the selected marker and the menu opens,
        /// returning before any subscription; a click with an empty hit list aborts. Otherwise the
        /// machine subscribes to selection changes and waits for the selection manager to report
        /// the picked object.
        /// </summary>
        protected override void ExecuteAction(FSMStateArgs args)
        {
            FSM fsm = FSM as FSM;

            if (fsm == null)
                return;

            OSGParamArgs e = args as OSGParamArgs;

            if (e != null)
            {
                fsm.CurrentArgs = e;
                fsm.EnsureEnvironment(e.Source);

                if (e.IntersectionInfo != null && fsm.Mode == InteractionMode.Add)
                {
                    // For example, hits [surface, marker] select the marker and open the menu,
                    // while hits [surface] fall through to the subscription.
                    if (e.IntersectionInfo.IntersectedFeatures.Count > 0)
                    {
                        bool found = false;
                        foreach (IntersectionData id in e.IntersectionInfo.IntersectedFeatures)
                        {
                            TopicItemMarker marker = id.ObjectItem as TopicItemMarker;
                            if(marker != null)
                            {
                                fsm.SelectedTopicItemMarker = marker;
                                found = true;
                                break;
                            }
                        }
                        if (found)
                        {
                            fsm.Consume("ShowContextMenu", args);
                            return;
                        }
                    }
                    else
                    {
                        //Abort since the intersection is void
                        fsm.Consume("Abort", args);
                    }
                }
                // Each pass adds the handler once more; StorePointCoordinate removes it when a
                // non-MouseMove event arrives.
                SelectManager.Instance.CurrentSelectionChanged += fsm.SelectionChanged;
            }
        }
    }

    internal class ShowContextMenu : FSMRegularState
    {
        public ShowContextMenu() : base("ShowContextMenu") { }
        public ShowContextMenu(string name) : base(name) { }

        /// <summary>
        /// Shows a two-item WinForms menu at the click's mouse coordinates; its items call back
        /// into the FSM to move or remove SelectedTopicItemMarker.
        /// </summary>
        protected override void ExecuteAction(FSMStateArgs args)
        {
            FSM fsm = FSM as FSM;

            if (fsm == null)
                return;

            OSGParamArgs e = args as OSGParamArgs;
            SelectManager selMgr = SelectManager.Instance;

            if (e != null)
            {
                fsm.CurrentArgs = e;

                Control ctrl = args.Source as Control;

                System.Drawing.Point p = new System.Drawing.Point(0, 0);
                p.X = e.MouseScreenX;
                p.Y = e.MouseScreenY;

                List<MenuItem> menuList = new List<MenuItem>();
                

                string moveMarker = TopicResources.MoveMarker;
                string removeMarker = TopicResources.RemoveMarker;

                MenuItem item = new MenuItem();
                item.Text = moveMarker;
                item.Click += fsm.MoveMarker;
                menuList.Add(item);               

                MenuItem item2 = new MenuItem();
                item2.Text = removeMarker;
                item2.Click += fsm.RemoveMarker;
                menuList.Add(item2);
                

                ContextMenu cm = new ContextMenu(menuList.ToArray());;
                cm.Show(ctrl, p);
            }
        }
    }

    internal class StorePointCoordinate : FSMRegularState
    {
        public StorePointCoordinate() : base("StorePointCoordinate") { }
        public StorePointCoordinate(string name) : base(name) { }

        protected override void ExecuteAction(FSMStateArgs args)
        {
            FSM fsm = FSM as FSM;

            if (fsm == null)
                return;

            OSGParamArgs e = args as OSGParamArgs;
            SelectManager selMgr = SelectManager.Instance;

            if (e != null)
            {
                fsm.EnsureEnvironment(args.Source);

                // Mouse moves only refresh the environment and keep the selection handler
                // attached.
                if (fsm.CurrentEvent == "MouseMove")
                    return;

                // Detached here so later selection changes do not re-enter this state.
                selMgr.CurrentSelectionChanged -= fsm.SelectionChanged;

                if (e.IntersectionInfo != null && e.IntersectionInfo.IntersectedFeatures.Count > 0)
                {
                    // A point is taken only with exactly one selected object, as the intersection
                    // point of the hit item that is that same object. The loop does not stop on a
                    // match, so the last matching hit wins; items that are not QuadriFeatureItem
                    // get FeatureId -1.
                    if (selMgr.CurrentSelection.Count == 1)
                    {
                        IObjectBase obj = selMgr.CurrentSelection.FirstObjectItem;

                        foreach (IntersectionData id in e.IntersectionInfo.IntersectedFeatures)
                        {
                            if (id.ObjectItem == obj)
                            {
                                fsm.Point = new Point3D?(id.IntersectionPoint);

                                QuadriFeatureItem featItem = id.ObjectItem as QuadriFeatureItem;

                                if (featItem != null)
                                {
                                    fsm.FeatureId = featItem.FeatureId.ToString();
                                }
                                else
                                {
                                    fsm.FeatureId = "-1";
                                }
                            }
                        }
                    }

                    // Reached by any click that hit something, even if no hit matched the
                    // selection; Point is then not set here and the result carries whatever Point
                    // already held.
                    fsm.Consume("Commit", args);
                }
            }
        }
    }

    internal class Commit : FSMFinalState
    {
        public Commit() : base("Commit") { }
        public Commit(string name) : base(name) { }

        /// <summary>
        /// Sends the result first, while Mode, Point and the marker still describe this round, then
        /// clears the round's state. Reset sits in finally so it runs even if one of these steps
        /// throws.
        /// </summary>
        protected override void ExecuteAction(FSMStateArgs args)
        {
            try
            {
                FSM fsm = FSM as FSM;

                if (fsm != null)
                {
                    fsm.SendInteractionResult();
                    fsm.RestoreEnvironment();
                    fsm.Mode = InteractionMode.Add;
                    fsm.EnableToolTip(false);
                    fsm.HideHelpMessage();
                    fsm.SelectedTopicItemMarker = null;
                }
            }
            finally
            {
                FSM.Reset();
            }
        }
    }
}
