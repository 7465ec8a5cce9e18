/*
 * Delegate types for the connect UI's selection events, each using the sender-plus-args pattern
 * with its own args class, so handlers get typed data about folder, file, object, site and project
 * choices.
 */
using Cyvovo.Beldalio.TcConnect;

namespace Cyvovo.Beldalio.TcConnect.TcUi
{
    public delegate void FolderListEventHandler(object sender, FolderListEventArgs e);
    public delegate void FileCheckedEventHandler(object sender, FileCheckedEventArgs e);
    public delegate void FileListEventHandler(object sender, FileListEventArgs e);
    public delegate void SelectedObjectEventHandler(object sender, SelectedObjectEventArgs e);
    public delegate void SelectedSiteEventHandler(object sender, SelectedSiteEventArgs e);
    public delegate void SelectedProjectEventHandler(object sender, SelectedProjectEventArgs e);
    public delegate void SelectedFolderEventHandler(object sender, SelectedFolderEventArgs e);
}
