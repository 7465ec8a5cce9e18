/*
 * A state machine that splits a road object at a chosen point, with the LocationalHelper holding
 * and drawing the splitter position. The FSM class loads its graph from SplitRoadObjectFSM.gv
 * during construction and caches snappable objects per net element id. StartDrawSampleState gets
 * the helper, leaves if it is inactive, fills the cache and shows the splitter at the cursor.
 * MovePointState, ShowSnapMenuState and EditingState then move the splitter by dragging, by a snap
 * menu choice or by a grip hit. CommitState commits while the helper is active and then fires
 * "exit".
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;

using Cyvovo.Core;
using Cyvovo.Core.Math;
using Cyvovo.Core.Selection;
using Cyvovo.Core.UI;
using Cyvovo.Core.UI.Forms;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Core.Model;
using Cyvovo.Core.FSM;
using Cyvovo.Core.Application;
using Cyvovo.Novapoint.Core.UI;
using Cyvovo.Novapoint.Core.Modeler.TopologyNetwork;

namespace Cyvovo.Novapoint.Core.Network.SplitRoadObjectFSM
{
	public class FSM : OsgEditingBaseFSM.FSM
	{
		private LocationalHelper m_lhp;
		private ContextMenuStrip m_contextMenu;

        /// <summary>
        /// Keys are NetElementId values; each list holds the locational objects and ports found for
        /// that reflink.
        /// </summary>
        private Dictionary<int, List<ObjectInfo>> m_snapableObjects;       /// The snapable objects in the neighbor. 

		private int? m_referenceFeatureTypeId;

		/// <summary>
		/// If anything in the try block throws, bConstructed stays false and the finally block
		/// disposes the partly built machine before the exception propagates.
		/// </summary>
		public FSM(IModel model,IObjectItem editItem, ValueType modifyDate, int? referenceFeatureTypeId) : base(model, editItem, modifyDate)
		{
			bool bConstructed = false;
			try
			{
				this.ReferenceFeatureTypeId = referenceFeatureTypeId;

				init();
				bConstructed = true;
			}
			finally
			{
				if (!bConstructed)
				{
					Dispose(true);
				}
			}
		}

		public LocationalHelper Lhp
		{
			get
			{
				return m_lhp;
			}
		}
		
		public ContextMenuStrip ContextMenu
		{
			get
			{
				return m_contextMenu;
			}
		}

        public Dictionary<int, List<ObjectInfo>> SnapableObjects
        {
            get
            {
                return m_snapableObjects;
            }
        }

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
		/// Lhp stays null until this is called; it takes the helper's last instance.
		/// </summary>
		public void getLocationalHelper()
		{
			m_lhp = LocationalHelper.getLastInstance();
		}

		#region FiniteStateMachine Members
		/// <summary>
		/// Setting "gvFile" reloads the state graph from the given path; other properties are
		/// ignored.
		/// </summary>
		public override void OnPropertyChanged(string propName, object propValue)
		{
			if (propName == "gvFile")
			{
				LoadFromGv(propValue as string);
			}
		}

		/// <summary>
		/// Removes the drawing and commands, hides tooltips, restores the object-selection context
		/// menu and drops the edit item.
		/// </summary>
		public override void clearEditing()
		{
			DrawingTool.clear();
			clearCommands();
            EnableToolTip(false);
			enableSelectObjectContextMenu(true);
			m_EditItem = null;
		}
        #endregion

        /// <summary>
        /// A null reflink gives an empty list; otherwise locational objects are added first, then
        /// ports.
        /// </summary>
        public List<ObjectInfo> getSnapableObjects(QuadriRefLink refLink)
        {
            List<ObjectInfo> result = new List<ObjectInfo>();

            if (null == refLink)
            {
                return result;
            }

            Helper.findLocationalObjects(result, refLink);

            Helper.findPorts(result, refLink);

            return result;
        }

        public void collectSnapableObjects(QuadriFeatureItem editingFeatureItem)
        {
            // The cache is filled only once. If it already has entries, a later call with another
            // item leaves it unchanged.
            if (m_snapableObjects.Count <= 0)
            {
                if (null != editingFeatureItem)
                {
                    List<int> connectingNetElements = Helper.getAssociatedNetElement(editingFeatureItem);

                    for (int i = 0; i < connectingNetElements.Count; i++)
                    {
                        int netElementId = connectingNetElements[i];

                        // A net element that is not a QuadriRefLink still gets an entry, an empty
                        // list, because getSnapableObjects returns one for null.
                        QuadriRefLink refLink = CompleteNetElementSet.GetItemFromID(netElementId) as QuadriRefLink;
                        m_snapableObjects[netElementId] = this.getSnapableObjects(refLink);
                    }
                }
            }
        }

        /// <summary>
        /// The snapable objects collected that lie within distance of the point in plan.
        /// </summary>
        public List<ObjectInfo> findSnapableObjectsAtPoint(Point3D point, double distance)
        {
            return Helper.findSnapableObjectsAtPoint(m_snapableObjects, point.X, point.Y, distance);
        }

        public void collectMoreSnapableObjects(QuadriRefLink refLink)
        {
            int netElementId = refLink.NetElementId;

            // Replaces any earlier entry for the same net element.
            m_snapableObjects[netElementId] = this.getSnapableObjects(refLink);
        }

        /// <summary>
        /// The cache and context menu are created before the graph is loaded, so states can use
        /// them from the start.
        /// </summary>
        protected void init()
		{
			ensureCanActive();

            m_snapableObjects = new Dictionary<int, List<ObjectInfo>>();
            m_contextMenu = new UnfilterMouseMsgContextMenu();

            EnvironmentBase env = ApplicationBase.Instance.Environment;
			// The graph file is read from the Configuration\FSMs folder under the application
			// path.
			string fsmFile = EnvironmentBase.AppPath + @"\Configuration\FSMs\SplitRoadObjectFSM.gv";

			LoadFromGv(fsmFile);

			EnableToolTip(true);
		}
	}
	
	internal class StartDrawSampleState : FSMStartState
	{
		public StartDrawSampleState() : base("StartDrawSampleState")
		{
		}

        protected override void ExecuteAction(FSMStateArgs args)
        {
			FSM fsm = FSM as FSM;
			if (null != fsm)
			{
				OSGParamArgs osgArgs = args as OSGParamArgs;
                if (null != osgArgs)
                {
                    fsm.enableSelectObjectContextMenu(false);

                    // With no edit item or no helper instance, no event is consumed.
                    if (null != fsm.EditItem)
                    {
                        fsm.getLocationalHelper();

                        if (null != fsm.Lhp)
                        {
                            // An inactive helper ends the machine straight away.
                            if (!fsm.Lhp.isActive())
                            {
                                fsm.Consume("exit", null);
                            }
                            else
                            {
                                #region get editing project
				                /// Retrieve editing fram point
				                Point3D editPoint = osgArgs.MouseWorldCoords;

								// The snap distance is scaled from the current view arguments
								// rather than fixed.
								double distance = OsgEditionHelper.getScaledSnapDistance(osgArgs);

								QuadriFeatureItem editFeatureItem = fsm.EditItem as QuadriFeatureItem;
								if (null != editFeatureItem)
								{
                                    fsm.collectSnapableObjects(editFeatureItem);
								}

                                // The modify date is passed to the helper before the splitter is
                                // placed.
                                fsm.Lhp.setModifyDateTime(fsm.ModifyDate);
                                fsm.Lhp.showSplitter(editPoint, distance);
								
								fsm.Lhp.draw(fsm.LastValidOsgArgs, fsm.DrawingTool);

								#region Menu hint
								/// Show tooltip
								fsm.ShowToolTip(Resources.EnterToSplitOrDragToChangePosition);
                                #endregion

                                // Fires "drawn_already" once the splitter has been drawn.
                                fsm.Consume("drawn_already", args);
                                #endregion
                            }
                        }
                    }
                }
			}
        }
    }

	internal class WaitForUserInputState : FSMRegularState
	{
		public WaitForUserInputState() : base("WaitForUserInputState")
		{
		}

        /// <summary>
        /// Does nothing; waits for the next user event.
        /// </summary>
        protected override void ExecuteAction(FSMStateArgs args)
        {
		}
	}
	
	internal class MovePointState : FSMRegularState
	{
		public MovePointState() : base("MovePointState")
		{
		}

        protected override void ExecuteAction(FSMStateArgs args)
        {
            FSM fsm = FSM as FSM;
            OSGParamArgs osgArgs = args as OSGParamArgs;
            if (null != fsm && null != osgArgs)
            {
				// The splitter follows the cursor, snapping within the scaled distance, and is
				// redrawn on each call.
				double scaledSnapDistance = OsgEditionHelper.getScaledSnapDistance(osgArgs);
				Point3D worldPos = osgArgs.MouseWorldCoords;
                fsm.Lhp.showSplitter(worldPos, scaledSnapDistance);

                fsm.Lhp.draw(fsm.LastValidOsgArgs, fsm.DrawingTool);
            }
        }
	}
	
	internal class ShowSnapMenuState : Cyvovo.Novapoint.Core.Network.EditRoadObjectFSM.ContextMenuBaseState
	{
		public ShowSnapMenuState() : base("ShowSnapMenuState")
		{
		}
		
        protected override void ExecuteAction(FSMStateArgs args)
        {
			FSM fsm = FSM as FSM;
            OSGParamArgs osgArgs = args as OSGParamArgs;

			if (null != fsm && null != osgArgs)
			{
				Point3D worldPos = osgArgs.MouseWorldCoords;

				/// Retrieve snap distance
				double snapDistance = OsgEditionHelper.getScaledSnapDistance(osgArgs);
				List<ObjectInfo> snapableObjects = fsm.findSnapableObjectsAtPoint(worldPos, snapDistance);

				if (snapableObjects.Count > 0)
				{
					UiWindowBase activeWindow =
						ApplicationBase.Instance.UI.WindowManager.FindActiveWindow();

					if (null != activeWindow)
					{
						// The menu opens 8 pixels right of and below the cursor.
						Point pos = new Point(osgArgs.MouseScreenX + 8, osgArgs.MouseScreenY + 8);
					
                        ShowSnapMenu(fsm.ContextMenu, pos, activeWindow, snapableObjects);
						fsm.HideToolTip();
                        // Returns without consuming; the menu's click handler moves the machine
                        // on.
                        return;
					}
				}

				/// Hide the context menu
				fsm.ContextMenu.Hide();
				
				fsm.Consume("continue", args);
			}
        }

		protected void SelectedObjectsInContextMenu_Click(object sender, EventArgs e)
		{
			ToolStripMenuItem mnuDetail = (ToolStripMenuItem)sender;

			ObjectInfo objInfo = (ObjectInfo)mnuDetail.Tag;

			FSM fsm = FSM as FSM;
			// The handler runs from a menu click, so it uses the last stored arguments instead of
			// state arguments.
			OSGParamArgs osgArgs = fsm.LastValidOsgArgs;
            
			if (null != fsm)
			{
				fsm.ContextMenu.Hide();

                if (null != objInfo && null != osgArgs)
                {
					QuadriRefLink refLink;

					double distance = OsgEditionHelper.getScaledSnapDistance(osgArgs);

					/// Update the osg splitter position
					Point3D worldPos = (Point3D)objInfo.Position;

					/// Retrieve the parent refLink if it has
					refLink = objInfo.parentObjectItem as QuadriRefLink;

					// Placement order is a port's net element first, then a relative position on
					// the parent reflink, and last the world position searched within the snap
					// distance.
					if (null != objInfo.refPort)
					{
						fsm.Lhp.showSplitter(objInfo.refPort.NetElement.NetElementId, objInfo.RelativePosition);
					}
					else if (objInfo.HasRelativePosition && null != refLink)
					{
						fsm.Lhp.showSplitter(refLink.NetElementId, objInfo.RelativePosition);
					}
					else
					{
						fsm.Lhp.showSplitter(worldPos, distance);
					}

                    /// Draw it immediately
					fsm.Lhp.draw(osgArgs, fsm.DrawingTool);
                }

				// "SelectedSnapPosition" is consumed even when no entry data allowed the splitter
				// to move.
				fsm.Consume("SelectedSnapPosition", null);
			}
		}

		protected void HighLightObjectsInContextMenu(object sender, EventArgs e)
		{
			FSM fsm = FSM as FSM;

			ToolStripMenuItem sen = (ToolStripMenuItem)sender;

			ObjectInfo objInfo = (ObjectInfo)sen.Tag;

			if (null != fsm && null != objInfo)
			{
				fsm.showHighLight(objInfo, false);
			}
		}

		protected void ClearHighLightObjects(object sender, EventArgs e)
		{
			FSM fsm = FSM as FSM;
			if (null != fsm)
			{
				fsm.clearHighLight();

                // The splitter is redrawn after the highlight is cleared.
                fsm.Lhp.draw(fsm.LastValidOsgArgs, fsm.DrawingTool);
			}
		}

		protected void ShowSnapMenu(ContextMenuStrip contextMenu, Point pos, UiWindowBase activeWindow, List<ObjectInfo> snapableObjects)
		{
			contextMenu.Hide();

			if (null != activeWindow && snapableObjects.Count > 0)
			{
				contextMenu.Items.Clear();
				
				ToolStripMenuItem itemSnapTo;
				
				if (Helper.IsSnapToVertexOnly)
				{
					itemSnapTo = new ToolStripMenuItem(Resources.SnapTo + "(" + Resources.NearestVertex + ")");
				}
				else
				{
					itemSnapTo = new ToolStripMenuItem(Resources.SnapTo);
				}
				contextMenu.Items.Add(itemSnapTo);

				// Entries are reordered with LikeRefLinkFirstComparer before the menu is built,
				// and the merging of repeated text works on that order.
				ReorderSelectionSet(snapableObjects, new LikeRefLinkFirstComparer());

				/// Create snap to item collection
				if (snapableObjects != null)
				{
					string strLastText = "";

					for (int i = 0; i < snapableObjects.Count; i++)
					{
						ObjectInfo objectInfo = snapableObjects[i];

						string strMenuString = objectInfo.ToString();

						// Only consecutive entries with the same text are merged into one menu
						// item.
						if (strLastText != strMenuString)
						{
							ToolStripMenuItem objectMenu = new ToolStripMenuItem(strMenuString);
							objectMenu.Tag = objectInfo;
							objectMenu.Click += new System.EventHandler(SelectedObjectsInContextMenu_Click);
							objectMenu.MouseHover += new System.EventHandler(this.HighLightObjectsInContextMenu);
							objectMenu.MouseLeave += new System.EventHandler(this.ClearHighLightObjects);

							itemSnapTo.DropDownItems.Add(objectMenu);

							strLastText = strMenuString;
						}

					}
				}
				
				if (itemSnapTo.DropDownItems.Count > 0)
				{
					contextMenu.Show(activeWindow, pos);
				}
			}
		}
	}

	internal class EditingState : FSMRegularState
	{
		public EditingState() : base("EditingState")
		{
		}
		
        protected override void ExecuteAction(FSMStateArgs args)
        {
			FSM fsm = FSM as FSM;
			OSGParamArgs osgArgs = args as OSGParamArgs;

			if (null != fsm)
			{
				fsm.ShowToolTip(Resources.EnterToSplitOrDragToChangePosition);

				if (null != osgArgs)
				{
					/// 3D cursor
					Point3D editPoint = osgArgs.MouseWorldCoords;

					// Only intersections inside the lock section around the cursor are kept.
					List<IntersectionData> intersectedFeatures = OsgEditionHelper.FilterItemsInLockSection(
						osgArgs.IntersectionInfo.IntersectedFeatures, editPoint);

					QuadriRefLink intersectedRefLink;
					Point3D intersectedPoint;

					KeyValuePair<IntersectionData, Point3D> intersectItemInfo =
						OsgEditionHelper.FindNearestIntersectLinkOrPart(intersectedFeatures, editPoint, true, false);
					// A hit on the splitter grip fires "MousePressedOnGrip" and returns before
					// redrawing; every other case just redraws the splitter.
					if (null != intersectItemInfo.Key)
					{
						intersectedRefLink = Helper.ExtractRefLink(intersectItemInfo.Key.ObjectItem);

						intersectedPoint = intersectItemInfo.Value;
						if (null != intersectedRefLink)
						{
							double distance = OsgEditionHelper.getScaledSnapDistance(osgArgs);

							/// Check whether the splitter grip is hit
							if (fsm.Lhp.hitTestSplitter(intersectedPoint, distance))
							{
								fsm.Consume("MousePressedOnGrip", args);
								return;
							}
						}
					}
				}

				fsm.Lhp.draw(fsm.LastValidOsgArgs, fsm.DrawingTool);
			}
        }
	}

	internal class CommitState : FSMRegularState
	{
		public CommitState() : base("CommitState")
		{
		}

        protected override void ExecuteAction(FSMStateArgs args)
        {
			FSM fsm = FSM as FSM;
			if (null != fsm)
			{
				/// Issue the commit when it is valid
				if (fsm.Lhp.isActive())
				{
					fsm.Lhp.commit();
				}

				fsm.Consume("exit", null);
			}
        }
	}
}
