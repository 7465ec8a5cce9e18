using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Resources;
using System.Reflection;
using System.Xml;
using Cyvovo.Core.Collections;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using log4net;
using Cyvovo.Core.Exceptions;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Beldalio.Core
{
  /// <summary>
  /// Summary description for QuadriMetaModel.
  /// </summary>
  public partial class QuadriMetaModel : Cyvovo.Core.Model.ObjectModel, ISelectableObject, IFeatureTypeIndex, IDisposable
  {
	  #region Variable Declaration
    /// <summary>
    /// Logger
    /// </summary>
    static ILog m_Log = LogManager.GetLogger(
        MethodBase.GetCurrentMethod().DeclaringType);

    /// <summary>
    /// True if the object has been disposed, otherwise false.
    /// </summary>
    private bool m_Disposed;

    /// <summary>
    /// Pointer to NVDB TypeRegistry.
    /// </summary>
    private unsafe nvdb.TypeRegistry* m_TypeRegistry;

    /// <summary>
    /// Pointer to NVDB-objectPool
    /// </summary>
    private unsafe nvdb.ObjectPool* m_objectPool;

    /// <summary>
    /// Contains information about the feature-catalogue.
    /// </summary>
    private FeatureCatalogueInfo m_FeatureCatalogueInfo;

    /// <summary>
    /// The bounding box
    /// </summary>
    private BoundingBox3D m_BoundingBox;

    private QuadriFeatureTypeGroupCollection m_FeatureTypeGroups;

    private QuadriAttributeTypeGroupCollection m_AttributeTypeGroups;

    /// <summary>
    /// Collection of the attribute types in this meta model.
    /// </summary>
    private QuadriAttributeTypeSet m_AttributeTypes;

    private QuadriSpatialAttributeTypeSet m_SpatialAttributeTypes;

    private QuadriShapeAttributeTypeSet m_ShapeAttributeTypes;

    /// <summary>
    /// Readonly wrapper around the featureTypeSet
    /// </summary>
    private ReadOnlyDictionary<int, QuadriFeatureTypeItem> m_ReadOnlyFeatureTypes;

    /// <summary>
    /// Readonly wrapper around the netElementTypeSet
    /// </summary>
    private ReadOnlyDictionary<int, QuadriNetElementTypeItem> m_ReadOnlyNetElementTypes;

	  #endregion

    /// <summary>
    /// Uses the file-based constructor whenever FileName is non-null, even if it is empty;
    /// otherwise builds from owner, producer and persistent id.
    /// </summary>
    public static QuadriMetaModel Create(FeatureCatalogueInfo fcInfo)
    {
      
      QuadriMetaModel m_QuadriMetaModel;
      if (null != fcInfo.FileName)
      {
        m_QuadriMetaModel = new QuadriMetaModel(fcInfo.FileName);
      }
      else
      {
        m_QuadriMetaModel = new QuadriMetaModel(fcInfo.Owner, fcInfo.Producer, fcInfo.PersistentId);
      }
      return m_QuadriMetaModel;
    }


	  #region Properties

    /// <summary>
    /// Gets information about our feature-catalogue.
    /// </summary>
    public FeatureCatalogueInfo FeatureCatalogue
    {
      get
      {
        EnsureNotDisposed();
        return m_FeatureCatalogueInfo;
      }
    }

    /// <summary>
    /// Readonly property representing the enumeration of all the FeatureTypes in this meta model.
    /// </summary>
    public virtual ReadOnlyDictionary<int, QuadriFeatureTypeItem> FeatureTypes
    {
      get
      {
        EnsureNotDisposed();
        // Built on first read and cached, so feature types added to m_featureTypeSet afterwards do
        // not appear here. A duplicate FeatureTypeId makes Dict.Add throw ArgumentException.
        if (null == m_ReadOnlyFeatureTypes)
        {
          QuadriFeatureTypeItem qfti;
          Dictionary<int, QuadriFeatureTypeItem> Dict = new Dictionary<int, QuadriFeatureTypeItem>(m_featureTypeSet.Count);

          for (int i = 0; i < m_featureTypeSet.Count; i++)
          {
            qfti = (QuadriFeatureTypeItem)m_featureTypeSet.GetItem(i);
            Dict.Add(qfti.FeatureTypeId, qfti);
          }

          m_ReadOnlyFeatureTypes = new ReadOnlyDictionary<int, QuadriFeatureTypeItem>(Dict);
        }

        return m_ReadOnlyFeatureTypes;
      }
    }

    public virtual ReadOnlyDictionary<int, QuadriNetElementTypeItem> NetElementTypes
    {
      get
      {
        EnsureNotDisposed();
        // Built once and cached like FeatureTypes. A duplicate NetElementTypeId makes Dict.Add
        // throw ArgumentException.
        if (null == m_ReadOnlyNetElementTypes)
        {
          QuadriNetElementTypeItem qneti;

          Dictionary<int, QuadriNetElementTypeItem> Dict = new Dictionary<int, QuadriNetElementTypeItem>(m_netElementTypeSet.Count);

          for (int i = 0; i < m_netElementTypeSet.Count; i++)
          {
            qneti = (QuadriNetElementTypeItem)m_netElementTypeSet.GetItem(i);
            Dict.Add(qneti.NetElementTypeId, qneti);
          }

          m_ReadOnlyNetElementTypes = new ReadOnlyDictionary<int, QuadriNetElementTypeItem>(Dict);
        }

        return m_ReadOnlyNetElementTypes;
      }
    }

    #endregion

    #region Virtual Methods

    /// <summary>
    /// Gets the name of this ObjectModel.
    /// </summary>
    public override string Name
    {
      get
      {
        return "";
      }
    }

    /// <summary>
    /// <see cref="Cyvovo.Core.Model.ObjectModel.BoundingBox"/>
    /// </summary>
    public override BoundingBox3D BoundingBox
    {
      get
      {
        EnsureNotDisposed();
        // Every read makes a new box from -1 to 1 on each axis and replaces the stored one,
        // whatever the catalogue holds.
        m_BoundingBox = new BoundingBox3D();

        Point3D minPoint = m_BoundingBox.MinPoint;
        minPoint.SetCoordinates(-1, -1, -1);

        Point3D maxPoint = m_BoundingBox.MaxPoint;
        maxPoint.SetCoordinates(1, 1, 1);

        return m_BoundingBox;
      }
    }

	  /// <summary>
	  /// Returns the whole feature-type set for every query.
	  /// </summary>
	  public override IObjectSet RunQuery(IQuery query)
    {
      EnsureNotDisposed();
      if (query.GetType() == typeof(MetaModelQuery) && 0 != ((MetaModelQuery)query).FeatureTypeID)
      {
        m_featureTypeSet.GetItemFromID(((MetaModelQuery)query).FeatureTypeID);
      }
      return m_featureTypeSet;
    }

    /// <summary>
    /// The query is ignored; the whole feature-type set is returned.
    /// </summary>
    public override IObjectSet RunQueryInMemory(IQuery query)
    {
      EnsureNotDisposed();
      return m_featureTypeSet;
    }

    /// <summary>
    /// Creates the default queries.
    /// </summary>
    public override List<IQuery> CreateDefaultQueries(bool selectAll)
    {
      // Always returns a single MetaModelQuery, whatever selectAll is.
      List<IQuery> dQueries;
      MetaModelQuery mmq = new MetaModelQuery();
      dQueries = new List<IQuery>();
      dQueries.Add(mmq);
      return dQueries;
    }

    /// <summary>
    /// Saving changes to the meta model is not supported. Do nothing.
    /// </summary>
    public override void Save()
    {
        // Not supported, do nothing.
    }

    /// <summary>
    /// Writing the meta model to xml is not supported. Do nothing.
    /// </summary>
    public override void WriteMetaToXml(XmlWriter xmlWriter, String basePath)
    {
    }
    #endregion

    #region IObjectBase Members

    public virtual int CompareTo(IObjectBase other)
    {
      return 1;
    }

    public virtual bool Equals(IObjectBase other)
    {
      return false;
    }

    #endregion

    /// <summary>
    /// Checks if the object has been disposed, in which case an exception is thrown.
    /// </summary>
    private void EnsureNotDisposed()
    {
      // Guards every public member, so any use after Dispose throws ObjectDisposedException.
      if (m_Disposed)
      {
        throw new ObjectDisposedException(this.GetType().ToString());
      }
    }

    #region IDisposable Members Pattern NOT thread safe!

    /// <summary>
    /// Releases the resources held by this meta model.
    /// </summary>
    [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions()]
    protected virtual void Dispose(bool isDisposing)
    {
      // Explicit call from user code: release the contained objects and the
      // unmanaged resources.
      if (isDisposing)
      {
        // The finally makes base.Dispose run even if disposing the contained sets throws.
        try
        { 
          DisposeManagedResources();
        }
        finally
        {
          base.Dispose();
        }
      }
      else // isDisposing == false, i.e. called from the Finalizer
      {
        // The finalizer path touches only unmanaged resources, because managed members may already
        // have been finalized.
        ReleaseUnmanagedResources();
      }
    }

    ~QuadriMetaModel()
    {
      Dispose(false);
    }

    /// <summary>
    /// Releases the contained objects, then the unmanaged resources.
    /// </summary>
    private void DisposeManagedResources()
    {
      // The flag stops the contained sets from being disposed twice. ReleaseUnmanagedResources
      // below still runs on every call, so it has to tolerate being called again.
      if (this.m_Disposed == false)
      {
        // Dispose of any containing other IDisposable-objects
        m_ReadOnlyFeatureTypes        = null;
        m_FeatureTypeGroups           = null;
        m_AttributeTypeGroups         = null;
        m_FeatureCatalogueInfo        = null;
        m_AttributeTypes              = null;
        if (m_featureTypeSet != null)
        {
          m_featureTypeSet.Dispose();
          m_featureTypeSet = null;
        }
        if (m_netElementTypeSet != null)
        {
          m_netElementTypeSet.Dispose();
          m_netElementTypeSet = null;
        }
      
        // Avoid releasing resources twice
        m_Disposed = true;
      }

      ReleaseUnmanagedResources();
    }

    public sealed override void Dispose()
    {
      Dispose(true);
      // Stops the finalizer from running ReleaseUnmanagedResources a second time after an explicit
      // Dispose.
      GC.SuppressFinalize(this);
    }
    #endregion
  }
}
