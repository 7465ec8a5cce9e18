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
            ButtonText = buttonText;
            TextAlign = ContentAlignment.MiddleLeft;
            FlatStyle = FlatStyle.Flat;
            Height = 32;
        }

        /// <summary>
        /// The text shown on the button; dialogs also match buttons by it.
        /// </summary>
        public string ButtonText
        {
            get { return Text; }
            set { Text = value; }
        }
    }
}
