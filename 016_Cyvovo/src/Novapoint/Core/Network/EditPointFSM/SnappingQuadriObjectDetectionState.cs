/*
 * Builds and drives the right-click menu that lets the user snap the edited point to nearby
 * objects, or connect it with them. ShowMenu fills "Connect to" and "Snap to" submenus from two
 * lists of ObjectInfo and stores each ObjectInfo in its item's Tag. The item handlers read that
 * Tag back: hovering highlights the object and leaving clears the highlight. Clicking a snap item
 * moves the point and the dragger to the object's position and signals "SelectedSnapObject" to the
 * owning machine.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using Cyvovo.Core.FSM;
using Cyvovo.Core;
using Cyvovo.Core.Selection;
using Cyvovo.Core.UI;
using Cyvovo.Core.Application;
using Cyvovo.Core.Model;
using Cyvovo.Core.UI.Forms;
using Cyvovo.Core.Math;
using Cyvovo.Novapoint.Core.UI;
using Cyvovo.Novapoint.Core.Modeler.TopologyNetwork;

namespace Cyvovo.Novapoint.Core.Network.EditPointFSM
{
  internal partial class SnappingQuadriObjectDetectionState : FSMRegularState
  {
    public SnappingQuadriObjectDetectionState()
      : base("SnappingQuadriObjectDetectionState" )
    {
    }

    /// <summary>
    /// Copies the chosen object's position into both CurrentPoint and InitialPoint, moves the
    /// selected dragger there and redraws. The menu is still hidden and "SelectedSnapObject" still
    /// consumed when the Tag holds no ObjectInfo; in that case the point stays where it was.
    /// </summary>
    protected void SelectedSnapToObjectMenu_Click(object sender, EventArgs e)
    {
      FSM theFSM = FSM as FSM;
      ObjectInfo theSelectedObjectInfo = (ObjectInfo) (sender as ToolStripMenuItem).Tag;
      if(theFSM != null)
      {        
        if(null != theSelectedObjectInfo)
        {
          theFSM.CurrentPoint = theSelectedObjectInfo.Position;
          theFSM.InitialPoint = theSelectedObjectInfo.Position;
          theFSM.moveSelectedDragger(theFSM.CurrentPoint);
          theFSM.UserFeedback();
        }
        theFSM.SnapContextMenu.Hide();
        theFSM.Consume("SelectedSnapObject");
      }
    }

    /// <summary>
    /// Hover handler shared by snap and connect items. It highlights only when both the machine and
    /// the item's Tag are present.
    /// </summary>
    protected void HighLightObjectsInContextMenu(object sender, EventArgs e) 
    {
      FSM theFSM = FSM as FSM;
      ObjectInfo theObjectInfo = (ObjectInfo)(sender as ToolStripMenuItem).Tag;
      if ( null != theFSM && null != theObjectInfo) {        
        theFSM.showHighLight(theObjectInfo, true); 
        theFSM.UserFeedback(false);
      }
    }

    /// <summary>
    /// MouseLeave handler that removes any highlight set by the hover handler.
    /// </summary>
    protected void ClearHighLightObjects(object sender, EventArgs e) 
    {
      FSM theFSM = FSM as FSM;
      if ( null != theFSM ) {
        theFSM.clearHighLight();
      }
    }

    protected void ShowMenu(ContextMenuStrip contextMenu, System.Drawing.Point pos, UiWindowBase activeWindow, List<ObjectInfo> snapableObjects, List<ObjectInfo> connectableObjects)
    {
      FSM theFSM = FSM as FSM;
      // The menu is hidden first so that a menu left open earlier disappears even when no new one
      // is shown.
      contextMenu.Hide();
      // A menu is built only when there is a window to show it in and at least one snap candidate.
      // Connect candidates alone do not open it.
      if(activeWindow != null && snapableObjects.Count > 0)
      {
        contextMenu.Items.Clear();
        ToolStripMenuItem theConnectTo, theSnapTo;
        // In vertex-only snap mode, both submenu titles get the nearest-vertex label appended in
        // parentheses.
        if ( Helper.IsSnapToVertexOnly ) {
          theConnectTo = new ToolStripMenuItem(Resources.ConnectTo + "(" + Resources.NearestVertex + ")" );
          theSnapTo = new ToolStripMenuItem(Resources.SnapTo + "(" + Resources.NearestVertex + ")");
        }
        else {
          theConnectTo = new ToolStripMenuItem(Resources.ConnectTo);
          theSnapTo = new ToolStripMenuItem(Resources.SnapTo);
        }
        if(null != snapableObjects)
        {
          string theText;
          string lastText = "";
          for(int i = 0; i < snapableObjects.Count; ++i) 
          {
            ObjectInfo theObjectInfo = snapableObjects[i];          
            theText = theObjectInfo.ToString();
            // Snap items get extra text from the machine, while connect items below use only the
            // ToString text.
            theText += theFSM.getAdditionalSnapObjectText(theObjectInfo);

            // An item is skipped only when its text equals the text just before it, so only
            // adjacent duplicates are removed. For example, texts A, A, B, A give the items A, B,
            // A.
            if ( lastText != theText ) {
              ToolStripMenuItem theToolStripMenuItem = new ToolStripMenuItem(theText);
              theToolStripMenuItem.Tag = theObjectInfo;
              theToolStripMenuItem.Click += new EventHandler(SelectedSnapToObjectMenu_Click);
              theToolStripMenuItem.MouseHover += new EventHandler(HighLightObjectsInContextMenu);
              theToolStripMenuItem.MouseLeave += new EventHandler(ClearHighLightObjects);
              theSnapTo.DropDownItems.Add(theToolStripMenuItem);
              lastText = theText;
            }
          }
        }
        if(null != connectableObjects)
        {
          string theText;
          string lastText = "";
          for(int i = 0; i < connectableObjects.Count; ++i)
          {
            ObjectInfo theObjectInfo = connectableObjects[i];          
            theText = theObjectInfo.ToString();
            if ( lastText != theText ) {
              ToolStripMenuItem theToolStripMenuItem = new ToolStripMenuItem(theText);
              theToolStripMenuItem.Tag = theObjectInfo;
              theToolStripMenuItem.Click += new EventHandler(SelectedConnectToObjectMenu_Click);
              theToolStripMenuItem.MouseHover += new EventHandler(HighLightObjectsInContextMenu);
              theToolStripMenuItem.MouseLeave += new EventHandler(ClearHighLightObjects);
              theConnectTo.DropDownItems.Add(theToolStripMenuItem);
              lastText = theText;
            }
          }
        }
        // The connect submenu goes in before the snap submenu, and an empty submenu is left out.
        if(theConnectTo.DropDownItems.Count > 0)
        {
          contextMenu.Items.Add(theConnectTo);
        }
        if(theSnapTo.DropDownItems.Count > 0)
        {
          contextMenu.Items.Add(theSnapTo);
        }
        if(contextMenu.Items.Count > 0)
        {
          contextMenu.Show(activeWindow, pos);
        }
      }
    }
  }
}
