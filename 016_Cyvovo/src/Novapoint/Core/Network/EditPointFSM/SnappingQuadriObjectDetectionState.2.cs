using System;
using System.Windows.Forms;
using Cyvovo.Core.Application;
using Cyvovo.Core.FSM;
using Cyvovo.Core.UI.Forms;
using Cyvovo.Novapoint.Core.Modeler.TopologyNetwork;
using Cyvovo.Novapoint.Core.UI;

namespace Cyvovo.Novapoint.Core.Network.EditPointFSM
{
  /// <summary>
  /// The rest of the snap state: it offers the objects near the mouse to snap or connect the node to, and connects.
  /// </summary>
  internal partial class SnappingQuadriObjectDetectionState
  {
    /// <summary>
    /// Shows the menu of the objects near the mouse in the active window; with none, or no window, goes on.
    /// </summary>
    protected override void ExecuteAction(FSMStateArgs args)
    {
      FSM theFSM = FSM as FSM;
      OSGParamArgs osgArgs = args as OSGParamArgs;
      if (null == theFSM)
      {
        return;
      }
      if (null != osgArgs && theFSM.collectObjectsForSnapAndConnect(osgArgs, 50, true) && theFSM.SnapObjects.Count > 0)
      {
        UiWindowBase activeWindow = ApplicationBase.Instance.UI.WindowManager.FindActiveWindow();
        if (null != activeWindow)
        {
          ShowMenu(theFSM.SnapContextMenu, new System.Drawing.Point(osgArgs.MouseScreenX + 2, osgArgs.MouseScreenY + 2), activeWindow, theFSM.SnapObjects, theFSM.ConnectObjects);
          return;
        }
      }
      theFSM.Consume("continue", args);
    }

    /// <summary>
    /// A "connect to" entry: the node moves to the object, and on a ref link it is joined to the link there once
    /// the move is committed.
    /// </summary>
    protected void SelectedConnectToObjectMenu_Click(object sender, EventArgs e)
    {
      ObjectInfo theObjectInfo = (ObjectInfo)(sender as ToolStripMenuItem).Tag;
      FSM theFSM = FSM as FSM;
      QuadriRefLink theRefLink = null == theObjectInfo ? null : theObjectInfo.refObjectItem as QuadriRefLink ?? theObjectInfo.parentObjectItem as QuadriRefLink;
      if (null != theFSM && null != theRefLink && !Helper.IsConnected(theRefLink, theFSM.NetNode))
      {
        theFSM.addCommandToExcute(new ConnectNetNodeToRefLinkCommand(theFSM.NetNode, theRefLink, theObjectInfo.Position));
      }
      SelectedSnapToObjectMenu_Click(sender, e);
    }
  }
}
