using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using log4net;
using Cyvovo.Core.Application;
using Cyvovo.Core.Configuration;
using Cyvovo.Core.IO;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Core.Selection;
using Cyvovo.Core.UI;
using Cyvovo.Core.UI.Forms;
using Cyvovo.Core.UI.ObjectRenderSystem;

namespace Cyvovo.Novapoint.Core.UI.OSG
{
    /// <summary>
    /// A view of models drawn by the OSG renderer (the plan view <see cref="Window2D"/> and the 3D
    /// view <see cref="Window3D"/>): the window's render manager reads the window's drawing rule,
    /// visits the objects of its data, matches each to its rules and hands it to their render
    /// handlers, which draw it with the rule's drawing attributes into the window's render target.
    /// The camera looks at the objects along its direction. The Edit chunk's Find searches its model for an id, and
    /// Cut, Copy and Paste take the selected features to the clipboard and copy them into the active model.
    /// </summary>
    public abstract partial class OsgWindow : GraphicalWindow, IFindSupport, IClipboardSupport
    {
        /// <summary>The clipboard format of copied features: their model's id and their ids.</summary>
        private const string FeaturesFormat = "QuadriFeatures";

        private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private static readonly List<OsgWindow> s_OpenWindows = new List<OsgWindow>();

        private readonly OsgRenderTargetBase m_OsgRenderTarget;
        private readonly ToolTip m_Tooltip = new ToolTip();
        private DrawingRuleItem m_ReadDrawingRule;
        private DateTime m_LastDataChange = DateTime.MinValue;

        private Point3D m_Eye = new Point3D(0.0, 0.0, 1.0);
        private Vec3D m_Direction = new Vec3D(0.0, 0.0, -1.0);
        private Vec3D m_Up = new Vec3D(0.0, 1.0, 0.0);
        private double m_Distance = 1.0;
        private bool m_Opened;
        private bool m_ZoomToExtentWhenDrawn;

        /// <param name="renderTarget">The target the window's objects are drawn into.</param>
        protected OsgWindow(OsgRenderTargetBase renderTarget)
        {
            m_OsgRenderTarget = renderTarget;
            lock (s_OpenWindows)
                s_OpenWindows.Add(this);
        }

        /// <summary>Gets the target the window's objects are drawn into, with the view's overlay.</summary>
        public OsgRenderTargetBase OsgRenderTarget
        {
            get { return m_OsgRenderTarget; }
        }

        /// <summary>Gets where the camera stands.</summary>
        public Point3D CameraPosition
        {
            get { return m_Eye; }
        }

        /// <summary>Gets the direction the camera looks along.</summary>
        public Vec3D CameraDirection
        {
            get { return m_Direction; }
        }

        /// <summary>Gets which way is up for the camera.</summary>
        public Vec3D CameraUpVector
        {
            get { return m_Up; }
        }

        /// <summary>Asks every open OSG window to draw its scene again, as it is now.</summary>
        public static void RequestRedraw()
        {
            OsgWindow[] windows;
            lock (s_OpenWindows)
                windows = s_OpenWindows.ToArray();
            foreach (OsgWindow window in windows)
            {
                if (window.IsHandleCreated && window.InvokeRequired)
                    window.BeginInvoke(new Action(window.Invalidate));
                else
                    window.Invalidate();
            }
        }

        /// <summary>Finds the open view whose overlay (HUD) it is; null when none.</summary>
        internal static OsgWindow FindWindowOf(OsgHudRef hud)
        {
            lock (s_OpenWindows)
                return s_OpenWindows.FirstOrDefault(window => window.m_OsgRenderTarget.HUD == hud);
        }

        /// <summary>Shows the text on the view's overlay at the offset (pixels) from the mouse, while the overlay is drawn.</summary>
        internal void ShowTooltip(string text, int offsetX, int offsetY)
        {
            if (!m_OsgRenderTarget.EnableHUD)
                return;
            System.Drawing.Point mouse = PointToClient(Cursor.Position);
            m_Tooltip.Show(text, this, mouse.X + offsetX, mouse.Y + offsetY);
        }

        /// <summary>Hides the tooltip shown on the view's overlay.</summary>
        internal void HideTooltip()
        {
            m_Tooltip.Hide(this);
        }

        /// <summary>
        /// Draws the highlighted objects as highlighted (and those no longer in the set as before),
        /// redrawing only the objects whose state changed.
        /// </summary>
        public void HighlightedObjectsChanged(ReadOnlySelectionSet highlightedObjects)
        {
            RenderManager.SetHighlightedObjects(highlightedObjects);
            RenderManager.RenderUpdatedObjects(m_OsgRenderTarget, RenderManager.LastUpdateInfo);
            Invalidate();
        }

        /// <summary>Moves the camera along the view, keeping its direction and distance, so that it looks at the point.</summary>
        public void CenterToPoint(ref Point3D point)
        {
            m_Eye = point - m_Direction * m_Distance;
            Invalidate();
        }

