using System.Collections.Generic;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// What a project is made or opened with besides its database: the attribute types its reference link parts
    /// take over.
    /// </summary>
    public interface IQuadriProjectConfiguration
    {
        /// <summary>
        /// Ids of the attribute types the reference link parts take over (null or empty for none).
        /// </summary>
        HashSet<int> RefLinkPartAttributeTypeIds { get; }
    }
}
