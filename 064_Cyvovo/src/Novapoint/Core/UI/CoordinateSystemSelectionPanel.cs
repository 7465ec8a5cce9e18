/*
 * Lets the user choose between TGL and EPSG coordinate handling, kept as the single UseTglLibrary
 * setting: TGL checked means true and EPSG checked means false. The constructor places the two
 * radio buttons and reads the setting. StartupInit and Reset reload the setting through InitPanel,
 * whose m_isInInit flag keeps the change handlers from writing back during that reload. Each user
 * change is written and saved at once. The panel size is scaled once, on the first Load.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Cyvovo.Core.UI;

namespace Cyvovo.Novapoint.Core.UI
{
	/// <summary>
	/// Dialog belonging to the options dialog
	/// </summary>
	internal partial class CoordinateSystemSelectionPanel : Cyvovo.Core.UI.OptionsPanel
    {
        /// <summary>
        /// True only while InitPanel sets the buttons, so their CheckedChanged handlers skip
        /// writing the setting.
        /// </summary>
        private bool m_isInInit;
        /// <summary>
        /// Set after the first Load has scaled the panel, so a later Load does not scale it a
        /// second time.
        /// </summary>
        private bool m_HasScaledPanel;

        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        public CoordinateSystemSelectionPanel() : base(Cyvovo.Novapoint.Properties.Settings.Default)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			this.m_tglRadioButton.Location = new Point(ScaleHelper.ScaleValue(2, this), ScaleHelper.ScaleValue(5, this));
			this.m_epsgRadioButton.Location = new Point(ScaleHelper.ScaleValue(2, this), ScaleHelper.ScaleValue(25, this));

			base.MenuText = Cyvovo.Novapoint.Properties.Resources.MenuText_Environment;
            base.HeaderText = Cyvovo.Novapoint.Properties.Resources.CoordinateSystemSelectionHeading;

            // These assignments run outside InitPanel, so m_isInInit is false here, and any
            // CheckedChanged they raise writes and saves the value just read.
            this.m_tglRadioButton.Checked = Cyvovo.Novapoint.Properties.Settings.Default.UseTglLibrary;
            this.m_epsgRadioButton.Checked = !Cyvovo.Novapoint.Properties.Settings.Default.UseTglLibrary;

            this.Load += this.CoordinateSystemSelectionPanel_Load;
		}

		#endregion

		#region Methods

		void CoordinateSystemSelectionPanel_Load(object sender, EventArgs e)
		{
			if (!m_HasScaledPanel)
			{
				ScaleHelper.ScaleSize(this);
				this.Height = ScaleHelper.ScaleValue(this.Height, this);
				m_HasScaledPanel = true;
			}
		}

		/// <summary>
		/// Do all initializing for the whole panel
		/// </summary>
		public override bool StartupInit()
		{
			this.InitPanel();
			return true;
		}

		/// <summary>
		/// Reset panels to thier initial states.
		/// </summary>
		public override bool Reset()
		{
			this.InitPanel();
			return base.Reset ();
		}

		private void InitPanel()
		{
			m_isInInit = true;

            this.m_tglRadioButton.Checked = Cyvovo.Novapoint.Properties.Settings.Default.UseTglLibrary;
            this.m_epsgRadioButton.Checked = !Cyvovo.Novapoint.Properties.Settings.Default.UseTglLibrary;

            m_isInInit = false;
		}

		private void m_tglRadioButton_CheckedChanged(object sender, EventArgs e)
		{
			if (!m_isInInit)
            {
                Cyvovo.Novapoint.Properties.Settings.Default.UseTglLibrary = this.m_tglRadioButton.Checked;
                Cyvovo.Novapoint.Properties.Settings.Default.Save();
            }
		}

		/// <summary>
		/// Picking EPSG raises this handler and also the TGL handler for the button being
		/// unchecked. Both store false, so the setting ends the same whichever runs first.
		/// </summary>
		private void m_epsgRadioButton_CheckedChanged(object sender, EventArgs e)
		{
			if (!m_isInInit)
            {
                Cyvovo.Novapoint.Properties.Settings.Default.UseTglLibrary = !this.m_epsgRadioButton.Checked;
                Cyvovo.Novapoint.Properties.Settings.Default.Save();
            }
		}
        #endregion
    }

}
