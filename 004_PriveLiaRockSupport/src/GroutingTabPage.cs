/*
 * Gives the grouting tab its name and localized caption when its control is created, and adds no
 * controls.
 */
using System.Windows.Forms;

namespace PriveLia.RockSupport
{
	internal class GroutingTabPage : TabPage
	{
		public GroutingTabPage()
		{
		}

		private void InitializeComponent()
		{
		}

		protected override void OnCreateControl()
		{

			base.OnCreateControl ();

			this.Name = "GroutingTabPage1";
			this.Text = Properties.Resource.strTabGrouting;
			SuspendLayout();
			ResumeLayout(false);
		}

		
	}
}
