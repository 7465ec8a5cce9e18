// Stands in for Divelements SandRibbon: the menu of the ribbon's application button.
using System;
using System.Drawing;

namespace Divelements.SandRibbon
{
    /// <summary>
    /// The application button's menu: its items in a column, the recent documents beside them,
    /// and an options and an exit button below. Choosing a recent document raises LoadDocument;
    /// the options button raises ShowOptions; the exit button closes the main window.
    /// </summary>
    public class ApplicationMenu : Menu
    {
        public ApplicationMenu()
        {
            DrawMargin = false;
        }

        public event DocumentInformationEventHandler LoadDocument;

        public event EventHandler ShowOptions;

        public RecentDocumentCollection RecentDocuments { get; } = new RecentDocumentCollection();

        public string RecentDocumentsHeading { get; set; } = "Recent Documents";

        public string OptionsButtonText { get; set; } = "Options";

        public Image OptionsButtonImage { get; set; }

        public string ExitButtonText { get; set; } = "Exit";

        public Image ExitButtonImage { get; set; }

        /// <summary>The whole menu as shown: items and recent documents side by side, buttons below.</summary>
        internal StripLayout BuildView(System.Windows.Forms.Form owner)
        {
            var recent = new Menu { DrawMargin = false };
            if (RecentDocuments.Count > 0)
                recent.Items.Add(new PopupHeading(RecentDocumentsHeading));
            foreach (var document in RecentDocuments)
            {
                var item = new MenuItem(document.Title) { Tag = document };
                var chosen = document;
                item.Activate += (s, e) => LoadDocument?.Invoke(this, new DocumentInformationEventArgs(chosen));
                recent.Items.Add(item);
            }
            var options = new Button(OptionsButtonText, OptionsButtonImage);
            options.Activate += (s, e) => ShowOptions?.Invoke(this, EventArgs.Empty);
            var exit = new Button(ExitButtonText, ExitButtonImage);
            exit.Activate += (s, e) => owner?.Close();
            var bottom = new StripLayout(new WidgetBase[] { options, exit }) { ItemJustification = ItemJustification.Far, ItemSpacing = 4 };
            var top = new StripLayout(new WidgetBase[] { this, recent }) { ItemSpacing = 4 };
            return new StripLayout(LayoutDirection.Vertical) { Items = { top, bottom } };
        }
    }
}
