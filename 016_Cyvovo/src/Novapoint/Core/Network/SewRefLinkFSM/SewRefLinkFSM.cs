/*
 * Tool that sews several selected reference links into one. The start state collects the selected
 * links once. The sewing state checks that every link part has a start date and that
 * Helper.CanSewRefLinks accepts the set. The committing state runs a SewRefLinkCommand and logs
 * how many parts moved from which link to which. Each outcome is passed on as an event name, and
 * SewRefLinkFSM.gv supplies the graph these events move through. The final state clears the
 * editing data and restores the plan window.
 */
using System;
using System.Collections.Generic;
using Cyvovo.Core.FSM;
using Cyvovo.Novapoint.Core.UI;
using Cyvovo.Novapoint.Core.Modeler.TopologyNetwork;
using Cyvovo.Core.Math;
using Cyvovo.Core.Application;
using Cyvovo.Core.Model;
using Cyvovo.Core.UI.ObjectRenderSystem;
using OsgWindow = Cyvovo.Novapoint.Core.UI.OSG.OsgWindow;
using System.Windows.Forms;

namespace Cyvovo.Novapoint.Core.Network.SewRefLinkFSM
{
    using NetworkResMgr = Cyvovo.Novapoint.Core.Network.Resources;

    public class FSM : Cyvovo.Novapoint.Core.Network.OsgEditingBaseFSM.FSM 
	{
		/// <summary>
		/// True from init until the first Reset, which is the only Reset passed on to the base
		/// machine.
		/// </summary>
		public bool m_IsInitial;
		List<QuadriRefLink> m_RefLinks;

		PolyLineInfo m_SecondPolylines; 
		ValueType	 m_PickedPointInWorldUnit;
		/// <summary>
		/// Filled by the report step with the number of parts that belonged to links no longer
		/// alive after sewing.
		/// </summary>
		int			 m_AddingRefLinkPartCount;
		bool		 m_AllowNodesBetweenRefLinkParts;

		public FSM(IModel model, IObjectItem editItem,ValueType modifyDate, bool allowNodesBetweenRefLinkParts)
			:
			base(model, editItem, modifyDate)
		{
            ActiveMouseCoord = null;
			// The flag is handed unchanged to the SewRefLinkCommand at commit time.
			m_AllowNodesBetweenRefLinkParts = allowNodesBetweenRefLinkParts;
            init();
		}

		public List<QuadriRefLink> RefLinks
		{
			get{return m_RefLinks;}			
		}

		
		public PolyLineInfo SecondPolylines
		{
			get{return m_SecondPolylines;}
			set{m_SecondPolylines = value;}
		}

        public bool AllowNodesBetweenRefLinkParts
		{ 
			get{ return m_AllowNodesBetweenRefLinkParts;} 
			set{ m_AllowNodesBetweenRefLinkParts = value;} 
		}

		public ValueType PickedPoint 
		{ 
			get{ return m_PickedPointInWorldUnit;} 
			set{ m_PickedPointInWorldUnit = value;}
		}
		
		public int AddingRefLinkPartCount
		{ 
			get{ return m_AddingRefLinkPartCount;} 
			set{ m_AddingRefLinkPartCount = value;} 
		}

		public override void OnPropertyChanged(string propName,object propValue)
		{
			if (propName == "gvFile")
			{
				LoadFromGv(propValue as string);
			}
		}

		public override void Reset(FSMStateArgs envArgs)
		{
			// Later resets are ignored, so the collected link list and the other fields survive
			// them.
			if (m_IsInitial)
			{
				m_IsInitial = false;
				base.Reset(envArgs);
			}
		}

		public override void clearEditing()
		{
			m_SecondPolylines = null;
			m_PickedPointInWorldUnit = null;
			clearCommands();

            ShowToolTip("");
            EnableToolTip(false);
			enableSelectObjectContextMenu(true);
			restorePlanWindowDisplay();
            
			// The drawing tool is cleared only outside edit mode.
			if (!FSM.IsEditMode)
			{
				DrawingTool.clear();
			}

		}

		protected void init()
		{
            ensureCanActive();
			// Set here so the first Reset after init reaches the base machine.
			m_IsInitial = true;
			m_RefLinks = new List<QuadriRefLink>();
            
			m_SecondPolylines = null;
			m_PickedPointInWorldUnit = null;

            string fsmFile = EnvironmentBase.AppPath + "\\Configuration\\FSMs\\SewRefLinkFSM.gv";
			this.LoadFromGv(fsmFile);
		}
	}
	internal class StartState : FSMStartState
	{
		public StartState()
			: 
			base("SewRefLink StartState")
		{
		}

		/// <summary>
		/// Takes the selected ref links, in the order they were selected, as the links to sew.
		/// </summary>
		protected override void ExecuteAction(FSMStateArgs args)
		{
			FSM fsm = this.FSM as FSM;
			// This guard makes the collection run once. Entering again with links already held
			// does nothing and raises no event.
			if (null != fsm && 0 == fsm.RefLinks.Count)
			{
				fsm.RefLinks.AddRange(Helper.GetSelectedRefLinks());
				fsm.Consume("SewRefLinks", args);
			}
		}
	}
    class SewingRefLinksState : FSMRegularState
    {
        public SewingRefLinksState()
            :
            base("SewingRefLinksState")
        {
        }

