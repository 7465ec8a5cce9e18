/*
 * Puts translated text into the grid's property labels and help comments. It does this by using
 * each new property's display name and comment as keys into the localization resources. The
 * constructor sets a fixed drawing mode, category mode and a near-white background that also
 * serves as the grid line color, so no lines show.
 */
using Skybound.VisualTips;
using System.Drawing;
using Cyvovo.Novapoint.UI.Localization;

namespace Cyvovo.Novapoint.Core.Server.UI
{
    class PropertiesControl : VisualHint.SmartPropertyGrid.PropertyGrid
    {
        private VisualTipProvider vtp = new VisualTipProvider();
        private VisualTip visualTip = new VisualTip();

        public PropertiesControl()
        {
            DrawingManager = (DrawManagers)2;
            HideCategoriesMode = (HideCategoriesModes)1;
            GridBackColor = Color.FromArgb(252, 252, 252);
            // Using the background color for the grid lines hides them.
            GridColor = GridBackColor;
        }

        /// <summary>
        /// Runs for each property the grid creates, after the base handler. A value found in the
        /// resources replaces the text. If the lookup returns null or empty, the text stays as it
        /// was, so untranslated keys still show something readable.
        /// </summary>
        protected override void OnPropertyCreated(VisualHint.SmartPropertyGrid.PropertyCreatedEventArgs e)
        {
            base.OnPropertyCreated(e);
            var property = e.PropertyEnum.Property;
            var displayNameKey = Resource1.ResourceManager.GetString(property.DisplayName);
            if (!string.IsNullOrEmpty(displayNameKey))
            {
                property.DisplayName = displayNameKey;
            }
            var commentKey = Resource1.ResourceManager.GetString(property.Comment);

            if (!string.IsNullOrEmpty(commentKey))
            {
                property.Comment = commentKey;
            }
        }
    }
}
