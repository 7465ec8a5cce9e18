// Stands in for Divelements SandRibbon: a ribbon combo box, with a text box and a drop-down list of widgets.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Divelements.SandRibbon.Rendering;

namespace Divelements.SandRibbon
{
    /// <summary>
    /// A text box with a drop-down list of widgets. Choosing a widget from the list makes it the
    /// selected item and puts its text in the box.
    /// </summary>
    public class ComboBox : Label
    {
        private const int ButtonWidth = 14;
        private readonly Menu m_List = new Menu();
        private readonly System.Windows.Forms.TextBox m_TextBox = new System.Windows.Forms.TextBox { BorderStyle = BorderStyle.None };
        private WidgetBase m_SelectedItem;
        private Size m_DisplaySize = new Size(100, 20);
        private PopupWindow m_PopupWindow;

        public ComboBox()
        {
            ShowText = false;
        }

        public event EventHandler BeforeDropDown;

        public event EventHandler SelectedItemChanged;

        /// <summary>The widgets of the drop-down list.</summary>
        public WidgetCollection Items
        {
            get { return m_List.Items; }
        }

        /// <summary>The text box the value is typed in.</summary>
        [Browsable(false)]
        public System.Windows.Forms.TextBox TextBox
        {
            get { return m_TextBox; }
        }

        /// <summary>The text in the box.</summary>
        public string Value
        {
            get { return m_TextBox.Text; }
            set { m_TextBox.Text = value ?? string.Empty; }
        }

        /// <summary>False to keep the text from being typed in.</summary>
        public bool Editable
        {
            get { return !m_TextBox.ReadOnly; }
            set { m_TextBox.ReadOnly = !value; }
        }

        public Size DisplaySize
        {
            get { return m_DisplaySize; }
            set { m_DisplaySize = value; InvalidateMeasure(); }
        }

        /// <summary>The size of the drop-down list; empty to fit its items.</summary>
        public Size DropDownSize { get; set; }

        /// <summary>The widget last chosen from the list.</summary>
        public WidgetBase SelectedItem
        {
            get { return m_SelectedItem; }
            set
            {
                if (m_SelectedItem == value)
                    return;
                m_SelectedItem = value;
                if (value != null)
                    Value = value.Text;
                InvalidateDrawing();
                SelectedItemChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        protected override bool PopupVisible
        {
            get { return m_PopupWindow != null; }
        }

        internal override Control HostedControl
        {
            get { return m_TextBox; }
        }

        internal override Rectangle HostedControlBounds
        {
            get
            {
                var b = BoundsWithoutPadding;
                return new Rectangle(b.X + 2, b.Y + 1, Math.Max(0, b.Width - ButtonWidth - 4), b.Height - 2);
            }
        }

        protected override Size MeasureCore(RenderingContext context)
        {
            return new Size(m_DisplaySize.Width + Padding.Horizontal, m_DisplaySize.Height + Padding.Vertical);
        }

        protected override void DrawBackground(RenderingContext context)
        {
            var bounds = BoundsWithoutPadding;
            context.Graphics.FillRectangle(Enabled ? SystemBrushes.Window : SystemBrushes.Control, bounds);
            context.Renderer.DrawComboBoxBorder(context.Graphics, bounds, CurrentDrawState);
            context.Renderer.DrawComboBoxButton(context.Graphics, new Rectangle(bounds.Right - ButtonWidth, bounds.Y, ButtonWidth, bounds.Height), CurrentDrawState);
        }

        protected override void DrawForeground(RenderingContext context)
        {
        }

        protected internal override void OnMouseUp(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left && Bounds.Contains(e.Location))
                ShowDropDown();
        }

        /// <summary>Drops down the list below the box.</summary>
        public void ShowDropDown()
        {
            var host = HostControl;
            if (host == null || m_PopupWindow != null)
                return;
            BeforeDropDown?.Invoke(this, EventArgs.Empty);
            foreach (var item in Items)
                item.Activate += ItemActivated;
            var minimum = DropDownSize.IsEmpty ? new Size(Bounds.Width, 0) : DropDownSize;
            m_PopupWindow = PopupWindow.Show(m_List, host, host.RectangleToScreen(Bounds), false, minimum);
            m_PopupWindow.Closed += (s, e) =>
            {
                foreach (var item in Items)
                    item.Activate -= ItemActivated;
                m_PopupWindow = null;
                InvalidateDrawing();
            };
        }

        private void ItemActivated(object sender, EventArgs e)
        {
            SelectedItem = sender as WidgetBase;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                m_TextBox.Dispose();
            base.Dispose(disposing);
        }
    }
}