        protected override void ExecuteAction(FSMStateArgs args)
        {
            FSM fsm = this.FSM as FSM;
            if (null != fsm)
            {
                string log	                = null;

                bool hasInvalidStartDate = false;

                // Every link is scanned even after a problem is found. The break only stops
                // scanning the current link's parts, so at most one message is logged per link.
                foreach(QuadriRefLink refLink in fsm.RefLinks)
                {
                    QuadriRefLinkPartSet refLinkParts = refLink.GetRefLinkParts();

                    for(int i=0; i<refLinkParts.Count; ++i)
                    {
                        QuadriRefLinkPart testPart = refLinkParts.GetItem(i);

                        if (testPart.StartDate == null)
                        {
                            string s = String.Format(
                                NetworkResMgr.ReportInvalidRefLinkPartStartDateFound,
                                testPart,
                                refLink);


                            fsm.addProcessInfoMsg(s);

                            hasInvalidStartDate = true;
                            break;
                        }
                    }
                }

                // Because || short-circuits, Helper.CanSewRefLinks is called only when every start
                // date is present.
                if (hasInvalidStartDate || Helper.CanSewRefLinks(fsm.RefLinks, true) == false)
                {
                    if (!String.IsNullOrEmpty(log))
                    {
                        fsm.addProcessInfoMsg(log);
                    }
                    // The message box blocks until it is dismissed, and only then is "CannotSew"
                    // raised.
                    System.Windows.Forms.MessageBox.Show(NetworkResMgr.CannotSew);
                    fsm.Consume("CannotSew");
                }
                else
                {
                    fsm.ShowToolTip(NetworkResMgr.FinishSew);
                    fsm.Consume("SewReady");
                }
            }
        }
    }

	class CommittingCommandState : FSMRegularState
	{
		public CommittingCommandState()
			:base("CommittingCommandState")
		{
		}

		protected string genSewedReport()
		{
			FSM fsm = this.FSM as FSM;
			
			if (null == fsm)
			{
				return "";
			}
			
			// With zero or one link there is nothing to report, and the empty string is logged.
			if (fsm.RefLinks.Count <= 1)
			{
				return "";
			}
			
			QuadriRefLink refLink;

			int destID = 0;
			int srcID = 0;
			int partSum = 0;
			
			// This runs after the command, so Helper.IsAlive tells which links survived. A
			// surviving link sets destID; each other link sets srcID and adds its part count. With
			// several links on either side, the last one in the list sets the id. For example, A
			// alive, B gone with 3 parts and C gone with 2 parts give A's id as destID, C's id as
			// srcID and a count of 5.
			for(int i=0;i<fsm.RefLinks.Count;++i)
			{
				refLink = fsm.RefLinks[i];
				
				if (Helper.IsAlive(refLink))
				{
					destID = refLink.NetElementId;
				}
				else
				{
					srcID = refLink.NetElementId;
					QuadriRefLinkPartSet untouchedRefLinkParts = 
						refLink.GetRefLinkParts();
					
					partSum += untouchedRefLinkParts.Count;	
				}
			}
			
			fsm.AddingRefLinkPartCount = partSum;
			
			// Only valid for single operation.
			string report = string.Format(
				NetworkResMgr.ReportNumberOfSewRefLinks, 
					fsm.AddingRefLinkPartCount, 
					srcID, 
					destID);
			
			return report;
		}

		protected override void ExecuteAction(FSMStateArgs args)
		{
			FSM fsm = this.FSM as FSM;
			if (null != fsm)
			{
				// The plan window is restored, the selection cleared and the tooltip and sleep
				// done before the command is queued and run.
				fsm.restorePlanWindowDisplay();
				Cyvovo.Core.Selection.SelectManager.Instance.ClearCurrentSelection();
							
				fsm.ShowToolTip(NetworkResMgr.FinishSew);
				fsm.sleep();
				fsm.addCommandToExcute
				(
					new Cyvovo.Novapoint.Core.Modeler.TopologyNetwork.SewRefLinkCommand
					(fsm.RefLinks,fsm.AllowNodesBetweenRefLinkParts)
				);

				fsm.excuteCommands();

				// The report has to be built after excuteCommands, since it depends on which links
				// are still alive.
				string report = genSewedReport();
				
				fsm.addProcessInfoMsg(report);

				fsm.Consume("continue");
			}
		}
	}

	class ExitSewState : FSMFinalState
	{
		public ExitSewState()
			:base("ExitSewState")
		{
		}

		protected override void ExecuteAction(FSMStateArgs args)
		{
			FSM fsm = this.FSM as FSM;
			if (null != fsm)
			{
				fsm.clearEditing();
			}
		}
	}
}
