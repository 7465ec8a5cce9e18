using System.Collections.Generic;

namespace Cyvovo.Novapoint.Tools
{
    /// <summary>
    /// Whether the features read are clipped by features of the model, and by the features of which types.
    /// </summary>
    public class ClippingFeatureOptions
    {
        public bool DoFeatureClipping { get; set; }

        public List<int> ClippingFeatureTypeIDs { get; set; }
    }
}
