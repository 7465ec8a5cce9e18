using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Cyvovo.Novapoint.Core.UI
{
    /// <summary>
    /// Options panel for receiving in the background.
    /// </summary>
    public partial class BackgroundReceiveOptionsPanel : Cyvovo.Core.UI.OptionsPanel
    {

        /// <summary>
        /// Constructor
        /// </summary>
        public BackgroundReceiveOptionsPanel()
            : base(Cyvovo.Novapoint.Properties.Settings.Default)
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            // set menu and header text
            base.MenuText = Cyvovo.Novapoint.Properties.Resources.MenuText_Server;
            base.HeaderText = Cyvovo.Novapoint.Properties.Resources.BackgroundReceiveHeader;
            // The checkbox and text box start from the stored settings, so the panel opens showing
            // the current values.
            this.EnableBackgroundReceive.Checked = Cyvovo.Novapoint.Properties.Settings.Default.BackgroundReceiveEnable;
            this.textBoxIntervalMinutes.Text = Cyvovo.Novapoint.Properties.Settings.Default.BackgroundReceiveIntervalMinutes.ToString();
            
        }

        /// <summary>
        /// Force the panel to update its settings from present values.
        /// </summary>
        /// <returns>True when the settings properties are updated.</returns>
        public override bool UpdateAppSettings()
        {
            Cyvovo.Novapoint.Properties.Settings.Default.BackgroundReceiveEnable = this.EnableBackgroundReceive.Checked;
            // Convert.ToInt32 throws on text that is not a whole number; the Validating handler
            // below is what keeps such text from being committed.
            Cyvovo.Novapoint.Properties.Settings.Default.BackgroundReceiveIntervalMinutes = Convert.ToInt32(this.textBoxIntervalMinutes.Text);
           
            return true;
        }

        private void textBoxIntervalMinutes_Validating(object sender, CancelEventArgs e)
        {
            // Rejects text that does not parse and any negative number, so zero is accepted as an
            // interval.
            if (!int.TryParse(this.textBoxIntervalMinutes.Text, out int value) || value < 0)
            {
                // Cancelling keeps focus in the text box until the value is corrected.
                e.Cancel = true;
            }
        }
    }
}
