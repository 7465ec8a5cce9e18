/*
 * Lets the user pick the object to delete. Each event it handles may set the machine's SelectItem
 * from the first intersected feature under the mouse; it then either prompts again or moves on to
 * deletion.
 */
using Cyvovo.Core.FSM;
using Cyvovo.Core.Model;
using Cyvovo.Novapoint.Core.UI;

namespace Cyvovo.Novapoint.Core.Network.DeleteObjectFSM
{
    internal class ObjectSelectionState : FSMRegularState
    {
        #region Construction & Destruction
        public ObjectSelectionState()
            : base("ObjectSelectionState")
        {
        }
        #endregion

        #region Methods
        protected override void ExecuteAction(FSMStateArgs args)
        {
            Cyvovo.Novapoint.Core.Network.DeleteObjectFSM.FSM deleteObjectFSM = base.FSM as Cyvovo.Novapoint.Core.Network.DeleteObjectFSM.FSM;
            if (null != deleteObjectFSM)
            {
                Cyvovo.Novapoint.Core.UI.OSGParamArgs osgArg = args as Cyvovo.Novapoint.Core.UI.OSGParamArgs;
                // Only the first intersected feature is used. With no hit, or with args that are
                // not OSGParamArgs, SelectItem keeps whatever it held before.
                if (null != osgArg && osgArg.IntersectionInfo.IntersectedFeatures.Count > 0)
                {
                    Cyvovo.Novapoint.Core.UI.IntersectionData intersectionData = osgArg.IntersectionInfo.IntersectedFeatures[0];
                    deleteObjectFSM.SelectItem = intersectionData.ObjectItem;
                }
                // A hit whose ObjectItem is null also lands here and shows the pick prompt again.
                if (null == deleteObjectFSM.SelectItem)
                {
                    deleteObjectFSM.ShowToolTip(Core.Network.Resources.PickEntityToDelete);
                    deleteObjectFSM.Consume("MissingObject", args);
                }
                else
                {
                    deleteObjectFSM.ShowToolTip(Core.Network.Resources.Deleting);
                    deleteObjectFSM.Consume("FoundObject", args);
                }
            }
        }
        #endregion
    }
}
