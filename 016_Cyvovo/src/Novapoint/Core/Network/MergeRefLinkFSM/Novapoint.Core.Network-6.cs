namespace Cyvovo.Novapoint.Core.Network.MergeRefLinkFSM
{
	using System;
	using System.Windows.Forms;
	using System.Collections.Generic;
	using System.Resources;
	using Cyvovo.Core.Application;
	using Cyvovo.Core.Model;
	using Cyvovo.Core.Selection;
	using Cyvovo.Novapoint.Core.Modeler.TopologyNetwork;
	using IApplication = Cyvovo.Core.Application.EnvironmentBase;
	

	#region	Generated code
	
#region	Contract Header for class: FSM
	
/// <summary>
/// Merge machine for two reference link parts: a target that is kept and a source merged into it,
/// with states loaded from MergeRefLinkFSM.gv.
/// </summary>
public class FSM : OsgEditingBaseFSM.FSM
	{
		#region Variables
		
		
		
		QuadriRefLinkPart mTargetRefLinkPart;
		QuadriRefLinkPart mSourceRefLinkPart;

		
		#endregion
		#region Constructor
		
	public FSM ( Cyvovo.Core.Model.IModel model,
					Cyvovo.Core.Model.IObjectItem editItem, 
					ValueType modifyDate)
		: base( model, 
				editItem,
				modifyDate)
	{
		
		// The flag is set only after init completes, so any exception from init disposes the
		// half-built machine before rethrowing.
		bool lbInContract = false;
		try
		{
			ActiveMouseCoord = null;
			LastPickedCoords = null;
			init();
			lbInContract = true;
		}
		finally
		{
			if (false == lbInContract)
			{
				this.Dispose(true);
			}
		}
		
	}

	public FSM ( Cyvovo.Core.Model.IModel model,
					Cyvovo.Core.Model.IObjectItem editItem, 
					ValueType modifyDate,
					ValueType activeMouseCoord,
					Queue<Cyvovo.Core.Math.Point3D> lastPickedCoords)
		: base( model, 
				editItem,
				modifyDate)
	{
		
		bool lbInContract = false;
		try
		{
			ActiveMouseCoord = activeMouseCoord;
			LastPickedCoords = lastPickedCoords;
			init();
			lbInContract = true;
		}
		finally
		{
			if (false == lbInContract)
			{
				this.Dispose(true);
			}
		}
		
	}
		#endregion
		#region Properties
		
	public QuadriRefLinkPart TargetRefLinkPart
	{
		get {return mTargetRefLinkPart;}
		set {mTargetRefLinkPart = value;}
	}
	
	public QuadriRefLinkPart SourceRefLinkPart
	{
		get {return mSourceRefLinkPart;}
		set {mSourceRefLinkPart = value;}
	}
	
	
		#endregion
		#region External Methods
		
	#endregion
		#region Method Overrides
		
	
		/// <summary>
		/// Setting the gvFile property reloads the state graph from the named file; other
		/// properties are ignored.
		/// </summary>
		public override void OnPropertyChanged ( string propName,
			object propValue)
	{
			if(propName == "gvFile")
			{
				LoadFromGv(propValue as string);
			}
	}
		
	/// <summary>
	/// Clears both picked parts and pending commands so the next run starts with no leftover
	/// selection.
	/// </summary>
	public override void clearEditing()
	{
	
			
		mSourceRefLinkPart = null;
		mTargetRefLinkPart = null;
		clearCommands();
		EnableToolTip(false);
		enableSelectObjectContextMenu(true);
		restorePlanWindowDisplay();
		
		// The drawing tool is cleared only outside edit mode.
		if(IsEditMode == false)
		  DrawingTool.clear();
			
		
	}
		#endregion
		#region Internal Methods
		
	/// <summary>
	/// A null part is rejected before its native set pointer is read, since dereferencing it would
	/// fail.
	/// </summary>
	public bool isValidRefLinkPart(QuadriRefLinkPart refLinkPart)
	{
		
		if (null == refLinkPart)
		{
			return false;
		}
		
		// The part's native set is only a handle in this tree: the part is checked through its
		// wrapper, a part of a link still in the model that may be edited.
		return Helper.IsAlive(refLinkPart.RefLink) && !refLinkPart.IsReadOnly;
	}
	
		#endregion
		#region Private Methods
		
protected void init()
{ 
    // ensureCanActive runs before anything else so a machine that cannot start fails before the
    // graph file is loaded.
    ensureCanActive();
    mTargetRefLinkPart = null;
	mSourceRefLinkPart = null;
    
    
    {
    
			IApplication lApp = ApplicationBase.Instance.Environment;
			// The graph file is resolved against the application path, so it must be shipped under
			// Configuration\FSMs.
			String gvFile = EnvironmentBase.AppPath + @"\Configuration\FSMs\MergeRefLinkFSM.gv";
			
			LoadFromGv(gvFile);
		}
}
		#endregion
#region Contract Filler for State Factory class
#endregion
#region Contract Filler for FSM class
#endregion
	}//class FSM
#endregion
#endregion
}//namespace
	
