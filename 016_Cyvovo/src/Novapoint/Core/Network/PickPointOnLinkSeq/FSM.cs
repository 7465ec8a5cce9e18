/*
 * Resolves which reference link the user picked, and where along it, for a pick-point interaction.
 * It also offers a context menu of nearby objects to snap to. GetIntersectItems narrows the view's
 * intersection hits: it drops hits outside the lock section, can keep only level-0 links, and,
 * when no link is hit, falls back to the links connected to hit features. The nearest of these
 * hits becomes the picked link. The states store it in PickedRefLink and Position, and
 * ForceSendInteractionResult sends both to the active controller. For snapping, ShowSnappingMenu
 * empties the shared SnapableObjects dictionary and refills it per link through
 * CollectSnapableObjects. It then keeps the objects near the mouse and lists them in one reused
 * menu.
 */
using System;
using System.Collections.Generic;
using Cyvovo.Core;
using Cyvovo.Core.Application;
using Cyvovo.Core.UI;
using Cyvovo.Core.UI.Forms;
using Cyvovo.Core.Interaction;
using Cyvovo.Core.Model;
using Cyvovo.Core.FSM;
using Cyvovo.Core.Math;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Core.Selection;

using System.Windows.Forms;

using Cyvovo.Novapoint.Core.UI;

using Cyvovo.Novapoint.Core.Modeler;
using Cyvovo.Novapoint.Core.Modeler.TopologyNetwork;
using Cyvovo.Novapoint.Wizard;
using log4net;
using log4net.Config;
namespace Cyvovo.Novapoint.Core.Network.PickPointOnLinkSeq
{
    using OsgEditionHelper = Cyvovo.Novapoint.Core.Network.OsgEditionHelper;
    using PickGeometryFSM;
    
    public class FSM : Cyvovo.Novapoint.Core.Network.PickGeometryFSM.FSM
    {
		protected ContextMenuStrip m_ContextMenu;
		protected QuadriModel       m_model;
		protected string        m_message;        
		/// <summary>
		/// If any setup step throws, Dispose(true) runs and the same exception is rethrown with its
		/// stack trace kept by the bare throw.
		/// </summary>
		public FSM(QuadriModel model) : base("PickPointOnLinkSeq.gv")
		{
			try
			{
				m_message   = null;
				ActiveMouseCoord = null;
				SnapableObjects = new Dictionary<int, List<ObjectInfo>>();
				this.SnapableObjectFilter = null;

				m_ContextMenu = new UnfilterMouseMsgContextMenu();

				m_model = model;
				PickedRefLink = null;
			}
			catch (Exception)
			{
				Dispose(true);
				throw;
			}
		}
        #region Public Properties

		/// <summary>
		/// Boxed Point3D of the mouse, recorded by ShowSnappingMenu; null until a snapping menu has
		/// been attempted.
		/// </summary>
		public System.ValueType ActiveMouseCoord
		{
			get { return m_activeMouseCoord; }
			set { m_activeMouseCoord = value; }
		}

		/// <summary>
		/// Keyed by each link's NetElementId; CollectSnapableObjects fills it and ShowSnappingMenu
		/// empties it before each new search.
		/// </summary>
		public System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<Cyvovo.Novapoint.Core.Modeler.TopologyNetwork.ObjectInfo>> SnapableObjects
		{
			get { return m_snapableObjects; }
			set { m_snapableObjects = value; }
		}

		public SnapableObjectFilter SnapableObjectFilter
		{
			get { return m_snapableObjectFilter; }
			set { m_snapableObjectFilter = value; }
		}

		/// <summary>
		/// Set by CatchPointState together with PickedRefLink; the pair forms the interaction
		/// result.
		/// </summary>
		public double Position
		{
			get { return m_position; }
			set { m_position = value; }
		}

		public QuadriRefLink PickedRefLink
		{
			get { return m_pickedRefLink; }
			set { m_pickedRefLink = value; }
		}

		/// <summary>
		/// A null or empty message falls back to the resource text, so assigning "" restores the
		/// default prompt.
		/// </summary>
		public string Message
		{
			get 
			{
				if(string.IsNullOrEmpty(m_message))
				{
					return Resources.LocatePointOnRefLink;
				}
				return m_message ;
			}
			set { m_message = value ; }
		}