        /// <summary>Moves the camera so that all objects the window shows are in sight.</summary>
        public override void ZoomToExtent()
        {
            BoundingBox3D extent = null;
            foreach (IObjectSet objectSet in Data.Select(ObjectSetOf).Where(set => set != null))
            {
                BoundingBox3D box = objectSet.BoundingBox;
                if (box != null && box.IsValid)
                    extent = extent == null ? box : extent + box;
            }
            if (extent != null)
                ZoomToExtent(extent);
        }

        /// <summary>Moves the camera, keeping its direction, so that the box is in sight.</summary>
        public override void ZoomToExtent(BoundingBox3D box)
        {
            double radius = System.Math.Max(box.Size.Length / 2.0, 1.0);
            m_Distance = DistanceToSee(radius);
            m_Eye = box.Center - m_Direction * m_Distance;
            Invalidate();
        }

        /// <summary>Moves the camera, keeping its direction, so that the selected objects are in sight.</summary>
        public void ZoomToSelection()
        {
            BoundingBox3D extent = null;
            foreach (IObjectItem item in SelectManager.Instance.CurrentSelection.AllObjectItems.OfType<IObjectItem>())
            {
                BoundingBox3D box = item.BoundingBox;
                if (box != null && box.IsValid)
                    extent = extent == null ? box : extent + box;
            }
            if (extent != null)
                ZoomToExtent(extent);
        }

        /// <summary>Writes the camera as a Sight element: its eye, direction, up vector and distance to what it looks at.</summary>
        public override void WriteSightToXML(XmlWriter writer)
        {
            writer.WriteStartElement("Sight");
            writer.WriteAttributeString("Eye", Coordinates(m_Eye.X, m_Eye.Y, m_Eye.Z));
            writer.WriteAttributeString("Direction", Coordinates(m_Direction.X, m_Direction.Y, m_Direction.Z));
            writer.WriteAttributeString("Up", Coordinates(m_Up.X, m_Up.Y, m_Up.Z));
            writer.WriteAttributeString("Distance", m_Distance.ToString("R", CultureInfo.InvariantCulture));
            writer.WriteEndElement();
        }

        /// <summary>Draws the objects again after the data the window shows has changed.</summary>
        public override void RefreshView()
        {
            m_LastDataChange = DateTime.Now;
            DrawScene();
            base.RefreshView();
        }

        /// <summary>
        /// Shows these object sets instead of those shown, drawn with the drawing rule of that name of the view's
        /// kind; the rule drawn with stays when there is none of that name.
        /// </summary>
        public override void RefreshView(List<SourceDisplayDataPair> data, string drawingRuleName)
        {
            Data.Clear();
            Data.AddRange(data);
            DrawingRuleItem rule = NovapointConfiguration.FindDrawingRule(this is Window3D ? DrawingRuleType.Window3D : DrawingRuleType.Window2D, drawingRuleName);
            if (rule != null)
                CurrentDrawingRule = rule;
            RefreshView();
        }

        /// <summary>Shows the search box on the model the window shows.</summary>
        public void ShowFindDialog()
        {
            QuadriModelActions.SearchForId(Model);
        }

        /// <summary>Gets whether the window shows the active model, the one the search box searches.</summary>
        public bool CanShowFindDialog()
        {
            return Model != null && QuadriModelActions.CanSearchForId(Model);
        }

        /// <summary>Copies the selected features to the clipboard, then deletes them.</summary>
        public void Cut()
        {
            Copy();
            ApplicationBase.Instance.DefaultDeleteSupport.Delete();
        }

        public bool CanCut()
        {
            IDeleteSupport deleteSupport = ApplicationBase.Instance.DefaultDeleteSupport;
            return CanCopy() && deleteSupport != null && deleteSupport.CanDelete();
        }

        /// <summary>Puts the selected features on the clipboard, by their model's id and their ids.</summary>
        public void Copy()
        {
            List<QuadriFeatureItem> features = SelectManager.Instance.CurrentSelection.AllObjectItems.OfType<QuadriFeatureItem>().ToList();
            Clipboard.SetData(FeaturesFormat, features[0].Model.ModelId + "|" + string.Join(",", features.Select(feature => feature.FeatureId)));
        }

        /// <summary>Gets whether only features are selected.</summary>
        public bool CanCopy()
        {
            ReadOnlySelectionSet selection = SelectManager.Instance.CurrentSelection;
            return selection.Count > 0 && selection.AllObjectItems.All(item => item is QuadriFeatureItem);
        }

