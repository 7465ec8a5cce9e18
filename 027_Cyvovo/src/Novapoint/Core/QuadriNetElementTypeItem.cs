#nullable disable annotations

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// The rest of QuadriNetElementTypeItem: the set it was read from, and its name in the project's type registry.
    /// </summary>
    public partial class QuadriNetElementTypeItem
    {
        /// <summary>
        /// Name of the net element type.
        /// </summary>
        public string Name
        {
            get
            {
                EnsureNotDisposed();
                return Project.NativeData.TypeRegistry.NetElementTypes[m_NetElementTypeId].Name;
            }
        }

        /// <summary>
        /// The set this type was read from (set by the set).
        /// </summary>
        internal QuadriNetElementTypeSet m_QuadriNetElementTypeSet;
    }
}
