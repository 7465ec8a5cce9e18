namespace Cyvovo.Novapoint.Core.Network
{
    public partial class UnfilterMouseMsgContextMenu
    {
        /// <summary>
        /// Starts letting mouse and key messages through to the view under the menu while it shows. The window hooks
        /// that did so were set by native code that is not in the tree: no hook is set, so the menu takes the messages
        /// as any context menu does, and <see cref="stopUnfilterMsg"/> finds none to remove.
        /// </summary>
        private void startUnfilterMsg()
        {
        }
    }
}
