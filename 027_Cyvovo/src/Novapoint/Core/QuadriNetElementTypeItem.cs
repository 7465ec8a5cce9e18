#nullable disable annotations

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// The rest of QuadriNetElementTypeItem: the set it was read from.
    /// </summary>
    public partial class QuadriNetElementTypeItem
    {
        /// <summary>
        /// The set this type was read from (set by the set).
        /// </summary>
        internal QuadriNetElementTypeSet m_QuadriNetElementTypeSet;
    }
}
