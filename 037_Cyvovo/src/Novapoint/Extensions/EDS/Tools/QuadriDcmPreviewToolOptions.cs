/*
 * Holds the settings for a model preview: a URL, a version, a cache id, an area polygon, a feature
 * selection and the current model. Each setter calls NotifyChange only when the value actually
 * changes. BeginUpdate/EndUpdate wrap Reset and InitializeFromSerializer, so the several property
 * writes inside them are grouped into one update. The selection is one owned QuadriSelection
 * instance that is never replaced: the setter copies into it or clears it, and its own Changed
 * event is forwarded as a change of these options. CachePath and CacheFileName are derived from
 * CacheId and are not stored.
 */
using System;

using Cyvovo.Core.IO;
using Cyvovo.Core.Model;
using Cyvovo.Core.Tools;
using Cyvovo.Novapoint.Core;
using Cyvovo.Core.Math;

using Cyvovo.Novapoint.Core.Tools;
using Cyvovo.Novapoint.Extensions.EDS.TaskSerializers;



namespace Cyvovo.Novapoint.Extensions.EDS.Tools
{
  public class QuadriDcmPreviewToolOptions : ToolOptions, IUrlToolOptions
  {
    #region Construction

    public QuadriDcmPreviewToolOptions()
    {
      // Forwards edits made directly on the owned selection, such as adding a feature type, so
      // listeners of these options see them too.
      m_PreviewQuery.Changed += PreviewQueryChanged;
    }

    private void PreviewQueryChanged(object sender, EventArgs eventArgs)
    {
      NotifyChange();
    }

    public override void Reset()
    {
      BeginUpdate();
      try
      {
        // Url is reset to the empty string, not null, which matches its field initializer.
        Url = string.Empty;
        CacheId = null;
        AreaOfInterest = null;
        // Assigning null does not drop the selection; it clears the owned instance back to its
        // default state (see the PreviewQuery setter).
        PreviewQuery = null;
      }
      finally
      {
        EndUpdate();
      }
    }

    #endregion

    #region Properties

    private string m_Url = string.Empty;
    public string Url
    {
      get
      {
        return m_Url;
      }
      set
      {
        if (value != m_Url)
        {
          m_Url = value;
          NotifyChange();
        }
      }
    }
    
    private Version m_QuadriVersion;
    public Version QuadriVersion
    {
      get
      {
        return m_QuadriVersion;
      }
      set
      {
        // Version overloads != to compare values, so an equal version held in a different instance
        // does not raise a change.
        if (value != m_QuadriVersion)
        {
          m_QuadriVersion = value;
          NotifyChange();
        }
      }
    }

    private String m_CacheId;
    public string CacheId
    {
      get
      {
        return m_CacheId;
      }
      set
      {
        if (value != m_CacheId)
        {
          m_CacheId = value;
          NotifyChange();
        }
      }
    }

    public string CachePath
    {
      get
      {
        // A null CacheId means no cache, and CachePath and CacheFileName both return null.
        if (CacheId == null)
          return null;

        // For example, CacheId "abc" gives TempFolder\PreviewCache\abc.
        return System.IO.Path.Combine(NovapointConfiguration.TempFolder, @"PreviewCache", CacheId);
      }
    }

    public string CacheFileName
    {
      get
      {
        string path = CachePath;
        if (path == null)
          return null;

        return System.IO.Path.Combine(path, @"PreviewModel" + QuadriModel.GddFileExtension);
      }
    }

    Polygon2D m_AreaOfInterest;
    public Polygon2D AreaOfInterest
    {
      get
      {
        return m_AreaOfInterest;
      }
      set
      {
        // Compared by reference, so assigning an equal polygon held in another instance still
        // raises a change.
        if (!ReferenceEquals(value, m_AreaOfInterest))
        {
          m_AreaOfInterest = value;
          NotifyChange();
        }
      }
    }

    private readonly QuadriSelection m_PreviewQuery = new QuadriSelection();
    public QuadriSelection PreviewQuery
    {
      get
      {
        return m_PreviewQuery;
      }
      set
      {
        // A null value restores the defaults: nothing chosen, no feature types, no location shapes
        // and all locations selected. The batch inside BeginUpdate/EndUpdate keeps the clear to a
        // single update of the selection.
        if (value == null)
        {
          m_PreviewQuery.BeginUpdate();
          try
          {
            m_PreviewQuery.ChoosenFeatureTypeGroupIds.Clear();
            m_PreviewQuery.ChoosenTaskDefinitionIds.Clear();
            m_PreviewQuery.FeatureQuery.SelectAll = false;
            m_PreviewQuery.FeatureQuery.SelectedFeatureTypes.Clear();
            m_PreviewQuery.FeatureQuery.LocationShapes.Clear();
            m_PreviewQuery.FeatureQuery.SelectAllLocations = true;
          }
          finally
          {
            m_PreviewQuery.EndUpdate();
          }
          return;
        }

        // Copies the given selection into the owned instance, so the caller's object is not kept
        // and later edits to it do not affect these options.
        m_PreviewQuery.Assign(value);
      }
    }

    QuadriModel m_CurrentModel;
    public QuadriModel CurrentModel
    {
      get
      {
        return m_CurrentModel;
      }
      set
      {
        if (!ReferenceEquals(value, m_CurrentModel))
        {
          m_CurrentModel = value;
          NotifyChange();
        }
      }
    }
    #endregion

    #region Public Methods
    public void InitializeFromSerializer(QuadriDcmPreviewTaskSerializer serializer, QuadriModel currentModel)
    {
      if (serializer == null)
        throw new ArgumentNullException("serializer");
      if (currentModel == null)
        throw new ArgumentNullException("currentModel");
      BeginUpdate();
      try
      {
        // AreaOfInterest is not read from the serializer and keeps its current value.
        Url = serializer.Url;
        QuadriVersion = serializer.QuadriVersion;
        CacheId = serializer.CacheId;
        PreviewQuery = serializer.PreviewQuery;
        CurrentModel = currentModel;
      }
      finally
      {
        EndUpdate();
      }
    }

    public static QuadriDcmPreviewToolOptions CreateFromSerializer(
      QuadriDcmPreviewTaskSerializer serializer, QuadriModel currentModel)
    {
      if (serializer == null)
        throw new ArgumentNullException("serializer");
      if (currentModel == null)
        throw new ArgumentNullException("currentModel");
      var toolOptions = new QuadriDcmPreviewToolOptions();
      toolOptions.InitializeFromSerializer(serializer, currentModel);
      return toolOptions;
    }

    #endregion

  }
}
