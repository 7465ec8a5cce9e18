using Cyvovo.Core.Actions;
using Cyvovo.Core.Tools;
using Cyvovo.Core.UI;

namespace Cyvovo.Novapoint.Core.NetworkTools.AssignHeight
{
	/// <summary>
	/// Represents the ribbon tool options for the AssignHeightTool in the Network Editor.
	/// </summary>
	public class AssignHeightRibbonToolOptionsControl : RibbonToolOptionsControl
	{
		/// <summary>
		/// The single ribbon control, bound both ways to SetElevationToAllPoints.
		/// </summary>
		private readonly UiRibbonCheckbox m_checkBox;

		/// <summary>
		/// Always create an AssignHeightRibbonToolOptionsControl with no parameters.
		/// </summary>
		public AssignHeightRibbonToolOptionsControl()
		{
			m_checkBox = new UiRibbonCheckbox(Resources.SetElevationToAllPoints);
			m_checkBox.Changed += CheckBoxChanged;
            m_checkBox.SuperToolTip = new SuperToolTip(Resources.AssignHeightToPoints, Resources.AssignHeightToPoints_Description);
			RibbonChunkItem = m_checkBox;
		}

		/// <summary>
		/// Our options for the Assign Height Tool, strongly typed.
		/// </summary>
		public AssignHeightToolOptions Options
		{
			get { return (AssignHeightToolOptions)base.Options; }
		}

		/// <summary>
		/// Handle the options being set, so we can move our own values in.
		/// </summary>
		/// <param name="options">The options we've been given.</param>
		protected override void OnOptionsSet(ToolOptions options)
		{
			base.OnOptionsSet(options);
			// Setting Checked here may raise Changed, which only writes the same value back.
			m_checkBox.Checked = Options.SetElevationToAllPoints;
		}

		private void CheckBoxChanged(object sender, ActionChangedEventArgs e)
		{
			// Changed can fire before options are assigned, when the cast Options is still null.
			if (Options == null)
			{
				return;
			}

            Options.SetElevationToAllPoints = m_checkBox.Checked;
		}
	}
}
