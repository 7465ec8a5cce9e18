using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using PriveLia.Source;

namespace PriveLia.Controls
{
    /// <summary>
    /// The reference line editor's drawing area: shows a stretch of the world (chainage to the right,
    /// the editor's rows upwards) at a scale, and draws the editor's figures in it. It holds the line's elements as items (one row a kind, the road
    /// surfaces at the bottom), checks their dependencies on each other and tells what is current,
    /// where the pointer is and whether the contents changed since the last base line.
    /// </summary>
    public class RefLinePresenter : UserControl, GraphFigureOwner
    {
        /// <summary>
        /// The row height a figure takes of its row.
        /// </summary>
        private const double C_BARHEIGHT = 0.8;

        /// <summary>
        /// The item kind of each detailed implementation name of the line's elements (set by the editor).
        /// </summary>
        public static Dictionary<string, GraphRectangle.ItemType> C_TYPENAMETOENUM = new Dictionary<string, GraphRectangle.ItemType>();

        private readonly Dictionary<long, IOItem> m_Items = new Dictionary<long, IOItem>();
        private readonly Dictionary<long, double[]> m_BaseLine = new Dictionary<long, double[]>();
        private GraphFigure[] m_TunnelItems = new GraphFigure[0];
        private GraphFigure[] m_RoadItems = new GraphFigure[0];
        private List<DependencyWarning> m_DependencyWarnings = new List<DependencyWarning>();
        private GraphFigure m_CurrentItem;
        private double m_MinValue, m_MaxValue;

        private double m_WorldLeft;
        private double m_WorldTop = 1.0;
        private double m_UnitX = 1.0;
        private double m_UnitY = 1.0;

        public RefLinePresenter()
        {
            DoubleBuffered = true;
            BackColor = Color.White;
        }

        public event EventHandler<ProcessEventArgs> RaiseProcessEventEvent;
        public event EventHandler<ValidationStatusEventArgs> RaiseValidataionStatusEvent;
        public event EventHandler<ChainagePosChangedEventArgs> RaiseChainagePosChanged;
        public event EventHandler<CurrentItemChangedEventArgs> RaiseCurrentItemChanged;
        public event EventHandler<DependencyIssuesChangedEventArgs> RaiseDependencyIssuesChanged;

        /// <summary>
        /// The tool bar acting on this presenter.
        /// </summary>
        public RefLinePresenterTools PresenterTools { get; set; }

        /// <summary>
        /// The list the dependency warnings are shown in (shown while there are any).
        /// </summary>
        public ListBox DependencyWarningList { get; set; }

        /// <summary>
        /// The items by their element number, each with the chainage range its figure now has.
        /// </summary>
        public Dictionary<long, IOItem> Elements
        {
            get
            {
                foreach (GraphFigure figure in m_TunnelItems)
                {
                    IOItem item;
                    if (m_Items.TryGetValue(figure.ID, out item))
                    {
                        item.FromChainage = figure.MinX;
                        item.ToChainage = figure.MaxX;
                    }
                }
                return m_Items;
            }
        }

