using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Cyvovo.Core.Collections {
  /// <summary>
  /// This class maintains the sorted collection of items based on merge priority.
  /// </summary>
  /// <typeparam name="T">Item Type which has implemented <see cref="IPriorityItem"/>.</typeparam>
  public class PriorityCollection<T> : ICollection<T> where T : IPriorityItem {
    #region Data members

    /// <summary>
    /// Items are kept in ascending MergePriority, and -1 means no priority; those items always sit
    /// at the end.
    /// </summary>
    private LinkedList<T> m_Items = new LinkedList<T>();
    private EventHandler m_PriorityChangedHandler;

    #endregion

    #region Public methods

    public void Add(T item) {
      if (item == null)
        return;

      LinkedListNode<T> node = new LinkedListNode<T>(item);
      // Example: with priorities [1, 3, -1], adding 2 lands before 3, adding 3 lands before -1,
      // and adding -1 goes last.
      LinkedListNode<T> nextNode = FindNextPriorityNode(item.MergePriority);

      if (nextNode == null) {
        // AddLast creates its own node, so node is reassigned and AddItem then receives the node
        // that is actually linked.
        node = m_Items.AddLast(item);
      } else {
        m_Items.AddBefore(nextNode, node);
      }

      AddItemPriorityChangeHandler(item);
      AddItem(node);
    }

    public void Clear() {
      ClearItems();
      m_Items.Clear();
    }

    public bool Contains(T item) {
      return m_Items.Contains(item);
    }

    public void CopyTo(T[] array, int arrayIndex) {
      // A null array or a negative index is ignored without throwing.
      if (array == null || arrayIndex < 0)
        return;

      m_Items.CopyTo(array, arrayIndex);
    }

    /// <summary>
    /// Gets count.
    /// </summary>
    public int Count {
      get { return m_Items.Count; }
    }

    /// <summary>
    /// Gets value indicates whether whether is read-only. (Always false).
    /// </summary>
    public bool IsReadOnly {
      get { return false; }
    }

    public bool Remove(T item) {
      if (m_Items.Contains(item)) {
        LinkedListNode<T> node = m_Items.Find(item);

        // The hook runs while the node is still linked into the list.
        RemoveItem(node);
        RemoveItemPriorityChangeHandler(node.Value);

        return m_Items.Remove(item);
      } else {
        return false;
      }
    }

    /// <summary>
    /// Returns enumerator.
    /// </summary>
    /// <returns>An instance of the <see cref="IEnumerator{T}"/>.</returns>
    public IEnumerator<T> GetEnumerator() {
      return m_Items.GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator() {
      return m_Items.GetEnumerator();
    }

    /// <summary>
    /// Returns read-only list.
    /// </summary>
    /// <returns>A read-only collection.</returns>
    public ReadOnlyCollection<T> AsReadOnlyList() {
      // This is a snapshot; later changes to the collection do not show in it.
      List<T> items = new List<T>();
      foreach (T item in m_Items)
        items.Add(item);

      return items.AsReadOnly();
    }

    /// <summary>
    /// Its called when item is added.
    /// </summary>
    /// <param name="node">Added item in a linked list node.</param>
    protected virtual void AddItem(LinkedListNode<T> node) {
    }

    /// <summary>
    /// Its called when item is removed.
    /// </summary>
    /// <param name="node">Removed item in a linked list node.</param>
    protected virtual void RemoveItem(LinkedListNode<T> node) {
    }

    /// <summary>
    /// Its called when the collection is cleared.
    /// </summary>
    protected virtual void ClearItems() {
    }

    #endregion

    #region Helper methods

    private LinkedListNode<T> FindNextPriorityNode(int mergePriority) {
      if (-1 == mergePriority) {
        return null;
      } else {
        LinkedListNode<T> node = null;

        foreach (T item in m_Items) {
          // The test is strictly greater, so a new item goes after existing items of equal
          // priority and keeps their insertion order.
          bool lowerPriority = item.MergePriority > mergePriority;
          // A prioritized item is placed ahead of the first unprioritized one.
          bool noPriority = item.MergePriority == -1 && mergePriority > -1;

          if (lowerPriority || noPriority) {
            node = m_Items.Find(item);
            break;
          }
        }

        return node;
      }
    }

    private void AddItemPriorityChangeHandler(T item) {
      if (m_PriorityChangedHandler == null) {
        // A single delegate is kept so that the later -= removes exactly the delegate added here.
        m_PriorityChangedHandler = new EventHandler(PriorityChangedHandler);
      }

      if (item != null) {
        item.MergePriorityChanged += m_PriorityChangedHandler;
      }
    }

    private void RemoveItemPriorityChangeHandler(T item) {
      if (item != null && m_PriorityChangedHandler != null) {
        item.MergePriorityChanged -= m_PriorityChangedHandler;
      }
    }

    private void PriorityChangedHandler(object sender, EventArgs e) {
      // The sender must be a T held here. Removing and re-adding moves it to its new place and
      // also runs the RemoveItem and AddItem hooks.
      T item = (T)sender;

      Remove(item);
      Add(item);
    }
    #endregion
  }
}
