/*
 * Turns the chosen reference link back into separate reference links built from its parts. Once
 * the user agrees to drop the attached data, it queues three kinds of commands and runs them as
 * one batch: one that strips locational attributes from each part, one that creates reference
 * links from the parts, and one that removes the original link. Once past the guards, it always
 * fires "continue", so the machine moves on whether the user declined, no link was found or a
 * command threw.
 */
using System.Collections.Generic;

using Cyvovo.Core.FSM;
using Cyvovo.Core.Model;
using Cyvovo.Core.Actions;
using Cyvovo.Core.Selection;
using Cyvovo.Core.Application;
using Cyvovo.Novapoint.Core.Modeler.TopologyNetwork;

namespace Cyvovo.Novapoint.Core.Network.RevertRefLinkFSM
{
    /// <summary>
    /// Replace the selected reference link by reference links
    /// created from its parts and commit the commands for execute
    /// </summary>
    class CommitCommandState : FSMRegularState
    {
        public CommitCommandState()
            : base("CommitCommandState")
        {
        }

        //
        // COLLECT REFERENCE LINK PARTS
        protected List<QuadriRefLinkPart> GetRefLinkParts(QuadriRefLink refLink)
        {
            // Copies the part set into a list by index, so the same parts feed both the per-part
            // removal commands and the create command. An empty set yields an empty list.
            List<QuadriRefLinkPart> refLinkParts = new List<QuadriRefLinkPart>();
            QuadriRefLinkPartSet refLinkPartSet = refLink.GetRefLinkParts();
            for (int i = 0; i < refLinkPartSet.Count; ++i)
            {
                refLinkParts.Add(refLinkPartSet.GetItem(i));
            }
            return refLinkParts;
        }

        override protected void ExecuteAction(FSMStateArgs args)
        {
            FSM fsm = FSM as FSM;
            if (null == fsm)
                return;
            if (null == args)
                return;
            if (null == fsm.CurrentState)
                return;

            // These guards return before the try block, so they fire no "continue" event.
            if (null == fsm.SelectItem)
            {
                return;
            }

            QuadriRefLink srcRefLink = Helper.ExtractRefLink(fsm.SelectItem);
            // The selection is cleared only after the link has been read from the chosen item.
            SelectManager.Instance.ClearCurrentSelection();
            try
            {
                // Nothing is queued when the item yields no reference link or the user answers No.
                if (null != srcRefLink && fsm.confirmRemoveLocationalAttributes(srcRefLink))
                {
                    List<QuadriRefLinkPart> refLinkParts = GetRefLinkParts(srcRefLink);
                    for (int i = 0; i < refLinkParts.Count; ++i)
                    {
                        fsm.addCommandToExcute(
                                new RemoveLocationalAttributeCommand(refLinkParts[i]));
                    }
                    // All parts go to one command, queued after every part has had its locational
                    // attributes removed.
                    fsm.addCommandToExcute(
                            new CreateRefLinkFromRefLinkPartCommand(refLinkParts));


                    // The source link is queued last, after the commands that use its parts.
                    fsm.addCommandToExcute(
                            new RemoveNetworkObjectCommand(srcRefLink));
                    fsm.excuteCommands();
                }
            }
            finally
            {
                // This runs even when a command throws; the exception still propagates after the
                // event is consumed.
                fsm.Consume("continue", null);
            }
        }
    }
}
