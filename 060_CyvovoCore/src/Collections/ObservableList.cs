/*
 * List<T> whose add, insert, replace and remove members raise ItemAdded or ItemRemoved for each
 * affected non-null item before the list changes, passing the item itself as sender. The members
 * hide rather than override List<T>, so only calls made through an ObservableList<T> reference
 * raise events; Sort, Reverse and similar members change the list silently.
 */
using System;
using System.Collections.Generic;

namespace Cyvovo.Core.Collections {
  /// <summary>
  /// This generic class extends behavior of the <see cref="System.Collections.Generic.List{T}"/>
  /// and inform about add and remove events.
  /// </summary>
  /// <typeparam name="T">The Type of the member elements.</typeparam>
  public class ObservableList<T> : List<T> {
    /// <summary>
    /// Occurs before item is added.
    /// </summary>
    public event EventHandler ItemAdded;

    /// <summary>
    /// Occurs before item is removed.
    /// </summary>
    public event EventHandler ItemRemoved;

    public ObservableList() {
    }

    public new T this[int index] {
      get {
        return base[index];
      }
      set {
        // Replacing raises ItemRemoved for the old value then ItemAdded for the new one, each only
        // when non-null, before the slot is overwritten.
        T oldItem = base[index];
        if (oldItem != null)
          FireBeforeRemoved(oldItem);

        T newItem = value;
        if (newItem != null)
          FireBeforeAdded(newItem);

        base[index] = newItem;
      }
    }

    public new void Add(T item) {
      FireBeforeAdded(item);
      base.Add(item);
    }

    public new void AddRange(IEnumerable<T> collection) {
      foreach (T item in collection)
        FireBeforeAdded(item);
      base.AddRange(collection);
    }

    public new void Clear() {
      foreach (T item in this)
        FireBeforeRemoved(item);
      base.Clear();
    }

    public new void Insert(int index, T item) {
      FireBeforeAdded(item);
      base.Insert(index, item);
    }

    public new void InsertRange(int index, IEnumerable<T> collection) {
      foreach (T item in collection)
        FireBeforeAdded(item);
      base.InsertRange(index, collection);
    }

    public new bool Remove(T item) {
      // Checking first means ItemRemoved fires only for an item that is really present; absent
      // items return false with no event.
      if (Contains(item)) {
        FireBeforeRemoved(item);
        return base.Remove(item);
      }
      return false;
    }

    public new int RemoveAll(Predicate<T> match) {
      // Matches are collected before removal so each gets its event while still in the list.
      List<T> toRemove = FindAll(match);
      foreach (T item in toRemove)
        FireBeforeRemoved(item);

      return base.RemoveAll(match);
    }

    public new void RemoveAt(int index) {
      T item = base[index];
      FireBeforeRemoved(item);
      base.RemoveAt(index);
    }

    public new void RemoveRange(int index, int count) {
      int firstIndex = index;
      // Min keeps the loop in range; index 1, count 2 fires for items 1 and 2 before removal.
      int lastIndex = System.Math.Min(index + count, Count);
      for (int i = firstIndex; i < lastIndex; i++) {
        T item = base[i];
        FireBeforeRemoved(item);
      }
      base.RemoveRange(index, count);
    }

    private void FireBeforeAdded(T item) {
      if (item != null && ItemAdded != null)
        ItemAdded(item, new EventArgs());
    }

    private void FireBeforeRemoved(T item) {
      if (item != null && ItemRemoved != null)
        ItemRemoved(item, new EventArgs());
    }
  }
}
