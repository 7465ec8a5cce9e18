using System;
using System.Drawing;
using System.Windows.Forms;
using Cyvovo.Core.Actions;
using Cyvovo.Core.Collections;

namespace Cyvovo.Core.UI
{
    /// <summary>
    /// An item of a menu, toolbar or ribbon. It may be bound to an action: it then shows what the
    /// action shows (text, tool tip, image, shortcut, enabled, visible and checked state), except
    /// what the configuration gave the item itself (<see cref="OverriddenActionProperties"/>), and
    /// follows the action's changes. Clicking it runs the action.
    /// </summary>
    public class UiToolstripItem : UiItem, IPriorityItem
    {
        private ActionBase m_Action;
        private Shortcut m_Shortcut = Shortcut.None;
        private bool m_Checked;
        private byte[] m_SvgImage;
        private byte[] m_SvgDisabledImage;
        private int m_MergePriority;

        public UiToolstripItem(string text, string id)
            : base(text, id)
        {
            Items = new UiToolstripItemCollection(this);
            Items.Changed += (sender, e) => ItemsChanged?.Invoke(this, e);
        }

        public UiToolstripItem(string text, string id, ActionBase action)
            : this(text, id)
        {
            Action = action;
        }

        /// <summary>
        /// An item that shows the action and is known under the action's id.
        /// </summary>
        public UiToolstripItem(ActionBase action)
            : this(action.Text, action.Id, action)
        {
        }

        /// <summary>
        /// The action the item runs and shows; null for an item with no action.
        /// </summary>
        public ActionBase Action
        {
            get { return m_Action; }
            set
            {
                if (m_Action == value)
                {
                    return;
                }
                if (m_Action != null)
                {
                    m_Action.Changed -= OnActionChanged;
                }
                m_Action = value;
                if (m_Action != null)
                {
                    m_Action.Changed += OnActionChanged;
                    ActionChanged(m_Action, new ActionChangedEventArgs(ActionChangeType.All));
                }
            }
        }

        /// <summary>
        /// The aspects the item keeps as the configuration set them, whatever its action shows.
        /// </summary>
        public ActionChangeType OverriddenActionProperties { get; set; }

        public Shortcut Shortcut
        {
            get { return m_Shortcut; }
            set
            {
                if (m_Shortcut != value)
                {
                    m_Shortcut = value;
                    NotifyChange(ActionChangeType.Shortcut);
                }
            }
        }

        public bool Checked
        {
            get { return m_Checked; }
            set
            {
                if (m_Checked != value)
                {
                    m_Checked = value;
                    NotifyChange(ActionChangeType.Checked);
                }
            }
        }

        /// <summary>
        /// The SVG document of the image, drawn at the size the driver needs; null for none.
        /// </summary>
        public byte[] SvgImage
        {
            get { return m_SvgImage; }
            set
            {
                if (m_SvgImage != value)
                {
                    m_SvgImage = value;
                    NotifyChange(ActionChangeType.Image);
                }
            }
        }

        /// <summary>
        /// The SVG document of the image shown while the item is disabled; null for none.
        /// </summary>
        public byte[] SvgDisabledImage
        {
            get { return m_SvgDisabledImage; }
            set
            {
                if (m_SvgDisabledImage != value)
                {
                    m_SvgDisabledImage = value;
                    NotifyChange(ActionChangeType.Image);
                }
            }
        }

        /// <summary>
        /// Order of the item among the items merged from several configuration sections.
        /// </summary>
        public int MergePriority
        {
            get { return m_MergePriority; }
            set
            {
                if (m_MergePriority != value)
                {
                    m_MergePriority = value;
                    MergePriorityChanged?.Invoke(this, EventArgs.Empty);
                    NotifyChange(ActionChangeType.MergePriority);
                }
            }
        }

        public event EventHandler MergePriorityChanged;

        /// <summary>
        /// The key tip shown for the item when the user presses Alt; empty for none.
        /// </summary>
        public string QuickAccessKey { get; set; } = string.Empty;

        /// <summary>
        /// The toolstrip an item that is not in its item collection belongs to (e.g. the ribbon of
        /// its application menu or quick access toolbar).
        /// </summary>
        public UiItem Owner { get; set; }

        /// <summary>
        /// The toolstrip or item that holds this item; set by the collection it is added to.
        /// </summary>
        public UiItem Parent { get; internal set; }

        /// <summary>
        /// Whether the item stands directly on a toolstrip (e.g. a menu of the menu bar), not
        /// under another item.
        /// </summary>
        public bool IsTopLevelItem
        {
            get { return Parent is UiToolstrip; }
        }

