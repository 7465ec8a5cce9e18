using System.Security.Permissions;

namespace Cyvovo.Core.Collections {
  /// <summary>
  /// A generic collection which raises events before and after it changes.
  /// </summary>
  /// <typeparam name="T">The Type of the member elements.</typeparam>
  public class ObservableCollection<T> : System.Collections.ObjectModel.Collection<T> {

    #region Events

    ///<summary>Occurs when the list is changing.</summary>
    public event System.EventHandler<ObservableCollectionEventArgs<T>> Changing;

    ///<summary>Occurs after the list has changed.</summary>
    public event System.EventHandler<ObservableCollectionEventArgs<T>> Changed;

    #endregion

    #region Implementation

    ///<summary>Called before inserting an item at the specified index.</summary>
    protected override void InsertItem(int index, T item) {
      // Null items are dropped without raising either event.
      if (item == null)
        return;
      // Inserts and appends are both reported as Add with the target index, and ReplacedWith stays
      // default.
      ObservableCollectionEventArgs<T> args = new ObservableCollectionEventArgs<T>(CollectionChangeType.Add, item, default(T), index);

      // Changing runs before the base call, so a handler that throws stops the change and Changed
      // is not raised.
      OnChanging(args);
      base.InsertItem(index, item);
      OnChanged(args);
    }

    ///<summary>Called before setting an item.</summary>
    protected override void SetItem(int index, T item) {
      T oldItem = base[index];
      // For Replace, ChangedItem is the outgoing item and ReplacedWith is the incoming one.
      ObservableCollectionEventArgs<T> args = new ObservableCollectionEventArgs<T>(CollectionChangeType.Replace, oldItem, item, index);

      OnChanging(args);
      base.SetItem(index, item);
      OnChanged(args);
    }

    ///<summary>Called before clearing the collection.</summary>
    protected override void ClearItems() {
      // Clear reports no items and index -1, so handlers that need the old contents must read them
      // in Changing.
      ObservableCollectionEventArgs<T> args = new ObservableCollectionEventArgs<T>(CollectionChangeType.Clear, default(T), default(T), -1);

      OnChanging(args);
      base.ClearItems();
      OnChanged(args);
    }

    ///<summary>Called before removing an item at the specified index.</summary>
    protected override void RemoveItem(int index) {
      T oldItem = base[index];
      ObservableCollectionEventArgs<T> args = new ObservableCollectionEventArgs<T>(CollectionChangeType.Remove, oldItem, default(T), index);

      OnChanging(args);
      base.RemoveItem(index);
      OnChanged(args);
    }

    #endregion

    #region Virtual

    /// <summary>
    /// Overrides must call this base method, or the event is no longer raised.
    /// </summary>
    protected virtual void OnChanging(ObservableCollectionEventArgs<T> args) {
      FireChangingEvent(args);
    }

    protected virtual void OnChanged(ObservableCollectionEventArgs<T> args) {
      FireChangedEvent(args);
    }

    #endregion

    #region Helpers

    private void FireChangingEvent(ObservableCollectionEventArgs<T> args) {
      if (Changing != null)
        Changing(this, args);
    }

    private void FireChangedEvent(ObservableCollectionEventArgs<T> args) {
      if (Changed != null)
        Changed(this, args);
    }

    #endregion

  }
}
