using System;
using Cyvovo.Novapoint.Core;
using IdSetChanges = Cyvovo.Novapoint.Core.IdSetChangeFlags;

namespace Cyvovo.Beldalio.Core
{
  /// <summary>
  /// This class contains all information about a selected feature-type.
  /// It contains references to every feature-instance and to the complete filter.
  /// </summary>
  /// <remarks>
  /// Both the ID-sets and the filter might not be present,
  /// depending on the SelectionMode.
  /// </remarks>
  public class SelectedFeatureType : IFeatureFilterOwner
  {
    /// <summary>
    /// The feature-type id
    /// </summary>
    private readonly int m_FeatureTypeId;
    /// <summary>
    /// The selection mode
    /// </summary>
    private FeatureTypeSelectionMode m_SelectionMode;
    /// <summary>
    /// The feature instance ids
    /// </summary>
    private ChoosenIdSet m_FeatureInstanceIDs;
    /// <summary>
    /// The selected feature type owner
    /// </summary>
    private ISelectedFeatureTypeOwner m_Owner;

    private QuadriFeatureFilter m_FeatureFilter;

    /// <summary>
    /// Starts at None with no instance-id set. The filter is fetched only when first read.
    /// </summary>
    public SelectedFeatureType(int featureTypeId, ISelectedFeatureTypeOwner owner)
    {
      m_FeatureTypeId = featureTypeId;
      m_SelectionMode = FeatureTypeSelectionMode.None;
      m_FeatureInstanceIDs = null;
      m_Owner = owner;
    }

    /// <summary>
    /// Gets the unique id for the represented feature-type.
    /// </summary>
    public int FeatureTypeId
    {
      get { return m_FeatureTypeId; }
    }

    /// <summary>
    /// Sets how much is selected of this feature-type.
    /// </summary>
    public FeatureTypeSelectionMode SelectionMode
    {
      get { return m_SelectionMode; }

      set
      {
        // Only the four known modes are accepted; any other value throws ArgumentException.
        switch (value)
        {
          case FeatureTypeSelectionMode.None:
          case FeatureTypeSelectionMode.FullType:
          case FeatureTypeSelectionMode.Instances:
          case FeatureTypeSelectionMode.Filtered:

            // Assigning the current mode does nothing and sends no notification.
            if (value != m_SelectionMode)
            {
              // Leaving Filtered disposes the filter to free its memory; the next FeatureFilter
              // read fetches a new one from the owner.
              if (m_SelectionMode == FeatureTypeSelectionMode.Filtered)
              {
                QuadriFeatureFilter prevFilter = m_FeatureFilter;
                if (null != prevFilter)
                {
                  prevFilter.Dispose();
                  m_FeatureFilter = null;
                }
              }

              m_SelectionMode = value;

              // With no owner, the change is made without notification.
              ISelectedFeatureTypeOwner owner = m_Owner;
              if (null != owner)
              {
                owner.NotifyChange(this);
              }
            }
            break;

          default:
            throw new ArgumentException( string.Format("Invalid FeatureTypeSelectionMode ({0})", value), "value");
        }
      }
    }

    /// <summary>
    /// Gets the set of feature-instance-id's, creates one if necessary.
    /// </summary>
    public ChoosenIdSet FeatureInstanceIDs
    {
      get
      {
        // Created and subscribed once on first read, so this property never returns null.
        if (null == m_FeatureInstanceIDs)
        {
          m_FeatureInstanceIDs = new ChoosenIdSet();
          m_FeatureInstanceIDs.Changed += FeatureInstanceIDsChanged;
        }
        return m_FeatureInstanceIDs;
      }
    }

    /// <summary>
    /// Gets the feature-filter, fetches one from the owner if necessary.
    /// Note that this filter may not exist if we do not have chosen the
    /// SelectionMode.Filtered. This is because each filter requires
    /// a lot of ram and therefore we certainly don't want one present
    /// more than  when its relevant.
    /// </summary>
    public QuadriFeatureFilter FeatureFilter
    {
      get
      {
        if (null == m_FeatureFilter)
        {
          // Requires a non-null owner.
          m_FeatureFilter = m_Owner.GetFilterSet(this);
        }
        return m_FeatureFilter;
      }
    }

    /// <summary>
    /// Updates the SelectionMode to show whether we have instances selected,
    /// and notifies the owner.
    /// </summary>
    private void FeatureInstanceIDsChanged(object sender, IdSetChangedEventArgs e)
    {
      // Only Updated changes switch the mode: an empty set gives None, otherwise Instances. The
      // field is written directly, so the setter's filter disposal and notification do not run.
      if (((IdSetChanges.Updated) == (e.Changes & IdSetChanges.Updated)))
      {
        FeatureTypeSelectionMode mode = 
          (FeatureInstanceIDs.Count == 0) ? 
            FeatureTypeSelectionMode.None : FeatureTypeSelectionMode.Instances;
        m_SelectionMode = mode;
      }

      // The owner is notified for every change kind, not only Updated.
      ISelectedFeatureTypeOwner owner = m_Owner;
      if (null != owner)
      {
        owner.NotifyChange(this);
      }
    }

    void IFeatureFilterOwner.NotifyFeatureFilterChanged()
    {
      ISelectedFeatureTypeOwner owner = m_Owner;
      if (null != owner)
      {
        owner.NotifyFeatureFilterChanged();
      }
    }
  }
}
