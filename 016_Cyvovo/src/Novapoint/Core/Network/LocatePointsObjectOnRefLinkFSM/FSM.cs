using System.Collections.Generic;
using Cyvovo.Core.Model;
using Cyvovo.Core.FSM;
using Cyvovo.Core.Application;
using Cyvovo.Novapoint.Core.Network.LocateObjectOnRefLinkFSMBase;


namespace Cyvovo.Novapoint.Core.Network.LocatePointsObjectOnRefLinkFSM
{
    /// <summary>
    /// Machine for placing point objects on a reference link, loaded from its own graph file.
    /// </summary>
    public class FSM : LocateObjectOnRefLinkFSMBase.FSM
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="model">The model to use.</param>
        /// <param name="editItems">The objects already on line, only support 1 object in the first stage.</param>
        /// <param name="locationalAttributeType">Locational attribute used when creating a new item</param>
        /// <param name="referenceFeatureTypeId">Whether to consider only the object type as reference feature type.</param>
        public FSM(IModel model, List<IObjectItem> editItems, QuadriLocationalAttributeType locationalAttributeType, QuadriDateTime modifyDate, int? referenceFeatureTypeId)
            : base(model, editItems[0], locationalAttributeType, modifyDate, referenceFeatureTypeId)
        {
            // If loading the graph fails, the partly built machine is disposed before the
            // exception is rethrown, so no half-initialised machine stays alive.
            try
            {
                init();
            }
            catch
            {
                Dispose(true);
                throw;
            }
        }


        /// <summary>
        /// Single-item form of the constructor above, with the same dispose-and-rethrow behaviour.
        /// </summary>
        public FSM(IModel model, IObjectItem editItem, QuadriLocationalAttributeType locationalAttributeType, QuadriDateTime modifyDate, int? referenceFeatureTypeId)
            : base(model, editItem, locationalAttributeType, modifyDate, referenceFeatureTypeId)
        {
            try
            {
                init();
            }
            catch
            {
                Dispose(true);
                throw;
            }

        }

        /// <summary>
        /// Load the state machine
        /// </summary>
        protected void init()
        {
            string LocatePointsObjectOnRefLinkFSMFilePath = EnvironmentBase.AppPath + "\\Configuration\\FSMs\\LocatePointsObjectOnRefLinkFSM.gv";
            LoadFromGv(LocatePointsObjectOnRefLinkFSMFilePath);
            EnableToolTip(true);

            /// disable the context menu attached to the object
            enableSelectObjectContextMenu(false);
            // By default a successful commit hands over to road-object editing instead of exiting;
            // see CommitState.
            EditAfterFinish = true;
        }

        public override void OnPropertyChanged(string propName, object propValue)
        {
            // Lets the configuration swap the state graph at run time.
            if (propName == "gvFile")
            {
                LoadFromGv(propValue as string);
            }
        }

        public bool EditAfterFinish
        {
            get;
            set;
        }
    }
}
