// Stand-in for the native model engine (nvdb): a feature's connection to the network, as the engine compares it.

using System.Collections.Generic;

namespace nvdb
{
    /// <summary>
    /// Where a feature was found on the network: the places (net element, start, end, direction) of its extents.
    /// </summary>
    public interface IConnection
    {
        int FeatureId { get; }

        IList<LocationalAttributeData> Places { get; }
    }
}
