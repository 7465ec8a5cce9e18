// Stands in for Divelements SandRibbon: the small tool bar beside the application button.
using System.Windows.Forms;

namespace Divelements.SandRibbon
{
    /// <summary>Small image buttons that repeat widgets of the ribbon.</summary>
    public class QuickAccessToolBar : StripLayout
    {
        /// <summary>Adds a button that activates the widget, with its image and text.</summary>
        public Button AddShortcut(WidgetBase widget)
        {
            var shortcut = new Button { Image = widget.Image, Text = widget.Text, ShowText = widget.Image == null, ToolTip = widget.ToolTip ?? new SuperToolTip(widget.Text), Tag = widget };
            shortcut.Activate += (s, e) =>
            {
                if (widget is Button button && button.HasPopup)
                    button.ShowPopup();
                else
                    widget.PerformActivate();
            };
            Items.Add(shortcut);
            return shortcut;
        }
    }
}
