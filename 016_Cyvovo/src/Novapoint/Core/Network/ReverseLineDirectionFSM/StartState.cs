/*
 * Entry state of the reverse-direction tool. It takes the target from the item the machine was
 * created to edit or, when there is none, from the current selection. For a selected link part it
 * uses the last part returned by Helper.GetSelectedRefLinkParts. For a selected link it uses the
 * last link from Helper.GetSelectedRefLinkWithPositions and stores that link's position as the
 * picked point. A target whose link has a negative NetElementId raises "FoundObject"; otherwise
 * the pick-position tooltip is shown.
 */
using System;
using System.Collections.Generic;

using Cyvovo.Core.FSM;
using System.Windows.Forms;
using Cyvovo.Core.Application;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Core.Math;
using Cyvovo.Core.Selection;
using Cyvovo.Novapoint.Core.UI;
using Cyvovo.Novapoint.Core.Modeler.TopologyNetwork;
using Cyvovo.Core.Model;
namespace Cyvovo.Novapoint.Core.Network.ReverseLineDirectionFSM
{
	using NetworkResMgr = Cyvovo.Novapoint.Core.Network.Resources;
	using OsgWindow		= Cyvovo.Novapoint.Core.UI.OSG.OsgWindow;

    class StartState : FSMStartState
    {
        public StartState()
            :base("ReverseLineDirection StartState")
        {
        }
        protected override void ExecuteAction(FSMStateArgs args)
        {
            FSM fsm = this.FSM as FSM;

            if (null != fsm && null != args)
            {
                // The tooltip is turned on and the selection context menu off here; the exit
                // state's clearEditing reverses both.
                fsm.EnableToolTip(true);
                fsm.enableSelectObjectContextMenu(false);
                if (fsm.EditItem != null)
                {
                    // Both casts run, so an edit item of neither type leaves both fields null, and
                    // the check below then shows the pick tooltip.
                    fsm.RefLinkPart = fsm.EditItem as QuadriRefLinkPart;
                    fsm.RefLink		= fsm.EditItem as QuadriRefLink;
                }
                else
                {
                    if (SelectManager.Instance.CurrentSelection.Count >0)
                    {
                    // Only the first selected object decides which branch runs; the helpers then
                    // return the whole selected lists.
                    IObjectItem object1				= SelectManager.Instance.CurrentSelection.FirstObjectItem as IObjectItem;		
                    QuadriRefLink RefLink			= object1 as QuadriRefLink;
						
					if (object1 is QuadriRefLinkPart)
					{		
						System.Collections.Generic.List<QuadriRefLinkPart> refLinkParts = Helper.GetSelectedRefLinkParts();
						
						if (null != refLinkParts)
						{
							int nCount = refLinkParts.Count;
							
							if (nCount > 0)
							{
								fsm.RefLinkPart = refLinkParts[nCount-1];
							}
						}
					}
                    else if (RefLink != null)			
					{		
						System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<QuadriRefLink, Point3D>>
							refLinkWithPositions = Helper.GetSelectedRefLinkWithPositions();
						
						if (null != refLinkWithPositions)
						{
							int count = refLinkWithPositions.Count;
							
							if (count > 0)
							{
								// The last entry of the list is the one used.
								int i = count-1;

                                fsm.RefLink = refLinkWithPositions[i].Key;
								ValueType mouseCoord = refLinkWithPositions[i].Value;
								fsm.PickedPoint = mouseCoord;
							}
						}
					}
                    else
                    {
                        // A selection of any other type returns before any event is raised, the
                        // same as an empty selection below.
                        return;
                    }
                    
                    }	
                    else
                    {
                        return;
                    }
                }
                
                // A part is checked through its owning link; only a negative NetElementId on that
                // link makes a usable target.
                if ((null != fsm.RefLinkPart && 
                     ((QuadriNetElementItem)fsm.RefLinkPart.RefLink).NetElementId < 0) 
                    ||
                    (null != fsm.RefLink && 
                     ((QuadriNetElementItem)fsm.RefLink).NetElementId < 0))
                {
                    fsm.Consume("FoundObject");
                }
                else
                {
                    fsm.ShowToolTip(NetworkResMgr.PickPosition);
                }
                fsm.Consume("NotFoundObject");
            }
        }
    }
}