		#endregion Public Properties

		public ContextMenuStrip ContextMenu
		{
			get { return m_ContextMenu; }
		}   

		/// <summary>
		/// The returned list may be null, since both the lock-section filter's result and the
		/// fallback treat null as empty. The fallback walks the unfiltered IntersectedFeatures, not
		/// the narrowed list, and only when extracFromFeature is set.
		/// </summary>
		public virtual List<IntersectionData> GetIntersectItems(OSGParamArgs pargs, bool allowOnlyMainRefLink, bool extracFromFeature)
		{
			List<IntersectionData> intersections = pargs.IntersectionInfo.IntersectedFeatures;

			//fjern elementer som ikke ligger i låst strekning
			Point3D point = pargs.MouseWorldCoords;
			intersections = OsgEditionHelper.FilterItemsInLockSection(intersections, point);          

			// when only pick main reflinks, remove sub reflinks
			if (allowOnlyMainRefLink)
			{
				HashSet<int> intersectTypes = new HashSet<int>();
				intersectTypes.Add(0);
				intersections = OsgEditionHelper.FilterItemsByTopologyLevel(intersections, intersectTypes);
			}
			
			// Okay the current mouse point has no reflink intersections, so check if a feature intersection can be turned into a reflink intersection
			if ((null == intersections || intersections.Count == 0) && extracFromFeature)
			{
				// A link shared by several hit features is added once, taking the intersection
				// point of the first feature that reaches it.
				HashSet<int> hashCids = new HashSet<int>();				
				foreach (IntersectionData intersectionData in pargs.IntersectionInfo.IntersectedFeatures)
				{
					QuadriFeatureItem qfi = intersectionData.ObjectItem as QuadriFeatureItem;
					if (null != qfi)
					{
						QuadriNetElementSet netSet = qfi.GetConnectedNetElements();
						for (int i = netSet.Count - 1; i >= 0; i--)
						{
							QuadriRefLink reflink = netSet.GetItem(i) as QuadriRefLink;
							if (null != reflink)
							{
								if (!hashCids.Contains(reflink.NetElementId))
								{
									hashCids.Add(reflink.NetElementId);
									// The mouse point is passed as both points, so the whole test
									// is about that one position.
									if(Cyvovo.Novapoint.Core.Modeler.TopologyNetwork.Helper.IsInLockSection(reflink, point, point))
									{            
										if (null == intersections)
										{
											intersections = new List<IntersectionData>();
										}
										// The new hit wraps the link but carries the feature's hit
										// point, so the later nearest-hit search measures from
										// where the feature was struck.
										IntersectionData intersectionItemData = new IntersectionData(reflink);
										Point3D intersectionPoint = intersectionData.IntersectionPoint;
										intersectionItemData.IntersectionPoint = intersectionPoint;
										intersections.Add(intersectionItemData);
									}
								}
							}
						}
					}
				}
			}

			return intersections;
		}

		/// <summary>
		/// Keeps sub-level links (allowOnlyMainRefLink false) but still allows the fallback from
		/// features to their links.
		/// </summary>
		public QuadriRefLink GetPickedRefLink(OSGParamArgs pargs, bool excludeHistorical)
		{
			return GetNearestIntersectRefLink(pargs, excludeHistorical, false);
		}

		/// <summary>
		/// The ref link hit nearest to the mouse (a feature's ref link where no link is hit), or null.
		/// </summary>
		public QuadriRefLink GetNearestIntersectRefLink(OSGParamArgs pargs, bool excludeHistorical, bool allowOnlyMainRefLink)
		{
			if (pargs == null)
				return null;
			KeyValuePair<IntersectionData, Point3D> nearest = OsgEditionHelper.FindNearestIntersectLinkOrPart(
				GetIntersectItems(pargs, allowOnlyMainRefLink, true), pargs.MouseWorldCoords, false, false);
			// The chosen hit can be a link or a part; Helper.ExtractRefLink turns it into a link,
			// optionally skipping historical ones.
			return null == nearest.Key ? null : Helper.ExtractRefLink(nearest.Key.ObjectItem, excludeHistorical);
		}

