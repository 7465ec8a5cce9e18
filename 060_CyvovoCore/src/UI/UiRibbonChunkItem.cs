using System;
using System.Drawing;
using System.Windows.Forms;
using Cyvovo.Core.Actions;
using Cyvovo.Core.Collections;
using Cyvovo.Core.Exceptions;

namespace Cyvovo.Core.UI
{
    /// <summary>
    /// Represents an UI item to be contained in UI chunks
    /// </summary>
    public class UiRibbonChunkItem : UiToolstripItem
    {
        /// <summary>
        /// This is the base for everything placed in a ribbon chunk. Items form a tree through
        /// RibbonChunkItems, and the collection handlers hooked in the constructor keep ParentItem
        /// pointing at the container. Defaults are a spacing of 7, no margin, padding of 1, the
        /// label at the far side, and text shown.
        /// </summary>
        private UiLayoutDirection m_LayoutDirection;
        private UiLabelAlignment m_LabelAlignment = UiLabelAlignment.Far;
        private UiTextContentRelation m_TcRelation;
        private int m_ItemSpacing = 7;
        private Padding m_Margin = new Padding(0);
        private Padding m_Padding = new Padding(1);
        private readonly ObservableCollection<UiRibbonChunkItem> m_RibbonChunkItemChunkItems = new ObservableCollection<UiRibbonChunkItem>();
        private SuperToolTip m_SuperToolTip;
        private bool m_Stretch;
        private int m_TextSpace;
        private UiRibbonChunkItem m_Parent;
        private Image m_Tooltipimage;
        private bool m_BeginGroup;
        private bool m_ShowText = true;

