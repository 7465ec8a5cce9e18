/*
 * Abstract base for a state machine that edits network features interactively in an OSG view. It
 * holds the edit target (model, item, date) and builds a static polyline store from the parts of a
 * ref link. It draws that store with a lazily created drawing tool and maps object ids to render
 * ids. Queued commands run as one composite inside a data manager update, and features are copied
 * into a temporary model so they can be rolled back. The constructor subscribes to data manager
 * events and Dispose(true) unsubscribes; startEditMode/stopEditMode bracket a session, and
 * showOnlyNetElements must precede restorePlanWindowDisplay.
 */
using System;
using Cyvovo.Core.CoordinateOperations;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Cyvovo.Core.Application;
using Cyvovo.Core.Interaction;
using Cyvovo.Core.Log;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Core.Selection;
using Cyvovo.Core.UI;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Novapoint.Core.Modeler.TopologyNetwork;
using Cyvovo.Core.FSM;
using Cyvovo.Novapoint.Core.UI;
using Cyvovo.Novapoint.Core.UI.OSG;

namespace Cyvovo.Novapoint.Core.Network.OsgEditingBaseFSM
{
	public abstract partial class FSM : Cyvovo.Core.FSM.FiniteStateMachine, IDisposable
	{
		#region Members
		#region protected
		/// <summary>
		/// Stored as QuadriModel; any other IModel becomes null through the "as" cast, both here
		/// and in the EditModel setter.
		/// </summary>
		protected QuadriModel      m_EditModel = null;                // The model containing the item to be edited
		protected IObjectItem      m_EditItem = null;                 // The selected item to edit
		/// <summary>
		/// Kept boxed as ValueType and only passed through by the EditModel/ModifyDate accessors
		/// shown here.
		/// </summary>
		protected ValueType        m_ModifyDate;                       // The DateTime object of process item to be edited.
		protected bool             m_IsEditLocational = false;        // TRUE - Edit LocationalAttribute ; FALSE - Edit ReferenceAttribue
		protected bool             m_IsEditHistorical = false;        // TRUE - Historical version ; FALSE - Current version
		/// <summary>
		/// Temporary model created on the first backupFeature call and reused by every later backup
		/// of this instance.
		/// </summary>
		protected QuadriModel      m_BackupModel = null;              // The model containing the temporary resource for backup
		/// <summary>
		/// Holds copies of the source features in source order; rollbackFeatures pairs them with
		/// the target set by index.
		/// </summary>
		protected QuadriFeatureSet m_backupFeatureSet = null;
        protected QuadriNetElementSet m_backupNetElementSet = null;
		/// <summary>
		/// Plain storage behind ActiveMouseCoord; this class only gets and sets it.
		/// </summary>
		protected ValueType   m_ActiveMouseCoord = null;
		protected Queue<Point3D> m_LastPickedCoords = null;
        protected List<IntersectionData> m_LastIntersectedItems = null;		
		#endregion

		#region private
		/// <summary>
		/// Last non-null OSG argument set from CurrentArgs; every drawing call passes it to the
		/// drawing tool, so drawing still works after a state receives arguments of another type.
		/// </summary>
		private OSGParamArgs m_LastValidOsgArgs = null;
		private OSGParamArgs m_CurrentOsgArgs = null;
		#endregion
		private static bool m_IsEditMode = false;             // True while editing FSM is operational - reset to false on stopEditMode

		#region Hash_Tables
		/// <summary>
		/// Static, so it is shared by all instances; keys are rule tree nodes (value: Enabled) and
		/// drawing object groups (value: Visible). Being non-empty means a snapshot is pending
		/// restoration.
		/// </summary>
		private static Dictionary<object, bool> m_ruleNodesStatus = null;

		/// <summary>
		/// Static command queue shared by all instances; positions returned by addCommandToExcute
		/// index into it.
		/// </summary>
		private static List<ICommand> m_commands = null;
		#endregion

		#region Drawing_Handle
		private static PolyLineInfo m_PrimaryPolylines = null;
		/**<
		  * convinient utilities to help drawing rendered on model 
		  * This is the sum of all lines representing the RefLinkPart(s) of feature being edited all levels  
		  * stored in row and column format. All rows have the same number of columns. Except the last
		  * row which contains the parameters of all columns combined.
		  * row[0] :: x1 y1 z1   x2 y2 z2 ... 
		  * ...    ::
		  * row[n] :: param1 param2 parm3 ...  
		*/


		/**<
		  * The osg primary feature index of multiple lines indexed by the database id of the primary polyline
		*/		
		private static Dictionary<ulong, ulong> m_PrimaryFeatureIndices = null;

		/**<
		  * The render primary polyline index of multiple lines indexed by the source feature Index 
		*/		
		private static Dictionary<int, int> m_PrimaryRenderPolyLineIndex = null;

		/**<
		  * The render primary polyline render ids  
		*/		
		private static Dictionary<int, ulong> m_PrimaryRenderPolyLineIDs = null;

