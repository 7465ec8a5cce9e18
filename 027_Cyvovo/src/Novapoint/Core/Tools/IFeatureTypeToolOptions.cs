using System.Collections.Generic;

namespace Cyvovo.Novapoint.Core.Tools
{
    /// <summary>
    /// Options of a tool that makes features of one feature type, chosen from those its model
    /// allows, with the recently used types offered first.
    /// </summary>
    public interface IFeatureTypeToolOptions
    {
        /// <summary>Current model.</summary>
        QuadriModel CurrentModel { get; set; }

        ICollection<int> PossibleFeatureTypeIds { get; }

        int SelectedFeatureType { get; set; }

        ICollection<int> RecentlyUsedFeatureTypeIds { get; }

        bool ReadOnly { get; }

        /// <summary>The text shown while no feature type is chosen.</summary>
        string EmptyText { get; }
    }
}
