using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Cyvovo.Core.Application;
using Cyvovo.Core.FSM;
using Cyvovo.Core.Interaction;
using Cyvovo.Core.Interaction.Geometry;
using Cyvovo.Core.IO;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Core.Selection;
using Cyvovo.Core.UI;

namespace Cyvovo.Novapoint.Core.UI.OSG
{
    /// <summary>
    /// The renderer stand-in's part of a view that the editing state machines work in: the view hands the mouse and
    /// the keys to the running state machine (<see cref="FsmManager.Current"/>) as <see cref="OSGParamArgs"/> (mouse
    /// moved, left or right button released; Enter finishes the editing, Escape leaves it), with the point in the world
    /// and the objects under the mouse, picked from the lines and points of the objects the view shows; and it draws
    /// those lines and points, the selected ones highlighted, and the outlines shown with the models. A polygon drawn or
    /// edited in the view (<see cref="CreatePolygonController"/>, <see cref="EditPolygonController"/>) takes the points
    /// clicked as its corners. Only a view that can tell the world point under the mouse (the plan view) does so.
    /// </summary>
    public abstract partial class OsgWindow
    {
        /// <summary>How near (pixels) an object must lie to the mouse to be under it.</summary>
        private const int PickTolerance = 6;

        /// <summary>
        /// Gets the world point shown at the view's point (pixels), when the view can tell it.
        /// </summary>
        protected virtual bool TryViewToWorld(System.Drawing.Point viewPoint, out Point3D world)
        {
            world = new Point3D();
            return false;
        }

        /// <summary>Gets the view's point (pixels) a world point is shown at.</summary>
        protected virtual PointF WorldToView(double x, double y)
        {
            return PointF.Empty;
        }

        /// <summary>Gets how many world units a pixel of the view shows.</summary>
        protected virtual double WorldPerPixel
        {
            get { return 1.0; }
        }

        /// <summary>The view draws the selection: it draws again when the selection changes (an edit, a delete).</summary>
        protected override void OnHandleCreated(System.EventArgs e)
        {
            base.OnHandleCreated(e);
            SelectManager.Instance.CurrentSelectionChanged += SelectionChanged;
            ApplicationBase.DataManager.ObjectsAdded += ObjectsChanged;
            ApplicationBase.DataManager.ObjectsRemoved += ObjectsChanged;
            ApplicationBase.Instance.InteractionManager.ActiveControllerChanged += ActiveControllerChanged;
        }

        protected override void OnHandleDestroyed(System.EventArgs e)
        {
            SelectManager.Instance.CurrentSelectionChanged -= SelectionChanged;
            ApplicationBase.DataManager.ObjectsAdded -= ObjectsChanged;
            ApplicationBase.DataManager.ObjectsRemoved -= ObjectsChanged;
            ApplicationBase.Instance.InteractionManager.ActiveControllerChanged -= ActiveControllerChanged;
            base.OnHandleDestroyed(e);
        }

        private void SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Invalidate();
        }

        /// <summary>An object added or removed (e.g. an outline shown or hidden) is drawn or goes at once.</summary>
        private void ObjectsChanged(object sender, ObjectModelEventArgs e)
        {
            if (IsHandleCreated)
                BeginInvoke(new System.Action(Invalidate));
        }

        /// <summary>A polygon whose editing begins or ends is drawn or goes at once.</summary>
        private void ActiveControllerChanged(object sender, ActiveControllerChangedEventArgs e)
        {
            Invalidate();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            SendToStateMachine("MouseMove", e.Location);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            Focus();
            if (e.Button == MouseButtons.Left && TakePolygonPoint(e.Location))
                return;
            if (e.Button == MouseButtons.Left)
                SendToStateMachine("Mouse1Released", e.Location);
            else if (e.Button == MouseButtons.Right)
                SendToStateMachine("Mouse3Released", e.Location);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            System.Drawing.Point mouse = PointToClient(Cursor.Position);
            if (e.KeyCode == Keys.Enter && SendPolygon())
                return;
            if (e.KeyCode == Keys.Enter)
                SendToStateMachine("FinishEditing", mouse);
            else if (e.KeyCode == Keys.Escape && !SendToStateMachine("Escape", mouse))
                SendToStateMachine("abort", mouse);
        }

