/*
 * Enumerates five geometry choices. Each member carries a LocalizableDescription whose first
 * argument repeats the member name and whose other two arguments are the same resource location
 * for all members.
 */
using Cyvovo.Core.Configuration;

namespace Cyvovo.Core.UI
{
    public enum GeometryUsage
    {
        [LocalizableDescription("Feature", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
        Feature,

        [LocalizableDescription("Network", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
        Network,

        /// <summary>
        /// FeatureThenNetwork and NetworkThenFeature hold the same two names in opposite order.
        /// Values are assigned by position, 0 through 4, so inserting or reordering members changes
        /// any stored numeric value.
        /// </summary>
        [LocalizableDescription("FeatureThenNetwork", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
        FeatureThenNetwork,

        [LocalizableDescription("NetworkThenFeature", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
        NetworkThenFeature,

        [LocalizableDescription("Both", "Novapoint.Core.UI.RenderPlugin", "Cyvovo.Novapoint.Core.UI.RenderPlugin")]
        Both
    }
}
