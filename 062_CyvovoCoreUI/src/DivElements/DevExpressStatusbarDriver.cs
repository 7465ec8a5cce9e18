/*
 * Mirrors a status bar model onto nine static items of the DevExpress ribbon's status bar, one
 * item per piece of status. When a status bar is added, the items are linked into the ribbon's
 * status bar once and all of them are filled from the model; after that, each change handler
 * refills only its own item. The ribbon status bar is found through the parent driver's ribbon
 * driver and kept once found. Every item goes through one helper, which hides the item when it has
 * neither text nor image.
 */
using System.Drawing;
using Cyvovo.Core.UI.Driver;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;

namespace Cyvovo.Core.UI.DivElements
{
    /// <summary>
    /// Shows the status bar of the UI model in the status bar of the DevExpress ribbon: the status
    /// text and image, the mode, the scale, the counts of tasks, features and networks, the
    /// coordinates, the unit system and the progress message, each following its change.
    /// </summary>
    public class DevExpressStatusbarDriver : UiStatusbarDriver
    {
        /// <summary>
        /// One item per piece of status; they are linked into the ribbon status bar in the order of
        /// the array below.
        /// </summary>
        private readonly BarStaticItem m_StatusItem = new BarStaticItem();
        private readonly BarStaticItem m_ModusItem = new BarStaticItem();
        private readonly BarStaticItem m_ScaleItem = new BarStaticItem();
        private readonly BarStaticItem m_TasksItem = new BarStaticItem();
        private readonly BarStaticItem m_FeaturesItem = new BarStaticItem();
        private readonly BarStaticItem m_NetworksItem = new BarStaticItem();
        private readonly BarStaticItem m_CoordinatesItem = new BarStaticItem();
        private readonly BarStaticItem m_UnitSystemItem = new BarStaticItem();
        private readonly BarStaticItem m_ProgressItem = new BarStaticItem();
        /// <summary>
        /// Stays null until the lookup first finds a ribbon status bar, so until then the lookup is
        /// tried again on every use.
        /// </summary>
        private RibbonStatusBar m_StatusBar;

        public override bool HasStatusbar
        {
            // False until a status bar model has been added and the ribbon driver has also made
            // its status bar.
            get { return Statusbar != null && FindStatusBar() != null; }
        }

        public override int Height
        {
            // Zero while the ribbon status bar does not exist yet.
            get { return FindStatusBar()?.Height ?? 0; }
        }

        protected override void OnStatusbarAdded(UiStatusbar statusbar)
        {
            base.OnStatusbarAdded(statusbar);
            RibbonStatusBar statusBar = FindStatusBar();
            // The items are linked only into an empty status bar, so a second added model refills
            // the same items instead of linking them twice. If the ribbon status bar is not there
            // yet, the items are still filled but not linked.
            if (statusBar != null && statusBar.ItemLinks.Count == 0)
            {
                statusBar.ItemLinks.AddRange(new BarItem[] { m_StatusItem, m_ModusItem, m_ScaleItem, m_TasksItem, m_FeaturesItem, m_NetworksItem, m_CoordinatesItem, m_UnitSystemItem, m_ProgressItem });
            }
            // Every item is filled from the new model here, since each change handler below
            // refreshes only its own item.
            Show(m_StatusItem, statusbar.StatusText, statusbar.StatusImage);
            Show(m_ModusItem, statusbar.ModusText, null);
            Show(m_ScaleItem, statusbar.ScaleText, statusbar.ScaleImage);
            Show(m_TasksItem, statusbar.StatusTasksLabel, statusbar.TasksImage);
            Show(m_FeaturesItem, statusbar.FeaturesText, statusbar.FeaturesImage);
            Show(m_NetworksItem, statusbar.NetworksText, statusbar.NetworksImage);
            ShowCoordinates(statusbar);
            // The mode, unit system and progress items carry text only.
            Show(m_UnitSystemItem, statusbar.SelectedUnitSystem, null);
            Show(m_ProgressItem, statusbar.ProgressMessage, null);
        }

        protected override void OnStatusTextChanged(UiStatusbar statusbar)
        {
            Show(m_StatusItem, statusbar.StatusText, statusbar.StatusImage);
        }

        protected override void OnStatusImageChanged(UiStatusbar statusbar)
        {
            Show(m_StatusItem, statusbar.StatusText, statusbar.StatusImage);
        }

        protected override void OnModusTextChanged(UiStatusbar statusbar)
        {
            Show(m_ModusItem, statusbar.ModusText, null);
        }

        protected override void OnStatusScaleTextChanged(UiStatusbar statusbar)
        {
            Show(m_ScaleItem, statusbar.ScaleText, statusbar.ScaleImage);
        }

        protected override void OnStatusTasksChanged(UiStatusbar statusbar)
        {
            Show(m_TasksItem, statusbar.StatusTasksLabel, statusbar.TasksImage);
        }

        protected override void OnStatusFeaturesChanged(UiStatusbar statusbar)
        {
            Show(m_FeaturesItem, statusbar.FeaturesText, statusbar.FeaturesImage);
        }

        protected override void OnStatusNetworksChanged(UiStatusbar statusbar)
        {
            Show(m_NetworksItem, statusbar.NetworksText, statusbar.NetworksImage);
        }

        protected override void OnStatusCoordinatesChanged(UiStatusbar statusbar)
        {
            ShowCoordinates(statusbar);
        }

        protected override void OnStatusUnitSystemChanged(UiStatusbar statusbar)
        {
            Show(m_UnitSystemItem, statusbar.SelectedUnitSystem, null);
        }

        protected override void OnProgressMessageChanged(UiStatusbar statusbar)
        {
            Show(m_ProgressItem, statusbar.ProgressMessage, null);
        }

        private void ShowCoordinates(UiStatusbar statusbar)
        {
            // When coordinates should not be displayed, both text and image are passed as null, so
            // Show hides the item.
            Show(m_CoordinatesItem, statusbar.ShouldDisplayCoordinates ? statusbar.CoordinatesText : null, statusbar.ShouldDisplayCoordinates ? statusbar.CoordinatesImage : null);
        }

        /// <summary>
        /// Shows the text and image in the item; an item with neither is hidden.
        /// </summary>
        private static void Show(BarStaticItem item, string text, Image image)
        {
            // A null text becomes an empty caption.
            item.Caption = text ?? string.Empty;
            item.ImageOptions.Image = image;
            // The item is hidden only when the text is null or empty and there is no image; for
            // example, an empty scale text with a scale image still shows the item with its image
            // alone.
            item.Visibility = string.IsNullOrEmpty(text) && image == null ? BarItemVisibility.Never : BarItemVisibility.Always;
        }

        /// <summary>
        /// The status bar of the DevExpress ribbon, once the ribbon driver has made it.
        /// </summary>
        private RibbonStatusBar FindStatusBar()
        {
            if (m_StatusBar == null)
            {
                // Any missing link gives null, which is not cached: no parent UiDriver, a ribbon
                // driver of another type, or no status bar yet.
                m_StatusBar = ((Parent as UiDriver)?.RibbonDriver as DevExpressRibbonDriver)?.RibbonStatusBar;
            }
            return m_StatusBar;
        }
    }
}