        /// <summary>
        /// The interaction of a polygon being drawn (<see cref="CreatePolygonController"/>) or edited
        /// (<see cref="EditPolygonController"/>) in the view, e.g. the area of interest's: a left click adds the world
        /// point under the mouse as a corner of a new polygon, or moves the nearest corner of an edited one there; Enter
        /// sends the polygon.
        /// </summary>
        private static InteractionController PolygonController
        {
            get
            {
                InteractionController controller = ApplicationBase.Instance.InteractionManager.ActiveController;
                return controller is CreatePolygonController || controller is EditPolygonController ? controller : null;
            }
        }

        private static Polygon3D PolygonOf(InteractionController controller)
        {
            return (controller as CreatePolygonController)?.Polygon3D ?? (controller as EditPolygonController)?.Polygon3D;
        }

        private bool TakePolygonPoint(System.Drawing.Point viewPoint)
        {
            InteractionController controller = PolygonController;
            Point3D world;
            if (controller == null || !TryViewToWorld(viewPoint, out world))
                return false;
            Polygon3D polygon = PolygonOf(controller);
            if (controller is CreatePolygonController)
            {
                polygon.Add(world);
            }
            else if (polygon?.Count > 0)
            {
                // Both ends of a closed polygon are one corner: they move together.
                Point3D nearest = polygon.OrderBy(corner => (corner.X - world.X) * (corner.X - world.X) + (corner.Y - world.Y) * (corner.Y - world.Y)).First();
                for (int i = 0; i < polygon.Count; i++)
                {
                    if (polygon[i] == nearest)
                        polygon[i] = world;
                }
            }
            Invalidate();
            return true;
        }

        private bool SendPolygon()
        {
            InteractionController controller = PolygonController;
            if (controller == null)
                return false;
            controller.SendResult(controller.CreateInteractionResult());
            Invalidate();
            return true;
        }

        /// <summary>
        /// Hands the event to the running state machine, with the mouse at the view's point; then draws again. A left
        /// click that no machine takes, or that leaves the machine at its start (it begins no edit), or that the select
        /// manager waits for, selects what lies under the mouse, as the view does.
        /// </summary>
        /// <returns>Whether the machine took the event.</returns>
        private bool SendToStateMachine(string fsmEvent, System.Drawing.Point viewPoint)
        {
            FiniteStateMachine fsm = ApplicationBase.Instance.FsmManager.Current;
            bool click = fsmEvent == "Mouse1Released";
            Point3D world;
            if ((fsm == null && !click) || !TryViewToWorld(viewPoint, out world))
                return false;

            var args = new OSGParamArgs { MouseScreenX = viewPoint.X, MouseScreenY = viewPoint.Y, MouseWorldCoords = world, ScaleFactor = WorldPerPixel, HUD = m_OsgRenderTarget.HUD };
            double tolerance = PickTolerance * WorldPerPixel;
            var hits = new List<KeyValuePair<double, IntersectionData>>();
            foreach (KeyValuePair<IObjectItem, double[][]> shape in Shapes(fsmEvent != "MouseMove").SelectMany(WithParts))
            {
                double distance;
                Point3D nearest = Nearest(shape.Value, world, out distance);
                if (distance <= tolerance)
                    hits.Add(new KeyValuePair<double, IntersectionData>(distance, new IntersectionData(shape.Key, nearest, IdOf(shape.Key))));
            }
            args.IntersectionInfo.IntersectedFeatures.AddRange(hits.OrderBy(hit => hit.Key).Select(hit => hit.Value));
            // A machine a tool started has run its start state without the view (its arguments null): it starts again
            // with them, and takes the event only if it still waits at its start.
            if (fsm != null && fsm.CurrentArgs == null && fsm.CurrentState is FSMStartState)
            {
                fsm.Reset(args);
                if (!(fsm.CurrentState is FSMStartState) || fsm != ApplicationBase.Instance.FsmManager.Current)
                    return true;
            }
            bool consumed = fsm != null && fsm.Consume(fsmEvent, args);
            if (click && (!consumed || fsm.CurrentState is FSMStartState || SelectManager.Instance.IsInItemSelectMode()))
                SelectAt(args.IntersectionInfo.IntersectedFeatures);
            if (fsmEvent != "MouseMove")
                Invalidate();
            return consumed;
        }