namespace Cyvovo.Novapoint.Core.Network.MergeRefLinkFSM
{
	using System;
	using System.Windows.Forms;
	using System.Collections.Generic;
	using System.Resources;
	using Cyvovo.Core.Application;
	using Cyvovo.Core.Model;
	using Cyvovo.Core.FSM;
	using Cyvovo.Novapoint.Core.Modeler.TopologyNetwork;
	using Cyvovo.Core.Selection;
	

	#region	Generated code

	internal class StartState : FSMStartState
	{	
		/// <summary>
		/// Default constructor
		/// </summary>
		public StartState() : base("MergeRefLink StartState") {}

		/// <summary>
		/// Takes the first two selected parts as the target and the source; with both, the merge goes on.
		/// </summary>
		protected override void ExecuteAction(FSMStateArgs args)
		{
			FSM myFSM = this.FSM as FSM;
			if (null != myFSM)
			{
				List<QuadriRefLinkPart> parts = new List<QuadriRefLinkPart>(System.Linq.Enumerable.OfType<QuadriRefLinkPart>(SelectManager.Instance.CurrentSelection.AllObjectItems));
				myFSM.TargetRefLinkPart = parts.Count > 0 && myFSM.isValidRefLinkPart(parts[0]) ? parts[0] : null;
				myFSM.SourceRefLinkPart = parts.Count > 1 && myFSM.isValidRefLinkPart(parts[1]) ? parts[1] : null;
				if (null != myFSM.SourceRefLinkPart && null != myFSM.TargetRefLinkPart)
				{
					myFSM.Consume("SourceSelected", args);
				}
				else
				{
					myFSM.ShowToolTip(null == myFSM.TargetRefLinkPart ? Resources.SelectFirstSegment : Resources.SelectSecondSegmentToSew);
				}
			}
		}
	}

	
	internal class SelectingSourceRefLinkState : FSMRegularState
	{
		/// <summary>
		/// Default constructor
		/// </summary>
		public SelectingSourceRefLinkState() : base("SelectingSourceRefLinkState") {}

		/// <summary>
		/// The part a pick hits becomes the target, or, once there is one, the source; with both, the merge goes on.
		/// </summary>
		protected override unsafe void ExecuteAction(FSMStateArgs args)
		{
			FSM myFSM = this.FSM as FSM;
			Cyvovo.Novapoint.Core.UI.OSGParamArgs osgArgs = args as Cyvovo.Novapoint.Core.UI.OSGParamArgs;
			if (null == myFSM || null == osgArgs)
				return;
			QuadriRefLinkPart picked = null;
			bool isLocationalGeometry = false;
			if (OsgEditionHelper.GetIntersectRefLinkPart(osgArgs.IntersectionInfo.IntersectedFeatures, ref picked, &isLocationalGeometry) && myFSM.isValidRefLinkPart(picked))
			{
				if (null == myFSM.TargetRefLinkPart)
					myFSM.TargetRefLinkPart = picked;
				else if (!picked.Equals(myFSM.TargetRefLinkPart))
					myFSM.SourceRefLinkPart = picked;
			}
			if (null != myFSM.TargetRefLinkPart && null != myFSM.SourceRefLinkPart)
				myFSM.Consume("SourceSelected", args);
			else
				myFSM.ShowToolTip(null == myFSM.TargetRefLinkPart ? Resources.SelectFirstSegmentAgain : Resources.SelectSecondSegmentAgain);
		}
	}

	
	internal class MergingRefLinksState : FSMRegularState
	{
		/// <summary>
		/// Default constructor
		/// </summary>
		public MergingRefLinksState() : base("MergingRefLinksState") { }

