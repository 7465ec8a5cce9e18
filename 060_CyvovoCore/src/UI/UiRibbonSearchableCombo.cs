/*
 * Models a ribbon combo box whose drop-down items can be searched and grouped. The setters for
 * display size, grouping and caption skip unchanged values and report through the base
 * NotifyChange, while SelectedItem raises SelectedItemChanged directly. Drop-down items live in
 * the nested ItemCollection, which wraps a List and calls back into its owning combo after each
 * change so that DropDownItemsChanged fires. Items implement IComboItem. DefaultComboItem is the
 * stock implementation made by the CreateNewComboItem factories, and ComboItemGroup gives items an
 * ordered group with value equality.
 */
namespace Cyvovo.Core.UI
{
    using Cyvovo.Core.Actions;
    using Cyvovo.Core.UnitTransformationWrapper;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;

    public class UiRibbonSearchableCombo : UiRibbonChunkItem
    {
        /// <summary>
        /// Passes empty text to the base and creates DropDownItems with this combo as owner, so
        /// every later collection change raises this combo's DropDownItemsChanged.
        /// </summary>
        public UiRibbonSearchableCombo(string id) : base(String.Empty, id)
        {
            DropDownItems = new ItemCollection(this);
        }
        private Size m_DisplaySize = new Size(150, 20);
        public Size DisplaySize
        {
            get { return m_DisplaySize; }
            set
            {
                if (value == m_DisplaySize)
                    return;

                m_DisplaySize = value;
                NotifyChange(ActionChangeType.Other);
            }
        }

        private IComboItem m_SelectedItem;
        public IComboItem SelectedItem
        {
            get { return m_SelectedItem; }
            set
            {
                // IComboItem is an interface, so == here is reference equality. Reassigning the
                // same instance raises nothing, and the new item is not checked against
                // DropDownItems.
                if (value == m_SelectedItem)
                    return;

                m_SelectedItem = value;
                // The event is raised after the field is updated, so handlers that read
                // SelectedItem see the new value.
                OnSelectedItemChanged(EventArgs.Empty);
            }
        }

        private bool m_UseGrouping;
        public bool UseGrouping
        {
            get { return m_UseGrouping; }
            set
            {
                if (value == m_UseGrouping)
                    return;

                m_UseGrouping = value;
                NotifyChange(ActionChangeType.Other);
            }
        }


        private string m_Caption = null;
        public virtual string Caption
        {
            get { return m_Caption; }
            set
            {
                // String == compares by value, so assigning an equal string, or null again, raises
                // no Text change.
                if (value == m_Caption)
                    return;

                m_Caption = value;
                NotifyChange(ActionChangeType.Text);
            }
        }

        /// <summary>
        /// Set once in the constructor; callers change the contents, never the collection instance.
        /// </summary>
        public ItemCollection DropDownItems { get; private set; }

        public static IComboItem CreateNewComboItem(string text)
        {
            if (text == null)
                throw new ArgumentNullException("text");

            return new DefaultComboItem(text);
        }

        public static IComboItem CreateNewComboItem(string text, object tag)
        {
            // Forwards with a null group, icon and tooltip, so the tag is the only extra data.
            return CreateNewComboItem(text, tag, null, null, null);
        }

        public static IComboItem CreateNewComboItem(string text, object tag, ComboItemGroup group, Image icon = null, string toolTip = null)
        {
            if (text == null)
                throw new ArgumentNullException("text");

            return new DefaultComboItem(text, tag, group, icon, toolTip);
        }

        /// <summary>
        /// Occurs when the selected item is changed.
        /// </summary>
        public event EventHandler SelectedItemChanged;

        public event EventHandler BeforeDropDown;

        /// <summary>
        /// Occurs when the list of items of the drop down is changed.
        /// </summary>
        public event EventHandler DropDownItemsChanged;

        protected virtual void OnSelectedItemChanged(EventArgs e)
        {
            if (e == null)
                throw new ArgumentNullException("e");

            if (SelectedItemChanged != null)
                SelectedItemChanged(this, e);
        }

        protected virtual void OnBeforeDropDown(EventArgs e)
        {
            if (e == null)
                throw new ArgumentNullException("e");

            if (BeforeDropDown != null)
                BeforeDropDown(this, e);
        }

        /// <summary>
        /// Public entry point that raises BeforeDropDown with EventArgs.Empty; nothing in this
        /// class calls it itself.
        /// </summary>
        public void NotifyBeforeDropDown()
        {
            OnBeforeDropDown(EventArgs.Empty);
        }

