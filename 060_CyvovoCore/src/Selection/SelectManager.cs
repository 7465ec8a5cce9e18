using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using log4net;
using Cyvovo.Core.Model;

namespace Cyvovo.Core.Selection
{
    /// <summary>
    /// Keeps the current selection of the program. The views and tools hand it the items the
    /// user chose, and it tells its listeners each time the selection changes. A tool can also
    /// ask the user to pick items (<see cref="SelectItem"/>, <see cref="SelectMultipleItems"/>):
    /// until the pick is confirmed or cancelled only items that meet the condition are taken.
    /// </summary>
    public class SelectManager
    {
        private static readonly ILog m_Log = LogManager.GetLogger(typeof(SelectManager));

        private static readonly SelectManager m_Instance = new SelectManager();

        private enum ItemSelectState
        {
            None,
            Waiting,
            Confirmed,
            Cancelled
        }

        private readonly SelectionSet m_CurrentSelection = new SelectionSet();
        private int m_UpdateCount;
        private bool m_ChangedWhileUpdating;
        private ItemSelectState m_ItemSelectState = ItemSelectState.None;
        private bool m_ConfirmOnPick;
        private int m_SelectionId;

        /// <summary>Occurs when the current selection changed.</summary>
        public event EventHandler<SelectionChangedEventArgs> CurrentSelectionChanged;

        /// <summary>Gets the selection manager of the program.</summary>
        public static SelectManager Instance
        {
            get { return m_Instance; }
        }

        /// <summary>Gets the current selection.</summary>
        public ReadOnlySelectionSet CurrentSelection
        {
            get { return new ReadOnlySelectionSet(m_CurrentSelection); }
        }

        /// <summary>Gets how the objects the user picks are taken.</summary>
        public SelectionModes SelectionMode
        {
            get { return IsInItemSelectMode() ? SelectionModes.ItemSelect : SelectionModes.Pick; }
        }

        /// <summary>Gets a number that changes each time the current selection changes.</summary>
        public int SelectionId
        {
            get { return m_SelectionId; }
        }

        /// <summary>
        /// Gets or sets the condition an object must meet to be selected; null lets every object
        /// be selected.
        /// </summary>
        public BaseCondition SelectCondition { get; set; }

        /// <summary>Tells whether an object may be selected under the select condition.</summary>
        /// <param name="objectItem">The object.</param>
        public bool IsItemSelectable(IObjectBase objectItem)
        {
            return objectItem != null && (SelectCondition == null || SelectCondition.Match(objectItem));
        }

        /// <summary>
        /// Holds back the change notification until the matching <see cref="EndUpdate"/>, so a
        /// series of changes is reported once.
        /// </summary>
        public void BeginUpdate()
        {
            m_UpdateCount++;
        }

        /// <summary>Ends an update; the outermost one reports the changes made during it.</summary>
        public void EndUpdate()
        {
            if (m_UpdateCount == 0)
                return;

            m_UpdateCount--;
            if (m_UpdateCount == 0 && m_ChangedWhileUpdating)
            {
                m_ChangedWhileUpdating = false;
                OnCurrentSelectionChanged();
            }
        }

        /// <summary>Empties the current selection.</summary>
        public void ClearCurrentSelection()
        {
            if (m_CurrentSelection.Count == 0)
                return;

            m_CurrentSelection.Clear();
            SelectionChanged();
        }

        /// <summary>Drops from the current selection the objects that the select condition does not allow.</summary>
        public void ClearUnselectableItems()
        {
            List<IObjectBase> unselectable = m_CurrentSelection.AllObjectItems.Where(objectItem => !IsItemSelectable(objectItem)).ToList();
            if (unselectable.Count == 0)
                return;

            foreach (IObjectBase objectItem in unselectable)
                m_CurrentSelection.Remove(objectItem);
            SelectionChanged();
        }

        /// <summary>Combines a chosen object with the current selection.</summary>
        /// <param name="item">The chosen object.</param>
        /// <param name="method">How it is combined.</param>
        public void ItemChosen(ISelectableObject item, ItemCombinationMethod method)
        {
            if (item != null)
                ItemChosen(new SelectedItemBase(item), method);
        }

        /// <summary>Combines a chosen item with the current selection.</summary>
        /// <param name="item">The chosen item.</param>
        /// <param name="method">How it is combined.</param>
        public void ItemChosen(SelectedItemBase item, ItemCombinationMethod method)
        {
            if (item == null)
                return;

            MultipleItemsChosen(new[] { item }, method);
        }

