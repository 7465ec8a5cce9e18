using System;
using System.Drawing;
using Cyvovo.Core.Actions;

namespace Cyvovo.Core.UI
{
    /// <summary>
    /// A strip of items: a menu bar, a toolbar, a ribbon or a status bar, docked at a side of the
    /// main window.
    /// </summary>
    public class UiToolstrip : UiItem
    {
        private UiDockStyle m_Dock = UiDockStyle.None;

        public UiToolstrip(string text, string id)
            : base(text, id)
        {
            Items = new UiToolstripItemCollection(this);
            Items.Changed += (sender, e) => ItemsChanged?.Invoke(this, e);
        }

        /// <summary>
        /// The items of the strip.
        /// </summary>
        public UiToolstripItemCollection Items { get; }

        /// <summary>
        /// Raised when an item is added to or removed from <see cref="Items"/>.
        /// </summary>
        public event EventHandler<UiToolstripItemCollectionChangedArgs> ItemsChanged;

        /// <summary>
        /// The side of the main window the strip is docked at.
        /// </summary>
        public UiDockStyle Dock
        {
            get { return m_Dock; }
            set
            {
                if (m_Dock != value)
                {
                    UiDockStyle old = m_Dock;
                    m_Dock = value;
                    DockingChanged?.Invoke(this, new DockingChangedEventArgs(old, value) { Location = Location });
                }
            }
        }

        public event EventHandler<DockingChangedEventArgs> DockingChanged;

        /// <summary>
        /// The position of the strip on its dock side, or on the screen when floating.
        /// </summary>
        public Point Location { get; set; }

        /// <summary>
        /// Docks the strip at the given side and position.
        /// </summary>
        public void SetDocking(UiDockStyle dock, int x, int y)
        {
            Location = new Point(x, y);
            Dock = dock;
        }
    }
}
