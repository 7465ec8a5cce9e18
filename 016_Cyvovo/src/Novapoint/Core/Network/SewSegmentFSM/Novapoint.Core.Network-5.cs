/*
 * These are the states of a finite-state machine that sews parts of one reference link together.
 * The start state reads the current selection. If it finds two parts of the same link that the FSM
 * accepts as sewable, it stores them in the FSM's RefLinkParts list and fires "Finish"; if not, it
 * asks for another segment or only highlights. Commit performs the sew and reports it, and the
 * exit state clears the editing session.
 */
namespace Cyvovo.Novapoint.Core.Network.SewSegmentFSM
{
	using System;
	using System.Windows.Forms;
	using System.Collections.Generic;
	using System.Resources;
	using Cyvovo.Core.Application;
	using Cyvovo.Core.Model;
	using Cyvovo.Core.Selection;
	using Cyvovo.Core.UI.ObjectRenderSystem;
	using Cyvovo.Core.FSM;
	using Cyvovo.Novapoint.Core.UI.OSG;
	using Cyvovo.Novapoint.Core.Network;
	using Cyvovo.Novapoint.Core.Network.OsgEditingBaseFSM;
	using Cyvovo.Core.Math;
	using Cyvovo.Novapoint.Core.Modeler.TopologyNetwork;


	internal class StartState : FSMStartState
	{	
		/// <summary>
		/// Default constructor
		/// </summary>
		public StartState() : base("SewSegment StartState") { }

		/// <summary>
		/// This function is executed when the FSM enters the state: Start
		/// </summary>
	protected override void ExecuteAction(FSMStateArgs args)
	{
		FSM myFSM =  this.FSM as FSM;
		
		
		 	if ( null != myFSM )
			{
				myFSM.StartPoint = null;
				myFSM.EndPoint = null;
				
				// Before the selection is read, only net elements are shown, tool tips come on,
				// normal selection is switched off and earlier highlights are cleared.
				myFSM.showOnlyNetElements();
				
				myFSM.EnableToolTip(true);
				OsgEditionHelper.EnableSelection(false, false);
				
				OsgEditionHelper.ClearHighLight();
				
				List<QuadriRefLinkPart> pickedRefLinkParts = Cyvovo.Novapoint.Core.Modeler.TopologyNetwork.Helper.GetSelectedRefLinkParts();
				
				if (null != pickedRefLinkParts )
				{
					int pickedCnt = pickedRefLinkParts.Count;
					if (pickedCnt > 0)
					{
						// One counter serves both loops. Afterwards, i is the index of the sewable
						// partner that was found, or pickedCnt when there was none.
						int i;
						for (i = 0; i < pickedCnt; i++)
						{
							// Parts whose link has at most one part are skipped. If all of them
							// are, i ends at pickedCnt and the state reports an incorrect object.
							if (pickedRefLinkParts[i].RefLink.GetRefLinkParts().Count <= 1)
								continue;
							
							myFSM.RefLinkParts.Add(pickedRefLinkParts[i]);
							for (i = i + 1; i < pickedCnt; i++)
							{
								if (pickedRefLinkParts[i].RefLink.NetElementId == myFSM.RefLinkParts[0].RefLink.NetElementId)
								{
									List<QuadriRefLinkPart> checkRefLinkParts = new List<QuadriRefLinkPart>();
									checkRefLinkParts.AddRange(myFSM.RefLinkParts);
									checkRefLinkParts.Add(pickedRefLinkParts[i]);
									
									if (myFSM.CanSewSegments(checkRefLinkParts))
									{
										break;
									}
								}
							}
							
							// Only the first qualifying part is tried as the base. Example: with
							// picks A (single-part link), B, C (another link) and D (on B's link
							// and sewable with it), A is skipped, B is stored, C fails the id test
							// and D passes, so i is 3.
							break;
						}
						
						// If no later pick matches, the first qualifying part stays in
						// RefLinkParts while the state asks for another segment.
						if (i < pickedCnt)
						{
							myFSM.RefLinkParts.Add(pickedRefLinkParts[i]);
							myFSM.HighLightPickedItems();
							myFSM.ShowToolTip(Resources.SewFinishEnterToFinish);
							myFSM.Consume("Finish", null);
						}
						else
						{
							myFSM.ShowToolTip(Resources.SelectAnotherSegment);
							myFSM.Consume("IncorrectObject", null);
						}
					}
					else
					{
						// With nothing selected, the state only refreshes highlights and waits for
						// picks.
						myFSM.HighLightPickedItems();
					}
				}
				else
				{
					myFSM.HighLightPickedItems();
				}
			}
	}
	}

	
	internal class StoreStartCoordinate : FSMRegularState
	{
		/// <summary>
		/// Default constructor
		/// </summary>
		public StoreStartCoordinate() : base("StoreStartCoordinate") { }
		
	}

	
	internal class SelectedStartCoordinate : FSMRegularState
	{
		/// <summary>
		/// Default constructor
		/// </summary>
		public SelectedStartCoordinate() : base("SelectedStartCoordinate") { }

		/// <summary>
		/// This function is executed when the FSM enters the state: SelectedStartCoordinate
		/// </summary>
	protected override void ExecuteAction(FSMStateArgs args)
	{
		FSM myFSM =  this.FSM as FSM;
		
		if( null != myFSM )
		{   
			myFSM.HighLightPickedItems();
		}
	}
	}

	
	internal class StoreEndCoordinate : FSMRegularState
	{
		/// <summary>
		/// Default constructor
		/// </summary>
		public StoreEndCoordinate() : base("StoreEndCoordinate") { }
		
	}

	
	internal class Commit : FSMRegularState
	{
		/// <summary>
		/// Default constructor
		/// </summary>
		public Commit() : base("Commit") { }

		/// <summary>
		/// This function is executed when the FSM enters the state: Commit
		/// </summary>
	protected override void ExecuteAction(FSMStateArgs args)
	{
		FSM myFSM =  this.FSM as FSM;
		try
		{
			
			myFSM.Sew();
			string reportMsg;
			int number, refLinkPartNumber2;
			// The report gives RefLinkParts minus one together with the first part's number. For
			// example, three parts give a count of 2.
			number = myFSM.RefLinkParts.Count - 1;
			refLinkPartNumber2 = myFSM.RefLinkParts[0].RefLinkPartNumber;
			reportMsg = string.Format(Resources.ReportNumberOfSewRefLinkParts, number, refLinkPartNumber2);
			myFSM.addProcessInfoMsg(reportMsg);
			
		}
		finally
		{
			// Consuming "continue" in finally moves the FSM on even when Sew or the report throws.
			// The exception still propagates afterwards.
			myFSM.Consume("continue", null);
		}
	}
	}

	
	internal class ExitState : FSMFinalState
	{
		/// <summary>
		/// Default constructor
		/// </summary>
		public ExitState() : base("ExitState")	{ }

		/// <summary>
		/// This function is executed when the FSM enters the state: ExitState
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
}