        /// <summary>
        /// The nearest object picked that may be selected becomes the selection (with Ctrl it is added, or taken out
        /// when selected); a click on nothing empties the selection.
        /// </summary>
        private static void SelectAt(List<IntersectionData> hits)
        {
            SelectManager manager = SelectManager.Instance;
            IntersectionData hit = hits.FirstOrDefault(h => manager.IsItemSelectable(h.ObjectItem));
            bool add = (ModifierKeys & Keys.Control) == Keys.Control;
            if (hit != null)
                manager.ItemChosen(new SelectedItemBase(hit.ObjectItem), add ? ItemCombinationMethod.DeselectIfSelected : ItemCombinationMethod.Replace);
            else if (!add)
                manager.ClearCurrentSelection();
        }

        /// <summary>Draws the lines and points of the objects the view shows, the selected ones in the selection colour.</summary>
        private void DrawShapes(Graphics graphics)
        {
            Point3D world;
            if (!TryViewToWorld(System.Drawing.Point.Empty, out world))
                return;

            HashSet<IObjectBase> selected = new HashSet<IObjectBase>(SelectManager.Instance.CurrentSelection.AllObjectItems);
            foreach (KeyValuePair<IObjectItem, double[][]> shape in Shapes(true))
            {
                bool isSelected = selected.Contains(shape.Key);
                PointF[] points = shape.Value.Select(point => WorldToView(point[0], point[1])).ToArray();
                if (points.Length == 1)
                {
                    using (Brush brush = new SolidBrush(isSelected ? Color.Red : ForeColorOf(BackColor)))
                        graphics.FillRectangle(brush, points[0].X - 3, points[0].Y - 3, 7, 7);
                }
                else if (points.Length > 1)
                {
                    using (Pen pen = new Pen(isSelected ? Color.Red : ForeColorOf(BackColor), isSelected ? 3 : 2))
                        graphics.DrawLines(pen, points);
                }
            }
            // The outlines shown with the models (e.g. an area of interest shown): their temporary boundary objects.
            foreach (QuadriModel model in Data.Where(pair => pair.Source?.Query != null).Select(pair => ApplicationBase.DataManager.FindModel(pair.Source.Query.ModelId)).OfType<QuadriModel>().Distinct())
            {
                TemporaryBaseObjectSet temporary = model.TemporaryObjects.RunTemporaryModelQuery(new TemporaryModelQuery());
                foreach (TempBoundaryObject boundary in Enumerable.Range(0, temporary.Count).Select(temporary.GetItem).OfType<TempBoundaryObject>().Where(item => item.Boundary?.Count > 1))
                {
                    using (Pen pen = new Pen(Color.Green, 2))
                        graphics.DrawLines(pen, boundary.Boundary.Select(point => WorldToView(point.X, point.Y)).ToArray());
                }
            }
            Polygon3D drawn = PolygonOf(PolygonController);
            if (drawn?.Count > 1)
            {
                using (Pen pen = new Pen(Color.Blue, 2))
                    graphics.DrawLines(pen, drawn.Select(point => WorldToView(point.X, point.Y)).ToArray());
            }
        }

        private static Color ForeColorOf(Color background)
        {
            return background.GetBrightness() < 0.5 ? Color.White : Color.Black;
        }

