/*
 * Ribbon options control for the surface intersection line tool: it lays out a settings button
 * above a method label in one vertical strip and hands that strip to the base class as its ribbon
 * item. The tool options live in the base class and are read through a typed property. Clicking
 * the button builds a new settings dialog, fills it from the current options and shows it modally,
 * so any edits reach the tool through that shared options object.
 */
using System;
using Cyvovo.Core.Tools;
using Cyvovo.Core.UI;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Extensions.Design.Tools.Options;

namespace Cyvovo.Novapoint.Extensions.Design.Tools.UI
{
	public class CalculateSurfaceIntersectionLineMethodControl : RibbonToolOptionsControl
	{
		#region Data Members

		private readonly UiRibbonButton m_SettingButton;
		private SettingMainFormCalculateSurfaceIntersectionLine m_CalculateSurfaceIntersectionLineSettingDialog;

		#endregion Data Members

		#region Constructors

		public CalculateSurfaceIntersectionLineMethodControl()
		{
			// The button has no text, only the settings icon, with 3 pixels of left padding to
			// space it from the strip edge.
			m_SettingButton = new UiRibbonButton { Text = "", Padding = new System.Windows.Forms.Padding(3, 0, 0, 0),  SvgImage = ConfigurationResources.Settings_svg, };
			m_CalculateSurfaceIntersectionLineSettingDialog = null;
			m_SettingButton.Clicked += SettingButton_Clicked;

			var layout = new UiStripLayout
			{
				Padding = new System.Windows.Forms.Padding(0),
				Margin = new System.Windows.Forms.Padding(0, 0, 0, 0),
				ItemJustification = UiItemJustification.Left,
				LayoutDirection = UiLayoutDirection.Vertical
			};

			// A fresh GUID as the label's ID keeps the ID distinct across control instances.
			UiRibbonLabel clipMethodLabel = new UiRibbonLabel(Guid.NewGuid().ToString()) { Text = Properties.RibbonResources.FreeformVolumeMethodChunkLabel };

			layout.RibbonChunkItems.Add(m_SettingButton);
			layout.RibbonChunkItems.Add(clipMethodLabel);

			RibbonChunkItem = layout;
		}

		#endregion Constructors

		#region Properties

		public CalculateSurfaceIntersectionLineToolOptions Options
		{
			// The cast throws if the base class holds options of another type.
			get => (CalculateSurfaceIntersectionLineToolOptions)base.Options;
			set => base.Options = value;
		}

		#endregion Properties

		#region Methods

		protected override void OnOptionsRemoved(ToolOptions options)
		{
			// Clears the base-class options so the settings dialog is not opened against options
			// that were removed.
			Options = null;
		}

		public void SettingButton_Clicked(object sender, EventArgs e)
		{
			// A new dialog is built on each click, so nothing carries over from an earlier dialog
			// except what is stored in Options.
			m_CalculateSurfaceIntersectionLineSettingDialog = new SettingMainFormCalculateSurfaceIntersectionLine();
			m_CalculateSurfaceIntersectionLineSettingDialog.SettingsMainForm(Options);
			m_CalculateSurfaceIntersectionLineSettingDialog.ShowDialog();

		}

		#endregion Methods
	}
}
