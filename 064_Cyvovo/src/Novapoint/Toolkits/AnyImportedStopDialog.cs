using System.Collections.Generic;
using System.Windows.Forms;

namespace Cyvovo.Novapoint.Toolkits
{
    /// <summary>
    /// Files-already-imported policy of an import the user runs: a file that another import task of the model
    /// has read already stops the import, and a message box names the files.
    /// </summary>
    public class AnyImportedStopDialog : AnyImportedStopSilent
    {
        /// <summary>
        /// Shows the files imported already in a message box.
        /// </summary>
        protected override void Report(List<string> imported)
        {
            MessageBox.Show(Message(imported), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
    }
}