        /// <summary>
        /// The lines (or points) of the objects the view shows: net elements (a link with its nodes) and the lines and points of features, each
        /// object with its points in the world (x, y, z). The object sets are run again when <paramref name="update"/>
        /// (the mouse moving takes them as they were last drawn).
        /// </summary>
        private IEnumerable<KeyValuePair<IObjectItem, double[][]>> Shapes(bool update)
        {
            var shown = new HashSet<int>();
            foreach (SourceDisplayDataPair pair in Data.ToList())
            {
                pair.EnsureDisplayQuery();
                if (update)
                    pair.Display.ForceUpdate();
                else
                    pair.Display.EnsureData();
                IObjectSet objectSet = pair.Display.ObjectSet;
                for (int i = 0; objectSet != null && i < objectSet.Count; i++)
                {
                    IObjectBase item = objectSet.GetItem(i);
                    if (item is QuadriNetElementItem netElement && netElement.Project.NativeData.NetElements.TryGetValue(netElement.NetElementId, out nvdb.NetElementData data))
                    {
                        if (shown.Add(netElement.NetElementId))
                            yield return new KeyValuePair<IObjectItem, double[][]>(netElement, data.Points);
                        // The nodes a link is connected to are drawn with it (a model's query shows its links).
                        QuadriPortSet ports = netElement is QuadriRefLink ? netElement.Ports : null;
                        for (int p = 0; ports != null && p < ports.Count; p++)
                        {
                            if (ports.GetItem(p).ConnectedPort?.NetElement is QuadriNetNode node && shown.Add(node.NetElementId)
                                && node.Project.NativeData.NetElements.TryGetValue(node.NetElementId, out nvdb.NetElementData nodeData))
                                yield return new KeyValuePair<IObjectItem, double[][]>(node, nodeData.Points);
                        }
                    }
                    else if (item is QuadriFeatureItem feature && feature.Project.NativeData.Features.TryGetValue(feature.FeatureId, out nvdb.FeatureData featureData))
                    {
                        foreach (object value in featureData.Attributes.Values)
                        {
                            if (value is double[][] line)
                                yield return new KeyValuePair<IObjectItem, double[][]>(feature, line);
                            else if (value is double[] point && point.Length >= 2)
                                yield return new KeyValuePair<IObjectItem, double[][]>(feature, new[] { point });
                            else if (value is double[][][] parts)
                            {
                                // The model keeps a feature's geometry as its parts (a point, a line, a surface's boundary).
                                foreach (double[][] part in parts.Where(part => part.Length > 0))
                                    yield return new KeyValuePair<IObjectItem, double[][]>(feature, part);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>The shape, and for a ref link the shape of each of its parts along it (a pick on a link hits its part there too).</summary>
        private static IEnumerable<KeyValuePair<IObjectItem, double[][]>> WithParts(KeyValuePair<IObjectItem, double[][]> shape)
        {
            yield return shape;
            if (!(shape.Key is QuadriRefLink link))
                yield break;
            QuadriRefLinkPartSet parts = link.GetRefLinkParts();
            for (int i = 0; i < parts.Count; i++)
            {
                QuadriRefLinkPart part = parts.GetItem(i);
                yield return new KeyValuePair<IObjectItem, double[][]>(part, link.GetPoints(part.StartPort.Location, part.EndPort.Location).ToArray());
            }
        }

        private static ulong IdOf(IObjectItem item)
        {
            if (item is QuadriRefLinkPart part)
                return (ulong)part.RefLinkPartNumber;
            if (item is QuadriNetElementItem netElement)
                return (ulong)netElement.NetElementId;
            return item is QuadriFeatureItem feature ? (ulong)feature.FeatureId : 0;
        }

        /// <summary>The point of the line (or the point) nearest in plan to the world point, and how far it lies.</summary>
        private static Point3D Nearest(double[][] points, Point3D world, out double distance)
        {
            distance = double.MaxValue;
            Point3D nearest = world;
            for (int i = 0; i < points.Length; i++)
            {
                double[] from = points[i], to = points[System.Math.Min(i + 1, points.Length - 1)];
                double dx = to[0] - from[0], dy = to[1] - from[1], length2 = dx * dx + dy * dy;
                double t = length2 > 0.0 ? System.Math.Max(0.0, System.Math.Min(1.0, ((world.X - from[0]) * dx + (world.Y - from[1]) * dy) / length2)) : 0.0;
                double x = from[0] + t * dx, y = from[1] + t * dy;
                double z0 = from.Length > 2 ? from[2] : 0.0, z1 = to.Length > 2 ? to[2] : 0.0;
                double d = System.Math.Sqrt((world.X - x) * (world.X - x) + (world.Y - y) * (world.Y - y));
                if (d < distance)
                {
                    distance = d;
                    nearest = new Point3D(x, y, z0 + t * (z1 - z0));
                }
                if (points.Length == 1)
                    break;
            }
            return nearest;
        }
    }
}
