using System.Xml;
using Cyvovo.Core.Application;
using Cyvovo.Core.Configuration;

namespace Cyvovo.Core.UI.Configuration
{
    public abstract class UIConfigurationSectionHandler : ConfigurationSectionHandlerBase
    {
        /// <summary>
        /// Checks if a given xml element is enabled, using feature toggles
        /// </summary>
        /// <param name="item">the element to check</param>
        /// <returns>true if the element has no feature toggle or its feature toggle is enabled</returns>
        protected static bool IsItemEnabledByFeatureToggle(XmlElement item)
        {
            // Elements without a FeatureToggle attribute are always enabled; only an explicit
            // toggle can disable one.
            if (item.HasAttribute("FeatureToggle"))
            {
                var toggle = item.GetAttribute("FeatureToggle");
                var isToggldEnabled = ApplicationBase.Instance.Environment.FeatureToggles.IsEnabled(toggle);
                return isToggldEnabled;
            }
            return true;
        }
    }
}
