/*
 * Reading this configuration section hooks the coordinate dialog to navigation requests; the XML
 * node and context are ignored.
 */
using System.Xml;
using Cyvovo.Core.UI.Configuration;

namespace Cyvovo.Core.UI
{
    internal class NavigateToCoordinateSectionHandler : UIConfigurationSectionHandler
    {
        public override void Read(XmlNode node, string configurationContext)
        {
            Navigation.NavigateToCoordinateRequested += NavigateToCoordinateDialog.ShowNavigateToCoordinateDialog;
        }
    }
}
