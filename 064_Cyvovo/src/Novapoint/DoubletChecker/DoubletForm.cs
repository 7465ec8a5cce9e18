using System.Windows.Forms;

namespace Cyvovo.Novapoint.DoubletChecker
{
    /// <summary>
    /// Shows the doublets found between the features read and those of the model, with what each will do (keep,
    /// replace, terminate, ...), for the user to change; OK goes on with the import as shown, Cancel stops it.
    /// </summary>
    public class DoubletForm : Form
    {
        public DoubletForm(DoubletRegister register, CompareRules rules)
        {
            Text = "Doublets";
            StartPosition = FormStartPosition.CenterParent;
            Width = 900;
            Height = 600;
            MinimizeBox = false;
            ShowInTaskbar = false;

            var doubletControl = new DevExDoubletControl { Dock = DockStyle.Fill };
            doubletControl.InitDoubleControl(register, rules);

            var okButton = new Button { Text = "OK", DialogResult = DialogResult.OK };
            var cancelButton = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            buttons.Controls.Add(cancelButton);
            buttons.Controls.Add(okButton);

            Controls.Add(doubletControl);
            Controls.Add(buttons);
            AcceptButton = okButton;
            CancelButton = cancelButton;
        }
    }
}