        protected virtual void OnDropDownItemsChanged(EventArgs e)
        {
            if (e == null)
                throw new ArgumentNullException("e");

            if (DropDownItemsChanged != null)
                DropDownItemsChanged(this, e);
        }

        /// <summary>
        /// Private, yet ItemCollection can call it because a nested class may use the private
        /// members of the type that contains it.
        /// </summary>
        private void NotifyDropDownItemsChanged()
        {
            OnDropDownItemsChanged(EventArgs.Empty);
        }

        /// <summary>
        /// All properties have private setters and are assigned only in the constructor, so an item
        /// cannot change after creation; only the text is required.
        /// </summary>
        public class DefaultComboItem : IComboItem
        {
            public DefaultComboItem(string text) : this(text, null, null, null, null)
            {
            }

            public DefaultComboItem(string text, object tag, ComboItemGroup group, Image icon, string toolTip)
            {
                if (text == null)
                    throw new ArgumentNullException("text");

                Text = text;
                Tag = tag;
                Group = group;
                Icon = icon;
                ToolTip = toolTip;
            }

            public Image Icon { get; private set; }

            public string Text { get; private set; }

            public string ToolTip { get; private set; }

            public ComboItemGroup Group { get; private set; }

            public object Tag { get; private set; }

            /// <summary>
            /// An empty or whitespace filter matches everything. Otherwise the filter must be a
            /// case-insensitive substring of the item text or of its group's text. With filter
            /// "ste", an item "Beam" in group "Steel" matches through the group even though its own
            /// text does not.
            /// </summary>
            public bool MatchFilter(string filterText)
            {
                if (String.IsNullOrWhiteSpace(filterText))
                    return true;

                if ((Text ?? String.Empty).IndexOf(filterText, StringComparison.InvariantCultureIgnoreCase) >= 0)
                    return true;

                return (Group != null ? Group.GroupText : String.Empty).IndexOf(filterText, StringComparison.InvariantCultureIgnoreCase) >= 0;
            }
        }

        public class ComboItemGroup : IComparable, IComparable<ComboItemGroup>, IEquatable<ComboItemGroup>
        {
            public ComboItemGroup(string groupText, int sortIndex = 0)
            {
                if (groupText == null)
                    throw new ArgumentNullException("groupText");

                GroupText = groupText;
                SortIndex = sortIndex;
            }

            public int SortIndex { get; private set; }

            public string GroupText { get; private set; }

            /// <summary>
            /// A null argument sorts this group after it by returning 1; an object of another type
            /// throws ArgumentException instead of returning a value.
            /// </summary>
            public int CompareTo(object obj)
            {
                if (obj == null)
                    return 1;

                ComboItemGroup other = obj as ComboItemGroup;
                if (other == null)
                    throw new ArgumentException("Not a ComboItemGroup", "obj");
                else
                    return CompareTo(other);
            }

            public int CompareTo(ComboItemGroup other)
            {
                if (other == null)
                    return 1;

                // SortIndex decides first: a group with index 1 and text "Z" sorts before one with
                // index 2 and text "A".
                int res = SortIndex.CompareTo(other.SortIndex);
                if (res != 0)
                    return res;

                // Compare using CurrentCultureIgnoreCase since groups are displayed to the user
                res = String.Compare(GroupText, other.GroupText, StringComparison.CurrentCultureIgnoreCase);
                if (res != 0)
                    return res;

                // Normally we should return here if the comparison is not zero,
                // but first we check if we get Zero if we don't ignore the casing, then the
                // CurrnetCulture comparison above is wrong?
                res = String.Compare(GroupText, other.GroupText, StringComparison.Ordinal);
                if (res != 0)
                {
                    // Both groups are formatted through ToString, which gives their text, and the
                    // message is logged at Info level before the result is returned.
                    log4net.LogManager.GetLogger(GetType()).Info(String.Format("Comparing two ComboItemGroups with different casing: '{0}' vs '{1}' [res:{2}]", this, other, res));
                    return res;
                }

                // the groups are identical
                return 0;
            }

            public bool Equals(ComboItemGroup other)
            {
                if (other == null)
                    return false;

                if (ReferenceEquals(this, other))
                    return true;

                // Equality is by value: two separate instances with the same index and
                // case-sensitive text are equal.
                return SortIndex == other.SortIndex &&
                       String.Equals(GroupText, other.GroupText, StringComparison.Ordinal);
            }

            public override bool Equals(object obj)
            {
                if (obj == null)
                    return false;

                if (ReferenceEquals(this, obj))
                    return true;

                // The exact-type check keeps an instance of a derived type from equalling a plain
                // ComboItemGroup, even when the fields match.
                if (obj.GetType() != this.GetType())
                    return false;

                return Equals((ComboItemGroup)obj);
            }

