using System;
using System.IO;
using System.Drawing;
using System.Reflection;
using Cyvovo.Core.UI;
using Cyvovo.Core.Model;
using Cyvovo.Core.IO.Data;
using Cyvovo.Core.UI.VisualNodes;
using Cyvovo.Novapoint.Core.UI.ExternalModels;

namespace Cyvovo.Novapoint.Core.UI.ExplorerView.Nodes
{
  /// <summary>
  /// Visual class for a terrain model item
  /// </summary>
  internal class TerrainModelNode : NodeBase, IDisposable
  {
    #region Main methods

    /// <summary>
    /// Constructor of the visual class for a terrain model
    /// </summary>
    /// <param name="model"> Terrain model</param>
    public TerrainModelNode(TerrainModel model) :
      base(model)
    {
      m_Model = model;
    }
    #endregion

    #region Overrides

    /// <summary>
    /// Returns true if the visual node is linked to the object.
    /// </summary>
    /// <param name="obj"> The object. </param>
    /// <returns> true if the visual node is linked to the object </returns>
    public override bool HasObject(object obj)
    {
      // An object of any other type casts to null, so it does not match a node that holds a model.
      return (m_Model == (obj as TerrainModel));
    }


    public override string ToolTip
    {
      get
      {
        return "";
      }
    }

    /// <summary>
    /// Returns the text shown in the GUI.
    /// </summary>
    public override string Text
    {
      get
      {
        // Text reads and writes the model's Name directly, so renaming the node in the explorer
        // renames the model itself.
        return m_Model.Name;
      }
      set
      {
        m_Model.Name = value;
      }
    }

    /// <summary>
    /// Returns RenderHint
    /// </summary>
    public override RenderHint RenderHint
    {
      get
      {
        return RenderHint.None;
      }
    }

    /// <summary>
    /// Returns the terrain model image key used in RegisterImages()
    /// </summary>
    public override string ImageKey
    {
      get
      {
        // This key must match the key RegisterImages uses, or the node finds no icon.
        return ("TerrainModel");
      }
    }

    /// <summary>
    /// Registers the terrain model image under its image key
    /// </summary>
    public override void RegisterImages()
    {
      // The resource name must match the manifest name exactly; if the resource is missing, the
      // stream is null and no image is registered under the key.
      Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("PointCloud_16x16.png");
      if (stream != null)
        NodeBase.RegisterImageKey(ImageKey, new Bitmap(stream));
    }
    #endregion

    #region Dispose pattern
    /// <summary>
    /// Disposes the object.
    /// </summary>
    /// <param name="disposing"> Pass true to dispose managed resources. </param>
    protected virtual void Dispose(bool disposing)
    {
      if (disposing)
      {
        // Base cleanup runs only on the disposing path.
        base.Dispose();
      }
    }

    /// <summary>
    /// Disposes the object.
    /// </summary>
    public new void Dispose()
    {
      // 'new' hides the base Dispose, so a call through a NodeBase reference runs the base version
      // and skips this one.
      Dispose(true);
      GC.SuppressFinalize(this);
    }
    #endregion

    private TerrainModel m_Model;
  }
}
