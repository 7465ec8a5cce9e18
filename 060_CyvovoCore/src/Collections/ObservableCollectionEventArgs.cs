namespace Cyvovo.Core.Collections {
  /// <summary>
  /// EventArgs for <see cref="ObservableCollection{T}"/>.
  /// </summary>
  public class ObservableCollectionEventArgs<T> : System.EventArgs {

    #region Ctor

    ///<summary>Initializes a new instance of the ObservableCollectionEventArgs class.</summary>
    /// <param name="type">type of the change</param>
    /// <param name="changedItem">the item which has changed</param>
    /// <param name="replacedWith">the item which overrides the changed item</param>
    /// <param name="index">the index of the changed item; -1 if undefined.</param>
    public ObservableCollectionEventArgs(CollectionChangeType type, T changedItem, T replacedWith, int index) {
      // The same instance is passed to both Changing and Changed, and it has getters only, so
      // handlers cannot alter it.
      m_ChangeType = type;
      m_ChangedItem = changedItem;
      m_ReplacedWith = replacedWith;
      m_Index = index;
    }

    #endregion

    #region Properties

    ///<summary>Gets the change type.</summary>
    public CollectionChangeType ChangeType {
      get { return m_ChangeType; }
    }
    private CollectionChangeType m_ChangeType = CollectionChangeType.Undefined;

    ///<summary>Gets the changed item.</summary>
    public T ChangedItem {
      get { return m_ChangedItem; }
    }
    private T m_ChangedItem = default(T);

    ///<summary>Gets the item which overridden the changed item.</summary>
    public T ReplacedWith {
      get { return m_ReplacedWith; }
    }
    private T m_ReplacedWith = default(T);

    ///<summary>Gets the index of the change; -1 if undefined.</summary>
    public int Index {
      get { return m_Index; }
    }
    /// <summary>
    /// -1 marks a change with no single position, as raised for Clear.
    /// </summary>
    private int m_Index = -1;

    #endregion
  }
}