            public override int GetHashCode()
            {
                unchecked
                {
                    // Uses the same two fields as Equals, so equal groups hash alike; unchecked
                    // lets SortIndex * 397 wrap on overflow instead of throwing.
                    return (SortIndex * 397) ^ (GroupText != null ? GroupText.GetHashCode() : 0);
                }
            }

            public override string ToString()
            {
                return GroupText;
            }
        }

        /// <summary>
        /// Any class implementing these members can be stored in DropDownItems alongside
        /// DefaultComboItem.
        /// </summary>
        public interface IComboItem
        {
            /// <summary>
            ///     Gets the item's image.
            /// </summary>
            Image Icon { get; }

            /// <summary>
            ///     Gets the text that corresponds to this item.
            /// </summary>
            string Text { get; }

            string ToolTip { get; }

            ComboItemGroup Group { get; }

            object Tag { get; }

            bool MatchFilter(string filterText);
        }

        /// <summary>
        /// Implements IList by delegating to a private List. After each call that alters the
        /// contents it calls the owner's NotifyDropDownItemsChanged. Enumeration, Contains, IndexOf
        /// and CopyTo raise nothing.
        /// </summary>
        public class ItemCollection : IList<IComboItem>
        {
            public ItemCollection(UiRibbonSearchableCombo owner)
            {
                if (owner == null)
                    throw new ArgumentNullException("owner");

                m_Owner = owner;
                m_InternalList = new List<IComboItem>();
            }

            private readonly UiRibbonSearchableCombo m_Owner;
            private readonly List<IComboItem> m_InternalList;

            #region IList<IComboItem> Members

            public IEnumerator<IComboItem> GetEnumerator()
            {
                return m_InternalList.GetEnumerator();
            }

            IEnumerator IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }

            /// <summary>
            /// Neither null nor duplicate items are rejected, and each call raises a change
            /// notification.
            /// </summary>
            public void Add(IComboItem item)
            {
                m_InternalList.Add(item);
                m_Owner.NotifyDropDownItemsChanged();
            }

            public void Clear()
            {
                // Clearing a list that is already empty returns early, so no notification fires.
                if (m_InternalList.Count <= 0)
                    return;

                m_InternalList.Clear();
                m_Owner.NotifyDropDownItemsChanged();
            }

            public bool Contains(IComboItem item)
            {
                return m_InternalList.Contains(item);
            }

            public void CopyTo(IComboItem[] array, int arrayIndex)
            {
                m_InternalList.CopyTo(array, arrayIndex);
            }

            public bool Remove(IComboItem item)
            {
                // Notifies only when an item was actually found and removed.
                bool ret = m_InternalList.Remove(item);
                if (ret)
                    m_Owner.NotifyDropDownItemsChanged();

                return ret;
            }

            #endregion

            #region ICollection<IComboItem> Members

            public int Count
            {
                get
                {
                    return m_InternalList.Count;
                }
            }

            public bool IsReadOnly
            {
                get
                {
                    return false;
                }
            }

            #endregion

            #region IList<IComboItem> Members

            public int IndexOf(IComboItem item)
            {
                return m_InternalList.IndexOf(item);
            }

            public void Insert(int index, IComboItem item)
            {
                // An out-of-range index throws from the List before the notification, so a failed
                // insert raises nothing.
                m_InternalList.Insert(index, item);
                m_Owner.NotifyDropDownItemsChanged();
            }

            public void RemoveAt(int index)
            {
                m_InternalList.RemoveAt(index);
                m_Owner.NotifyDropDownItemsChanged();
            }

            public IComboItem this[int index]
            {
                get
                {
                    return m_InternalList[index];
                }
                set
                {
                    // Reading the old item first also checks the index. The comparison is by
                    // reference, so assigning the same instance back changes nothing and raises no
                    // notification.
                    var oldItem = m_InternalList[index];
                    if (oldItem != value)
                    {
                        m_InternalList[index] = value;
                        m_Owner.NotifyDropDownItemsChanged();
                    }
                }
            }

            #endregion

            /// <summary>
            /// Recounted on every read by putting each non-null group into a HashSet, which uses
            /// ComboItemGroup's value equality. Groups (0,"A"), a second (0,"A"), (0,"a") and a
            /// null group give 2.
            /// </summary>
            public int GroupCount
            {
                get
                {
                    var hashSet = new HashSet<ComboItemGroup>();
                    foreach (var item in this)
                    {
                        var group = item.Group;
                        if (group != null)
                            hashSet.Add(group);
                    }

                    return hashSet.Count;
                }
            }
        }
    }
}
