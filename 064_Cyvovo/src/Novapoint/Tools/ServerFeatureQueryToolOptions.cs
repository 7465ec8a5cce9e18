using System.Collections.Generic;
using Cyvovo.Core.Tools;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Novapoint.Tools
{
    /// <summary>
    /// The options of <see cref="ServerFeatureQueryTool"/>.
    /// </summary>
    public class ServerFeatureQueryToolOptions : ToolOptions
    {
        /// <summary>
        /// The selection fetched from the server.
        /// </summary>
        public QuadriSelection Query { get; private set; } = new QuadriSelection();

        /// <summary>
        /// The model the fetched features are read into.
        /// </summary>
        public QuadriModel CurrentModel { get; set; }

        /// <summary>
        /// The feature types the selection may name; null or empty: any.
        /// </summary>
        public ICollection<int> FeatureTypeIdsOfInterest { get; set; }

        public override void Reset()
        {
            Query = new QuadriSelection();
            CurrentModel = null;
            FeatureTypeIdsOfInterest = null;
            NotifyChange();
        }
    }
}
