using System;
using System.Collections.Generic;
using nvdb;
using log4net;
using Cyvovo.Core.Model;
using Cyvovo.Beldalio.Core;
using System.Runtime.InteropServices;

namespace Cyvovo.Novapoint.Core
{
  /// <summary>
  /// Managed wrapper of an FeatureQuery object.
  /// </summary>
  /// <remarks>
  /// All native memory and handle objects must be released when the object is no longer needed. 
  /// This is done by calling Dispose or the using operator when creating the QuadriFeatureQuery instance.
  /// </remarks>
  public partial class QuadriFeatureQuery : QuadriGeoBaseQuery, ISelectedFeatureTypeOwner
	{
    #region Constructor/Destructor
		internal unsafe QuadriFeatureQuery( FeatureQuery* featureQuery, LocationQuery* locationQuery )
    {
      // If any step throws, the partly built object disposes itself, since the caller never
      // receives a reference it could dispose.
      bool success = false;
      try
      {
        // The collection exists before the native state is copied and UpdateManaged runs, and it
        // reports its changes to this query.
        m_SelectedFeatureTypes = new SelectedFeatureTypeCollection(this);
        CloneFeatureQuery(featureQuery, m_FeatureQuery);
        CloneLocationQuery(locationQuery, NativeLocationQuery);
        UpdateManaged();
        success = true;
      }
      finally
      {
        if (!success)
        {
          this.Dispose(true);
        }
      }
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="QuadriFeatureQuery"/> class.
    /// </summary>
    /// <param name="modelId">The model id.</param>
    public unsafe QuadriFeatureQuery(Guid modelId) : base(modelId)
    {
      // No native feature query exists yet, so FeatureQueryPtr returns IntPtr.Zero until one is
      // assigned.
      m_FeatureQuery = null;
      bool success = false;
      try
      {
        m_SelectedFeatureTypes = new SelectedFeatureTypeCollection(this);
        success = true;
      }
      finally
      {
        if (!success)
        {
          this.Dispose(true);
        }
      }

    }

    /// <summary>
    /// Initializes a new instance of the <see cref="QuadriFeatureQuery"/> class.
    /// </summary>
    public unsafe QuadriFeatureQuery()
    {
      
      m_FeatureQuery = null;
      bool success = false;
      try
      {
        m_SelectedFeatureTypes = new SelectedFeatureTypeCollection(this);
        success = true;
      }
      finally
      {
        if (!success)
        {
          this.Dispose(true);
        }
      }
    }
    #endregion Constructor/Destructor

    #region Public Members

    /// <summary>
    /// Creates a query using the same feature types (ie the objects class) as in the given collection. 
    /// The collection objects are embeded in the query to prevent using none existing ones.
    /// </summary>
    /// <param name="featureCollection">The collection of features.</param>
    /// <returns>A new feature query, containing feature instances to select only the features in the collection.</returns>
    public static QuadriFeatureQuery CreateInstanceQuery(IEnumerable<QuadriFeatureItem> featureCollection)
    {
      #region Validate parameters
      if (null == featureCollection)
      {
        throw new ArgumentNullException("featureCollection");
      }
      #endregion Validate parameters

      QuadriModel model = null;
      // The collection has no owner, so filling it triggers no notifications.
      SelectedFeatureTypeCollection types = new SelectedFeatureTypeCollection(null);

      foreach (QuadriFeatureItem item in featureCollection)
      {
        if (null == model)
        {
          model = item.Model;
        }
        else if (item.Model != model)
        {
          throw new ArgumentException("All Features must come from same model", "featureCollection");
        }

        // Add returns the existing entry for a repeated type, so every instance of that type
        // accumulates under one entry.
        SelectedFeatureType type = types.Add(item.FeatureTypeId);
        type.SelectionMode = FeatureTypeSelectionMode.Instances;
        type.FeatureInstanceIDs.Add(item.FeatureId);
      }
      QuadriFeatureQuery resultQuery = new QuadriFeatureQuery((null != model) ? model.ModelId : Guid.Empty, types);

      return resultQuery;
    }

    /// <summary>
    /// Creates a query using the same model and feature instances as in the given feature set. 
    /// </summary>
    /// <param name="featureSet">The feature set to match.</param>
    /// <returns>A new feature query, containing feature instances to select only the features in the feature set.</returns>
    public static unsafe QuadriFeatureQuery CreateInstanceQuery(QuadriFeatureSet featureSet)
    {
      #region Validate parameters
      if (null == featureSet)
      {
        throw new ArgumentNullException("featureSet");
      }
      #endregion Validate parameters

      FeatureSet* nativeFeatureSet = featureSet.NativeFeatureSet;

      // A feature set without a model produces a query on Guid.Empty.
      Guid modelId = (null != featureSet.Model) ? featureSet.Model.ModelId : Guid.Empty;
      return CreateInstanceQuery(modelId, nativeFeatureSet);
    }

    #endregion Public Members

    #region Properties

    /// <summary>
    /// Pointer to the native FeatureQuery.
    /// </summary>
    public unsafe nint FeatureQueryPtr
    {
      get
      {
        // This throws once the query is disposed.
        EnsureNotDisposed();
        return new IntPtr(m_FeatureQuery);
      }
    }

    /// <summary>
    /// The query selection; i.e. a collection of selected feature types. 
    /// This defines what feature types of the model matches the query; the feature selection mode determines whether individual instances can also be matched.
    /// </summary>
    public SelectedFeatureTypeCollection SelectedFeatureTypes
    {
      get
      {
        return m_SelectedFeatureTypes;
      }
    }
    #endregion

		#region Methods

    /// <summary>
    /// Set a collection of feature instances by feature type 0, i.e. instances without class, to match.
    /// </summary>
    public void SetFeatureInstances(IEnumerable<int> featureIds )
    {
      EnsureNotDisposed();
      // Type id 0 holds instances without a class. UpdateManaged then brings SelectedFeatureTypes
      // back in line with the native query.
      SetFeatureInstancesByType(0, featureIds);
      UpdateManaged();
    }

    /// <summary>
    /// Returns a clone of this query.
    /// </summary>
    public override unsafe IQuery Clone()
    {
      // The clone gets its own SelectedFeatureTypes and native copies, rebuilt by UpdateManaged,
      // so changes to the clone do not reach this query.
      QuadriFeatureQuery clone = new QuadriFeatureQuery(this.ModelId);
      CloneFeatureQuery(NativeFeatureQuery, clone.NativeFeatureQuery);
      CloneLocationQuery(NativeLocationQuery, clone.NativeLocationQuery);
      clone.IncludeAssociatedFeaturesInQuery = IncludeAssociatedFeaturesInQuery;
      clone.UpdateManaged();
      return clone;
    }

    #endregion Methods

    #region Internal Pointers
    /// <summary>
    /// Pointer to the native FeatureQuery.
    /// </summary>
    internal unsafe FeatureQuery* NativeFeatureQuery
    {
      get
      {
        EnsureNotDisposed();
        return m_FeatureQuery;
      }
    }
    #endregion

    private protected unsafe FeatureQuery* m_FeatureQuery;
    private SelectedFeatureTypeCollection m_SelectedFeatureTypes;
    private bool m_SelectedFeatureTypesUpdating = false;
		private static ILog m_Log = LogManager.GetLogger(typeof(QuadriFeatureQuery));

    private protected unsafe override void DisposeNative()
    {
      // The field is nulled before the base cleanup, so NativeFeatureQuery and FeatureQueryPtr
      // cannot hand out the old pointer.
      m_FeatureQuery = null;
      base.DisposeNative();
    }

    #region ISelectedFeatureTypeOwner Members

    void ISelectedFeatureTypeOwner.NotifyFeatureFilterChanged()
    {
      if (!m_SelectedFeatureTypesUpdating)
      {
        NotifyChange();
      }
    }

    void ISelectedFeatureTypeOwner.BeginUpdate()
    {
      // Forwarding to the query's own update scope batches AddMultiple and RemoveMultiple into one
      // change at query level.
      BeginUpdate();
    }

    void ISelectedFeatureTypeOwner.EndUpdate()
    {
      EndUpdate();
    }

    #endregion
	}
}
