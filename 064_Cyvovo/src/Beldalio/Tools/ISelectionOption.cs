using System.Collections.Generic;
using Cyvovo.Beldalio.Core;
using Cyvovo.Beldalio.Core.UI;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Beldalio.Tools
{
    /// <summary>
    /// Implemented by options object used by a toolkit instance
    /// </summary>
    public interface ISelectionOption
    {
        /// <summary>
        /// Holds integer feature type codes like those in TypeIdDefinitions.
        /// </summary>
        QuadriSelection Selection { get; set; }

        ICollection<int> FeatureTypesOfInterest { get; }
    }
}