        /// <summary>Copies the features on the clipboard into the active model, as one undo step.</summary>
        public void Paste()
        {
            string[] copied = ((string)Clipboard.GetData(FeaturesFormat)).Split('|');
            var source = ApplicationBase.DataManager.FindModel(new Guid(copied[0])) as QuadriModel;
            var destination = ApplicationBase.DataManager.ActiveModel as QuadriModel;
            if (source == null || destination == null)
                return;

            QuadriFeatureSet complete = source.Project.GetCompleteFeatureSet();
            QuadriFeatureSet features = source.Project.GetEmptyFeatureSet();
            foreach (string id in copied[1].Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                QuadriFeatureItem feature = complete.GetItemFromID(int.Parse(id, CultureInfo.InvariantCulture));
                if (feature != null)
                    features.AddItem(feature);
            }
            // The copy is one undo step, as a delete is.
            bool undo = destination.IsUndoActive();
            if (undo)
                destination.UndoBeginRecordChanges("Paste");
            try
            {
                destination.CopyFeaturesAndTasks(features);
            }
            finally
            {
                if (undo)
                    destination.UndoEndRecordChanges();
            }
        }

        /// <summary>Gets whether features are on the clipboard and a model that may be changed is active.</summary>
        public bool CanPaste()
        {
            return Clipboard.ContainsData(FeaturesFormat) && ApplicationBase.DataManager.ActiveModel is QuadriModel && !QuadriModel.ReadOnly;
        }

        /// <summary>Gets the model of the object sets the window shows; null when it shows none.</summary>
        private QuadriModel Model
        {
            get
            {
                SourceDisplayDataPair first = Data.FirstOrDefault();
                return first == null ? null : ApplicationBase.DataManager.FindModel(first.Source.Query.ModelId) as QuadriModel;
            }
        }

        /// <summary>Gets the distance from which the camera sees a sphere of the radius whole.</summary>
        protected abstract double DistanceToSee(double radius);

        /// <summary>Points the camera: from where, along which direction, and which way is up.</summary>
        protected void SetCamera(Point3D eye, Vec3D direction, Vec3D up)
        {
            m_Eye = eye;
            if (direction.Length > 0.0)
                m_Direction = direction.Normalize();
            if (up.Length > 0.0)
                m_Up = up.Normalize();
            Invalidate();
        }

        protected override void OnOpen(FormOpenEventArgs e)
        {
            base.OnOpen(e);
            DrawScene();
            if (!m_Opened)
                m_ZoomToExtentWhenDrawn = Data.Select(ObjectSetOf).Any(set => set?.BoundingBox != null && set.BoundingBox.IsValid);
            m_Opened = true;
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            m_OsgRenderTarget.DrawingArea = new DrawingArea(ClientSize.Width, ClientSize.Height, DrawingAreaType.Window, null);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            DrawScene();
            // As the renderer does with the scene it is opened on: drawn first, the camera looks at all its objects.
            if (m_ZoomToExtentWhenDrawn)
            {
                m_ZoomToExtentWhenDrawn = false;
                ZoomToExtent();
            }
            DrawShapes(e.Graphics);
        }

        protected override void Dispose(bool disposing)
        {
            lock (s_OpenWindows)
                s_OpenWindows.Remove(this);
            if (disposing)
                m_Tooltip.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Brings the scene up to date: reads the drawing rule when another one was set (the first of the view's kind
        /// when none was), and when the rule or the data changed, visits the objects of each object set shown again
        /// and renders them into the render target.
        /// </summary>
        private void DrawScene()
        {
            if (CurrentDrawingRule == null)
                CurrentDrawingRule = NovapointConfiguration.FindOrFirstDrawingRule(this is Window3D ? DrawingRuleType.Window3D : DrawingRuleType.Window2D, null);
            if (CurrentDrawingRule != null && CurrentDrawingRule != m_ReadDrawingRule)
            {
                m_ReadDrawingRule = CurrentDrawingRule;
                var readArgs = new DrawingRuleTreeReadArgs { FactoryRegistry = RenderManager.RenderFactoryRegistry };
                RenderManager.DrawingRuleTree.ReadFromXML(CurrentDrawingRule.FileName.FullName, readArgs);
                m_Log.DebugFormat("{0} draws with {1}", Text, CurrentDrawingRule.FileName.FullName);
            }

            if (!RenderManager.NeedToRebuildDrawing(m_LastDataChange))
                return;

            RenderManager.PrepareRendering(true);
            List<IObjectSet> objectSets = Data.Select(ObjectSetOf).Where(set => set != null).ToList();
            for (int i = 0; i < objectSets.Count; i++)
                RenderManager.BuildDrawing(objectSets[i], i == objectSets.Count - 1);
            RenderManager.Render(m_OsgRenderTarget);
        }

        private static string Coordinates(double x, double y, double z)
        {
            return string.Format(CultureInfo.InvariantCulture, "{0:R} {1:R} {2:R}", x, y, z);
        }

        /// <summary>The object set shown for the data pair: its display set, run when it is not yet.</summary>
        private static IObjectSet ObjectSetOf(SourceDisplayDataPair pair)
        {
            pair.EnsureDisplayQuery();
            pair.Display.EnsureData();
            return pair.Display.ObjectSet;
        }
    }
}