		/**<
		  * Running index of all lines renderred on the model in rendering order if not empty polyline
		  */
		private static int PrimaryRenderPolyLineRunningIndex = -1;

		#endregion

        /**<
		  * Osg helper
		  */
        private static BasicDrawingTool m_DrawingTool = null;
        #endregion

        #region Methods
        #region Life_Cycle
        public abstract void clearEditing();

        /// <summary>
        /// The static edit-mode flag is reset here, so building any new FSM also ends the edit mode
        /// reported by IsEditMode until startEditMode runs.
        /// </summary>
        protected FSM(IModel model, IObjectItem editItem, ValueType modifyDate)
        {
            m_EditModel = model as QuadriModel;
            m_EditItem = editItem; m_ModifyDate = modifyDate;
            m_BackupModel = null; m_backupFeatureSet = null; m_backupNetElementSet = null;
            m_IsEditMode = false;
            m_IsEditHistorical = false;
            // These subscriptions stay alive until Dispose(true) or until OnObjectsRemoved
            // detaches its own handler.
            ApplicationBase.DataManager.ObjectsRemoved += OnObjectsRemoved;
            ApplicationBase.DataManager.ObjectsUpdated += OnObjectsUpdated;
        }

        /// <summary>
        /// Detaches both data manager handlers; only the Dispose(true) path reaches it.
        /// </summary>
        private void unregister()
        {
            ApplicationBase.DataManager.ObjectsRemoved -= OnObjectsRemoved;
            ApplicationBase.DataManager.ObjectsUpdated -= OnObjectsUpdated;
            unregister_impl();
        }
        /**
		  * To be called by the GarbageCollector automatically
		  */
        ~FSM()
        {
            // The finalizer path only calls unregister_impl, so it does not touch the data manager
            // event handlers.
            unregister_impl();
        }

        private void unregister_impl()
        {
        }

