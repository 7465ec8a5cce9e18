using System.Collections.Generic;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Core.Plugins;

namespace Cyvovo.Core.IO
{
    /// <summary>
    /// An implementation of the IModelPlugin is used to add a new data source to an ETL operation. The presence of a model plugin after the file manager type plugins
    /// means that an ETL operation should be performed.
    /// </summary>
    public interface IModelPlugin : IPlugin
    {		
        /// <summary>
        /// The collection of object sets, to be filled by the plugin.
        /// </summary>
        List<IObjectSet> ObjectSets { get; set; }
		
        /// <summary>
        /// The area of interest that limits the number of objects retrieved.
        /// </summary>
        BoundingBox3D AreaOfInterest { get; set; }
    }
}