        /// <summary>Combines chosen items with the current selection.</summary>
        /// <param name="items">The chosen items.</param>
        /// <param name="method">How they are combined.</param>
        public void MultipleItemsChosen(IEnumerable<SelectedItemBase> items, ItemCombinationMethod method)
        {
            if (items == null)
                return;

            List<SelectedItemBase> chosen = items.Where(item => item != null && IsItemSelectable(item.ObjectItem)).ToList();

            if (method == ItemCombinationMethod.Replace)
                m_CurrentSelection.Clear();

            foreach (SelectedItemBase item in chosen)
            {
                switch (method)
                {
                    case ItemCombinationMethod.Remove:
                        m_CurrentSelection.Remove(item.ObjectItem);
                        break;
                    case ItemCombinationMethod.DeselectIfSelected:
                        if (!m_CurrentSelection.Remove(item.ObjectItem))
                            m_CurrentSelection.Add(item);
                        break;
                    default:
                        m_CurrentSelection.Add(item);
                        break;
                }
            }

            SelectionChanged();

            if (m_ItemSelectState == ItemSelectState.Waiting && m_ConfirmOnPick && m_CurrentSelection.Count > 0)
                ConfirmSelection();
        }

        /// <summary>Gets whether the user is being asked to pick items.</summary>
        public bool IsInItemSelectMode()
        {
            return m_ItemSelectState == ItemSelectState.Waiting;
        }

        /// <summary>Ends the pick the user is asked for, with the items chosen so far.</summary>
        public void ConfirmSelection()
        {
            if (m_ItemSelectState == ItemSelectState.Waiting)
                m_ItemSelectState = ItemSelectState.Confirmed;
        }

        /// <summary>Ends the pick the user is asked for, without a result.</summary>
        public void CancelSelection()
        {
            if (m_ItemSelectState == ItemSelectState.Waiting)
                m_ItemSelectState = ItemSelectState.Cancelled;
        }

        /// <summary>
        /// Asks the user to pick one object that meets a condition, and waits for the pick.
        /// </summary>
        /// <param name="condition">The condition the object must meet.</param>
        /// <param name="selectedItem">The picked item; null when cancelled.</param>
        /// <param name="confirmOnPick">Whether the first pick ends the wait, without a separate confirm.</param>
        /// <returns>True when an object was picked.</returns>
        public bool SelectItem(BaseCondition condition, out SelectedItemBase selectedItem, bool confirmOnPick)
        {
            ICollection<SelectedItemBase> selectedItems;
            selectedItem = null;
            if (!RunItemSelectMode(condition, confirmOnPick, out selectedItems))
                return false;

            selectedItem = selectedItems.FirstOrDefault();
            return selectedItem != null;
        }

        /// <summary>
        /// Asks the user to pick objects that meet a condition, and waits until the pick is
        /// confirmed or cancelled.
        /// </summary>
        /// <param name="condition">The condition the objects must meet.</param>
        /// <param name="selectedItems">The picked items; null when cancelled.</param>
        /// <returns>True when the pick was confirmed.</returns>
        public bool SelectMultipleItems(BaseCondition condition, out ICollection<SelectedItemBase> selectedItems)
        {
            return RunItemSelectMode(condition, false, out selectedItems);
        }

        private bool RunItemSelectMode(BaseCondition condition, bool confirmOnPick, out ICollection<SelectedItemBase> selectedItems)
        {
            CancelSelection();

            BaseCondition oldCondition = SelectCondition;
            SelectCondition = condition;
            m_ConfirmOnPick = confirmOnPick;
            m_ItemSelectState = ItemSelectState.Waiting;
            try
            {
                ClearCurrentSelection();
                // The user picks in the views, so the messages are pumped while waiting.
                while (m_ItemSelectState == ItemSelectState.Waiting)
                {
                    System.Windows.Forms.Application.DoEvents();
                    Thread.Sleep(10);
                }
            }
            finally
            {
                SelectCondition = oldCondition;
            }

            bool confirmed = m_ItemSelectState == ItemSelectState.Confirmed;
            m_ItemSelectState = ItemSelectState.None;
            m_Log.DebugFormat("Item select mode ended: {0}", confirmed ? "confirmed" : "cancelled");

            selectedItems = confirmed ? m_CurrentSelection.ToList() : null;
            return confirmed;
        }

        private void SelectionChanged()
        {
            m_SelectionId++;
            if (m_UpdateCount > 0)
                m_ChangedWhileUpdating = true;
            else
                OnCurrentSelectionChanged();
        }

        private void OnCurrentSelectionChanged()
        {
            EventHandler<SelectionChangedEventArgs> handler = CurrentSelectionChanged;
            if (handler != null)
                handler(this, new SelectionChangedEventArgs(CurrentSelection));
        }
    }
}
