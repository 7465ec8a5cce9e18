/*
 * Shows the Windows Forms folder dialog seeded with the helper's path, description and new-folder
 * setting, and copies the chosen folder back into SelectedPath only when the user confirms.
 */
using System.Windows.Forms;

namespace Cyvovo.Core.UI.Utils
{
    /// <summary>
    /// Picks a folder with the Windows Forms folder browser dialog.
    /// </summary>
    public class FolderBrowserHelper : BaseFolderBrowserHelper
    {
        public override DialogResult BrowseFolder(IWin32Window owner)
        {
            using (var dialog = new FolderBrowserDialog())
            {
                dialog.SelectedPath = SelectedPath;
                dialog.Description = Description;
                dialog.ShowNewFolderButton = ShowNewFolderButton;
                DialogResult result = owner == null ? dialog.ShowDialog() : dialog.ShowDialog(owner);
                // On Cancel or any other result, SelectedPath keeps its earlier value.
                if (result == DialogResult.OK)
                {
                    SelectedPath = dialog.SelectedPath;
                }
                return result;
            }
        }
    }
}
