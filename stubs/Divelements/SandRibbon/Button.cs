// Stands in for Divelements SandRibbon: a button, which may toggle or drop down a popup.
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Divelements.SandRibbon.Rendering;

namespace Divelements.SandRibbon
{
    /// <summary>
    /// A clickable label: raises Activate, toggles Checked when AutoToggle says so, and shows its
    /// popup widget when it has one.
    /// </summary>
    public class Button : Label
    {
        private bool m_Checked;
        private PopupWindow m_PopupWindow;

        public Button()
        {
            Padding = new WidgetEdges(3);
        }

        public Button(string text)
            : this()
        {
            Text = text;
        }

        public Button(string text, Image image)
            : this(text)
        {
            Image = image;
        }

        public event EventHandler CheckedChanged;

        public bool Checked
        {
            get { return m_Checked; }
            set
            {
                if (m_Checked == value)
                    return;
                m_Checked = value;
                InvalidateDrawing();
                CheckedChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public AutoToggleType AutoToggle { get; set; }

        public DropDownStyle DropDownStyle { get; set; }

        /// <summary>The popup this button drops down.</summary>
        public Popup PopupWidget { get; set; }

        /// <summary>True when the popup has something to show.</summary>
        internal bool HasPopup
        {
            get { return HasContent(PopupWidget); }
        }

        private static bool HasContent(ParentWidgetBase parent)
        {
            return parent != null && parent.Items.Any(i => i.Visible && (!(i is ParentWidgetBase child) || i is Gallery || HasContent(child)));
        }

        protected override bool PopupVisible
        {
            get { return m_PopupWindow != null; }
        }

        internal override DrawState CurrentDrawState
        {
            get { return base.CurrentDrawState | (Checked ? DrawState.Lit : DrawState.Normal); }
        }

        private bool SplitAt(Point point)
        {
            return DropDownStyle == DropDownStyle.SplitButtonPopup && point.X >= Bounds.Right - 12;
        }

        protected internal override void OnMouseUp(MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left || !Bounds.Contains(e.Location))
                return;
            if (HasPopup && (DropDownStyle != DropDownStyle.SplitButtonPopup || SplitAt(e.Location)))
            {
                ShowPopup();
                return;
            }
            RaiseActivate(new ActivateEventArgs(false));
        }

        protected override bool OnActivate(ActivateEventArgs e)
        {
            if (AutoToggle == AutoToggleType.OnClick)
                Checked = !Checked;
            return base.OnActivate(e);
        }

        /// <summary>Shows the popup widget below the button (beside it, inside a popup).</summary>
        public void ShowPopup()
        {
            var host = HostControl;
            var content = PopupWidget;
            if (!HasPopup || host == null || m_PopupWindow != null)
                return;
            var screen = host.RectangleToScreen(Bounds);
            m_PopupWindow = PopupWindow.Show(content, host, screen, host is PopupWindow, content.MinimumViewportSize);
            m_PopupWindow.Closed += (s, e) => { m_PopupWindow = null; InvalidateDrawing(); };
            InvalidateDrawing();
        }

        protected override Size MeasureCore(RenderingContext context)
        {
            var size = base.MeasureCore(context);
            if (PopupWidget != null && DropDownStyle != DropDownStyle.None && !Vertical)
                size.Width += 12;
            return size;
        }

        protected override Rectangle ContentLayoutBounds
        {
            get
            {
                var bounds = base.ContentLayoutBounds;
                if (PopupWidget != null && DropDownStyle != DropDownStyle.None && !Vertical)
                    bounds.Width -= 12;
                return bounds;
            }
        }

        protected override void DrawBackground(RenderingContext context)
        {
            context.Renderer.DrawStandaloneHighlight(context.Graphics, Bounds, CurrentDrawState);
        }

        protected override void DrawForeground(RenderingContext context)
        {
            base.DrawForeground(context);
            if (PopupWidget != null && DropDownStyle != DropDownStyle.None)
            {
                var arrow = Vertical
                    ? new Rectangle(Bounds.X, Bounds.Bottom - 10, Bounds.Width, 8)
                    : new Rectangle(Bounds.Right - 12, Bounds.Y, 10, Bounds.Height);
                context.Renderer.DrawDropDownArrow(context.Graphics, arrow, Enabled);
            }
        }
    }
}