		/// <summary>
		/// Gathers, under the ref link's id, the objects on it near the point that the pick can snap to.
		/// </summary>
		public void CollectSnapableObjects(QuadriRefLink refLink, Point3D point, double snapDistance)
		{
			// Replaces any earlier list for the same id, so a link passed twice in one search
			// contributes its objects once.
			SnapableObjects[refLink.NetElementId] = GetSnapableObjects(refLink, point, snapDistance);
		}

		/// <summary>
		/// Offers the objects to snap to in the menu at the position; each item holds its object.
		/// </summary>
		public void ShowMenu(ContextMenuStrip contextMenu, OSGParamArgs pargs, System.Drawing.Point position, UiWindowBase activeWindow, List<ObjectInfo> snapableObjects, EventHandler clickMenuItem, EventHandler hoverMenuItem, EventHandler leaveMenuItem, ToolStripDropDownClosedEventHandler closedMenu)
		{
			// The one menu is hidden and emptied before refilling, so items from an earlier call
			// never remain.
			contextMenu.Hide();
			contextMenu.Items.Clear();
			foreach (ObjectInfo snapableObject in snapableObjects)
			{
				// Each label joins Resources.SnapTo, a space, the object's name and
				// GetAdditionalSnapObjectText's suffix; Tag lets the click handler recover the
				// ObjectInfo.
				ToolStripMenuItem item = new ToolStripMenuItem(Resources.SnapTo + " " + snapableObject.Name + GetAdditionalSnapObjectText(snapableObject)) { Tag = snapableObject };
				item.Click += clickMenuItem;
				item.MouseEnter += hoverMenuItem;
				item.MouseLeave += leaveMenuItem;
				contextMenu.Items.Add(item);
			}
			// Removing before adding keeps closedMenu attached once, however many times the menu
			// is shown.
			contextMenu.Closed -= closedMenu;
			contextMenu.Closed += closedMenu;
			contextMenu.Show(activeWindow, position);
		}

		/// <summary>
		/// Unlike GetNearestIntersectRefLink, there is no feature fallback here; a null pargs gives
		/// an empty list, not null.
		/// </summary>
		public List<QuadriRefLink> GetIntersectRefLinks(OSGParamArgs pargs, bool excludeHistorical, bool allowOnlyMainRefLink)
		{
			if (pargs == null)
			{
				return new List<QuadriRefLink>();
			}

			List<IntersectionData> intersections = GetIntersectItems(pargs, allowOnlyMainRefLink,false);
			return OsgEditionHelper.GetIntersectRefLinks(intersections, excludeHistorical);
		}

		public bool ShowSnappingMenu(FSM fsm, OSGParamArgs pargs, QuadriRefLink intersectRefLink, EventHandler clickMenuItem, EventHandler hoverMenuItem, EventHandler leaveMenuItem, ToolStripDropDownClosedEventHandler closedMenu)
		{
			List<QuadriRefLink> intersectRefLinks = new List<QuadriRefLink>();
			intersectRefLinks.Add(intersectRefLink);
			return ShowSnappingMenu(fsm, pargs, intersectRefLinks, clickMenuItem, hoverMenuItem, leaveMenuItem, closedMenu);
		}

