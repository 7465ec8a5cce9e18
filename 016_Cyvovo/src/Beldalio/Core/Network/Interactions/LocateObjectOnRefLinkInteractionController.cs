using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Cyvovo.Core.Application;
using Cyvovo.Core.Model;
using Cyvovo.Core.Selection;
using Cyvovo.Novapoint.Core.Modeler.TopologyNetwork;
using Cyvovo.Novapoint.Core.Tools.Interactions;

namespace Cyvovo.Novapoint.Core.Network.Interactions
{
  /// <summary>
  /// Summary description for LocateObjectOnRefLinkInteractionController.
  /// </summary>
  public class LocateObjectOnRefLinkInteractionController : ProjectBasedInteractionControllerBase
  {
    #region Properties

    private QuadriDateTime m_currentDate;

    /// <summary>
    /// Gets or sets the modification date used when editing.
    /// </summary>
    public QuadriDateTime CurrentDate
    {
        get
        {
            return m_currentDate;
        }
        set
        {
            m_currentDate = value;
        }
    }

    private int? m_referenceFeatureTypeId;

    /// <summary>
    /// Gets or sets reference feature type
    /// </summary>
    public int? ReferenceFeatureTypeId
    {
        get
        {
           return m_referenceFeatureTypeId;
        }
        set
        {
          m_referenceFeatureTypeId = value;
        }
    }

    /// <summary>
    /// Created once in the constructor and never replaced; callers fill it through the getter.
    /// </summary>
    private List<IObjectItem> m_objects;

    /// <summary>
    /// Gets the list of generaldata previously located
    /// </summary>
    public List<IObjectItem> Objects
    {
        get
        {
            return m_objects;
        }
    }

    /// <summary>
    /// Always null in the shown code, as it has no setter and the constructor clears it.
    /// </summary>
    private QuadriLocationalAttributeType m_locationalAttributeType;

    /// <summary>
    /// Gets a LocationalAttributeType for locating the roadobject
    /// </summary>
    public QuadriLocationalAttributeType LocationalAttributeType
    {
        get
        {
            return m_locationalAttributeType;
        }
    }
    #endregion

    #region Constructor/destructor
    /// <summary>
    /// Constructor for locating a list of generaldata
    /// </summary>
    /// <param name="referenceFeatureTypeId">optional refrence feature type</param>
    public LocateObjectOnRefLinkInteractionController(int? referenceFeatureTypeId)
    {
        ReferenceFeatureTypeId = referenceFeatureTypeId;
        m_locationalAttributeType = null;
        m_objects = new List<IObjectItem>();
    }  // Constructor

    #endregion

    #region operations

    /// <summary>
    /// Validates the state of the controller, considering all it's parameters
    /// and other states.  Valid states must be valid in their own right,
    /// and also together. Valid states allows the controller to 
    /// successfully create a dialog and run the entire operation.
    /// </summary>
    /// <exception cref="InvalidOperationException">
    /// If the controller is in an invalid state.
    /// </exception>
    /// <see cref="InteractionController.CanActivate"/>
    public override void Validate()
    {
      base.Validate ();
      // An empty list cannot be located, so validation fails.
      if (Objects.Count == 0)
      {
        throw new InvalidOperationException("RoadObject is mandatory");
      }
    }
    
    /// <summary>
    /// Can activate the controller?
    /// </summary>
    /// <returns>True if controller can be activated, false otherwise.</returns>
    public override bool CanActivate()
    {
      Cyvovo.Core.Interaction.InteractionController interactionController = ApplicationBase.Instance.InteractionManager.ActiveController;
      if (null == interactionController)
      {
        return false;
      }
      // Only allowed from the road object context menu; this is checked before the base checks.
      if (interactionController.GetType() != typeof(Cyvovo.Novapoint.Core.Network.Interactions.RoadObjectContextMenuInteractionController))
      {
        return false;
      }
      if (false == base.CanActivate())
        return false;

      if (Objects.Count == 0)
      {
        return false;
      }

      // Every object must allow its location to change for the given reference type; a single
      // refusal blocks the whole tool.
      for (int i = 0; i < Objects.Count; i++)
      {
        int? reference = ReferenceFeatureTypeId;
        if (false == Helper.CanModifyLocationalAttribute(Objects[i] as QuadriFeatureItem, reference))
        {
          return false;
        }
      }

      return true;
    }
    #endregion
  }
}
