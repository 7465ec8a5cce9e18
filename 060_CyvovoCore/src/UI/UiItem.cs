using System;
using System.Drawing;
using System.Reflection;
using Cyvovo.Core.Actions;
using Cyvovo.Core.UI.Driver;

namespace Cyvovo.Core.UI
{
    /// <summary>
    /// Base of every element of the UI model (toolstrips, their items, windows and views): an id,
    /// the text and image it shows, whether it is visible and enabled. It tells its listeners
    /// through <see cref="Changed"/> what changed; changes made between <see cref="BeginUpdate"/>
    /// and <see cref="EndUpdate"/> are told once. The driver turns the model into controls.
    /// </summary>
    public class UiItem
    {
        private string m_Text;
        private string m_Tooltip;
        private UiItemImportance m_ItemImportance;
        private Image m_Image;
        private bool m_Visible = true;
        private bool m_Enabled = true;
        private IconSize m_PreferredIconSize = IconSize.Px16;
        private int m_UpdateCount;
        private ActionChangeType m_PendingChanges = ActionChangeType.None;

        /// <summary>
        /// Factor the texts of the UI are drawn larger by than the 96 dpi design size (1 at 96 dpi).
        /// </summary>
        public static float TextSizeFactor { get; set; } = 1.0f;

        /// <summary>
        /// Scales a design size by <see cref="TextSizeFactor"/>.
        /// </summary>
        public static Size ScaleByTextSizeFactor(Size size)
        {
            return new Size((int)System.Math.Round(size.Width * TextSizeFactor), (int)System.Math.Round(size.Height * TextSizeFactor));
        }

        public UiItem(string text, string id)
        {
            m_Text = text;
            ID = id;
        }

        /// <summary>
        /// The id the item is known under in the configuration.
        /// </summary>
        public string ID { get; set; }

        public virtual string Text
        {
            get { return m_Text; }
            set
            {
                if (m_Text != value)
                {
                    m_Text = value;
                    NotifyChange(ActionChangeType.Text);
                }
            }
        }

        public string Tooltip
        {
            get { return m_Tooltip; }
            set
            {
                if (m_Tooltip != value)
                {
                    m_Tooltip = value;
                    NotifyChange(ActionChangeType.ToolTipText);
                }
            }
        }

        public UiItemImportance ItemImportance
        {
            get { return m_ItemImportance; }
            set
            {
                if (m_ItemImportance != value)
                {
                    m_ItemImportance = value;
                    NotifyChange(ActionChangeType.ItemImportance);
                }
            }
        }

        public virtual Image Image
        {
            get { return m_Image; }
            set
            {
                if (m_Image != value)
                {
                    m_Image = value;
                    NotifyChange(ActionChangeType.Image);
                }
            }
        }

        public virtual bool Visible
        {
            get { return m_Visible; }
            set
            {
                if (m_Visible != value)
                {
                    m_Visible = value;
                    NotifyChange(ActionChangeType.Visible);
                }
            }
        }

        public virtual bool Enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled != value)
                {
                    m_Enabled = value;
                    NotifyChange(ActionChangeType.Enabled);
                }
            }
        }

        /// <summary>
        /// The icon size the item asks for when its image comes from a set of sizes.
        /// </summary>
        public IconSize PreferredIconSize
        {
            get { return m_PreferredIconSize; }
            set
            {
                if (m_PreferredIconSize != value)
                {
                    m_PreferredIconSize = value;
                    NotifyChange(ActionChangeType.Image);
                }
            }
        }

        /// <summary>
        /// Free data of the one who made the item.
        /// </summary>
        public object Tag { get; set; }

        /// <summary>
        /// The driver that shows the item; set by the driver while it shows it.
        /// </summary>
        public UiDriver Driver { get; set; }

        /// <summary>
        /// Raised when the item has changed; the arguments tell what changed.
        /// </summary>
        public event EventHandler<ActionChangedEventArgs> Changed;

        /// <summary>
        /// Holds back change notifications until the matching <see cref="EndUpdate"/>.
        /// </summary>
        public void BeginUpdate()
        {
            m_UpdateCount++;
        }

        /// <summary>
        /// Tells the changes gathered since the first <see cref="BeginUpdate"/> as one change.
        /// </summary>
        public void EndUpdate()
        {
            if (m_UpdateCount > 0 && --m_UpdateCount == 0 && m_PendingChanges != ActionChangeType.None)
            {
                ActionChangeType changes = m_PendingChanges;
                m_PendingChanges = ActionChangeType.None;
                OnChanged(new ActionChangedEventArgs(changes));
            }
        }

        /// <summary>
        /// Ends an update without telling the changes gathered since <see cref="BeginUpdate"/>
        /// (used by a driver that made them itself from its controls).
        /// </summary>
        public void EndUpdateWithoutEvents()
        {
            if (m_UpdateCount > 0 && --m_UpdateCount == 0)
            {
                m_PendingChanges = ActionChangeType.None;
            }
        }

        /// <summary>
        /// Tells the listeners that the given aspects have changed (at once, or at EndUpdate).
        /// </summary>
        protected void NotifyChange(ActionChangeType changeType)
        {
            if (m_UpdateCount > 0)
            {
                m_PendingChanges |= changeType;
                return;
            }
            OnChanged(new ActionChangedEventArgs(changeType));
        }

        protected virtual void OnChanged(ActionChangedEventArgs e)
        {
            Changed?.Invoke(this, e);
        }

        /// <summary>
        /// The item's text: a combo box's driver shows its items, and the one chosen, by it.
        /// </summary>
        public override string ToString()
        {
            return Text;
        }

        private static readonly log4net.ILog m_Log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    }
}
