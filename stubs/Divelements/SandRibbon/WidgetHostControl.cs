// Stands in for Divelements SandRibbon: the control that lays out, draws and runs a set of widgets.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Divelements.SandRibbon.Rendering;

namespace Divelements.SandRibbon
{
    /// <summary>
    /// A control showing widgets: it lays them out, draws them with the manager's renderer,
    /// tracks the widget under the mouse, shows its tooltip and activates it on click.
    /// </summary>
    public abstract class WidgetHostControl : Control
    {
        private static readonly RibbonRenderer s_DefaultRenderer = new Office2007Renderer();
        private readonly ToolTip m_ToolTip = new ToolTip();
        private bool m_LayoutDirty = true;
        private WidgetBase m_HotWidget;
        private WidgetBase m_PressedWidget;
        private RibbonManager m_Manager;

        protected WidgetHostControl()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
        }

        /// <summary>Raised when F1 is pressed while a widget's tooltip is shown.</summary>
        public event ToolTipHelpRequestEventHandler ToolTipHelpRequested;

        /// <summary>The manager whose renderer draws this control.</summary>
        public RibbonManager Manager
        {
            get { return m_Manager; }
            set
            {
                m_Manager?.Unregister(this);
                m_Manager = value;
                m_Manager?.Register(this);
                InvalidateLayout();
            }
        }

        /// <summary>The widgets whose shortcut keys work while this control is shown.</summary>
        internal virtual IEnumerable<WidgetBase> ShortcutRoots
        {
            get { return Visible ? RootWidgets : Enumerable.Empty<WidgetBase>(); }
        }

        /// <summary>The renderer in use: the manager's, else a default one.</summary>
        public RibbonRenderer WorkingRenderer
        {
            get { return m_Manager?.Renderer ?? s_DefaultRenderer; }
        }

        /// <summary>The widgets at the top of this control.</summary>
        internal abstract IEnumerable<WidgetBase> RootWidgets { get; }

        /// <summary>Places the top widgets in the client area.</summary>
        internal abstract void ArrangeWidgets(RenderingContext context, Rectangle client);

        /// <summary>The size the widgets need.</summary>
        internal virtual Size MeasureWidgets(RenderingContext context)
        {
            return ClientSize;
        }

        internal RenderingContext CreateContext(Graphics graphics)
        {
            return new RenderingContext(graphics, WorkingRenderer, Font, RightToLeft == RightToLeft.Yes);
        }

        /// <summary>Marks the layout for renewal and draws again.</summary>
        internal void InvalidateLayout()
        {
            m_LayoutDirty = true;
            Invalidate();
        }

        internal void EnsureLayout()
        {
            if (!m_LayoutDirty || !IsHandleCreated && Parent == null)
                return;
            m_LayoutDirty = false;
            foreach (var root in RootWidgets)
                root.Host = this;
            using (var graphics = CreateGraphics())
                ArrangeWidgets(CreateContext(graphics), ClientRectangle);
            PlaceHostedControls();
        }

        private IEnumerable<WidgetBase> AllWidgets()
        {
            var pending = new Stack<WidgetBase>(RootWidgets);
            while (pending.Count > 0)
            {
                var widget = pending.Pop();
                yield return widget;
                if (widget is ParentWidgetBase parent)
                    foreach (var child in parent.Items)
                        pending.Push(child);
            }
        }

        private void PlaceHostedControls()
        {
            var wanted = new HashSet<Control>();
            foreach (var widget in AllWidgets())
            {
                var control = widget.HostedControl;
                if (control == null)
                    continue;
                var shown = widget.Visible && widget.Bounds.Width > 0 && IsShown(widget);
                control.Visible = shown;
                if (!shown)
                    continue;
                wanted.Add(control);
                if (control.Parent != this)
                    Controls.Add(control);
                var b = widget.HostedControlBounds;
                control.SetBounds(b.X, b.Y + Math.Max(0, (b.Height - control.Height) / 2), b.Width, control.Height, BoundsSpecified.Location | BoundsSpecified.Width);
            }
            foreach (var control in Controls.Cast<Control>().Where(c => !wanted.Contains(c)).ToList())
            {
                if (AllWidgets().Any(w => w.HostedControl == control))
                    control.Visible = false;
            }
        }

        private static bool IsShown(WidgetBase widget)
        {
            for (var w = widget; w != null; w = w.ParentItem)
                if (!w.Visible)
                    return false;
            return true;
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            InvalidateLayout();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            EnsureLayout();
            var context = CreateContext(e.Graphics);
            PaintBackground(context);
            foreach (var root in RootWidgets.Where(w => w.Visible))
                root.Draw(context);
        }

        /// <summary>Fills the control before the widgets are drawn.</summary>
        internal virtual void PaintBackground(RenderingContext context)
        {
            context.Renderer.DrawBackground(context.Graphics, ClientRectangle);
        }

        /// <summary>The widget at a point, or null.</summary>
        internal WidgetBase WidgetAt(Point point)
        {
            EnsureLayout();
            foreach (var root in RootWidgets.Where(w => w.Visible && w.Bounds.Contains(point)))
            {
                if (root is ParentWidgetBase parent)
                    return parent.HitTest(point) ?? parent;
                return root;
            }
            return null;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            var widget = WidgetAt(e.Location);
            if (widget != m_HotWidget)
            {
                if (m_HotWidget != null)
                {
                    m_HotWidget.SetHot(false);
                    m_HotWidget.OnMouseLeave();
                }
                m_HotWidget = widget;
                m_HotWidget?.SetHot(true);
                var tip = widget?.ToolTip;
                m_ToolTip.SetToolTip(this, tip == null ? (widget != null && widget.Image != null && widget is Label label && !label.ShowText ? widget.Text : string.Empty) : tip.ToString());
            }
            widget?.OnMouseMove(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            if (m_HotWidget != null)
            {
                m_HotWidget.SetHot(false);
                m_HotWidget.OnMouseLeave();
                m_HotWidget = null;
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            m_PressedWidget = WidgetAt(e.Location);
            if (m_PressedWidget != null && m_PressedWidget.Enabled)
                m_PressedWidget.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            var widget = WidgetAt(e.Location);
            if (widget != null && widget == m_PressedWidget && widget.Enabled)
                widget.OnMouseUp(e);
            m_PressedWidget = null;
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.F1 && m_HotWidget?.ToolTip != null && ToolTipHelpRequested != null)
            {
                ToolTipHelpRequested(this, new ToolTipHelpRequestEventArgs(m_HotWidget.ToolTip));
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                m_ToolTip.Dispose();
                m_Manager?.Unregister(this);
            }
            base.Dispose(disposing);
        }
    }
}
