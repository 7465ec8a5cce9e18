/*
 * Extends a net element item with a node deletion rule and constructors that take either a net
 * element set or a model, project and element id. A node can be deleted only when the base check
 * passes and AnyConnectedReflinkOutside returns false.
 */
using System;
using System.Runtime.InteropServices;

namespace Cyvovo.Novapoint.Core
{
    public partial class QuadriNetNode : QuadriNetElementItem, Cyvovo.Core.Model.IDeletableObject
    {
        /// <summary>
        /// U1 makes the bool marshal as a one-byte value.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public sealed override bool CanBeDeleted()
        {
            if (!base.CanBeDeleted())
                return false;

            return !AnyConnectedReflinkOutside();
        }

        #region internal

        internal QuadriNetNode(QuadriNetElementSet quadriNetElementSet) : base(quadriNetElementSet) { }

        internal QuadriNetNode(
            QuadriModel quadriModel,
            QuadriProjectBase project,
            Int32 netElementId,
            [MarshalAs(UnmanagedType.U1)] bool isDeleted)
            : base(quadriModel, project, netElementId, isDeleted)
        {
        }

        internal QuadriNetNode(QuadriModel quadriModel, QuadriProjectBase project, Int32 netElementId)
            : base(quadriModel, project, netElementId)
        {
        }

        internal QuadriSpatialAttributeSet m_QuadriSpatialAttributeSet;


        #endregion internal
    }
}
