// Stands in for Divelements SandRibbon: the drop-down window that shows a popup's widgets.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Divelements.SandRibbon.Rendering;

namespace Divelements.SandRibbon
{
    /// <summary>
    /// A drop-down window showing one parent widget (a popup, menu or gallery) laid out in a
    /// column. Activating a widget in it closes it, unless that widget opened a popup of its own.
    /// </summary>
    internal class PopupWindow : WidgetHostControl
    {
        private readonly ParentWidgetBase m_Content;
        private readonly ToolStripDropDown m_DropDown;

        private PopupWindow(ParentWidgetBase content, RibbonManager manager)
        {
            m_Content = content;
            Manager = manager;
            m_DropDown = new ToolStripDropDown { Padding = System.Windows.Forms.Padding.Empty, AutoClose = true };
            var item = new ToolStripControlHost(this) { Padding = System.Windows.Forms.Padding.Empty, Margin = System.Windows.Forms.Padding.Empty, AutoSize = false };
            m_DropDown.Items.Add(item);
            // Disposed when closed; a drop-down still open when the program ends must not be
            // disposed later by the finalizer, after the display is gone.
            GC.SuppressFinalize(item);
            GC.SuppressFinalize(m_DropDown);
            GC.SuppressFinalize(this);
            m_DropDown.Closed += (s, e) =>
            {
                m_Content.Host = null;
                Closed?.Invoke(this, EventArgs.Empty);
                BeginInvokeDispose();
            };
        }

        public event EventHandler Closed;

        internal override IEnumerable<WidgetBase> RootWidgets
        {
            get { yield return m_Content; }
        }

        internal override void ArrangeWidgets(RenderingContext context, Rectangle client)
        {
            m_Content.Arrange(context, client);
        }

        internal override void PaintBackground(RenderingContext context)
        {
            context.Graphics.FillRectangle(SystemBrushes.Menu, ClientRectangle);
            ControlPaint.DrawBorder(context.Graphics, ClientRectangle, context.Renderer.ColorTable.RibbonComboBorder, ButtonBorderStyle.Solid);
        }

        /// <summary>Shows the content below (or beside) a rectangle of the owner, in screen coordinates.</summary>
        public static PopupWindow Show(ParentWidgetBase content, WidgetHostControl owner, Rectangle screenAnchor, bool beside, Size minimumSize)
        {
            var window = new PopupWindow(content, owner?.Manager);
            content.Host = window;
            if (owner != null)
                window.Font = owner.Font;
            Size size;
            using (var graphics = window.CreateGraphics())
                size = content.Measure(window.CreateContext(graphics));
            size = new Size(Math.Max(size.Width + 2, minimumSize.Width), Math.Max(size.Height + 2, minimumSize.Height));
            window.Size = size;
            var host = (ToolStripControlHost)window.m_DropDown.Items[0];
            host.Size = size;
            window.InvalidateLayout();
            window.m_DropDown.Show(beside ? new Point(screenAnchor.Right, screenAnchor.Top) : new Point(screenAnchor.Left, screenAnchor.Bottom));
            return window;
        }

        /// <summary>Closes the window.</summary>
        public void Close()
        {
            m_DropDown.Close();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            var widget = WidgetAt(e.Location);
            base.OnMouseUp(e);
            if (widget != null && widget.Enabled && !(widget is ParentWidgetBase) && !(widget is PopupHeading) && !(widget is Separator) && !(widget is WindowsComboBox) && !OpensPopup(widget))
                Close();
        }

        private static bool OpensPopup(WidgetBase widget)
        {
            return widget is Button button && button.HasPopup;
        }

        private void BeginInvokeDispose()
        {
            if (IsHandleCreated)
                BeginInvoke(new Action(() => m_DropDown.Dispose()));
        }
    }
}
