using System;
using System.Windows.Forms;
using Cyvovo.Core.Actions;
using Cyvovo.Core.Exceptions;

namespace Cyvovo.Core.UI
{
    /// <summary>
    /// Represents a set of items that will appear in the Ui Ribbon environment.
    /// </summary>
    public class UiRibbonChunk : UiRibbonChunkItem
    {
        /// <summary>
        /// A chunk gathers the items shown together in one ribbon group. Items are centred in two
        /// rows by default, and construction widens the inherited padding of 1 to 4 on every side.
        /// </summary>
        private UiItemJustification m_ItemJustification = UiItemJustification.Center;
        private UiItemsLayout m_ItemsLayout = UiItemsLayout.TwoRows;
        private UiRibbonTab m_RibbonTab;
        private bool m_FurtherOptions;
        private bool m_ActAsButtonGroup;
        private ActionBase m_FurtherOptionsAction;
        private SuperToolTip m_FurtherOptionsToolTip;

        /// <summary>
        /// Initializes a new instance of the <see cref="UiRibbonChunk"/> class.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <param name="id">The identifier.</param>
        public UiRibbonChunk(string text, string id) : base(text, id)
        {
            // Every constructor must run this, because the padding it sets replaces the default
            // that comes from the item base.
            InitializeClassData();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UiRibbonChunk"/> class.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <param name="action">The action.</param>
        public UiRibbonChunk(string id, GroupAction action) : base(id, action)
        {
            InitializeClassData();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UiRibbonChunk"/> class.
        /// </summary>
        /// <param name="text">The text.</param>
        public UiRibbonChunk(string text) : this(text, Guid.NewGuid().ToString())
        {
        }

        /// <summary>
        /// Gets or sets the ribbon tab.
        /// </summary>
        /// <value>The ribbon tab.</value>
        public UiRibbonTab RibbonTab
        {
            // This is a plain field with no change notification, unlike the layout properties
            // below, so Changed listeners are not told when the owning tab changes.
            get { return m_RibbonTab; }
            set { m_RibbonTab = value; }
        }

        /// <summary>
        /// Gets or sets the item justification.
        /// </summary>
        /// <value>The item justification.</value>
        public UiItemJustification ItemJustification
        {
            get { return m_ItemJustification; }
            set
            {
                // Assigning the current value returns early, so a no-op assignment raises no
                // change notification. The other setters follow the same rule.
                if (value == m_ItemJustification) return;
                m_ItemJustification = value;
                NotifyChange(ActionChangeType.Other);
            }
        }

        /// <summary>
        /// Gets or sets the items layout.
        /// </summary>
        /// <value>The items layout.</value>
        public UiItemsLayout ItemsLayout
        {
            get { return m_ItemsLayout; }
            set
            {
                if (value == m_ItemsLayout) return;
                m_ItemsLayout = value;
                NotifyChange(ActionChangeType.Other);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the 'Ribbon Chunk' should be rendered as a button group 
        /// in the 'Scaled' form. Each item will then be clickable.
        /// </summary>
        /// <value><c>true</c> if [act as button group]; otherwise, <c>false</c>.</value>
        public bool ActAsButtonGroup
        {
            get { return m_ActAsButtonGroup; }
            set
            {
                if (value == m_ActAsButtonGroup)
                    return;
                m_ActAsButtonGroup = value;
                NotifyChange(ActionChangeType.Other);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to show clickable arrow under the ribbon chunk group caption.
        /// </summary>
        /// <value><c>true</c> if [further options]; otherwise, <c>false</c>.</value>
        public bool FurtherOptions
        {
            get { return m_FurtherOptions; }
            set
            {
                if (value == m_FurtherOptions) return;
                m_FurtherOptions = value;
                NotifyChange(ActionChangeType.Other);
            }
        }

        /// <summary>
        /// Gets or sets the further options tool tip.
        /// </summary>
        /// <value>The further options tool tip.</value>
        public SuperToolTip FurtherOptionsToolTip
        {
            get { return m_FurtherOptionsToolTip; }

            set
            {
                if (value == m_FurtherOptionsToolTip)
                    return;
                m_FurtherOptionsToolTip = value;
                NotifyChange(ActionChangeType.Other);
            }
        }

        /// <summary>
        /// Gets or sets the further options action.
        /// </summary>
        /// <value>The further options action.</value>
        public ActionBase FurtherOptionsAction
        {
            get { return m_FurtherOptionsAction; }
            set
            {
                if (value == m_FurtherOptionsAction) return;
                // Unhook the old action first so its later changes stop overwriting this chunk's
                // tooltip.
                if (m_FurtherOptionsAction != null)
                {
                    m_FurtherOptionsAction.Changed -= FurtherOptionsAction_Changed;
                }
                // The bracket makes EndUpdate run even if a handler throws during the swap.
                BeginUpdate();
                try
                {
                    m_FurtherOptionsAction = value;
                    if(m_FurtherOptionsAction != null)
                    {
                        m_FurtherOptionsAction.Changed += FurtherOptionsAction_Changed;
                        // Replaying an All change copies the new action's tooltip at once instead
                        // of waiting for its next change. Setting the action to null leaves the
                        // current FurtherOptionsToolTip in place.
                        FurtherOptionsAction_Changed(m_FurtherOptionsAction, new ActionChangedEventArgs(ActionChangeType.All));
                    }
                    NotifyChange(ActionChangeType.Other);
                }
                finally
                {
                    EndUpdate();
                }
            }
        }
        /// <summary>
        /// Performs the associated show further options by calling the show further options action if any.
        /// </summary>
        /// <remarks>If no associated action, instead raise the ShowFurtherOptions event.</remarks>
        public void PerformShowFurtherOptions()
        {
            // When an action is set, only the action runs. ShowFurtherOptions handlers are called
            // only when no action is assigned.
            if (m_FurtherOptionsAction != null)
            {
                m_FurtherOptionsAction.Execute();
            }
            else
                OnShowFurtherOptions(EventArgs.Empty);
        }
        /// <summary>
        /// Occurs when [show further options].
        /// </summary>
        public event EventHandler ShowFurtherOptions;

        /// <summary>
        /// Called when [show further options].
        /// </summary>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void OnShowFurtherOptions(EventArgs e)
        {
            // Copying the delegate to a local stops an unsubscribe between the null check and the
            // call from causing a null call.
            var handler = ShowFurtherOptions;
            if (handler != null)
                handler(this, e);
        }

        private void InitializeClassData()
        {
            Padding = new Padding(4);
        }

        private void FurtherOptionsAction_Changed(object sender, ActionChangedEventArgs e)
        {
            // Only the tooltip is copied, so other action changes such as text do not reach the
            // chunk. Setting through the property raises this chunk's own change notification.
            if(m_FurtherOptionsAction!= null && e.ChangeType.HasFlag(ActionChangeType.SuperToolTip))
            {
                FurtherOptionsToolTip = m_FurtherOptionsAction.SuperToolTip;
            }
        }
    }
}
