#nullable disable annotations

using System;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// The rest of QuadriRefLinkPartTypeItem: a reference link part type of the project's type registry.
    /// </summary>
    public partial class QuadriRefLinkPartTypeItem
    {
        internal QuadriRefLinkPartTypeItem(QuadriModel quadriModel, QuadriProjectBase project, int refLinkPartTypeId)
            : base(quadriModel, project)
        {
            m_RefLinkPartTypeId = refLinkPartTypeId;
        }

        /// <summary>
        /// Address of the native set this type was read from, or zero when it was read from none.
        /// </summary>
        private IntPtr GetRefLinkPartTypeSetPtr()
        {
            return null == m_QuadriRefLinkPartTypeSet ? IntPtr.Zero : m_QuadriRefLinkPartTypeSet.RefLinkPartTypeSetPtr;
        }

        private readonly int m_RefLinkPartTypeId;

        /// <summary>
        /// The set this type was read from (set by the set).
        /// </summary>
        internal QuadriRefLinkPartTypeSet m_QuadriRefLinkPartTypeSet;
    }
}