		/// <summary>
		/// Returns true only when a menu actually opened. It returns false for a null fsm or pargs,
		/// a null or empty link list, no snapable object near the point, or no active window.
		/// </summary>
		public bool ShowSnappingMenu(FSM fsm, OSGParamArgs pargs, List<QuadriRefLink> intersectRefLinks, EventHandler clickMenuItem, EventHandler hoverMenuItem, EventHandler leaveMenuItem, ToolStripDropDownClosedEventHandler closedMenu)
		{
			if (fsm != null
				&& pargs != null
				&& intersectRefLinks != null
				&& intersectRefLinks.Count > 0)
			{
				Point3D point = pargs.MouseWorldCoords;
				ActiveMouseCoord = point;         

				double snapDistance = OsgEditionHelper.getScaledSnapDistance(pargs);

				// Emptied so objects gathered for an earlier mouse position or link set do not
				// take part in this search.
				if (fsm.SnapableObjects.Count > 0)
				{
					fsm.SnapableObjects.Clear();
				}

				foreach(QuadriRefLink intersectRefLink in intersectRefLinks)
				{
					fsm.CollectSnapableObjects(intersectRefLink, point, snapDistance);
				}

				// Objects are first gathered per link within snapDistance, then narrowed again by
				// distance in plan to the current X/Y.
				List<ObjectInfo> snapableObjects = Cyvovo.Novapoint.Core.Modeler.TopologyNetwork.Helper.findSnapableObjectsAtPoint(fsm.SnapableObjects, point.X, point.Y, snapDistance);
				snapableObjects = Core.Network.SnapableObjectFilter.filter(this.SnapableObjectFilter, snapableObjects);
                
				if (snapableObjects.Count > 0)
				{
					UiWindowBase uiWindowBase = ApplicationBase.Instance.UI.WindowManager.FindActiveWindow();
					if (null != uiWindowBase)
					{
						// The menu opens 2 pixels right of and below the cursor: a mouse at screen
						// (100, 40) shows it at (102, 42).
						System.Drawing.Point pt = new System.Drawing.Point(pargs.MouseScreenX + 2, pargs.MouseScreenY + 2); 

						fsm.ShowMenu(fsm.ContextMenu, pargs, pt, uiWindowBase, snapableObjects, clickMenuItem, hoverMenuItem, leaveMenuItem, closedMenu);

						return true;
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Yields an empty list for a null link. Otherwise the locational objects come first, then
		/// the connectable ones, in the order the helpers give them.
		/// </summary>
		public List<ObjectInfo> GetSnapableObjects(QuadriRefLink refLink, Point3D currentPoint, double snapDistance)
		{
			List<ObjectInfo> snapableObjects = new List<ObjectInfo>();
			
			if (refLink == null)
				return snapableObjects;

			List<ObjectInfo> snapableLocationalObjects = Helper.getSnapableLocationalObjects(refLink, currentPoint, snapDistance, 50);
			List<ObjectInfo> connectableObjects = Helper.getConnectableObjects(refLink, currentPoint, snapDistance, 50);

			snapableObjects.AddRange(snapableLocationalObjects);
			snapableObjects.AddRange(connectableObjects);

			// Keeps refLink reachable by the collector until both helper calls above have
			// returned.
			GC.KeepAlive(refLink);
			return snapableObjects;
		}

		/// <summary>
		/// The suffix is added only for an object whose reference item is a link of non-zero
		/// topology level and which has a parent item; everything else gets an empty string.
		/// </summary>
		public string GetAdditionalSnapObjectText(ObjectInfo snapableObject)
		{
			if (null != snapableObject)
			{
				QuadriRefLink refLink = snapableObject.refObjectItem as QuadriRefLink;
				if (null != refLink)
				{
					if (null != snapableObject.parentObjectItem)
					{
						if (refLink.TopologyLevel != 0)
						{
							return " " + Resources.DashLocationalAttributes;
						}
					}
				}
			}
			return "";
		}

		/// <summary>
		/// Uses whatever PickedRefLink and Position hold at call time, so it belongs after
		/// CatchPointState has set both.
		/// </summary>
		public void ForceSendInteractionResult()
		{
			PickPointOnLinkSeqResult result = new PickPointOnLinkSeqResult(PickedRefLink, Position);
			ApplicationBase.Instance.InteractionManager.ActiveController.SendResult(result);
		}

		public override void ClearEditing()
		{
			base.ClearEditing();
		}

		protected override void Init(string gvFileName)
		{
			base.Init(gvFileName);

		}

		/// <summary>
		/// Stores the helper in the base's m_lhp; InitLHPState calls this only while LHP is still
		/// null.
		/// </summary>
		public override void CreateLocationalHelper()
		{    
			m_lhp = new PickPointOnLinkSeqLocationHelper(m_model); 
		}
		private
		System.ValueType m_activeMouseCoord;
		private
		Dictionary<int, List<ObjectInfo>> m_snapableObjects;
		private
		SnapableObjectFilter m_snapableObjectFilter;
		private
		double m_position;
		private
		QuadriRefLink m_pickedRefLink;
	}
}
