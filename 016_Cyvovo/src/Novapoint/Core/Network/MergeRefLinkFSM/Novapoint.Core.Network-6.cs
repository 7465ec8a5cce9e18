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
		
		// The check passes the part's native RefLinkPartSet pointer to the overload that takes it.
		unsafe
		{
			nvdb.RefLinkPartSet* refLinkPartSet = (nvdb.RefLinkPartSet*)refLinkPart.GetRefLinkPartSetPtr();
			return isValidRefLinkPart(refLinkPartSet);
		}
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
	}

	
	internal class SelectingSourceRefLinkState : FSMRegularState
	{
		/// <summary>
		/// Default constructor
		/// </summary>
		public SelectingSourceRefLinkState() : base("SelectingSourceRefLinkState") {}
	}

	
	internal class MergingRefLinksState : FSMRegularState
	{
		/// <summary>
		/// Default constructor
		/// </summary>
		public MergingRefLinksState() : base("MergingRefLinksState") { }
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
