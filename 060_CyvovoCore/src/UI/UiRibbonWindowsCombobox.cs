using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Cyvovo.Core.UI
{
    /// <summary>
    /// A ribbon item that holds a Windows Forms combo box: its items, text and selection live in
    /// <see cref="WindowsCombobox"/>, which the ribbon driver mirrors in the combo box it shows.
    /// The driver tells the item what the user does in its combo box through the Notify methods.
    /// </summary>
    public class UiRibbonWindowsCombobox : UiRibbonChunkItem
    {
        private IList<object> m_ComboboxItems;

        public UiRibbonWindowsCombobox()
            : this(Guid.NewGuid().ToString())
        {
        }

        public UiRibbonWindowsCombobox(string id)
            : base(string.Empty, id)
        {
            WindowsCombobox = new ComboBox();
            WindowsCombobox.SelectedIndexChanged += (sender, e) => SelectedIndexChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// The combo box that holds the items, the text and the selection.
        /// </summary>
        public ComboBox WindowsCombobox { get; }

        /// <summary>
        /// The text shown while nothing is entered.
        /// </summary>
        public string DefaultText { get; set; }

        /// <summary>
        /// The width of the combo box in pixels.
        /// </summary>
        public int Width { get; set; } = 100;

        public Color BackColor { get; set; } = SystemColors.Window;

        /// <summary>
        /// Whether the drop down widens to show its longest item.
        /// </summary>
        public bool AutoSizeDropDown { get; set; }

        /// <summary>
        /// The items of the combo box; setting them fills <see cref="WindowsCombobox"/> anew.
        /// </summary>
        public IList<object> ComboboxItems
        {
            get { return m_ComboboxItems; }
            set
            {
                m_ComboboxItems = value;
                WindowsCombobox.Items.Clear();
                if (value != null)
                {
                    foreach (object item in value)
                    {
                        WindowsCombobox.Items.Add(item);
                    }
                }
                ComboboxItemsChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public int SelectedIndex
        {
            get { return WindowsCombobox.SelectedIndex; }
            set { WindowsCombobox.SelectedIndex = value; }
        }

        public event EventHandler ComboboxItemsChanged;

        public event EventHandler SelectedIndexChanged;

        /// <summary>Raised when the user presses Enter in the combo box.</summary>
        public event EventHandler EnterPressed;

        /// <summary>Raised when the combo box loses the focus.</summary>
        public event EventHandler Leave;

        /// <summary>Raised when the drop down opens.</summary>
        public event EventHandler DropDown;

        /// <summary>Raised when the combo box is clicked; the position is on the screen.</summary>
        public event MouseEventHandler MouseClick;

        public void NotifyEnterPressed()
        {
            EnterPressed?.Invoke(this, EventArgs.Empty);
        }

        public void NotifyLeave()
        {
            Leave?.Invoke(this, EventArgs.Empty);
        }

        public void NotifyDropDown()
        {
            DropDown?.Invoke(this, EventArgs.Empty);
        }

        public void NotifyClick()
        {
            PerformClick();
        }

        public void NotifyMouseClick(MouseEventArgs e)
        {
            MouseClick?.Invoke(this, e);
        }
    }
}
