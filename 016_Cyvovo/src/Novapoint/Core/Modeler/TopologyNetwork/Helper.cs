using System;
using System.Collections.Generic;
using System.Linq;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Core.Selection;

namespace Cyvovo.Novapoint.Core.Modeler.TopologyNetwork
{
    /// <summary>
    /// What the network editing tools ask of the road network and of the user's selection in it.
    /// </summary>
    public static class Helper
    {
        /// <summary>
        /// The ref links in the current selection, in selection order.
        /// </summary>
        public static List<QuadriRefLink> GetSelectedRefLinks()
        {
            return SelectManager.Instance.CurrentSelection.AllObjectItems.OfType<QuadriRefLink>().ToList();
        }

        /// <summary>
        /// The ref link parts in the current selection, in selection order.
        /// </summary>
        public static List<QuadriRefLinkPart> GetSelectedRefLinkParts()
        {
            return SelectManager.Instance.CurrentSelection.AllObjectItems.OfType<QuadriRefLinkPart>().ToList();
        }

        /// <summary>
        /// The ref link an object stands for: the link itself, or the link a part belongs to; null for
        /// anything else.
        /// </summary>
        /// <param name="item">A picked or selected object.</param>
        /// <param name="excludeHistorical">True to give null for a part that has ended (has an end date).</param>
        public static QuadriRefLink ExtractRefLink(IObjectBase item, bool excludeHistorical = false)
        {
            if (item is QuadriRefLink refLink)
                return refLink;

            QuadriRefLinkPart part = item as QuadriRefLinkPart;
            if (part == null || (excludeHistorical && part.EndDate.HasValue))
                return null;

            return part.RefLink;
        }

        /// <summary>
        /// True when features of the locational attribute type are placed on a net node (rather than
        /// at a point, along a stretch or as a turn on ref links).
        /// </summary>
        public static bool IsLocationalAttributeOnNetNode(QuadriLocationalAttributeType locationalAttributeType)
        {
            return locationalAttributeType.ExtentType == QuadriExtentType.NetNode;
        }

        /// <summary>
        /// The world point a net node stands at (as the boxed point the editing machines pass on), or null when
        /// the node has no point.
        /// </summary>
        public static ValueType GetPoint(QuadriNetNode node)
        {
            BoundingBox3D box = node.BoundingBox;
            if (null == box)
                return null;
            return box.MinPoint;
        }
    }
}
