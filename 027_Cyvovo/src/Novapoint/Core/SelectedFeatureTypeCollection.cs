using System;
using System.Collections.Generic;
using Cyvovo.Beldalio.Core;

namespace Cyvovo.Novapoint.Core
{
  /// <summary>
  /// Represents a collection of SelectedFeatureTypes indexed by FeatureTypeID.
  /// </summary>
  public class SelectedFeatureTypeCollection : IEnumerable<SelectedFeatureType>
  {
    #region Constructor
    /// <summary>
    /// A null owner is allowed and means no BeginUpdate, EndUpdate or NotifyChange calls are made;
    /// CreateInstanceQuery builds its collection this way.
    /// </summary>
    public SelectedFeatureTypeCollection( ISelectedFeatureTypeOwner owner )
    {
      m_Owner = owner;
      m_Dictionary = new Dictionary<int, SelectedFeatureType>();
    }
    #endregion

    #region Properties
    /// <summary>
    /// Gets the number of SelectedFeatureTypes contained within the collection.
    /// </summary>
    public int Count
    {
      get { return m_Dictionary.Count; }
    }

    /// <summary>
    /// An enumeration containing all feature type IDs in the collection.
    /// </summary>
    public Dictionary<int, SelectedFeatureType>.KeyCollection IDs
    {
      get
      {
        return m_Dictionary.Keys;
      }
    }
    #endregion

    #region Indexers
    /// <summary>
    /// Find the SelectionInfo belonging to a feature type using its unique feature type ID.
    /// </summary>
    /// <param name="featureTypeId">ID of the relevant feature type.</param>
    /// <returns>The selected feature type with the given ID.</returns>
    public SelectedFeatureType this[int featureTypeId]
    {
      get
      {
        return m_Dictionary[featureTypeId];
      }
    }
    #endregion

    #region Methods
    /// <summary>
    /// Add a new empty item to the collection.
    /// </summary>
    /// <param name="featureTypeId">ID of the feature type to add.</param>
    public SelectedFeatureType Add( int featureTypeId )
    {
      SelectedFeatureType info = null;
      // Adding an id that is already present returns the existing entry unchanged and sends no
      // notification, so duplicate ids are harmless.
      if (!m_Dictionary.TryGetValue(featureTypeId, out info))
      {
        info = new SelectedFeatureType(featureTypeId, m_Owner);
        m_Dictionary.Add(featureTypeId, info);
        // Only a fresh item whose initial mode is already something other than None is reported
        // here.
        if ((m_Owner != null) && (info.SelectionMode != FeatureTypeSelectionMode.None))
        {
          m_Owner.NotifyChange(info);
        }
      }
      return info;
    }

    /// <summary>
    /// Adds multiple types to the result set.
    /// </summary>
    /// <param name="idCollection">The ids of the types to add.</param>
    /// <param name="selectionMode">The selection mode to set.</param>
    public void AddMultiple(IEnumerable<int> idCollection, FeatureTypeSelectionMode selectionMode)
    {
      #region Validate parameters
      if (null == idCollection)
      {
        throw new ArgumentNullException("idCollection");
      }
      #endregion Validate parameters

      #region Add items.
      ISelectedFeatureTypeOwner owner = m_Owner;
      if (null != owner)
      {
        // Bracketing the loop lets the owner batch the per-item changes instead of reacting to
        // each one.
        owner.BeginUpdate();
      }
      try
      {
        foreach (int id in idCollection)
        {
          SelectedFeatureType item = this.Add(id);
          // Entries that already existed are overwritten with the new mode as well.
          item.SelectionMode = selectionMode;
        }

      }
      finally
      {
        // EndUpdate sits in finally so a throwing enumerator or setter never leaves the owner
        // stuck in update mode.
        owner = m_Owner;
        if (null != owner)
        {
          owner.EndUpdate();
        }
      }

      #endregion
    }

    /// <summary>
    /// Remove the SelectInfo matching the given unique feature type ID.
    /// </summary>
    /// <param name="featureTypeId">Unique ID of the feature type to remove.</param>
    public bool Remove( int featureTypeId )
    {
      // An unknown id returns false rather than throwing.
      bool removed = m_Dictionary.ContainsKey( featureTypeId );
      if (removed)
      {
        SelectedFeatureType info = m_Dictionary[ featureTypeId ];
        m_Dictionary.Remove(featureTypeId);
        // The detached item is set to None after it has left the dictionary, so anyone still
        // holding it sees it as unselected.
        info.SelectionMode = FeatureTypeSelectionMode.None;
      }
      return removed;
    }

    /// <summary>
    /// Removes multiple types to the result set.
    /// </summary>
    /// <param name="idCollection">The ids of the types to remove.</param>
    public void RemoveMultiple( IEnumerable<int> idCollection )
    {
      #region Validate parameters
      if (null == idCollection)
      {
        throw new ArgumentNullException("idCollection");
      }
      #endregion Validate parameters
      #region Remove items.
      //Since we don't want to send notifications for every removal, we call BeginUpdate and EndUpdate to avoid that.
      ISelectedFeatureTypeOwner owner = m_Owner;
      if (null != owner)
      {

        owner.BeginUpdate();
      }
      try
      {

        foreach (int id in idCollection)
        {
          this.Remove(id);
        }

      }
      finally
      {
        owner = m_Owner;
        if (null != owner)
        {
          owner.EndUpdate();
        }
      }
      #endregion
    }

