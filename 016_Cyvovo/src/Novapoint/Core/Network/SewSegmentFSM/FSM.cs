/*
 * Machine for the tool that sews consecutive parts of a reference link. Picked parts are kept in
 * RefLinkParts. CanSewSegments validates the last two entries and reports why a pair is refused.
 * HighLightPickedItems shows the picked parts, and Sew turns the first two entries into a
 * SewRefLinkPartCommand and runs it. The state graph comes from SewSegmentFSM.gv. clearEditing
 * empties the part list, drops queued commands, re-enables selection and restores the plan window.
 */
using System;
using System.Collections.Generic;

using Cyvovo.Core.FSM;
using Cyvovo.Core.UI.ObjectRenderSystem;
using OsgWindow = Cyvovo.Novapoint.Core.UI.OSG.OsgWindow;
using System.Windows.Forms;
using Cyvovo.Novapoint.Core.UI;
using Cyvovo.Core.Math;
using Cyvovo.Core.Application;
using Cyvovo.Core.Model;
using Cyvovo.Novapoint.Core.Modeler.TopologyNetwork;

namespace Cyvovo.Novapoint.Core.Network.SewSegmentFSM
{
	using NetworkResMgr = Cyvovo.Novapoint.Core.Network.Resources;

    public class FSM : Cyvovo.Novapoint.Core.Network.OsgEditingBaseFSM.FSM 
	{
		List<QuadriRefLinkPart> m_RefLinkParts;
		/// <summary>
		/// Both points start as null in init; this file only stores them.
		/// </summary>
		ValueType m_StartPoint;
		ValueType m_EndPoint;
		
		public FSM(IModel model,IObjectItem editItem,ValueType modifyDate)
			:base(model, editItem, modifyDate)
		{
			ActiveMouseCoord = null;
			LastIntersectedItems = null;
			
			init();
		}

		/// <summary>
		/// Takes the mouse coordinate and the intersection list from the caller instead of leaving
		/// them null.
		/// </summary>
		public FSM(IModel model,IObjectItem editItem,ValueType modifyDate, 
			ValueType activeMouseCoord, List<IntersectionData> lastIntersectedItems)
			:base(model, editItem, modifyDate)
		{
			ActiveMouseCoord = activeMouseCoord;
			LastIntersectedItems = lastIntersectedItems;

			init();
		}

		public void init()
		{
            ensureCanActive();
			m_RefLinkParts = new List<QuadriRefLinkPart>();

			m_StartPoint = null;
			m_EndPoint = null;

            string fsmFile = EnvironmentBase.AppPath + "\\Configuration\\FSMs\\SewSegmentFSM.gv";
			LoadFromGv(fsmFile);
		}
		
		public ValueType StartPoint 
		{ 
			get 
			{ 
				return m_StartPoint;
			} 
			
			set
			{ 
				m_StartPoint = value; 
			}
		}
		
		public ValueType EndPoint 
		{ 
			get 
			{ 
				return m_EndPoint;
			} 
			
			set
			{ 
				m_EndPoint = value; 
			}
		}
		
		
		public List<QuadriRefLinkPart> RefLinkParts 
		{ 
			get	
			{ 
				return m_RefLinkParts; 
			} 
		}

		public void HighLightPickedItems()
		{
			if (RefLinkParts.Count > 0)
			{
				// The owning link of the first part is un-highlighted before each part is
				// highlighted, so only the parts stand out. The redraw is requested only when
				// there is at least one part.
				OsgEditionHelper.HighLight(RefLinkParts[0].RefLink,false);
				for (int i=0; i<RefLinkParts.Count; ++i)
				{
                    OsgEditionHelper.HighLight(RefLinkParts[i], true);
				}

				OsgWindow.RequestRedraw();
			}
		}

		public bool CanSewSegments(List<QuadriRefLinkPart> testParts)
		{
			// Only the last two entries are tested. With [P1, P2, P3], P2 and P3 are compared and
			// P1 is ignored.
			int index=testParts.Count;
			
			if (index < 2)
			{
				return false;
			}

			QuadriRefLinkPart part1 = testParts[index-2];
			QuadriRefLinkPart part2 = testParts[index-1];

			// A null last entry and equal part numbers are both reported as a repeated segment, in
			// the process log and in the tooltip.
			if (null == part2)
			{
				addProcessInfoMsg(NetworkResMgr.SegmentRepeated);
				ShowToolTip(NetworkResMgr.SegmentRepeated);
				return false;
			}

			if (part1.RefLinkPartNumber == part2.RefLinkPartNumber)
			{
				addProcessInfoMsg(NetworkResMgr.SegmentRepeated);
				ShowToolTip(NetworkResMgr.SegmentRepeated);
				return false;
			}
			
			// Both part numbers are looked up on part1's link; part2's own link is not read.
			if (Helper.IsContinueRefLinkPart(part1.RefLink,part1.RefLinkPartNumber,part2.RefLinkPartNumber) == false)
			{
				addProcessInfoMsg(NetworkResMgr.CannotSewDiscontinuedRefLinkParts);
				ShowToolTip(NetworkResMgr.CannotSewDiscontinuedRefLinkParts);
				return false;
			}
			
			// The part numbers are passed with part2's first. Unlike the earlier checks, this
			// failure shows only a tooltip and logs no message.
			if (Helper.CanSewRefLinkParts(
                part1.RefLink,part2.RefLinkPartNumber,part1.RefLinkPartNumber
				, true) == false)
			{
				ShowToolTip(NetworkResMgr.SelectAnotherSegment);	
				return false;
			}

			return true;
		}

		public void Sew()
		{
			// With fewer than two parts nothing happens; with more than two, only the first two
			// are sewn.
			if (RefLinkParts.Count > 1)
			{
				restorePlanWindowDisplay();
				Cyvovo.Core.Selection.SelectManager.Instance.ClearCurrentSelection();
				
				addCommandToExcute
					(new Cyvovo.Novapoint.Core.Modeler.TopologyNetwork.SewRefLinkPartCommand
					(RefLinkParts[0].RefLink,RefLinkParts[0].RefLinkPartNumber,RefLinkParts[1].RefLinkPartNumber));
			
				excuteCommands();

				ShowToolTip(NetworkResMgr.FinishSew);
				sleep();
			}
		}

		public void SendInteractionResult()
		{
		}

		public override void OnPropertyChanged(string propName,object propValue)
		{
			if (propName == "gvFile")
			{
				LoadFromGv(propValue as string);
			}
		}
		
		public override void clearEditing()
		{
			m_RefLinkParts.Clear();
			
			clearCommands();
			EnableToolTip(false);
            OsgEditionHelper.EnableSelection(true, true);
			
			restorePlanWindowDisplay();
		}
	}
}
