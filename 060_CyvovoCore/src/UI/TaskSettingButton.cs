using System.Drawing;
using System.Windows.Forms;

namespace Cyvovo.Core.UI
{
    /// <summary>
    /// One button of the page list on the left of a task settings dialog; a click on it shows its
    /// page.
    /// </summary>
    public class TaskSettingButton : Button
    {
        public TaskSettingButton(string buttonText)
        {
            Text = buttonText;
            TextAlign = ContentAlignment.MiddleLeft;
            FlatStyle = FlatStyle.Flat;
            Height = 32;
        }

        /// <summary>
        /// The control that shows the button's text (the button itself: the text takes its font); dialogs also
        /// match buttons by it.
        /// </summary>
        public Control ButtonText
        {
            get { return this; }
        }
    }
}
