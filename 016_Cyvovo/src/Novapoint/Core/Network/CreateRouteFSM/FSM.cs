/*
 * Specializes the reference-link locating machine for creating routes on the network. Picking
 * takes the nearest intersected reference link, and the intersections offered to picking are
 * reduced to one per reference link. When the locating helper can build a net-element query,
 * sendResult wraps it in a create-route result and raises it through OnResultReady. The start
 * state reuses the parent machine's start behaviour unchanged.
 */
namespace Cyvovo.Novapoint.Core.Network.CreateRouteFSM
{
    using Cyvovo.Core.FSM;
    using Cyvovo.Core.UI;

    using Cyvovo.Core.Model;
    using Cyvovo.Core.Templates;
    using Cyvovo.Novapoint.Core.Network.LocateObjectOnRefLinkFSM;
    using Cyvovo.Novapoint.Core.Network.Interactions;
    using System.Collections.Generic;
    using Cyvovo.Novapoint.Core.UI;
    using Cyvovo.Novapoint.Core.Modeler.TopologyNetwork;

    public class FSM : LocateObjectOnRefLinkFSM.FSM
    {
        #region Constructors

        public FSM(
            IModel model,
            List<IObjectItem> editItems,
            QuadriLocationalAttributeType locationalAttributeType,
            QuadriDateTime modifyDate,
            int? referenceFeatureTypeId)
            : base(model, editItems, locationalAttributeType, modifyDate, referenceFeatureTypeId)
        {
        }

        public FSM(
            IModel model,
            IObjectItem editItem,
            QuadriLocationalAttributeType locationalAttributeType,
            QuadriDateTime modifyDate,
            int? referenceFeatureTypeId)
            : base(model, editItem, locationalAttributeType, modifyDate, referenceFeatureTypeId)
        {
        }

        public FSM(
            IModel model,
            Template editItemTemplate,
            QuadriLocationalAttributeType locationalAttributeType,
            QuadriDateTime modifyDate,
            int? referenceFeatureTypeId)
            : base(model, editItemTemplate, locationalAttributeType, modifyDate, referenceFeatureTypeId)
        {
        }

        #endregion

        #region Methods

        public QuadriRefLink getPickedRefLink(OSGParamArgs pargs, bool excludeHistorical)
        {
            // Always passes false as the last argument, whatever the caller wants, so every pick
            // from here uses that setting.
            return getNearestIntersectRefLink(pargs, excludeHistorical, false);
        }

        public bool sendResult()
        {
            // LHP is cast to RefLinkSectionLocationHelper here. A null query means nothing usable
            // has been located yet, so the method returns false and raises no result.
            QuadriNetElementQuery queryrPoint = (LHP as RefLinkSectionLocationHelper).createQuery();
            if (null == queryrPoint)
            {
                return false;
            }

            var result = new CreateRouteOnNetworkInteractionResult(queryrPoint);
            OnResultReady(result);

            return true;
        }

        protected override List<IntersectionData> getIntersectItems(OSGParamArgs pargs, bool allowOnlyMainRefLink)
        {
            Cyvovo.Core.Math.Point3D point = pargs.MouseWorldCoords;
            List<IntersectionData> lrf = pargs.IntersectionInfo.IntersectedFeatures;
            List<IntersectionData> filteredRefLinks = new List<IntersectionData>();

            // Ids of reference links already kept. Only the first intersection met for each
            // reference link survives, so a link hit several times appears once. Example: hits on
            // links 7, 7 and 9 give two entries, one for 7 and one for 9.
            System.Collections.Generic.HashSet<int> existedRefLinks = new System.Collections.Generic.HashSet<int>();

            for (int i = 0; i < lrf.Count; ++i)
            {
                IntersectionData tmpData = lrf[i];
                // Intersections whose object yields no reference link are dropped.
                QuadriRefLink refLink = Helper.ExtractRefLink(tmpData.ObjectItem);
                if ((null != refLink) && false == existedRefLinks.Contains(refLink.NetElementId))
                {
                    existedRefLinks.Add(refLink.NetElementId);
                    filteredRefLinks.Add(tmpData);
                }
            }

            return filteredRefLinks;
        }
        #endregion
    }

    public class StartState : Cyvovo.Novapoint.Core.Network.LocateObjectOnRefLinkFSM.StartState
    {
        public StartState()
            : base()
        {
        }
    }
}
