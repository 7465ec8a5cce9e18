/*
 * Locational helper over reference link sections that always reports itself active and works with
 * line extents. Its static FindRoute turns a start and an end position on net elements into a
 * query.
 */
using System.Runtime.InteropServices;
using Cyvovo.Novapoint.Core.Network.LocateObjectOnRefLinkFSM;

namespace Cyvovo.Novapoint.Core.Network.Interactions
{
    public partial class RefLinkSectionLocationHelper : LocationalHelper
    {
        /// <summary>
        /// A helper for sections of the ref links of <paramref name="model"/>.
        /// </summary>
        public RefLinkSectionLocationHelper(QuadriModel model)
            : base(model)
        {
        }

        /// <summary>
        /// U1 marshals the result as a one-byte boolean when the method is called across interop.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)]
        public override bool isActive()
        {
            return true;
        }

        /// <summary>
        /// Uses a fresh helper for each call; the from location is added before the to location,
        /// and createQuery builds the result from both.
        /// </summary>
        public static QuadriNetElementQuery FindRoute(QuadriModel model, int fromNetElementId, double fromPosition, int toNetElementId, double toPosition)
        {
            Cyvovo.Novapoint.Core.Network.Interactions.RefLinkSectionLocationHelper locationalHelper = new Cyvovo.Novapoint.Core.Network.Interactions.RefLinkSectionLocationHelper(model);
            locationalHelper.addLocation(fromNetElementId, fromPosition);
            locationalHelper.addLocation(toNetElementId, toPosition);
            return locationalHelper.createQuery();
        }

        protected override LocationalHelper.Extent.ExtentType ExtentType
        {
            get
            {
                return LocationalHelper.Extent.ExtentType.LINE;
            }
        }
    }
}