    /// <summary>
    /// Empty the container.
    /// </summary>
    public void Clear()
    {
      // Unlike Remove, Clear does not set the items to None. It sends a single NotifyChange(null)
      // for the whole set, and only if something was actually removed.
      int count = m_Dictionary.Count;
      m_Dictionary.Clear();
      if (count > 0)
      {
        ISelectedFeatureTypeOwner owner = m_Owner;
        if (null != owner)
        {
          owner.NotifyChange(null);
        }
      }
    }

    /// <summary>
    /// Determines whether the collection contains an element with the specified key.
    /// </summary>
    /// <param name="featureTypeId">The dictionary key to check for.</param>
    /// <returns>True if the feature contains the given key; otherwise false.</returns>
    public bool Contains( int featureTypeId )
    {
      return m_Dictionary.ContainsKey( featureTypeId );
    }

    /// <summary>
    /// Get the selection mode for the given feature type ID.
    /// </summary>
    /// <param name="featureTypeId">ID of the relevant feature type.</param>
    /// <returns>The selection mode for the given feature type ID.</returns>
    public FeatureTypeSelectionMode GetSelectionMode(int featureTypeId)
    {
      // An id that is not present reads as None, the same as an entry whose mode is None.
      FeatureTypeSelectionMode result = FeatureTypeSelectionMode.None;

      SelectedFeatureType info = null;
      if (m_Dictionary.TryGetValue(featureTypeId, out info))
      {
        result = info.SelectionMode;
      }

      return result;
    }

    /// <summary>
    /// Set the selection mode for the given feature type ID.
    /// </summary>
    /// <param name="featureTypeId">ID of the relevant feature type.</param>
    /// <param name="selectionMode">The selction mode to set.</param>
    public void SetSelectionMode(int featureTypeId, FeatureTypeSelectionMode selectionMode)
    {
      // None and Exclude are stored by removing the entry. Any value outside the four known modes throws
      // ArgumentException.
      switch (selectionMode)
      {
        case FeatureTypeSelectionMode.None:
        case FeatureTypeSelectionMode.Exclude:
          Remove(featureTypeId);
          break;
        case FeatureTypeSelectionMode.All:
        case FeatureTypeSelectionMode.Instances:
        case FeatureTypeSelectionMode.Prefiltered:
          {
            SelectedFeatureType info = this.Add(featureTypeId);
            info.SelectionMode = selectionMode;
          }
          break;
        default:
          throw new ArgumentException(
              string.Format("Invalid FeatureTypeSelectionMode ({0})", selectionMode), "selectionMode");
      }
    }

    /// <summary>
    /// Determines whether the collection contains an element with selection mode other than None.
    /// </summary>
    /// <returns>True if there are any element with selection mode other than None; otherwise false.</returns>
    public bool ContainsEffectiveSelection()
    {
      bool result = false;

      // Entries can hold None, for example after AddMultiple with None, so Count > 0 does not
      // imply an effective selection.
      foreach (SelectedFeatureType type in this)
      {
        if (type.SelectionMode != FeatureTypeSelectionMode.None)
        {
          result = true;
          break;
        }
      }
      return result;
    }

    /// <summary>
    /// Removes all items whose selection mode is None from the collection.
    /// </summary>
    public void TrimExcess()
    {
      if (Count > 0)
      {
        // The keys are copied first because Remove changes the dictionary, and changing it while
        // enumerating Keys would throw InvalidOperationException.
        int[] idArray = new int[Count];

        this.IDs.CopyTo(idArray, 0);

        for (int i = 0; i < idArray.Length; i++)
        {
          int id = idArray[i];
          if (GetSelectionMode(id) == FeatureTypeSelectionMode.None)
          {
            Remove(id);
          }
        }
      }
    }
    #endregion

    #region Private Members
    private Dictionary<int, SelectedFeatureType> m_Dictionary;
    private ISelectedFeatureTypeOwner m_Owner;
    #endregion

    #region IEnumerable<SelectedFeatureType> Members

    /// <summary>
    /// This enumerates the live dictionary values, so adding or removing while iterating throws.
    /// </summary>
    public virtual IEnumerator<SelectedFeatureType> GetEnumerator()
    {
      return m_Dictionary.Values.GetEnumerator();
    }

    #endregion

    #region IEnumerable Members

    /// <summary>
    /// This affects only later notifications from the collection; items created earlier were given
    /// the previous owner at construction.
    /// </summary>
    internal void SetOwner( ISelectedFeatureTypeOwner owner )
    {
      m_Owner = owner;
    }

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
      return m_Dictionary.Values.GetEnumerator();
    }

    #endregion
  }
}