		/// <summary>
		/// Parts of one link that meet wait for the merge to be confirmed; any other source is dropped.
		/// </summary>
		protected override void ExecuteAction(FSMStateArgs args)
		{
			FSM myFSM = this.FSM as FSM;
			if (null == myFSM)
				return;
			QuadriRefLinkPart target = myFSM.TargetRefLinkPart, source = myFSM.SourceRefLinkPart;
			if (target.RefLink.NetElementId == source.RefLink.NetElementId
				&& (target.EndPort.Location == source.StartPort.Location || source.EndPort.Location == target.StartPort.Location))
			{
				myFSM.ShowToolTip(Resources.EnterToFinishMerge);
				return;
			}
			myFSM.SourceRefLinkPart = null;
			myFSM.ShowToolTip(Resources.MergeRefLinkParts_SourceMustBeEndRefLinkPart);
			myFSM.Consume("InvalidSource", args);
		}
	}

	
	internal class CommittingCommandState : FSMRegularState
	{
		/// <summary>
		/// Default constructor
		/// </summary>
		public CommittingCommandState() : base("CommittingCommandState") { }

		/// <summary>
		/// This function is executed when the FSM enters the state: CommittingCommandState
		/// </summary>
	protected override void ExecuteAction(FSMStateArgs args)
	{
		FSM myFSM =  this.FSM as FSM;
		if (null != myFSM)
		{
			myFSM.restorePlanWindowDisplay();
			// Selection is cleared before the command runs so no stale pick points at a part the
			// merge changes.
			SelectManager.Instance.ClearCurrentSelection();
			// Argument order matters: target first, source second.
			myFSM.addCommandToExcute(new MergeRefLinkPartCommand(myFSM.TargetRefLinkPart, myFSM.SourceRefLinkPart));
			myFSM.excuteCommands();
			myFSM.ShowToolTip(Resources.FinishMerge);
			// The sleep keeps the finish tooltip on screen for a moment before the machine moves
			// on.
			myFSM.sleep();
			myFSM.Consume("continue", null);
			
		}
	}
	}

	
	internal class ShowErrorMsgState : FSMRegularState
	{
		/// <summary>
		/// Default constructor
		/// </summary>
		public ShowErrorMsgState() : base("ShowErrorMsgState") { }

		/// <summary>
		/// This function is executed when the FSM enters the state: ShowErrorMsgState
		/// </summary>
	protected override void ExecuteAction(FSMStateArgs args)
	{
		FSM myFSM =  this.FSM as FSM;
		if( null != myFSM )
		{
			// Only forwards to the next state; no message is shown here.
			myFSM.Consume("continue", null);
		}
	}
	}

	
	internal class ExitMergeState : FSMFinalState
	{
		/// <summary>
		/// Default constructor
		/// </summary>
		public ExitMergeState() : base("ExitMergeState")	{ }

		/// <summary>
		/// This function is executed when the FSM enters the state: ExitMergeState
		/// </summary>
	protected override void ExecuteAction(FSMStateArgs args)
	{
		FSM myFSM =  this.FSM as FSM;
		
		if( null != myFSM )
		{
			myFSM.clearEditing();
		}
	}
	}
	
		#endregion
}