        /// <summary>
        /// Initializes a new instance of the <see cref="UiRibbonChunkItem"/> class.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <param name="action">The action.</param>
        public UiRibbonChunkItem(string id, GroupAction action)
            : base(string.Empty, id, action)
        {
            InitializeClassData();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UiRibbonChunkItem"/> class.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <param name="id">The identifier.</param>
        public UiRibbonChunkItem(string text, string id) : base(text, id)
        {
            InitializeClassData();
        }

        /// <summary>
        /// Gets or sets the direction that child elements will lie one after another.
        /// </summary>
        /// <value>The direction.</value>
        public UiLayoutDirection LayoutDirection
        {
            get { return m_LayoutDirection; }
            set
            {
                if (value == m_LayoutDirection) return;
                // A value outside the enum, such as an int cast to the type, is ignored silently:
                // nothing is thrown and the old value stays.
                if (Enum.IsDefined(typeof(UiLayoutDirection), value))
                {
                    m_LayoutDirection = value;
                    NotifyChange(ActionChangeType.Other);
                }
            }
        }
        /// <summary>
        /// Gets or sets the text to content relation when the items is placed in a ribbon.
        /// </summary>
        /// <value>The text to content relation.</value>
        public UiTextContentRelation TextContentRelation
        {
            get { return m_TcRelation; }
            set
            {
                if (value == m_TcRelation) return;
                if (Enum.IsDefined(typeof(UiTextContentRelation), value))
                {
                    m_TcRelation = value;
                    NotifyChange(ActionChangeType.Other);
                }
            }
        }
        /// <summary>
        /// Gets or sets the alignment of the label when it's contained in the UiRibbon environment.
        /// </summary>
        /// <value>The alignment.</value>
        public UiLabelAlignment LabelAlignment
        {
            get { return m_LabelAlignment; }
            set
            {
                if (value == m_LabelAlignment) return;
                if (Enum.IsDefined(typeof(UiLabelAlignment), value))
                {
                    m_LabelAlignment = value;
                    NotifyChange(ActionChangeType.Other);
                }
            }
        }
        /// <summary>
        /// Gets or sets the super tool tip, this will override the tool tip
        /// on the action if any.
        /// </summary>
        /// <value>The super tool tip.</value>
        public SuperToolTip SuperToolTip
        {
            get { return m_SuperToolTip; }
            set
            {
                if (value == m_SuperToolTip)
                    return;
                m_SuperToolTip = value;
                // This is raised as a SuperToolTip change rather than Other, so listeners that
                // filter on that flag pick it up.
                NotifyChange(ActionChangeType.SuperToolTip);
            }
        }
        /// <summary>
        /// Gets or sets the desired text space between content and text.
        /// </summary>
        /// <value>The text space.</value>
        public int TextSpace
        {
            get { return m_TextSpace; }
            set
            {
                if (value == m_TextSpace) return;
                // Any int is accepted, including zero and negatives. ItemSpacing below behaves the
                // same way.
                m_TextSpace = value;
                NotifyChange(ActionChangeType.Other);
            }
        }
        /// <summary>
        /// Gets the child ribbon chunk items.
        /// </summary>
        /// <value>The child ribbon chunk items.</value>
        public ObservableCollection<UiRibbonChunkItem> RibbonChunkItems
        {
            get { return m_RibbonChunkItemChunkItems; }
        }
        /// <summary>
        /// Gets or sets the parent item.
        /// </summary>
        /// <value>The parent item.</value>
        public UiRibbonChunkItem ParentItem
        {
            get { return m_Parent; }
            // This is a plain assignment with no notification. Adding to or removing from a
            // RibbonChunkItems collection sets and clears it.
            set { m_Parent = value; }
        }
        /// <summary>
        /// Gets or sets the item spacing.
        /// </summary>
        /// <value>The item spacing.</value>
        public int ItemSpacing
        {
            get { return m_ItemSpacing; }
            set
            {
                if (value == m_ItemSpacing) return;
                m_ItemSpacing = value;
                NotifyChange(ActionChangeType.Other);
            }
        }
        /// <summary>
        /// Gets or sets the tooltip image.
        /// </summary>
        /// <value>The tooltip image.</value>
        public Image TooltipImage
        {
            get { return m_Tooltipimage; }
            set 
            {
                if (value == m_Tooltipimage)
                    return;
                m_Tooltipimage = value;
                NotifyChange(ActionChangeType.Other);
            }
        }
        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="UiRibbonChunkItem"/> is stretch.
        /// </summary>
        /// <value><c>true</c> if stretch; otherwise, <c>false</c>.</value>
        public bool Stretch
        {
            get { return m_Stretch; }
            set
            {
                if (value == m_Stretch)
                    return;
                m_Stretch = value;
                NotifyChange(ActionChangeType.Other);
            }
        }
        /// <summary>
        /// Gets or sets a value indicating whether [show text].
        /// </summary>
        /// <value><c>true</c> if [show text]; otherwise, <c>false</c>.</value>
        public bool ShowText
        {
            get { return m_ShowText; }
            set { 
                if (value == m_ShowText)
                    return;
                m_ShowText = value;
                NotifyChange(ActionChangeType.Other);
            }
        }
        /// <summary>
        /// Gets or sets a value indicating whether to show this clickable arrow before this item in a radial menu.
        /// </summary>
        /// <value><c>true</c> if [begin group]; otherwise, <c>false</c>.</value>
        public bool BeginGroup
        {
            get
            {
                return m_BeginGroup;
            }
            set
            {
                if (value != m_BeginGroup)
                {
                    m_BeginGroup = value;
                    NotifyChange(ActionChangeType.Other);
                }
            }
        }

        /// <summary>
        /// Gets or sets the margin.
        /// </summary>
        /// <value>The margin.</value>
        public Padding Margin
        {
            get
            {
                return m_Margin;
            }
            set
            {
                // Padding equality compares all four sides, so changing a single side is enough to
                // notify.
                if (value == m_Margin) return;
                m_Margin = value;
                NotifyChange(ActionChangeType.Other);
            }
        }

        /// <summary>
        /// Gets or sets the padding.
        /// </summary>
        /// <value>The padding.</value>
        public Padding Padding
        {
            get
            {
                return m_Padding;
            }
            set
            {
                if (value == m_Padding) return;
                m_Padding = value;
                NotifyChange(ActionChangeType.Other);
            }
        }

        /// <summary>
        /// Called when an action has changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="Cyvovo.Core.Actions.ActionChangedEventArgs"/> that contains the event data.</param>
        protected override void ActionChanged(object sender, ActionChangedEventArgs e)
        {
            if (e == null) return;
            // Flags listed in OverriddenActionProperties are masked out, so a tooltip owned by the
            // item is not replaced by the action's. The base still receives the unmasked
            // arguments.
            var changeType = e.ChangeType & ~(ActionChangeType)OverriddenActionProperties;

            var action = sender as ActionBase;

            // Only changes sent by an action are handled; any other sender is ignored.
            if (action == null)
                return;
            BeginUpdate();
            try
            {
                // The base handling runs first, inside the same update bracket as the tooltip
                // copy.
                base.ActionChanged(sender, e);
                if ((changeType & ActionChangeType.SuperToolTip)!= 0)
                {
                    SuperToolTip = action.SuperToolTip;

                }
               
            }
            finally
            {
                EndUpdate();
            }
        }

        private void InitializeClassData()
        {
            // Chunk items ask for 32 pixel icons by default, and derived constructors may change
            // this afterwards.
            PreferredIconSize = IconSize.Px32;
            RibbonChunkItems.Changing += RibbonChunkItems_Changing;
            RibbonChunkItems.Changed += RibbonChunkItems_Changed;
        }
        private void RibbonChunkItems_Changed(object sender, ObservableCollectionEventArgs<UiRibbonChunkItem> e)
        {
            switch (e.ChangeType)
            {
                case CollectionChangeType.Remove:
                    // The parent is cleared only if it still points here, so an item already added
                    // to another parent keeps that parent. This happens after the removal, on
                    // Changed.
                    if (e.ChangedItem.ParentItem == this)
                        e.ChangedItem.ParentItem = null;
                    break;
            }
        }

        private void RibbonChunkItems_Changing(object sender, ObservableCollectionEventArgs<UiRibbonChunkItem> e)
        {
            switch (e.ChangeType)
            {
                case CollectionChangeType.Add:
                    // The parent is set on Changing, before the item is in the collection, so
                    // Changed listeners already see it in place.
                    e.ChangedItem.ParentItem = this;
                    break;
            }
        }

        /// <summary>
        /// Determines if the specified ribbon child item is anywhere in the ribbon chunk.
        /// </summary>
        /// <param name="chunkItem">The chunk item.</param>
        /// <returns><c>true</c> if the specified chunk item is found; otherwise, <c>false</c>.</returns>
        public bool HasChunkItem(UiRibbonChunkItem chunkItem)
        {
            // This searches depth-first over all descendants but not the item itself, and returns
            // false when there are no children.
            foreach (var tci in RibbonChunkItems)
            {
                if (tci == chunkItem)
                    return true;

                if (tci.HasChunkItem(chunkItem))
                    return true;
            }
            return false;
        }

    }
}
