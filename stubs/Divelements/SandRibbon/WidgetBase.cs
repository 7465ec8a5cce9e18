// Stands in for Divelements SandRibbon: the base of every item shown on a ribbon, popup or status bar.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Divelements.SandRibbon.Rendering;

namespace Divelements.SandRibbon
{
    /// <summary>
    /// An item drawn by its host control (a ribbon tab, popup, tool bar or status bar): it
    /// measures and draws itself, tracks the mouse and raises Activate when clicked.
    /// </summary>
    public abstract class WidgetBase : Component
    {
        private string m_Text = string.Empty;
        private Image m_Image;
        private bool m_Enabled = true;
        private bool m_Visible = true;
        private bool m_Hot;

        /// <summary>Raised when the widget is clicked or chosen with the keyboard.</summary>
        public event EventHandler Activate;

        public string Text
        {
            get { return m_Text; }
            set { m_Text = value ?? string.Empty; InvalidateMeasure(); }
        }

        public Image Image
        {
            get { return m_Image; }
            set { m_Image = value; InvalidateMeasure(); }
        }

        public bool Enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; InvalidateDrawing(); }
        }

        public bool Visible
        {
            get { return m_Visible; }
            set { m_Visible = value; InvalidateMeasure(); }
        }

        public string Name { get; set; }

        public object Tag { get; set; }

        public SuperToolTip ToolTip { get; set; }

        public Keys Shortcut { get; set; }

        public WidgetEdges Margin { get; set; } = new WidgetEdges(1);

        public WidgetEdges Padding { get; set; } = new WidgetEdges(2);

        /// <summary>The widget that holds this one, or null.</summary>
        [Browsable(false)]
        public ParentWidgetBase ParentItem { get; internal set; }

        /// <summary>The bounds of the widget in its host control at the last layout.</summary>
        [Browsable(false)]
        public Rectangle Bounds { get; internal set; }

        /// <summary>The bounds less the padding.</summary>
        protected Rectangle BoundsWithoutPadding
        {
            get
            {
                var b = Bounds;
                return new Rectangle(b.X + Padding.Left, b.Y + Padding.Top, Math.Max(0, b.Width - Padding.Horizontal), Math.Max(0, b.Height - Padding.Vertical));
            }
        }

        /// <summary>True while the mouse is over the widget.</summary>
        protected bool Hot
        {
            get { return m_Hot; }
        }

        /// <summary>True while a popup of this widget is shown.</summary>
        protected virtual bool PopupVisible
        {
            get { return false; }
        }

        /// <summary>True when the host lays out right to left.</summary>
        protected bool RightToLeft
        {
            get { return HostControl != null && HostControl.RightToLeft == System.Windows.Forms.RightToLeft.Yes; }
        }

        /// <summary>The control that shows the widget, or null while it is shown nowhere.</summary>
        protected internal WidgetHostControl HostControl
        {
            get
            {
                WidgetBase widget = this;
                while (widget.ParentItem != null)
                    widget = widget.ParentItem;
                return widget.Host;
            }
        }

        /// <summary>Set on the top widgets of a host.</summary>
        internal WidgetHostControl Host { get; set; }

        /// <summary>Asks the host to lay out again (the size may have changed).</summary>
        protected void InvalidateMeasure()
        {
            HostControl?.InvalidateLayout();
        }

        /// <summary>Asks the host to draw the widget again.</summary>
        protected void InvalidateDrawing()
        {
            HostControl?.Invalidate(Bounds);
        }

        /// <summary>Activates the widget as a click would.</summary>
        public void PerformActivate()
        {
            if (Enabled)
                OnActivate(new ActivateEventArgs(false));
        }

        /// <summary>Raises Activate. Returns true when the activation was handled.</summary>
        protected virtual bool OnActivate(ActivateEventArgs e)
        {
            Activate?.Invoke(this, e);
            return true;
        }

        internal bool RaiseActivate(ActivateEventArgs e)
        {
            return Enabled && OnActivate(e);
        }

        protected internal virtual void OnMouseDown(MouseEventArgs e)
        {
        }

        protected internal virtual void OnMouseUp(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left && Bounds.Contains(e.Location))
                RaiseActivate(new ActivateEventArgs(false));
        }

        protected internal virtual void OnMouseMove(MouseEventArgs e)
        {
        }

        protected internal virtual void OnMouseLeave()
        {
        }

        /// <summary>Called when the mouse comes onto or leaves the widget.</summary>
        protected virtual void OnHotChanged(HotStateChangeType changeType)
        {
            InvalidateDrawing();
        }

        internal void SetHot(bool hot)
        {
            if (m_Hot == hot)
                return;
            m_Hot = hot;
            OnHotChanged(HotStateChangeType.Mouse);
        }

        /// <summary>The size the widget needs, without its margin.</summary>
        protected virtual Size MeasureCore(RenderingContext context)
        {
            return new Size(Padding.Horizontal + 16, Padding.Vertical + 16);
        }

        /// <summary>The size the widget takes, with its margin.</summary>
        internal Size Measure(RenderingContext context)
        {
            var size = MeasureCore(context);
            return new Size(size.Width + Margin.Horizontal, size.Height + Margin.Vertical);
        }

        /// <summary>Places the widget in the bounds, less its margin.</summary>
        internal virtual void Arrange(RenderingContext context, Rectangle bounds)
        {
            Bounds = new Rectangle(bounds.X + Margin.Left, bounds.Y + Margin.Top, Math.Max(0, bounds.Width - Margin.Horizontal), Math.Max(0, bounds.Height - Margin.Vertical));
        }

        /// <summary>Draws the widget.</summary>
        internal virtual void Draw(RenderingContext context)
        {
            DrawBackground(context);
            DrawForeground(context);
        }

        protected virtual void DrawBackground(RenderingContext context)
        {
        }

        protected virtual void DrawForeground(RenderingContext context)
        {
        }

        /// <summary>A control the widget shows itself through, placed by the host over its bounds.</summary>
        internal virtual Control HostedControl
        {
            get { return null; }
        }

        /// <summary>Where the hosted control goes.</summary>
        internal virtual Rectangle HostedControlBounds
        {
            get { return BoundsWithoutPadding; }
        }
    }
}