        /// <summary>
        /// Standard dispose pattern: disposing=true unsubscribes the managed event handlers, while
        /// the finalizer-style path goes through unregister_impl only.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                unregister();
            }
            else
            {
                unregister_impl();
            }
        }

        public sealed override void Dispose()
        {
            Dispose(true);
            // Dispose already released the handlers, so the finalizer is skipped.
            GC.SuppressFinalize(this);
        }
        #endregion

        #region PublicMethods
        public OSGParamArgs LastValidOsgArgs
		{
			get { return m_LastValidOsgArgs; }
			set { m_LastValidOsgArgs = value; }
		}
        public OSGParamArgs CurrentOsgArgs
		{
			get { return m_CurrentOsgArgs; }
			set { m_CurrentOsgArgs = value; }
		}
		public override FSMStateArgs CurrentArgs
		{
			// Passes the arguments to the base machine, then keeps a typed copy; LastValidOsgArgs
			// moves only when the new value is an OSGParamArgs, so a null or other type keeps the
			// previous one.
			set {  
                base.CurrentArgs = value;
				CurrentOsgArgs = value as OSGParamArgs;	if (null != CurrentOsgArgs) { LastValidOsgArgs = CurrentOsgArgs ; } } 
		}
        /// <summary>
        /// The tool is static and created on first use, so all instances draw into the same tool.
        /// </summary>
        public BasicDrawingTool DrawingTool
        {
            get { 
                if (null == m_DrawingTool) {
                    m_DrawingTool = new BasicDrawingTool();
                } 
                    return m_DrawingTool; 
            }
        }

        /// <summary>
		/// Get/Set the EditModel - MOD object corresponding to the model containning the selected object for Edition.
		/// </summary>
		public IModel EditModel
		{
			get { return (IModel)m_EditModel; }
			set { m_EditModel = value as QuadriModel; }
		}

		/// <summary>
		/// Get/Set the EditItem - MOD object corresponding to the object selected for Edition.
		/// </summary>
		public IObjectItem EditItem
		{
			get { return m_EditItem; }
			set { m_EditItem = value; }
		}

		/// <summary>
		/// Get/Set the ModifyDate - Date of the process update of the object selected for Edition.
		/// </summary>
		public ValueType ModifyDate
		{
			get { return m_ModifyDate; }
			set { m_ModifyDate = value; }
		}

		/// <summary>
		/// Get/Set the IsEditLocationatrribute - FALSE : Edit referential attributes /TRUE : Edit locational attributes.
		/// </summary>
		public bool IsEditLocational
		{
			get { return m_IsEditLocational; }
			set { m_IsEditLocational = value; }
		}

        /// <summary>
        /// Requires an edit model whose project is a QuadriProjectBase; with a null model or
        /// another project type the access throws.
        /// </summary>
        public QuadriFeatureSet CompleteFeatureSet { get { return ((QuadriProjectBase)m_EditModel.Project).GetCompleteFeatureSet(); } }
        public QuadriNetElementSet CompleteNetElementSet { get { return ((QuadriProjectBase)m_EditModel.Project).GetCompleteNetElementSet(); } }

        /**<
         * Editing line/grip properties
         * PrimaryPolylines : contain all lines to be render on the model
         * PrimaryFeatureIndices Contain the index of the corresponding materials/feature
         * PrimaryRenderPolyLineIndex : Contain mapping for Polyline vs index
         * PrimaryRenderPolyLineIDs : Contain mapping for scene graph
         */
        public PolyLineInfo PrimaryPolylines
        {
            // Lazily created static store; every FSM instance reads and changes the same
            // polylines.
            get { if (null == m_PrimaryPolylines) { m_PrimaryPolylines = new PolyLineInfo(); } return m_PrimaryPolylines; }
        }
        public Dictionary<ulong, ulong> PrimaryFeatureIndices
        {
            // Static map read by getPrimaryFeatureIndex and passed to showGrip; renderPrimaryLines
            // and stopEditMode empty it.
            get { if (null == m_PrimaryFeatureIndices) { m_PrimaryFeatureIndices = new Dictionary<ulong, ulong>(); } return m_PrimaryFeatureIndices; }
        }

        /**<
		  * Some convenient data for temporary fast implementation
		  */		
		public ValueType  ActiveMouseCoord { set { m_ActiveMouseCoord = value; } get { return m_ActiveMouseCoord; } }
		public Queue<Point3D> LastPickedCoords { set { m_LastPickedCoords = value; } get { return m_LastPickedCoords; } }
        public List<IntersectionData> LastIntersectedItems { set { m_LastIntersectedItems = value; } get { return m_LastIntersectedItems; } }
		#endregion

		#region Accessors
        /**<
		  * Accessors
		  */		
		public static bool IsEditMode { get { return (m_IsEditMode); } }

		/// <summary>
		/// [NEW] Get if the FSM is editing the historical version
		/// </summary>
		public  bool IsEditHistorical { get { return (m_IsEditHistorical); } }
		#endregion

		#region OverridableMethods
		public override  void OnPropertyChanged(string propName, object propValue){ }
		#endregion

		#region public_miscUtilities
		/// <summary>
		/// Highlighted objects are always cleared; drawn lines, grips and points are removed too
		/// only when clearAllDrawing is true.
		/// </summary>
		public virtual void clearHighLight(bool clearAllDrawing)
		{
			OsgEditionHelper.ClearHighLight();
			if(clearAllDrawing)
			{
				DrawingTool.clear();
			}
		}
        public virtual void clearHighLight()
        {
            clearHighLight(true);
        }
		/// <summary>
		/// Only net nodes are handled: their point gets a marker and the node is highlighted; any
		/// other object type leaves the display unchanged.
		/// </summary>
		public virtual void showHighLight(QuadriBaseObjectItem snapableObject)
		{
			QuadriNetNode node = snapableObject as QuadriNetNode;
			if(null != node)
			{
				ValueType p = Cyvovo.Novapoint.Core.Modeler.TopologyNetwork.Helper.GetPoint(node)	;
				drawHighLightPoint(p);
				OsgEditionHelper.HighLight(snapableObject, true);
				return ;
			}
		}		
		public virtual void showHighLight(ObjectInfo snapableObject)
		{
			showHighLight( snapableObject,true );
		}
		/// <summary>
		/// Highlights the object of the entry; with showPoint set, also marks the point (or points) it is
		/// reached at.
		/// </summary>
		public virtual void showHighLight(ObjectInfo snapableObject, bool showPoint)
		{
			if (null != snapableObject.refObjectItem)
			{
				OsgEditionHelper.HighLight(snapableObject.refObjectItem, true);
			}
			if (showPoint)
			{
				// Multiple positions each get a marker; with none or an empty list the single
				// Position is marked instead.
				if (null != snapableObject.Positions && snapableObject.Positions.Count > 0)
				{
					foreach (Point3D position in snapableObject.Positions)
					{
						drawHighLightPoint(position);
					}
				}
				else
				{
					drawHighLightPoint(snapableObject.Position);
				}
			}
		}

		/// <summary>
		/// Disabling also hides a tooltip that is already showing, while enabling shows nothing
		/// until ShowToolTip is called.
		/// </summary>
		public void EnableToolTip(bool enable)
		{
			OsgEditionHelper.EnableTooltip(enable);
			if(!enable)
			{
				OsgEditionHelper.HideTooltip();
			}
		}
		public void ShowToolTip(string msg)
		{
			OsgEditionHelper.HandleTooltip(msg);
		}
		public void HideToolTip()
		{
			OsgEditionHelper.HideTooltip();
		}
		public void resetQueriedData()
		{
		}
		public void addProcessInfoMsg(string msg)
		{
			// The logger is looked up for the declaring type of this method, which is FSM for
			// every subclass; the message is dropped when no logger is returned.
			IUserLog log = ApplicationBase.GetUserLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
			if ( log != null ) 	log.Info(msg);
		}

        public void enableSelectObjectContextMenu(bool enable)
        {
            // The same flag is passed for both selection switches, so they are always turned on or
            // off together.
            OsgEditionHelper.EnableSelection(enable , enable);
        }

		/// <summary>
		/// Replaces the mouse position in args with the last caught point, as if the user had
		/// clicked there; nothing changes when args is not an OSGParamArgs or no points were
		/// caught.
		/// </summary>
		public void simulateLastClickedPointArgs(FSMStateArgs args, LineString3D caughtPoints)
		{
			OSGParamArgs oArg = args as OSGParamArgs;
			if(caughtPoints != null && oArg != null && caughtPoints.Count > 0)
			{
				Point3D p = caughtPoints[caughtPoints.Count -1];
				oArg.MouseWorldCoords = p;
			}
		}
		/// <summary>
		/// Returns the position of the new command in the shared queue; it stays valid until a
		/// command before it is removed or the queue is cleared.
		/// </summary>
		public int addCommandToExcute(ICommand command)
		{
			Commands.Add(command);
			return Commands.Count -1 ;
		}
		/// <summary>
		/// RemoveAt shifts every later command down one position, so previously returned indices
		/// above index move down by one.
		/// </summary>
		public bool removeCommandToExcute(int index)
		{
			Commands.RemoveAt(index);
			return false ;
		}
		public void clearCommands()
		{
			Commands.Clear();
		}
		/// <summary>
		/// All queued commands run as one CompositeCommand inside a single data manager update.
		/// EndUpdate runs in finally so the update bracket closes even if execution throws; in that
		/// case clearCommands is skipped and the commands stay queued.
		/// </summary>
		public void excuteCommands()
		{
			CompositeCommand cc = new CompositeCommand(Commands);
			try
			{
				ApplicationBase.DataManager.BeginUpdate();
                Binder.Current.EditManager.Execute(cc);
			}
			finally
			{
				ApplicationBase.DataManager.EndUpdate();
			}
			clearCommands();
		}
		/// <summary>
		/// Returns null only for an empty queue; with a non-empty queue, an index at or past Count
		/// throws.
		/// </summary>
		public ICommand getCommand(uint commandIndex)
		{
			if(Commands.Count >0)
			{
				return Commands[(int)commandIndex] ;
			}
			return null ;
		}

		/// <summary>
		/// Render ids and feature indices are not touched here; renderPrimaryLines resets them on
		/// its next run.
		/// </summary>
		public void clearPrimaryEditingLines()
		{
            PrimaryPolylines.Clear();

			PrimaryRenderPolyLineIndex.Clear();
			PrimaryRenderPolyLineRunningIndex = -1;
		}

		/// <summary>
		/// Rebuilds the map from render order to line index, skipping empty lines. Example: lines
		/// with point counts 3, 0, 2 and Index 0, 1, 2 give entries 0→0 and 1→2.
		/// </summary>
		public void refreshPrimaryRenderPolyLineIndex()
		{
			PrimaryRenderPolyLineIndex.Clear();
			PrimaryRenderPolyLineRunningIndex = -1;
			int i = PrimaryPolylines.Count;
			for(int j = 0; j < i; j ++)
			{
				LineInfo l = PrimaryPolylines[j]; 
				if( l.Count > 0 )
				{
					PrimaryRenderPolyLineRunningIndex ++; 
					int k = PrimaryRenderPolyLineRunningIndex;
					if(  k != -1)
					{
						PrimaryRenderPolyLineIndex.Add(k,l.Index );
					}
				}
			}
		}

		/// <summary>
		/// The store is rebuilt to mirror the current parts; a null ref link or null part set
		/// leaves the existing lines untouched.
		/// </summary>
		public void updatePrimaryEditingLines(QuadriRefLink refLink, double minZ, double maxZ)
		{
			if( null != refLink)
			{
				QuadriRefLinkPartSet refLinkParts = refLink.GetRefLinkParts() ;
				if ( null != refLinkParts)
				{
					clearPrimaryEditingLines();
					int j = refLinkParts.Count;
                    int i = 0;
					for(;i < j; i++)
					{
						updatePrimaryEditingLine(refLinkParts.GetItem(i), minZ, maxZ) ;
					}
				}
			}
		}

		/// <summary>
		/// Adds the stretch of its ref link that the part runs along to the primary polylines, numbered after the
		/// part and holding its port numbers. A point without a height is put at maxZ, on top of the view's scene.
		/// </summary>
		public void updatePrimaryEditingLine(QuadriRefLinkPart refLinkPart, double minZ, double maxZ)
		{
			List<Point3DInfo> points = new List<Point3DInfo>();
			foreach (double[] point in refLinkPart.RefLink.GetPoints(refLinkPart.StartPort.Location, refLinkPart.EndPort.Location))
			{
				// Example: with maxZ 50, the point [10, 20, NaN] becomes (10, 20, 50) flagged as
				// having no defined height, as does a two-value point [10, 20].
				bool isZDefined = point.Length > 2 && !double.IsNaN(point[2]);
				points.Add(new Point3DInfo(point[0], point[1], isZDefined ? point[2] : maxZ, isZDefined));
			}
			// The line's Index is its position at the time it is added, so Index matches its
			// position while lines are only appended.
			PrimaryPolylines.Add(new LineInfo(PrimaryPolylines.Count, refLinkPart.RefLinkPartNumber, points,
				refLinkPart.StartPort.PortNumber, refLinkPart.EndPort.PortNumber));
			// The render index is rebuilt after each added line, so it always covers the lines
			// added so far.
			refreshPrimaryRenderPolyLineIndex();
		}

		/// <summary>
		/// Puts the point into the primary polyline of the given number, before its point at pointIndex (after its
		/// last point for the index past it).
		/// </summary>
		public bool insertPointToPrimaryEditingLines(ValueType point, int lineNumber, int pointIndex)
		{
			// point must hold a Point3D, otherwise the unboxing cast throws; the inserted point is
			// flagged as having a defined height.
			LineInfo line = PrimaryPolylines.GetLineByNumber(lineNumber);
			if (null == line)
			{
				return false;
			}
			line.Insert(pointIndex, new Point3DInfo((Point3D)point, true));
			return true;
		}

		/// <summary>
		/// Remove the given grip from the Primary polylines and keep consist the indexed polylines to be render on the model.
		/// </summary>
		public bool removePointFromPrimaryEditingLines(int lineNumber, int pointIndex)
		{
			// Linear scan for the first line whose Number matches; Number is the ref link part
			// number, not the position in the store.
			int i = 0;
			int j = PrimaryPolylines.Count;
			for(;i < j && PrimaryPolylines[i].Number != lineNumber; i ++);
			if( i != j)
			{
				// An out-of-range pointIndex throws from RemoveAt here, after the line has been
				// found.
				PrimaryPolylines[i].RemoveAt(pointIndex);
                return true ;
			}
            return false;
		}

		/// <summary>
		/// A null source set leaves the existing backup unchanged. Otherwise the previous backup
		/// set is disposed and replaced with copies in source order, which rollbackFeatures relies
		/// on.
		/// </summary>
		protected void backupFeature(QuadriModel sourceModel, QuadriFeatureSet sourceFeatureSet)
		{
			if (sourceFeatureSet != null)
			{
				if(null == m_BackupModel)
				{
				// The backup model reuses the source project's CRS and catalogue identifiers so
				// copied features fit its schema.
				string backupModelName = sourceModel.Name + "-" + "Backup";
				FeatureCatalogueInfo catalogue = ((QuadriProjectBase)sourceModel.Project).FeatureCatalogue;
				QuadriProjectCreateArgs args = new QuadriProjectCreateArgs((ICrsData)((QuadriProjectBase)sourceModel.Project).CRS,catalogue.PersistentId,catalogue.Owner,catalogue.Producer);
				m_BackupModel = QuadriModel.CreateTemporary(backupModelName, args);
				}
				clearBackupData();

				m_backupFeatureSet = ((QuadriProjectBase)m_BackupModel.Project).GetEmptyFeatureSet();

				int k = sourceFeatureSet.Count;
				for(int i = 0 ; i < k ; i ++)
				{
					m_backupFeatureSet.CreateFeatureCopy(sourceFeatureSet.GetItem(i));
				}				
			}
		}
		
		/// <summary>
		/// Disposes the backup set and clears the field; the temporary backup model itself is kept
		/// for reuse.
		/// </summary>
		protected void clearBackupData()
		{
            QuadriFeatureSet d = m_backupFeatureSet;
            if(null != d)
            {
                d.Dispose(); 
			    m_backupFeatureSet = null;
            }
		}
		/// <summary>
		/// Runs only when both sets exist and have the same count, pairing features by position.
		/// The backup is kept, so the same state can be restored again.
		/// </summary>
		protected void rollbackFeatures(QuadriModel sourceModel, QuadriFeatureSet targetFeatureSet)
		{
			if ( null != m_backupFeatureSet && null != targetFeatureSet )
			{
				if( m_backupFeatureSet.Count  == targetFeatureSet.Count )
				{
					// The replacements happen inside one model update; EndUpdate in finally closes
					// it even after an error.
					sourceModel.BeginUpdate();
					try
					{
						for(int i = 0 ; i < targetFeatureSet.Count ; i ++)
						{
							targetFeatureSet.GetItem(i).ReplaceFeature(m_backupFeatureSet.GetItem(i)) ;
						}
					}
					catch(Exception exp)
					{
						MessageBox.Show(exp.Message);
					}
					finally
					{
						sourceModel.EndUpdate();
					}
				}
			}
		}


		/// <summary>
		/// Recursively records each drawing rule node's Enabled state and the Visible state of its
		/// drawing object groups. Dictionary.Add throws on a key already present, so this must run
		/// against an empty store, which showOnlyNetElements checks.
		/// </summary>
		private void keepCurrentRuleNodeStatus(IRuleNode ruleNode, RenderManager renderManager)
		{
            DrawingRuleTreeNode drn = ruleNode as DrawingRuleTreeNode;
           DrawingList m_drawingList = renderManager.DrawingList;
			 if (drn != null)
             {
				RuleNodesStatus.Add(drn, drn.Enabled) ;
				if (drn.RenderHandlers != null) 
				{
					foreach(RenderHandlerProxy renderHandler in drn.RenderHandlers) 
					{
						DrawingObjects drawingObjects = m_drawingList.FindObjectsForRenderHandler(renderHandler);
						if (drawingObjects != null) 
						{
							RuleNodesStatus.Add(drawingObjects, drawingObjects.Visible);
						}
					}
				}
  			}
			// Children of every node are visited, including nodes that are not drawing rule nodes.
			foreach (IRuleNode ruleNode2 in ruleNode.Children)
			{
				this.keepCurrentRuleNodeStatus(ruleNode2, renderManager);
			}

		}
		

		/// <summary>
		/// Writes back only the states recorded by keepCurrentRuleNodeStatus; nodes or groups with
		/// no entry keep their current state.
		/// </summary>
		private void restoreRuleNodeStatus(IRuleNode ruleNode, RenderManager renderManager)
		{
			if (ruleNode != null)
			{
				DrawingRuleTreeNode drn = ruleNode as DrawingRuleTreeNode;
				DrawingList m_drawingList = renderManager.DrawingList;
				if (drn != null) 
				{
					// Marks drawing list visibility as dirty so the render manager picks up the
					// restored states.
					renderManager.DrawingListVisibilityDirty = true;
					if(RuleNodesStatus.ContainsKey(drn))
					{
						drn.Enabled = RuleNodesStatus[drn];
					}
					if (drn.RenderHandlers != null) 
					{
						foreach(RenderHandlerProxy renderHandler2 in drn.RenderHandlers) 
						{
							DrawingObjects drawingObjects = m_drawingList.FindObjectsForRenderHandler(renderHandler2);
							if (drawingObjects != null && RuleNodesStatus.ContainsKey(drawingObjects)) 
							{
								drawingObjects.Visible = RuleNodesStatus[drawingObjects];
							}
						}
					}
				}
				foreach (IRuleNode ruleNode2 in ruleNode.Children)
				{
					this.restoreRuleNodeStatus(ruleNode2, renderManager);
				}
			}
		}

		#endregion

		#region utilities
		/// <summary>
		/// True only when the port is linked to another port that belongs to a net element.
		/// </summary>
		private bool hasConnection(QuadriPort port)
		{
			if( null != port ) 
			{
				if(null != port.ConnectedPort && null != port.ConnectedPort.NetElement )
				{
					return (true) ;
				}
			}
			return false;
		}
		/// <summary>
		/// When a ref link part is edited, removing its parent ref link also counts.
		/// </summary>
		private void OnObjectsRemoved(object sender, ObjectModelEventArgs e)
		{
            var editedItem = EditItem as QuadriBaseObjectItem;
            QuadriRefLinkPart linkPart = EditItem as QuadriRefLinkPart;
            if (null != linkPart) { editedItem = linkPart.RefLink; }

            if ( IsActive && null != e && null != editedItem)
			{
				if(e.SelectableObjectCollection.Contains(editedItem) || e.SelectableObjectCollection.Contains(this.EditItem))
				{
                    // The handler detaches itself before notifying the machine, so a removal is
                    // reported at most once for this instance.
                    ApplicationBase.DataManager.ObjectsRemoved -= OnObjectsRemoved;
					Consume("ObjectsRemoved", null);
				}
			}
		}
		/// <summary>
		/// Unlike removal, update notifications keep arriving for as long as the machine is
		/// subscribed and active.
		/// </summary>
		private void OnObjectsUpdated(object sender, ObjectModelEventArgs e)
		{
			if ( IsActive && null != e && null != EditItem )
			{
				if(e.SelectableObjectCollection.Contains((IObjectBase)this.EditItem))
				{
					Consume("ObjectsUpdated", null);
				}
			}
		}

		private Dictionary<object, bool> RuleNodesStatus 
		{
			get { if ( null == m_ruleNodesStatus ) { m_ruleNodesStatus = new Dictionary<object, bool>(); } return m_ruleNodesStatus; }
		}

		private List<ICommand> Commands
		{
			get { if ( null == m_commands ) { m_commands = new List<ICommand>() ; } return m_commands; }
		}
		/// <summary>
		/// Lazily created static map from render order to line Index;
		/// refreshPrimaryRenderPolyLineIndex fills it.
		/// </summary>
		private Dictionary<int, int> PrimaryRenderPolyLineIndex { get {
			if(null == m_PrimaryRenderPolyLineIndex ) { m_PrimaryRenderPolyLineIndex = new Dictionary<int, int>() ; }
			return m_PrimaryRenderPolyLineIndex; }
		}
		/// <summary>
		/// Static map from polyline position in PrimaryPolylines to the render id returned by the
		/// drawing tool.
		/// </summary>
		private Dictionary<int, ulong> PrimaryRenderPolyLineIDs 
        {
            get { if (null == m_PrimaryRenderPolyLineIDs) { m_PrimaryRenderPolyLineIDs = new Dictionary<int, ulong>(); } return m_PrimaryRenderPolyLineIDs; }
        }

		#endregion

        #region Methods2
        /// <summary>
        /// Redraws every line with at least two points and records its render id under its
        /// position. Lines that fail to draw (ulong.MaxValue) get no id, and k counts only lines
        /// that were drawn.
        /// </summary>
        public void renderPrimaryLines()
		{ 
			PrimaryFeatureIndices.Clear();

            DrawingTool.clear();
			PrimaryRenderPolyLineIDs.Clear();
            int k = -1;
			int i = PrimaryPolylines.Count;
			for (int j = 0; j < i; j ++)
            {
                LineInfo poly = PrimaryPolylines[j];
				if( null != poly && poly.Count > 1 )
				{
					ulong oid = DrawingTool.polyline(LastValidOsgArgs, PrimaryPolylines[j].CreateLine(), Color.FromArgb(255,30,30,30),true);

					if (oid != ulong.MaxValue)
					{
						PrimaryRenderPolyLineIDs[j] = oid;
						k ++ ;
						DrawingTool.setLineStyle(LastValidOsgArgs, (uint) k, 0xF0F0);	
					}
				}
			}
		}

		public void renderPrimaryEditingLines()
		{
			// Lines are drawn first and grips after, both through the last valid OSG arguments.
			renderPrimaryLines();
			DrawingTool.showGrip(LastValidOsgArgs, PrimaryFeatureIndices);
		}

		/// <summary>
		/// Takes a snapshot of the rule tree states, hides the whole tree, then shows each rule
		/// node that matches a net element. It does nothing without an active graphical window or
		/// when a snapshot is already held, so a second call cannot overwrite the saved original
		/// states with hidden ones.
		/// </summary>
		public void showOnlyNetElements()
		{
            RenderManager renderManager = null;

			GraphicalWindow gw = ApplicationBase.Instance.UI.WindowManager.FindActiveWindow() as GraphicalWindow;
            if (null != gw)
            {
                renderManager = gw.RenderManager;

                IRuleNode ruleNodeRoot = renderManager.DrawingRuleTree.Root;

                if (RuleNodesStatus.Count <= 0)
                {
                    keepCurrentRuleNodeStatus(ruleNodeRoot, renderManager);
                    renderManager.SetNodeVisible(ruleNodeRoot, false, true);

                    QuadriNetElementSet netEleSet = CompleteNetElementSet;
                    if (netEleSet != null)
                    {
                        for (int k = 0; k < netEleSet.Count; k++)
                        {
                            QuadriNetElementItem pid = netEleSet.GetItem(k);
                            if (null != pid)
                            {
                                List<IRuleNode> list = new List<IRuleNode>();
                                // Evaluate fills the list with the rule nodes that apply to this
                                // net element.
                                ruleNodeRoot.Evaluate(pid, list);
                                foreach (IRuleNode ruleNode in list)
                                {
                                    renderManager.SetNodeVisible(ruleNode, true, false);
                                }
                            }
                        }
                    }
                }

            }
		}

		/// <summary>
		/// Restores the snapshot and empties the store, so the next showOnlyNetElements call takes
		/// a fresh snapshot; without an active graphical window the snapshot is kept.
		/// </summary>
		public void restorePlanWindowDisplay()
		{
			QuadriNetElementSet m_completeNetElementSet = CompleteNetElementSet;
			GraphicalWindow gw = ApplicationBase.Instance.UI.WindowManager.FindActiveWindow() as GraphicalWindow;
			if (null == gw)
			{
				return;
			}

			RenderManager renderManager = gw.RenderManager;
			IRuleNode ruleNodeRoot = renderManager.DrawingRuleTree.Root;
            if (RuleNodesStatus.Count > 0)
            {
                restoreRuleNodeStatus(ruleNodeRoot, renderManager);
                RuleNodesStatus.Clear();
            }
		}
		
		public void startEditMode()
		{
			// Sets the static flag read through IsEditMode, shared by all instances.
			m_IsEditMode = true;
		}		
		
		public unsafe void stopEditMode()
		{
			PrimaryFeatureIndices.Clear();

			// The "CAD" cache is reached through a raw pointer; a null result skips the reset.
			ModelCache* m_modelCache = (ModelCache*)OSGParamArgs.getModelCache("CAD");
			if (m_modelCache != null) 
			{
				ClearModelCache(m_modelCache);
			}  
            // Grips, lines and highlights are removed before the polyline store is emptied and the
            // static edit flag cleared.
            DrawingTool.clear();
            clearPrimaryEditingLines();
            m_IsEditMode = false;
        }		
		
		/// <summary>
		/// A part can be edited only when it has no EndDate, that is, it is still current.
		/// </summary>
		public bool canEdit(QuadriRefLinkPart refLinkPart)
		{
			if(null == refLinkPart)
			{
				return false ;
			}

			// under data review mode, all feature can be edit since this is not part of Workflow edit mode
            if (IsEditHistorical) { return (true); }

            return (null == refLinkPart.EndDate);
		}

		/// <summary>
		/// Blocks the calling thread for 500 ms; on the UI thread the window does not respond
		/// meanwhile.
		/// </summary>
		public void sleep()
		{
		  System.Threading.Thread.Sleep(500);
		}
		
		/// <summary>
		/// Starts from 0, so with no lines or only non-positive numbers it returns 0. Example:
		/// lines numbered 3, 7, 5 give 7.
		/// </summary>
		public int findParentHightestRefLinkPartNumber()
		{
			int max = 0;
			for (int j = 0; j < PrimaryPolylines.Count; j++)
			{
				if (PrimaryPolylines[j].Number > max)
				{
					max = PrimaryPolylines[j].Number;
				}
			}
			return (max);
		}

		public void ensureCanActive  ()
		{
			// Only an OSG window gets the focus; any other active window is left alone.
			OsgWindow w = ApplicationBase.Instance.UI.WindowManager.FindActiveWindow() as OsgWindow;
			if ( null != w )
			{
				w.Focus() ;
			}
		}

        /// <summary>
        /// Appends the locational attributes label only for a ref link that has a parent object and
        /// a non-zero topology level; otherwise returns an empty string.
        /// </summary>
        public string getAdditionalSnapObjectText(ObjectInfo snapableObject)
        {
            if(null != snapableObject)
            {
                var link = snapableObject.refObjectItem as QuadriRefLink;

                if (null != link)
                {
                        if(null != snapableObject.parentObjectItem && link.TopologyLevel != 0)
                        {
                            return " " + Resources.DashLocationalAttributes;
                        }
                }
            }
            return "";
        }

		/// <summary>
		/// Returns -1 when the object id has no entry; the stored value is narrowed from ulong to
		/// int.
		/// </summary>
		public int getPrimaryFeatureIndex(ulong objectId)
		{
			if(null == PrimaryFeatureIndices)
			{
				return (-1);
			}

			if( 0 == PrimaryFeatureIndices.Count)
			{
				return (-1);
			}

			if( ! PrimaryFeatureIndices.ContainsKey(objectId))
			{
				return (-1);
			}

			return (int) PrimaryFeatureIndices[objectId];
		}

		/// <summary>
		/// With exactly one polyline any object id maps to 0. Otherwise it chains object id to
		/// feature index to render order, returning -1 when a step has no entry.
		/// </summary>
		public int getPrimaryPolyLineIndex(ulong objectId)
		{
			if( null == PrimaryRenderPolyLineIndex )
			{
				return (-1);
			}

            if (PrimaryPolylines.Count == 1) { return 0; } // that is a single polyline
			int index = getPrimaryFeatureIndex(objectId);

             if(!PrimaryRenderPolyLineIndex.ContainsKey(index)) { return (-1); }
			
            return (int) PrimaryRenderPolyLineIndex[index];
		}

		/// <summary>
		/// Example: object id 42 → feature index 2 → render index entry for 2 → render id stored
		/// under that key. ulong.MaxValue is returned when no id is found, the same value the
		/// drawing tool returns for a failed polyline.
		/// </summary>
		public ulong getPrimaryPolyLineRenderID(ulong objectId)
		{
			int polyIndex = this.getPrimaryPolyLineIndex(objectId);
			if( ! PrimaryRenderPolyLineIDs.ContainsKey(polyIndex) )
			{
				return ulong.MaxValue;
			}
            return (PrimaryRenderPolyLineIDs[polyIndex]);
		}

        /// <summary>
        /// Empties a view's cache of drawn model objects, so the next drawing builds them anew.
        /// </summary>
        private static unsafe void ClearModelCache(ModelCache* modelCache)
        {
            modelCache->ObjectCount = 0;
            // Raising the version lets code that compares cache versions see that the contents
            // have changed.
            modelCache->Version++;
        }

        /// <summary>
        /// Draws two markers at the same point, size 10 in yellow and size 16 in red, through the
        /// last valid OSG arguments.
        /// </summary>
        public void drawHighLightPoint(ValueType point)
        {
            Color borderColor = Color.Yellow;
            DrawingTool.point(LastValidOsgArgs, point, 10, borderColor, true);

            Color fillColor = Color.Red;
            DrawingTool.point(LastValidOsgArgs, point, 16, fillColor, true);
        }
        #endregion
        #endregion
    }
}
