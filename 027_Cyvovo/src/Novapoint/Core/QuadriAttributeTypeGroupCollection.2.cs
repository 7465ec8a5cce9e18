#nullable disable annotations

using System.Collections.Generic;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// The rest of QuadriAttributeTypeGroupCollection: the attribute type groups of a project. The engine's type
    /// registries hold none, so the collection starts empty.
    /// </summary>
    public unsafe partial class QuadriAttributeTypeGroupCollection
    {
        internal QuadriAttributeTypeGroupCollection(QuadriModel quadriModel, QuadriProjectBase project)
            : base(quadriModel, project)
        {
            m_AttributeTypeGroups = new SortedList<int, QuadriAttributeTypeGroup>();
        }
    }
}