        /// <summary>
        /// The item after this one among the items of its parent; null for the last or a parentless item.
        /// </summary>
        public UiToolstripItem Next
        {
            get { return Sibling(1); }
        }

        /// <summary>
        /// The item before this one among the items of its parent; null for the first or a parentless item.
        /// </summary>
        public UiToolstripItem Previous
        {
            get { return Sibling(-1); }
        }

        private UiToolstripItem Sibling(int offset)
        {
            UiToolstripItemCollection items = (Parent as UiToolstrip)?.Items ?? (Parent as UiToolstripItem)?.Items;
            int index = items == null ? -1 : items.IndexOf(this);
            return index < 0 || index + offset < 0 || index + offset >= items.Count ? null : items[index + offset];
        }

        /// <summary>
        /// The sub items (e.g. of a menu).
        /// </summary>
        public UiToolstripItemCollection Items { get; }

        /// <summary>
        /// Raised when an item is added to or removed from <see cref="Items"/>.
        /// </summary>
        public event EventHandler<UiToolstripItemCollectionChangedArgs> ItemsChanged;

        /// <summary>
        /// Whether the item is this item or one of its sub items, at any depth.
        /// </summary>
        public bool Contains(UiToolstripItem item)
        {
            return item != null && (item == this || FindItem(i => i == item) != null);
        }

        /// <summary>
        /// This item or the first of its sub items (depth first) with the given id, or null.
        /// </summary>
        public UiToolstripItem FindItem(string id)
        {
            return id == null ? null : (ID == id ? this : FindItem(i => i.ID == id));
        }

        private UiToolstripItem FindItem(Predicate<UiToolstripItem> match)
        {
            foreach (UiToolstripItem child in Items)
            {
                if (match(child))
                {
                    return child;
                }
                UiToolstripItem found = child.FindItem(match);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        /// <summary>
        /// Raised when the item is clicked, before its action runs.
        /// </summary>
        public event EventHandler Click;

        /// <summary>
        /// The <see cref="Click"/> event under the name the tool option controls use.
        /// </summary>
        public event EventHandler Clicked
        {
            add { Click += value; }
            remove { Click -= value; }
        }

        /// <summary>
        /// Clicks the item: tells the Click listeners, then runs the action if it may run.
        /// </summary>
        public virtual void PerformClick()
        {
            Click?.Invoke(this, EventArgs.Empty);
            if (m_Action != null && m_Action.IsAllowedToRun())
            {
                m_Action.Execute();
            }
        }

        /// <summary>
        /// Takes over what the action shows, except the overridden aspects, and tells the item's
        /// listeners what changed.
        /// </summary>
        protected virtual void ActionChanged(object sender, ActionChangedEventArgs e)
        {
            var action = sender as ActionBase;
            if (e == null || action == null)
            {
                return;
            }
            ActionChangeType changeType = e.ChangeType & ~OverriddenActionProperties;
            BeginUpdate();
            try
            {
                if ((changeType & ActionChangeType.Text) != 0)
                {
                    Text = action.Text;
                }
                if ((changeType & ActionChangeType.ToolTipText) != 0)
                {
                    Tooltip = action.ToolTip;
                }
                if ((changeType & (ActionChangeType.Image | ActionChangeType.LargeImage)) != 0 && action.Icons != null)
                {
                    if (action.Icons.HasSvgIcon())
                    {
                        SvgImage = action.Icons.SvgIcon;
                    }
                    else
                    {
                        Image = action.Icons.GetBestFitIcon(PreferredIconSize);
                    }
                    if (action.Icons.HasSvgDisabledIcon())
                    {
                        SvgDisabledImage = action.Icons.SvgDisabledIcon;
                    }
                }
                if ((changeType & ActionChangeType.Shortcut) != 0)
                {
                    Shortcut = action.Shortcut;
                }
                if ((changeType & ActionChangeType.Enabled) != 0)
                {
                    Enabled = action.Enabled;
                }
                if ((changeType & ActionChangeType.Visible) != 0)
                {
                    Visible = action.Visible;
                }
                if ((changeType & ActionChangeType.Checked) != 0)
                {
                    Checked = action.Checked;
                }
                // Changes the item has no property for (sub actions, other) are passed on as they are.
                NotifyChange(changeType & (ActionChangeType.SubActions | ActionChangeType.Other | ActionChangeType.Active | ActionChangeType.SuperToolTip | ActionChangeType.UserData));
            }
            finally
            {
                EndUpdate();
            }
        }

        private void OnActionChanged(object sender, ActionChangedEventArgs e)
        {
            ActionChanged(sender, e);
        }
    }
}
