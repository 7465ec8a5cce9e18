using System;
using System.Windows.Forms;
using Cyvovo.Core.Application;
using Cyvovo.Core.Selection;
using Cyvovo.Novapoint.Core.Modeler.TopologyNetwork;
using Cyvovo.Novapoint.Core.Tools.Interactions;
using Cyvovo.Core.UI;
using Cyvovo.Core.Model;

namespace Cyvovo.Novapoint.Core.Network.Interactions
{
  /// <summary>
  /// Summary description for EditRoadNetworkInteractionController.
  /// </summary>
  public class EditRoadNetworkInteractionController : ModelBasedInteractionControllerBase, IObjectEditSupport
  {
    #region Constructor/destructor
    /// <summary>
    /// Constructor
    /// </summary>
    public EditRoadNetworkInteractionController(int? referenceFeatureTypeId)
    {
        // Ring curves are allowed by default; MinGeometricLength stays 0 until set.
        ReferenceFeatureTypeId = referenceFeatureTypeId;
        AllowRingCurve = true;
    }
    /// <summary>
    /// Check if can edit properties of object
    /// </summary>
    /// <param name="obj"></param>
    /// <returns></returns>
    public virtual bool CanEditProperties(Object obj)
    {
        // This tool never offers property editing; subclasses may override.
        return false;
    }
    #endregion

    #region Properties

    private IObjectItem m_currentItem;

    /// <summary>
    /// Gets or sets the current item to edit
    /// </summary>
    public IObjectItem CurrentItem
    {
        get
        {
            return m_currentItem;
        }
        set
        {
            m_currentItem = value;
        }
    }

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
    /// Gets or sets the reference feature type id, if the locational attribute of this type has more that one valid
    /// reference feature type.
    /// </summary>
    /// <remarks>This is an optional parameter and should only be set if the handling locational attribute has more
    /// than one valid reference feature type, setting this to a wrong type id may result in exceptions.</remarks>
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

    private double m_minGeometricLength;

    /// <summary>
    /// Gets or sets the min geometric length.
    /// </summary>
    public double MinGeometricLength
    {
        get
        {
          return m_minGeometricLength;
        }
        set
        {
          m_minGeometricLength = value;
        }
    }

    private bool m_allowRingCurve;

    /// <summary>
    /// Gets or sets wether or not the line may become a ring curve.
    /// </summary>
    public bool AllowRingCurve
    {
        get
        {
          return m_allowRingCurve;
        }
        set
        {
          m_allowRingCurve = value;
        }
    }
    #endregion

    #region operations

    /// <summary>
    /// Can activate the controller?
    /// </summary>
    /// <returns>True if controller can be activated, false otherwise.</returns>
    public override bool CanActivate()
    {
      // CurrentItem is set from the selection even when activation then fails, so a later
      // CreateFSM uses the item checked here.
      CurrentItem = SelectManager.Instance.CurrentSelection.FirstObjectItem as IObjectItem; ;
    
      if ((base.CanActivate() == false) ||
          (null == CurrentItem))
        return false;

      Cyvovo.Core.Interaction.InteractionController interactionController = ApplicationBase.Instance.InteractionManager.ActiveController;
      if (null == interactionController)
      {
        return false;
      }
      System.Type interactionControllerType = interactionController.GetType();

      QuadriFeatureItem featureItemToEdit = CurrentItem as QuadriFeatureItem;
      if (null != featureItemToEdit)
      {
        // Features open from the road object context menu; network elements open from the network
        // context menu.
        if (interactionControllerType != typeof(Cyvovo.Novapoint.Core.Network.Interactions.RoadObjectContextMenuInteractionController))
        {
          return false;
        }
        int? reference = ReferenceFeatureTypeId;
        // A null reference means no specific reference feature type was chosen.
        if (false == Helper.CanModifyLocationalAttribute(featureItemToEdit, reference))
        {
            return false;
        }
		}  // if
      else // else if refLink
	    {
        if (interactionControllerType != typeof(Cyvovo.Novapoint.Core.Network.Interactions.NetworkContextMenuInteractionController))
        {
          return false;
        }

        QuadriNetElementItem netElement = CurrentItem as QuadriNetElementItem;
        // Read-only net elements cannot be edited.
        if ((netElement != null) &&
          (netElement.IsReadOnly))
        {
          return false;
        }

        QuadriRefLinkPart rlp = CurrentItem as QuadriRefLinkPart;
        if (null != rlp)
        {
          if (rlp.IsReadOnly)
          {
            return false;
          }

          // A ref link part with no end date is refused here.
          QuadriDateTime endDate = new QuadriDateTime(rlp.EndDate ?? System.DateTime.MinValue);
          if (!endDate.HasValue)
          {
            return false;
          }
        }
	    }

      return true;
    }
    #endregion
  }
}
