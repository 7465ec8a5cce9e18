/*
 * A ribbon label that draws itself as a combo box and opens a separate drop-down form listing
 * DropDownItems. A left click or activation calls ShowDropDown, which places the form just below
 * the control in screen coordinates, raises BeforeDropDown, hands over the current selection and
 * the items, and shows the form. When the form raises Confirmed, its selection is copied back
 * through SelectedItem, which updates Text and Image and raises SelectedItemChanged. The form
 * reference is kept between openings, and a new form is built only when none exists or the
 * previous one is disposed. The rendering overrides reserve a fixed button strip on the right
 * (left when right-to-left) and draw the text in gray italics while nothing is selected.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Divelements.SandRibbon;
using Divelements.SandRibbon.Rendering;

namespace Cyvovo.Core.UI.DivElements.Extensions
{
    /// <summary>
    /// A ribbon combobox with custom drop down.
    /// </summary>
    public sealed class SearchableComboBox : Divelements.SandRibbon.Label
    {
        /// <summary>
        /// Pixel width of the drop-down button strip; it is cut from ContentLayoutBounds and used
        /// as the width of ComboBoxButtonBounds.
        /// </summary>
        private const int COMBO_BUTTON_WIDTH = 14;

        /// <summary>
        /// MeasureCore returns this size directly, so it alone decides the control's measured size.
        /// </summary>
        private          Size             m_DisplaySize = new Size(130, 22);
        private          string           m_EmptyText   = string.Empty;
        /// <summary>
        /// Null until the first drop-down; afterwards it is kept and checked with IsDisposed before
        /// ShowDropDown reuses or replaces it.
        /// </summary>
        private          SearchableComboDropDownForm m_DropDownForm;
        private          bool             m_IsMouseOver;
        private          UiRibbonSearchableCombo.IComboItem m_SelectedItem;
        private          bool             m_UseGrouping;
        /// <summary>
        /// Built on the first EnsureTextFormat call with the right-to-left flag of that draw, and
        /// not rebuilt afterwards.
        /// </summary>
        private          TextFormattingInformation? m_TextFormat;

        public SearchableComboBox(UiRibbonSearchableCombo.ItemCollection dropDownItems)
        {
            if (dropDownItems == null) throw new ArgumentNullException("dropDownItems");

            DropDownItems         = dropDownItems;
            TextSpace             = 200;
            TextContentRelation   = TextContentRelation.TextBeforeContent;
            ShowContent           = true;
            ShowText              = true;
            LabelAlignment        = Alignment.Center;
            Stretch               = false;
        }

        #region Configuration

        /// <summary>
        /// Indicates the size of the display area of the combo box.
        /// </summary>
        [Category("Layout"),
            DefaultValue(typeof(Size), "130, 22"),
            Description("Indicates the size of the display area of the combo box.")]
        public Size DisplaySize
        {
            get { return m_DisplaySize; }
            set
            {
                // Each dimension is clamped to at least 10, so (5, 40) becomes (10, 40); the
                // equality check comes after clamping, so a value that clamps to the current size
                // does not trigger a remeasure.
                value.Width  = System.Math.Max(value.Width,  10);
                value.Height = System.Math.Max(value.Height, 10);
                if (value == m_DisplaySize) return;
                m_DisplaySize = value;
                // A remeasure is needed because MeasureCore reports m_DisplaySize.
                InvalidateMeasure();
            }
        }

        /// <summary>
        /// The content of the drop-down.
        /// </summary>
        public UiRibbonSearchableCombo.ItemCollection DropDownItems { get; private set; }

        /// <summary>
        /// Gets or sets the selected item.
        /// </summary>
        public UiRibbonSearchableCombo.IComboItem SelectedItem
        {
            get { return m_SelectedItem; }
            set
            {
                // Compared by reference, so assigning the same instance again does nothing and
                // raises no event, even if that item's text or icon changed.
                if (ReferenceEquals(value, m_SelectedItem)) return;

                m_SelectedItem = value;

                // With no selection the control shows EmptyText and no image.
                if (m_SelectedItem == null)
                {
                    Text  = m_EmptyText;
                    Image = null;
                }
                else
                {
                    Text  = m_SelectedItem.Text;
                    Image = m_SelectedItem.Icon;
                }

                OnSelectedItemChanged(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Text displayed when nothing is selected.
        /// </summary>
        public string EmptyText
        {
            get { return m_EmptyText; }
            set
            {
                m_EmptyText = value ?? string.Empty;
                // The displayed text changes only while nothing is selected; otherwise the new
                // value is stored and shown once the selection is cleared.
                if (m_SelectedItem == null) Text = m_EmptyText;
            }
        }

        /// <summary>
        /// Raised when the selected item changes.
        /// </summary>
        public event EventHandler SelectedItemChanged;

        private void OnSelectedItemChanged(EventArgs e)
        {
            if (e == null) throw new ArgumentNullException("e");

            // A redraw is required because DrawText switches to gray italics depending on whether
            // an item is selected.
            InvalidateDrawing();
            SelectedItemChanged?.Invoke(this, e);
        }

        public bool UseGrouping
        {
            get { return m_UseGrouping; }
            set
            {
                m_UseGrouping = value;
                // An open form's grid is updated at once; ShowDropDown also copies this flag into
                // each newly created form.
                if (m_DropDownForm != null && !m_DropDownForm.IsDisposed) m_DropDownForm.Grid.UseGrouping = value;
            }
        }

        #endregion

        /// <summary>
        /// Raised before the drop down is shown.
        /// </summary>
        public event EventHandler BeforeDropDown;

        /// <summary>
        /// Raises the <see cref="BeforeDropDown"/> event.
        /// </summary>
        /// <param name="e">Event arguments</param>
        private void OnBeforeDropDown(EventArgs e)
        {
            if (e == null) throw new ArgumentNullException("e");

            BeforeDropDown?.Invoke(this, e);
        }

        #region Overrides, more or less from Divelements

        protected override bool OnActivate(ActivateEventArgs e)
        {
            // Returning false while the form is visible keeps a second activation from reopening
            // it.
            if (m_DropDownForm != null && m_DropDownForm.Visible) return false;
            ShowDropDown();
            return true;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Only the left button opens the drop-down, and the base handler is not called for any
            // button.
            if (e.Button != MouseButtons.Left) return;
            ShowDropDown();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            IsMouseOver = true;
        }

        protected override void OnMouseLeave()
        {
            base.OnMouseLeave();
            IsMouseOver = false;
        }

        protected override void DrawBackground(RenderingContext context)
        {
            base.DrawBackground(context);

            // The control is drawn hot while hovered or while the popup is open; an open popup
            // also adds the pressed state.
            bool hoveringOverButton = Hot || PopupVisible;
            DrawState drawState     = 0;

            if (!Enabled)           drawState |= DrawState.Disabled;
            if (hoveringOverButton) drawState |= DrawState.Hot;
            if (PopupVisible)       drawState |= DrawState.Pressed;

            Rectangle comboBounds = BoundsWithoutPadding;

            // While the popup is open the fill is skipped, leaving the base background; otherwise
            // a hot control gets the window color and an idle one the ribbon combo background.
            if (!PopupVisible)
            {
                using (var brush = new SolidBrush(Hot
                    ? SystemColors.Window
                    : PopupVisible
                        ? context.Renderer.ColorTable.RibbonBackground
                        : context.Renderer.ColorTable.RibbonComboBackground))
                {
                    context.Graphics.FillRectangle(brush, comboBounds);
                }
            }

            context.Renderer.DrawComboBoxBorder(context.Graphics, comboBounds, drawState);
            context.Renderer.DrawComboBoxButton(context.Graphics, ComboBoxButtonBounds, drawState);
        }

        protected override void DrawText(RenderingContext context, Rectangle bounds, string text, Font font, TextFormattingInformation textFormat, DrawState state, Color color)
        {
            if (m_SelectedItem == null)
            {
                // No selection means the text is the empty placeholder, drawn in italics and the
                // system gray text color.
                font  = new Font(font, FontStyle.Italic);
                color = SystemColors.GrayText;
            }

            // The supplied textFormat is replaced with the cached near-aligned format.
            base.DrawText(context, bounds, text, font, EnsureTextFormat(context.RightToLeft), state, color);
        }

        protected override Rectangle ContentLayoutBounds
        {
            get
            {
                Rectangle bounds = base.ContentLayoutBounds;
                // Shrinks 3 pixels on each side horizontally and 1 vertically, then removes the
                // button width; for example, a 130-wide area becomes 124 and then 110, and in
                // right-to-left X moves by 14 so the text clears the button on the left.
                bounds.Inflate(-3, -1);
                if (RightToLeft) bounds.X += COMBO_BUTTON_WIDTH;
                bounds.Width -= COMBO_BUTTON_WIDTH;
                return bounds;
            }
        }

        /// <summary>
        /// The size does not depend on the text; only DisplaySize controls it.
        /// </summary>
        protected override Size MeasureCore(RenderingContext context)
        {
            return m_DisplaySize;
        }

        protected override void OnHotChanged(HotStateChangeType changeType)
        {
            InvalidateDrawing();
        }

        #endregion

        #region Popup window

        /// <summary>
        /// Creates the drop-down form and shows it.
        /// </summary>
        private void ShowDropDown()
        {
            // If a live form already exists, nothing is shown again.
            if (m_DropDownForm != null && !m_DropDownForm.IsDisposed) return;

            // Bounds are converted through the parent item into host-control coordinates and then
            // into screen coordinates for the form.
            Rectangle bounds = ParentItem.AdjustDescendentBounds(this, Bounds);
            bounds       = HostControl.RectangleToScreen(bounds);

            Point popupLocation = bounds.Location;
            // The popup starts at the left padding edge, directly below the bottom of the bounds
            // minus the bottom padding.
            popupLocation.X += Padding.Left;
            popupLocation.Y += bounds.Height - Padding.Bottom;
            
            m_Log.DebugFormat("ShowDropDown [Margin:{0}, Padding:{1}]", this.Margin.ToStringEx(), this.Padding.ToStringEx());

            // The form matches the display width; 200 is its starting height and also the floor
            // passed to RefreshItems.
            Size size = new Size(DisplaySize.Width, 200);

            m_DropDownForm = new SearchableComboDropDownForm
                {
                    BorderColor = HostControl.WorkingRenderer.ColorTable.RibbonComboBorder,
                    Location    = popupLocation,
                  Size        = size,
                };
            m_DropDownForm.Grid.UseGrouping    = UseGrouping;
            m_DropDownForm.Confirmed          += DropDownForm_Confirmed;
            m_DropDownForm.FormClosed         += DropDownForm_FormClosed;

            // The event fires after the form is built but before the items are loaded, so any
            // handler that changes DropDownItems affects this opening.
            OnBeforeDropDown(EventArgs.Empty);

            m_DropDownForm.SelectedItem = SelectedItem;

            // Suggests 60% of the space from the popup top to the bottom of the primary screen's
            // working area; with a working height of 1000 and Y of 200 this gives 480, and the
            // result is never less than 200.
            double suggestedHeight = (Screen.PrimaryScreen.WorkingArea.Height - popupLocation.Y) * 0.6;
            m_DropDownForm.RefreshItems(DropDownItems,
                                        System.Math.Max((int)suggestedHeight, size.Height));

            // When hosted on a ribbon tab, the form is shown with the host as its owner.
            if (HostControl is RibbonTab)
            {
                // Tabs in RTL appear to mismatch right when RTL, so we help it out when we can
                m_DropDownForm.Show(HostControl);
            }
            else
            {
                m_DropDownForm.Show();
            }

            // A redraw switches the control to its pressed, popup-open appearance.
            InvalidateDrawing();
        }

        private TextFormattingInformation EnsureTextFormat(bool rightToLeft)
        {
            if (!m_TextFormat.HasValue)
            {
                m_TextFormat = TextFormattingInformation.CreateFormattingInformation(
                    rightToLeft,
                    false,
                    Divelements.SandRibbon.Rendering.StringAlignment.Near,
                    false);
            }
            return m_TextFormat.Value;
        }

        /// <summary>
        /// Update the display when the drop down is closed.
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="formClosedEventArgs">Event arguments</param>
        private void DropDownForm_FormClosed(object sender, FormClosedEventArgs formClosedEventArgs)
        {
            // A redraw on close clears the pressed appearance, since PopupVisible now reports
            // false.
            InvalidateDrawing();
        }

        /// <summary>
        /// Updates the item text when the drop down is closed.
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="eventArgs">Event Arguments</param>
        private void DropDownForm_Confirmed(object sender, EventArgs eventArgs)
        {
            // Copies the form's choice back; the SelectedItem setter raises SelectedItemChanged
            // only if the instance differs.
            SelectedItem = m_DropDownForm.SelectedItem;
        }

        #endregion

        #region Graphical layout and rendering

        /// <summary>
        /// The area encasing the combo button
        /// </summary>
        internal Rectangle ComboBoxButtonBounds
        {
            get
            {
                Rectangle bounds = BoundsWithoutPadding;
                // Left to right, the strip sits at the right edge; right to left, it keeps the
                // left X of the bounds.
                if (!RightToLeft) bounds.X = bounds.Right - COMBO_BUTTON_WIDTH;
                bounds.Width = COMBO_BUTTON_WIDTH;
                return bounds;
            }
        }

        #endregion

        #region Private properties

        /// <summary>
        /// Indicates whether the popup is visible.
        /// </summary>
        private bool PopupVisible
        {
            // A form that was created but is hidden counts as closed.
            get { return m_DropDownForm != null && m_DropDownForm.Visible; }
        }

        /// <summary>
        /// Indicates whether the mouse is within the bounds of the control.
        /// </summary>
        private bool IsMouseOver
        {
            set
            {
                // The control redraws only when the hover state actually changes.
                if (value == m_IsMouseOver) return;
                m_IsMouseOver = value;
                InvalidateDrawing();
            }
        }

        #endregion

        /// <summary>The logger.</summary>
        private static readonly log4net.ILog m_Log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    }
}
