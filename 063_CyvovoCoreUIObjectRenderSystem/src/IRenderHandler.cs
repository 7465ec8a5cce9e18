using System;
using SmartPropertyGrid;
using Cyvovo.Core.Model;
using Cyvovo.Core.Math;
using Cyvovo.Core.UI;

namespace Cyvovo.Core.UI.ObjectRenderSystem
{
  /// <summary>
  /// <see cref="ObjectStateFlags"/> are used in render system along with <see cref="RenderArgs"/>
  /// to indicate the object state which is rendered on <see cref="IObjectItemRenderHandler"/>.
  /// 
  /// m_HIGHLIGHTED flag is set when object is highlighted (ie. mouse is moving over the object)
  /// 
  /// m_SELECTED flag is set when object is selected (ie. use has drawn a polygon around an object)
  /// 
  /// </summary>
  [Flags]
  public enum ObjectStateFlags : short
  {
    /// <summary>
    /// No state flag is set
    /// </summary>
    None = 0x00,
    /// <summary>
    /// Highlighted flag is set when object is highlighted
    /// </summary>
    Highlighted = 0x02,
    /// <summary>
    /// Selected flag is set when object is selected
    /// </summary>
    Selected = 0x01,
    /// <summary>
    /// Edited flag is set when object is edited
    /// </summary>
    Edited = 0x04
  };


  /// <summary>
  /// Holds the state flags for one render call, plus optional parameters for each state.
  /// </summary>
  public sealed class RenderArgs
  {

    public RenderArgs(ObjectStateFlags flags)
    {
      m_flags = flags;
    }

    /// <summary>
    /// The edited flag is never set by this overload.
    /// </summary>
    public RenderArgs(bool highlighted, bool selected)
    {
      ObjectStateFlags flags = ObjectStateFlags.None;

      if (highlighted)
      {
        flags |= ObjectStateFlags.Highlighted;
      }

      if (selected)
      {
        flags |= ObjectStateFlags.Selected;
      }

      m_flags = flags;
    }

    public RenderArgs(bool highlighted, bool selected, bool edited)
    {
      ObjectStateFlags flags = ObjectStateFlags.None;

      if (highlighted)
      {
        flags |= ObjectStateFlags.Highlighted;
      }

      if (selected)
      {
        flags |= ObjectStateFlags.Selected;
      }

      if (edited)
      {
        flags |= ObjectStateFlags.Edited;
      }

      m_flags = flags;
    }

    public bool Highlighted
    {
      get
      {
        return ((short)ObjectStateFlags.Highlighted & (short)m_flags) == ((short)ObjectStateFlags.Highlighted);
      }
      set
      {
        if (value)
        {
          m_flags |= ObjectStateFlags.Highlighted;
        }
        else
        {
          // Clears only this bit, and also drops the highlight parameters. Setting the flag to
          // true keeps any parameters already attached.
          m_flags &= (ObjectStateFlags)((short)((short)(~((int)(ObjectStateFlags.Highlighted)))));
          this.m_highlightParams = null;
        }
      }
    }

    public bool Selected
    {
      get
      {
        return ((short)ObjectStateFlags.Selected & (short)m_flags) == ((short)ObjectStateFlags.Selected);
      }
      set
      {
        if (value)
        {
          m_flags |= ObjectStateFlags.Selected;
        }
        else
        {
          m_flags &= (ObjectStateFlags)((short)((short)(~((int)(ObjectStateFlags.Selected)))));
          this.m_selectedParams = null;  
        }
      }
    }

    public bool Edited
    {
      get
      {
        return ((short)ObjectStateFlags.Edited & (short)m_flags) == ((short)ObjectStateFlags.Edited);
      }
      set
      {
        if (value)
        {
          m_flags |= ObjectStateFlags.Edited;
        }
        else
        {
          m_flags &= (ObjectStateFlags)((short)((short)(~((int)(ObjectStateFlags.Edited)))));
          this.m_editedParams = null;
        }
      }
    }

    public ObjectStateFlags Flags
    {
      get
      {
        return m_flags;
      }
    }

    public BaseParams HighlightParams
    {
      get
      {
        return m_highlightParams;
      }
      set
      {
        m_highlightParams = value;
      }
    }

    public BaseParams SelectedParams
    {
      get
      {
        return m_selectedParams;
      }
      set
      {
        m_selectedParams = value;
      }
    }

    public BaseParams EditedParams
    {
      get
      {
        return m_editedParams;
      }
      set
      {
        m_editedParams = value;
      }
    }

    /// <summary>
    /// This instance is shared and its setters are public, so changing it affects every caller that
    /// uses Normal.
    /// </summary>
    public static readonly RenderArgs Normal = new RenderArgs(ObjectStateFlags.None);

    private ObjectStateFlags m_flags;
    private BaseParams m_highlightParams;
    private BaseParams m_selectedParams;
    private BaseParams m_editedParams;
  }


}
