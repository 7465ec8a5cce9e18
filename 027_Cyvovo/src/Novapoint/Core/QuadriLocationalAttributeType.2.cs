#nullable disable annotations

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// The rest of QuadriLocationalAttributeType: the type of the locational attribute a native set points at.
    /// </summary>
    public partial class QuadriLocationalAttributeType
    {
        internal unsafe QuadriLocationalAttributeType(QuadriModel quadriModel, QuadriProjectBase project, nvdb.LocationalAttributeSet* locationalAttributeSet)
            : base(quadriModel, project)
        {
            m_Id = nvdb.NativeStore.Get<nvdb.LocationalAttributeSetData>(locationalAttributeSet).CurrentItem.TypeId;
        }
    }
}
