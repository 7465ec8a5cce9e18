/*
 * A Windows Forms tab page whose caption is copied from its Name when the control is created.
 */
using System.Windows.Forms;

namespace PriveLia.RockSupport
{
	internal class TabPage : System.Windows.Forms.TabPage
	{
        public virtual string ButtonGroupName { get { return ""; } }

        public TabPage()
		{
        }

		protected override void OnCreateControl()
		{
			base.OnCreateControl();
			// Any Text assigned before creation is overwritten by Name here.
			Text = Name;
        }

		void InitializeComponent() {
			this.SuspendLayout();
			this.ResumeLayout(false);
		}
    }
}
