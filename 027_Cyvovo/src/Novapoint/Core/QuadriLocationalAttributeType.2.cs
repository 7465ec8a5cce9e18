#nullable disable annotations

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// The rest of QuadriLocationalAttributeType: the type of the locational attribute a native set points at, or a type of a feature type.
    /// </summary>
    public partial class QuadriLocationalAttributeType
    {
        internal unsafe QuadriLocationalAttributeType(QuadriModel quadriModel, QuadriProjectBase project, nvdb.LocationalAttributeSet* locationalAttributeSet)
            : base(quadriModel, project)
        {
            m_Id = nvdb.NativeStore.Get<nvdb.LocationalAttributeSetData>(locationalAttributeSet).CurrentItem.TypeId;
        }

        internal QuadriLocationalAttributeType(QuadriModel quadriModel, QuadriProjectBase project, nvdb.LocationalAttributeTypeData type)
            : base(quadriModel, project)
        {
            m_Id = type.Id;
        }
    }
}