        /// <summary>
        /// Whether an item was added, removed or moved since the last SyncBaseLineToCurrentContents.
        /// </summary>
        public bool HasContentChanged
        {
            get
            {
                Dictionary<long, IOItem> items = Elements;
                if (items.Count != m_BaseLine.Count)
                    return true;
                foreach (IOItem item in items.Values)
                {
                    double[] range;
                    if (!m_BaseLine.TryGetValue(item.ID, out range) || range[0] != item.FromChainage || range[1] != item.ToChainage)
                        return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Makes the current contents the ones later changes are measured against.
        /// </summary>
        public void SyncBaseLineToCurrentContents()
        {
            m_BaseLine.Clear();
            foreach (IOItem item in Elements.Values)
                m_BaseLine[item.ID] = new double[] { item.FromChainage, item.ToChainage };
        }

        /// <summary>
        /// Shows the line's elements (null entries passed over) and road surfaces over the line's
        /// chainage range, and checks their dependencies.
        /// </summary>
        public void LoadModel(IOItem[] items, IOItem[] surfaces, double fromChainage, double toChainage)
        {
            m_MinValue = fromChainage;
            m_MaxValue = toChainage;
            m_Items.Clear();
            m_CurrentItem = null;
            List<GraphFigure> tunnelItems = new List<GraphFigure>();
            foreach (IOItem item in items)
            {
                if (item == null)
                    continue;
                m_Items[item.ID] = item;
                tunnelItems.Add(MakeFigure(new GraphRectangle(this, item.FromChainage, (int)item.ItemType, item.ToChainage - item.FromChainage, C_BARHEIGHT, item.ItemType), item));
            }
            List<GraphFigure> roadItems = new List<GraphFigure>();
            foreach (IOItem surface in surfaces)
                roadItems.Add(MakeFigure(new GraphSurfEdge(this, surface.ID, surface.FromChainage, surface.ToChainage - surface.FromChainage, 0, null), surface));
            m_TunnelItems = tunnelItems.ToArray();
            m_RoadItems = roadItems.ToArray();
            FitView();
            CheckDependencies();
            OnRaiseProcessEvent("Loaded " + m_Items.Count + " elements and " + m_RoadItems.Length + " surfaces.");
        }

        /// <summary>
        /// Removes the current item from the line shown.
        /// </summary>
        public void RemoveCurrentItem()
        {
            if (m_CurrentItem == null)
                return;
            GraphFigure removed = m_CurrentItem;
            DeleteTunnelItem(removed);
            m_Items.Remove(removed.ID);
            SetCurrentItem(null);
            CheckDependencies();
            OnRaiseProcessEvent("Removed " + removed.Name + ".");
        }

        #region GraphFigureOwner

        public GraphFigure[] TunnelItemList
        {
            get { return m_TunnelItems; }
            set { m_TunnelItems = value; }
        }

        public GraphFigure[] RoadItemList
        {
            get { return m_RoadItems; }
        }

        public int InsertTunnelItem(GraphFigure tI)
        {
            List<GraphFigure> items = new List<GraphFigure>(m_TunnelItems);
            items.Add(tI);
            m_TunnelItems = items.ToArray();
            return m_TunnelItems.Length - 1;
        }

        public int DeleteTunnelItem(GraphFigure tI)
        {
            List<GraphFigure> items = new List<GraphFigure>(m_TunnelItems);
            int index = items.IndexOf(tI);
            if (index >= 0)
            {
                items.RemoveAt(index);
                m_TunnelItems = items.ToArray();
            }
            return index;
        }

        public double MinValue
        {
            get { return m_MinValue; }
        }

        public double MaxValue
        {
            get { return m_MaxValue; }
        }

        public List<DependencyWarning> DependencyWarnings
        {
            get { return m_DependencyWarnings; }
        }

        #endregion GraphFigureOwner

        private static GraphFigure MakeFigure(GraphFigure figure, IOItem item)
        {
            figure.ID = item.ID;
            figure.Name = item.Name;
            figure.Description = item.Description;
            return figure;
        }

        /// <summary>
        /// Rechecks every figure's dependencies, shows the warnings and tells whether the contents
        /// may be applied.
        /// </summary>
        private void CheckDependencies()
        {
            m_DependencyWarnings = new List<DependencyWarning>();
            foreach (GraphFigure figure in m_RoadItems)
                figure.Init();
            foreach (GraphFigure figure in m_TunnelItems)
            {
                figure.Init();
                GraphRectangle rectangle = figure as GraphRectangle;
                if (rectangle != null)
                    m_DependencyWarnings.AddRange(rectangle.DependencyWarnings);
            }
            if (DependencyWarningList != null)
            {
                DependencyWarningList.Items.Clear();
                foreach (DependencyWarning warning in m_DependencyWarnings)
                    DependencyWarningList.Items.Add(warning.Message);
                DependencyWarningList.Visible = m_DependencyWarnings.Count > 0;
            }
            if (RaiseDependencyIssuesChanged != null)
                RaiseDependencyIssuesChanged(this, new DependencyIssuesChangedEventArgs(m_DependencyWarnings));
            if (RaiseValidataionStatusEvent != null)
                RaiseValidataionStatusEvent(this, new ValidationStatusEventArgs(m_DependencyWarnings.Count == 0));
            Invalidate();
        }

        private void SetCurrentItem(GraphFigure figure)
        {
            m_CurrentItem = figure;
            IOItem item = null;
            if (figure != null)
                m_Items.TryGetValue(figure.ID, out item);
            if (RaiseCurrentItemChanged != null)
                RaiseCurrentItemChanged(this, new CurrentItemChangedEventArgs(item));
        }

        private void OnRaiseProcessEvent(string message)
        {
            if (RaiseProcessEventEvent != null)
                RaiseProcessEventEvent(this, new ProcessEventArgs(message));
        }

        /// <summary>
        /// Shows the line's whole chainage range across and every kind's row (the surfaces at the
        /// bottom) from top to bottom.
        /// </summary>
        private void FitView()
        {
            int rows = Enum.GetValues(typeof(GraphRectangle.ItemType)).Length;
            m_WorldLeft = m_MinValue;
            m_WorldTop = rows;
            if (m_MaxValue > m_MinValue && ClientSize.Width > 0)
                m_UnitX = ClientSize.Width / (m_MaxValue - m_MinValue);
            if (ClientSize.Height > 0)
                m_UnitY = ClientSize.Height / (double)rows;
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            FitView();
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            foreach (GraphFigure figure in m_RoadItems)
                figure.DoDraw(this, e.Graphics);
            foreach (GraphFigure figure in m_TunnelItems)
                figure.DoDraw(this, e.Graphics);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (RaiseChainagePosChanged != null)
                RaiseChainagePosChanged(this, new ChainagePosChangedEventArgs(ChainagePosChangedEventArgs.ChainageMode.CHAINAGEMODESINGLE, ControlToWorld(e.Location, true).X, 0));
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            PointD world = ControlToWorld(e.Location, true);
            GraphFigure hit = null;
            foreach (GraphFigure figure in m_TunnelItems)
                if (figure.InSide(world.X, world.Y) > 0)
                    hit = figure;
            SetCurrentItem(hit);
        }

        /// <summary>
        /// Pixels a world unit across (a metre of chainage).
        /// </summary>
        public double UnitX
        {
            get { return m_UnitX; }
        }

        /// <summary>
        /// The control point of a world point.
        /// </summary>
        public PointF WorldToControl(PointD world)
        {
            return new PointF((float)((world.X - m_WorldLeft) * m_UnitX), (float)((m_WorldTop - world.Y) * m_UnitY));
        }

        /// <summary>
        /// The control rectangle of a world rectangle (its Y the lower edge, the world's rows counting
        /// upwards).
        /// </summary>
        public RectangleF WorldToControl(RectangleD world)
        {
            PointF topLeft = WorldToControl(new PointD(world.X, world.Y + world.Height));
            return new RectangleF(topLeft.X, topLeft.Y, (float)(world.Width * m_UnitX), (float)(world.Height * m_UnitY));
        }

        /// <summary>
        /// The world point under a control point; kept to the shown stretch of the world when asked.
        /// </summary>
        public PointD ControlToWorld(Point control, bool withinView)
        {
            int x = control.X, y = control.Y;
            if (withinView)
            {
                x = Math.Max(ClientRectangle.Left, Math.Min(ClientRectangle.Right, x));
                y = Math.Max(ClientRectangle.Top, Math.Min(ClientRectangle.Bottom, y));
            }
            return new PointD(m_WorldLeft + x / m_UnitX, m_WorldTop - y / m_UnitY);
        }

        /// <summary>
        /// Draws a figure's outline (its world points) filled in its "Color" draw property; a figure
        /// overlapping a sibling it may not overlap is outlined in red.
        /// </summary>
        public void DrawFigure(PointD[] points, Hashtable drawProperties, Graphics graphics, bool overlapping)
        {
            if (points == null || points.Length == 0)
                return;
            PointF[] outline = new PointF[points.Length];
            for (int i = 0; i < points.Length; i++)
                outline[i] = WorldToControl(points[i]);
            Color fill = drawProperties != null && drawProperties["Color"] is Color ? (Color)drawProperties["Color"] : Color.LightGray;
            if (outline.Length > 2)
            {
                using (Brush brush = new SolidBrush(fill))
                    graphics.FillPolygon(brush, outline);
            }
            using (Pen pen = new Pen(overlapping ? Color.Red : Color.Black, overlapping ? 2f : 1f))
            {
                if (outline.Length > 2)
                    graphics.DrawPolygon(pen, outline);
                else if (outline.Length == 2)
                    graphics.DrawLine(pen, outline[0], outline[1]);
            }
        }
    }
}
