/*
 * Handles the editing, viewing and measuring behaviour of the tunnel cross-section drawing in its
 * picture box. Mouse and toolbar events become Inputs codes passed to ProcessInput, and the Job
 * methods carry out the steps that follow: panning, moving entities, rectangle selection, distance
 * measuring and point checks. Pixel positions become world coordinates through the shared drawing
 * attributes, and the entity geometry lives in RefLine. After most edits, EditUpdate rebuilds the
 * context menu from RefLine's selection counts and UpdateImage redraws through the drawing
 * strategy. The zoom-extent and area routines then rebuild the scroll window from the new view.
 */
using PriveLiaClassLibrary.Forms;
using PriveLiaClassLibrary.Source;
using structure;
using System;
using System.Drawing;
using System.Windows.Forms;
// Another version names this control's base CommonControl: here it is the control itself.
using CommonControl = PriveLiaClassLibrary.Controls.TunnelCrossSection;
namespace PriveLiaClassLibrary.Controls
{
  public partial class TunnelCrossSection : UserControl
  {
    private void Job33()
    {
      // Checks the select button before refreshing the menu, so EditUpdate sees the selection mode
      // already set.
      m_btnSelect.Checked = true;
      EditUpdate();
    }
    /// <summary>
    /// Decides whether inserting, deleting or entering a point would leave the geology item with
    /// too few or too many points; if so, it sets M_StopTransition and warns the user.
    /// </summary>
    private void Job34(TunnelCrossSection.Inputs Inp)
    {
      structure.GeologyRegistration.eGeoLocationType locationTypeFromType;
      bool flag = true;
      int numberOfSelectedItems1 = 0;
      string str = "";
      // Gets the current number of selected points, then adjusts it to the count the requested
      // input would leave (insert +1, delete or enter −1).
      RefLine.InteractiveDrawingStatus(ref numberOfSelectedItems1);
      if (Inp == TunnelCrossSection.Inputs.IN_INS)
        ++numberOfSelectedItems1;
      if (Inp == TunnelCrossSection.Inputs.IN_DEL)
        --numberOfSelectedItems1;
      if (Inp == TunnelCrossSection.Inputs.IN_ENT)
        --numberOfSelectedItems1;
      // Enter checks the geometry of the item type being requested; the other inputs check the
      // type already selected.
      if (Inp == TunnelCrossSection.Inputs.IN_ENT)
        locationTypeFromType = structure.GeologyRegistration.GetGeometryRepresentationFromType((int) this.m_eGeologyItemRequested);
      else
        locationTypeFromType = structure.GeologyRegistration.GetGeometryRepresentationFromType((int) this.M_GeologyItemTypeSelected);
      // Multi-location items need at least 3 points after the change. For example, a
      // multi-location item with 3 points becomes 2 after a delete, so the delete is blocked and
      // the message gets 3.
      if (locationTypeFromType == structure.GeologyRegistration.eGeoLocationType.eMultiLocationType && numberOfSelectedItems1 < 3 && Inp != TunnelCrossSection.Inputs.IN_INS)
        flag = false;
      // Double-location items need at least 2 points; single-location items can't lose their only
      // point or go above one on insert.
      if (locationTypeFromType == structure.GeologyRegistration.eGeoLocationType.eDoubleLocationType && numberOfSelectedItems1 < 2 && Inp != TunnelCrossSection.Inputs.IN_INS)
        flag = false;
      if (locationTypeFromType == structure.GeologyRegistration.eGeoLocationType.eSingleLocationType && numberOfSelectedItems1 < 1 && Inp == TunnelCrossSection.Inputs.IN_DEL)
        flag = false;
      if (locationTypeFromType == structure.GeologyRegistration.eGeoLocationType.eSingleLocationType && numberOfSelectedItems1 > 1 && Inp == TunnelCrossSection.Inputs.IN_INS)
        flag = false;
      // The message is built separately from the flag, so a single-location enter never blocks and
      // leaves the text empty.
      if (Inp == TunnelCrossSection.Inputs.IN_INS)
        str = this.M_LOC_MsgAddPointStop;
      if (Inp != TunnelCrossSection.Inputs.IN_INS && locationTypeFromType == structure.GeologyRegistration.eGeoLocationType.eDoubleLocationType)
        str = string.Format(this.M_LOC_MsgDelPointStop, (object) 2);
      if (Inp != TunnelCrossSection.Inputs.IN_INS && locationTypeFromType == structure.GeologyRegistration.eGeoLocationType.eMultiLocationType)
        str = string.Format(this.M_LOC_MsgDelPointStop, (object) 3);
      if (Inp == TunnelCrossSection.Inputs.IN_DEL && locationTypeFromType == structure.GeologyRegistration.eGeoLocationType.eSingleLocationType)
        str = this.M_LOC_MsgDelSinglePointStop;
      // Returns without a message when no rule failed; M_StopTransition is only ever set here,
      // never cleared.
      if (flag)
        return;
      this.M_StopTransition = true;
      MessageBox.Show(str, this.M_LOC_HeadImpossible, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
    }
    private void Job35()
    {
      // Runs RefLine's plan-drawing selection with the picture box and current attributes, then
      // refreshes the menu state and the image.
      RefLine.PlanDrawingSelection(this.m_picTunnelCrossSection.Handle, this.m_drawingAttributes, 0.0, 0.0, 0.0, 2);
      this.EditUpdate();
      this.UpdateImage();
    }
    /// <summary>
    /// Ends a pan: after Job25 and Job13 it restores the state saved when panning began and reports
    /// the changed display.
    /// </summary>
    private void Job36(int X, int Y)
    {
      this.Job25(X, Y);
      this.Job13();
      this.M_State = this.M_PanReturnState;
      this.RaisePlanDrawingDisplayChanged(0.0, false);
    }
    /// <summary>
    /// Moves the selected entity by the world-space distance the mouse travelled since the previous
    /// call.
    /// </summary>
    private void Job37(int X, int Y)
    {
      double x = (double) X;
      double y = (double) Y;
      this.m_drawingAttributes.ConvertToWorldCoordinate(this.m_picTunnelCrossSection.Handle, ref x, ref y);
      // double.MinValue marks that no earlier position exists yet, so the first call only records
      // the point and moves nothing.
      if (this.M_UndoX == double.MinValue)
      {
        this.M_UndoX = x;
        this.M_UndoY = y;
      }
      else
      {
        // For example, a previous point of (10, 5) and a current point of (12, 4) move the entity
        // by (2, −1), and (12, 4) becomes the new reference.
        double x1 = x - this.M_UndoX;
        double y1 = y - this.M_UndoY;
        this.M_UndoX = x;
        this.M_UndoY = y;
        RefLine.InteractiveMoveEntity(x1, y1);
        this.UpdateImage();
      }
    }
    private void Job38(int x, int y)
    {
      this.Job6(x, y);
      this.Job32(x, y);
    }
    /// <summary>
    /// Passes Type through to RefLine's z-order change, then redraws so the new stacking shows.
    /// </summary>
    private void Job39(int Type)
    {
      RefLine.InteractiveZOrder(Type);
      this.UpdateImage();
    }
    /// <summary>
    /// Sets up a zoom rectangle centred in the picture box, requests a zoom redraw and rebuilds the
    /// scroll window.
    /// </summary>
    private void Job40()
    {
      double num1 = 0.0;
      double num2 = 0.0;
      double num3 = 0.0;
      double marginFactor = this.m_drawingAttributes.GetMarginFactor();
      // Rounds to the nearest pixel. For example, a width of 800 and a margin factor of 0.9 give
      // 720, and X becomes (800 − 720) / 2 = 40.
      this.m_rRect.Width = (int) ((double) this.m_picTunnelCrossSection.ClientRectangle.Width * marginFactor + 0.5);
      this.m_rRect.X = (this.m_picTunnelCrossSection.ClientRectangle.Width - this.m_rRect.Width) / 2;
      this.m_rRect.Height = (int) ((double) this.m_picTunnelCrossSection.ClientRectangle.Height * marginFactor + 0.5);
      this.m_rRect.Y = (this.m_picTunnelCrossSection.ClientRectangle.Height - this.m_rRect.Height) / 2;
      // CalcZoom must be set before UpdateImage, so the drawing applies m_rRect as a zoom area.
      this.CalcZoom = true;
      this.UpdateImage();
      // The conversion factor and scroll bars are computed after drawing, because they read the
      // coordinate mapping the draw just set.
      this.CalcConversionFactor();
      this.ToScrollBarInfo();
      this.RaisePlanDrawingDisplayChanged(0.0, false);
      // Converts the left edge (pixel 0) and the picture box's Right to world X. Their difference
      // is the visible world width used for horizontal scrolling.
      this.DrawAttributes.ConvertToWorldCoordinate(this.m_picTunnelCrossSection.Handle, ref num1, ref num3);
      num2 = (double) this.m_picTunnelCrossSection.Right;
      this.DrawAttributes.ConvertToWorldCoordinate(this.m_picTunnelCrossSection.Handle, ref num2, ref num3);
      this.M_XPosForScrolling = num1;
      this.M_XWidthForScrolling = num2 - num1;
      this.M_DebugLatestSet = nameof (Job40);
    }
    private void Job42()
    {
    }
    /// <summary>
    /// Starts a distance measurement by storing the pressed point in world coordinates as the fixed
    /// start.
    /// </summary>
    private void Job43(int X, int Y)
    {
      double x = (double) X;
      double y = (double) Y;
      this.DrawAttributes.ConvertToWorldCoordinate(this.m_picTunnelCrossSection.Handle, ref x, ref y);
      this.m_DistanceMeasureFromX = x;
      this.m_DistanceMeasureFromY = y;
      this.M_FirstPoint = true;
      this.M_CurrentPoint = -1;
      this.Job6(X, Y);
    }
    /// <summary>
    /// Shows the distance from the stored start to the current mouse point, rounded to three
    /// decimals. For example, (0, 0) to (3, 4) reports "Distance = 5".
    /// </summary>
    private void Job44(int X, int Y)
    {
      double x = (double) X;
      double y = (double) Y;
      this.DrawAttributes.ConvertToWorldCoordinate(this.m_picTunnelCrossSection.Handle, ref x, ref y);
      double distance = this.calculateDistance(this.m_DistanceMeasureFromX, this.m_DistanceMeasureFromY, x, y);
      this.RaiseDistanceUpdate("Distance = " + Decimal.Round(Convert.ToDecimal(distance), 3).ToString());
      this.Job23(X, Y);
    }
    /// <summary>
    /// Straight-line Euclidean distance between two world points.
    /// </summary>
    private double calculateDistance(double xFrom, double yFrom, double xTo, double yTo)
    {
      return Math.Sqrt(Math.Pow(xTo - xFrom, 2.0) + Math.Pow(yTo - yFrom, 2.0));
    }
    /// <summary>
    /// Finishes a rubber-band rectangle: m_rRect's X/Y is the drag anchor, and the current pixel
    /// sets its width and height.
    /// </summary>
    private void Job45(int X, int Y)
    {
      double x = (double) this.m_rRect.X;
      double y1 = (double) this.m_rRect.Y;
      double x1 = (double) X;
      double y2 = (double) Y;
      this.m_rRect.Width = X - this.m_rRect.X;
      this.m_rRect.Height = Y - this.m_rRect.Y;
      // Entities are selected only in drawing mode 1; in other modes only the rectangle size is
      // updated.
      if (this.DrawingMode != 1)
        return;
      // Both corners are converted to world coordinates before the call. The anchor becomes (x,
      // y1) and the current point becomes (x1, y2).
      this.m_drawingAttributes.ConvertToWorldCoordinate(this.m_picTunnelCrossSection.Handle, ref x1, ref y2);
      this.m_drawingAttributes.ConvertToWorldCoordinate(this.m_picTunnelCrossSection.Handle, ref x, ref y1);
      RefLine.PlanDrawingRectangleSelection(x, y1, x1, y2);
      this.EditUpdate();
      this.UpdateImage();
      // Clears the on-screen rubber-band rectangle and returns focus, so the picture box keeps
      // getting keyboard and mouse input.
      this.m_reversibleRectangle.Width = this.m_reversibleRectangle.Height = 0;
      this.m_picTunnelCrossSection.Focus();
    }
    /// <summary>
    /// Rebuilds the enabled state and suffix text of the context menu items from RefLine's per-type
    /// selection counts. With no RefLine every count stays 0, so the selection-based items are
    /// disabled and get the no-selection suffixes.
    /// </summary>
    private void EditUpdate()
    {
      int num1 = 0;
      int num2 = 0;
      int num3 = 0;
      int num4 = 0;
      int num5 = 0;
      int num6 = 0;
      int num7 = 0;
      int num8 = 0;
      int num9 = 0;
      string str1 = "";
      string str2 = "";
      string separator = "";
      string str3 = "";
      if (this.RefLine != null)
      {
        // Each call counts the selected items for one type code; num7 reports whether the selected
        // geometry can be edited (1 means yes).
        num3 = this.RefLine.PlanDrawingNumberOfSelectedItems(2);
        num1 = this.RefLine.PlanDrawingNumberOfSelectedItems(4);
        num2 = this.RefLine.PlanDrawingNumberOfSelectedItems(2568);
        num5 = this.RefLine.PlanDrawingNumberOfSelectedItems(16);
        num6 = this.RefLine.PlanDrawingNumberOfSelectedItems(MENU_SBF);
        num4 = this.RefLine.PlanDrawingNumberOfSelectedItems(128);
        num8 = this.RefLine.PlanDrawingNumberOfSelectedItems(256);
        num9 = this.RefLine.PlanDrawingNumberOfSelectedItems(1024);
        num7 = this.RefLine.PlanDrawingCanEditGeometry();
      }
      // The plural suffix is set first, and the no-selection checks that follow overwrite it, so
      // "nothing editable" wins over "several selected".
      if (num1 + num2 + num5 + num6 + num4 + num8 + num9 > 1)
        str1 = str3 = this.M_LOC_MenuGeoPluralSelect;
      if (num1 + num5 + num6 + num8 + num9 + num3 == 0 || num7 != 1)
        str1 = this.M_LOC_MenuGeoNoSelect;
      if (num1 + num5 + num6 == 0)
        str3 = this.M_LOC_MenuGeoNoSelect;
      if (num1 + num2 + num5 + num6 + num4 + num8 + num3 + num9 < 1)
        str2 = this.M_LOC_MenuNoSelDelete;
      // Edit needs exactly one selected item among its six counted types, none from types 2568 or
      // 128, and editable geometry. For example, one 4-type and one 16-type selection sum to 2, so
      // edit is disabled.
      this.editToolStripMenuItem.Enabled = num1 + num5 + num6 + num8 + num9 + num3 == 1 && num2 == 0 && num4 == 0 && num7 == 1;
      // Move accepts exactly one item from the 4, 16 or MENU_SBF counts, and no 2568, 128, 256 or
      // 1024 items; num3 is not checked.
      this.moveToolStripMenuItem.Enabled = num1 + num5 + num6 == 1 && num2 == 0 && num4 == 0 && num8 == 0 && num9 == 0;
      this.deleteToolStripMenuItem.Enabled = num1 + num2 + num5 + num6 + num4 + num8 + num3 + num9 >= 1;
      this.editToolStripMenuItem.Text = this.M_LOC_MenuEdit + str1;
      this.moveToolStripMenuItem.Text = this.M_LOC_MenuMove + str3;
      this.deleteToolStripMenuItem.Text = this.M_LOC_MenuDelete + str2;
      // The front/back sums leave out the 256 count (num8). Those two items are enabled only when
      // exactly one item in that sum is selected.
      if (num1 + num2 + num3 + num5 + num6 + num4 + num9 == 0)
        separator = this.M_LOC_MenuAllNoSelect;
      if (num1 + num2 + num3 + num5 + num6 + num4 + num9 > 1)
        separator = this.M_LOC_MenuAllPluralSelect;
      this.frontToolStripMenuItem.Enabled = this.backToolStripMenuItem.Enabled = num1 + num2 + num3 + num5 + num6 + num4 + num9 == 1;
      this.frontToolStripMenuItem.Text = this.M_LOC_MenuFront + separator;
      this.backToolStripMenuItem.Text = this.M_LOC_MenuBack + separator;
      // The selection-changed handler runs only when a RefLine exists.
      if (this.RefLine == null)
        return;
      this.PlanDrawingSelectionChanged((object) null, (EventArgs) null);
    }
    /// <summary>
    /// Chooses the context menu for an input state from the C_MenuStates bitmask; State must be a
    /// valid index into that table.
    /// </summary>
    private void UpdateMenu(int State)
    {
      int cMenuState = this.C_MenuStates[State];
      // A mask below 1, or any drawing mode other than 1, removes the context menu entirely.
      if (cMenuState < 1 || this.m_drawingAttributes.GetDrawingMode() != 1)
      {
        this.m_picTunnelCrossSection.ContextMenuStrip = (ContextMenuStrip) null;
      }
      else
      {
        this.m_picTunnelCrossSection.ContextMenuStrip = this.MnuAlterEntity;
        // Each bit shows one item: 1 edit, 2 insert, 4 delete, 8 enter, 16 escape, MENU_MOV move,
        // and MENU_SBF both front and back. For example, a mask of 5 shows only edit and delete.
        this.editToolStripMenuItem.Visible = (cMenuState & 1) == 1;
        this.deleteToolStripMenuItem.Visible = (cMenuState & 4) == 4;
        this.insertToolStripMenuItem.Visible = (cMenuState & 2) == 2;
        this.enterToolStripMenuItem.Visible = (cMenuState & 8) == 8;
        this.escapeToolStripMenuItem.Visible = (cMenuState & 16) == 16;
        this.moveToolStripMenuItem.Visible = (cMenuState & MENU_MOV) == MENU_MOV;
        this.frontToolStripMenuItem.Visible = (cMenuState & MENU_SBF) == MENU_SBF;
        this.backToolStripMenuItem.Visible = (cMenuState & MENU_SBF) == MENU_SBF;
      }
    }
    /// <summary>
    /// Sets the cursor from C_CursorTypes for the state, then enables the buttons according to
    /// whether the state is in the arrow and zoom/pan lists.
    /// </summary>
    private void UpdateCursorAndArrowButton(int State)
    {
      int cCursorType = this.C_CursorTypes[State];
      switch (cCursorType)
      {
        case 1:
          this.m_picTunnelCrossSection.Cursor = Cursors.Default;
          break;
        case 2:
          this.m_picTunnelCrossSection.Cursor = Cursors.Cross;
          break;
        case 3:
          this.m_picTunnelCrossSection.Cursor = this.m_PanCursor;
          break;
        case 4:
          this.m_picTunnelCrossSection.Cursor = Cursors.No;
          break;
        case 5:
          this.m_picTunnelCrossSection.Cursor = Cursors.SizeAll;
          break;
        // Codes outside 1–5 fall back to the default cursor.
        default:
          this.m_picTunnelCrossSection.Cursor = Cursors.Default;
          break;
      }
      bool flag1 = false;
      bool flag2 = false;
      int index;
      for (index = 0; index < this.C_ArrowAvailable.Length; ++index)
      {
        if (this.C_ArrowAvailable[index] == State)
          flag1 = true;
      }
      for (index = 0; index < this.C_ZmPanAvailable.Length; ++index)
      {
        if (this.C_ZmPanAvailable[index] == State)
          flag2 = true;
      }
      // The turn-tunnel button works only in state 0; image 1 shows it as unavailable in every
      // other state.
      if (State == 0)
      {
        this.m_chkTurnTunnel.Enabled = true;
        this.m_chkTurnTunnel.ImageIndex = 0;
      }
      else
      {
        this.m_chkTurnTunnel.Enabled = false;
        this.m_chkTurnTunnel.ImageIndex = 1;
      }
      // The select button is enabled when arrow selection is allowed, and it is shown checked
      // exactly when it is disabled.
      this.m_btnSelect.Checked = !(this.m_btnSelect.Enabled = flag1);
      this.m_chkZoomWithBoxButton.Enabled = this.m_chkPan.Enabled = flag2;
    }
    /// <summary>
    /// Derives world units per pixel by converting pixel rows 0 and 1 to world Y; y1 − y2 keeps the
    /// sign of that mapping.
    /// </summary>
    private void CalcConversionFactor()
    {
      double x = 0.0;
      double y1 = 0.0;
      double y2 = 1.0;
      this.DrawAttributes.ConvertToWorldCoordinate(this.m_picTunnelCrossSection.Handle, ref x, ref y1);
      this.DrawAttributes.ConvertToWorldCoordinate(this.m_picTunnelCrossSection.Handle, ref x, ref y2);
      // The result is scaled by 0.875 and then multiplied by the user control's own client height,
      // not the picture box's, to give M_ClientHgtInWorldUnits.
      this.M_ConversionFactor = (y1 - y2) * 0.875;
      this.M_ClientHgtInWorldUnits = (double) this.ClientRectangle.Height * this.M_ConversionFactor;
    }
    /// <summary>
    /// Maps a support item to a tab index by its exact runtime type, so subclasses of the listed
    /// types don't match and fall back to 0.
    /// </summary>
    private static int FindTabIdx(structure.BaseSupportWrapper baseItem)
    {
      int num = 0;
      if (((object) baseItem).GetType() == typeof (RockSupportBoltGroup))
      {
        RockSupportBoltGroup rockSupportBoltGroup = (RockSupportBoltGroup) baseItem;
        // Consoles give 2. Bolts give 0 for BOTH and 1 for BEFORE, and any other construction
        // location keeps the default 0.
        if (rockSupportBoltGroup.PlanDrawingTypeIndex() == RockSupportIndex.CONSOLES)
          num = 2;
        else if (rockSupportBoltGroup.PlanDrawingTypeIndex() == RockSupportIndex.BOLTS)
        {
          ConstructionLocation constructionLocation = rockSupportBoltGroup.GetConstructionLocation();
          if (constructionLocation == ConstructionLocation.BOTH)
            num = 0;
          else if (constructionLocation == ConstructionLocation.BEFORE)
            num = 1;
        }
      }
      else if (((object) baseItem).GetType() == typeof (BaseSteelStrap))
        num = 6;
      else if (((object) baseItem).GetType() == typeof (BaseSprayedRibs))
        num = 4;
      else if (((object) baseItem).GetType() == typeof (BaseShotCrete))
        num = 3;
      else if (((object) baseItem).GetType() == typeof (BaseInjection))
        num = 8;
      else if (((object) baseItem).GetType() == typeof (BaseCastedConcreteLining))
        num = 5;
      else if (((object) baseItem).GetType() == typeof (BaseWireMesh))
        num = 7;
      return num;
    }
    /// <summary>
    /// Offers to recalculate invalid angles; it does nothing when there are none or the user
    /// answers No.
    /// </summary>
    public void CheckForInvalidAngles()
    {
      int FromChainage = 0;
      string newName;
      string strOldFileName;
      string str = "";
      if (this.RefLine.NumberOfInvalidAngles() <= 0 || MessageBox.Show(Properties.Resources.strWarningAngleCalculationUpgrade, Properties.Resources.strHeadingAngleToXTimeConsuming, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.No)
        return;
      // DoEvents lets the confirmation dialog close and the form repaint before the long
      // calculation starts, and the wait cursor is shown during the work.
      Application.DoEvents();
      Cursor current1 = Cursor.Current;
      Cursor.Current = Cursors.WaitCursor;
      Graphics graphics = Graphics.FromHwnd(this.m_picTunnelCrossSection.Handle);
      // CalcXToAngle returns how many angles were invalid and sets FromChainage; a negative
      // FromChainage adds the road-model error to the report.
      int angleToX = this.RefLine.CalcXToAngle(this.m_picTunnelCrossSection.Handle, graphics.GetHdc(), ref FromChainage);
      if (angleToX > 0)
      {
        str = Properties.Resources.strWarningInvalidAngles;
        // Of the recent file names, only the second output is kept; it replaces %s in the warning
        // text.
        structure.Structure.GetMostRecentlyUsedFileNames(out strOldFileName, out newName, out strOldFileName, out strOldFileName, out strOldFileName);
        string str1 = str.Replace("%s", newName);
        // The count is put in front of the replaced warning, separated from the main message by
        // two line breaks.
        str = "\r\n\r\n" + angleToX.ToString() + str1;
      }
      if (FromChainage < 0)
        str = str + "\r\n\r\n" + Properties.Resources.strErrorRoadModel;
      // Restores the cursor before the final summary message is shown.
      Cursor.Current = current1;
      MessageBox.Show(Properties.Resources.strWarningDoSaveAngles + str, Properties.Resources.strHeadingDoSaveAngles, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
    }
    /// <summary>
    /// Builds the polylines through RefLine, then zooms to extents so the new lines are fully
    /// visible; RefLine's result is returned unchanged.
    /// </summary>
    public int CreatePlanDrawingPolyLines(double FromChainage, double ToChainage, ref int ErrCode)
    {
      int num = this.RefLine.CreatePlanDrawingPolyLines(FromChainage, ToChainage, ref ErrCode, this.m_picTunnelCrossSection.Handle);
      this.m_btnZoomExtentButton_Click((object) null, (EventArgs) null);
      return num;
    }
    /// <summary>
    /// Copies localized resource strings into the fields that SetMenuTexts, EditUpdate and Job34
    /// read for menu texts and messages.
    /// </summary>
    private void LoadLocalizedTexts()
    {
      this.M_LOC_MenuEdit = Properties.Resources.GeologyMenuEdit;
      this.M_LOC_MenuInsert = Properties.Resources.GeologyMenuInsert;
      this.M_LOC_MenuDelete = Properties.Resources.GeologyMenuDelete;
      this.M_LOC_MenuEnter = Properties.Resources.GeologyMenuEnter;
      this.M_LOC_MenuEscape = Properties.Resources.GeologyMenuEscape;
      this.M_LOC_MenuMove = Properties.Resources.GeologyMenuMove;
      this.M_LOC_MenuBack = Properties.Resources.GeologyMenuBack;
      this.M_LOC_MenuFront = Properties.Resources.GeologyMenuFront;
      this.M_LOC_MsgCrossLines = Properties.Resources.GeologyMsgCrossLines;
      this.M_LOC_HeadCrossLines = Properties.Resources.GeologyMsgCrossLinesH;
      this.M_LOC_MsgDeleteEntity = Properties.Resources.GeologyMsgDeleteEntity;
      this.M_LOC_MsgDeleteSingularEntity = Properties.Resources.GeologyMsgDeleteSingularEntity;
      this.M_LOC_MsgDeletePluralEntity = Properties.Resources.GeologyMsgDeletePluralEntity;
      this.M_LOC_HeadDeleteEntity = Properties.Resources.GeologyMsgDeleteEntityH;
      this.M_LOC_HeadImpossible = Properties.Resources.GeologyMsgImpossibleH;
      this.M_LOC_MsgAddPointStop = Properties.Resources.GeologyMsgAddPointStop;
      this.M_LOC_MsgDelPointStop = Properties.Resources.GeologyMsgDelPointStop;
      this.M_LOC_MsgDelSinglePointStop = Properties.Resources.GeologyMsgDelSinglePointStop;
      this.M_LOC_MenuGeoNoSelect = Properties.Resources.GeologyMenuGeoNoSelect;
      this.M_LOC_MenuAllNoSelect = Properties.Resources.GeologyMenuAllNoSelect;
      this.M_LOC_MenuNoSelDelete = Properties.Resources.GeologyMenuNoSelDelete;
      this.M_LOC_MenuGeoPluralSelect = Properties.Resources.GeologyMenuGeoPluralSelect;
      this.M_LOC_MenuAllPluralSelect = Properties.Resources.GeologyMenuAllPluralSelect;
      this.M_LOC_HeadDCMRangeError = Properties.Resources.GeologyMsgDcmRangeErrorH;
      this.M_LOC_DCMRangeError = Properties.Resources.GeologyMsgDCMRangeError;
      this.M_LOC_HeadDCMAngleError = Properties.Resources.GeologyMsgDCMAngleErrorH;
      this.M_LOC_DCMAngleError = Properties.Resources.GeologyMsgDCMAngleError;
    }
    /// <summary>
    /// Sets the base menu captions; EditUpdate later rewrites edit, move and delete with selection
    /// suffixes added.
    /// </summary>
    private void SetMenuTexts()
    {
      this.editToolStripMenuItem.Text = this.M_LOC_MenuEdit;
      this.insertToolStripMenuItem.Text = this.M_LOC_MenuInsert;
      this.deleteToolStripMenuItem.Text = this.M_LOC_MenuDelete;
      this.enterToolStripMenuItem.Text = this.M_LOC_MenuEnter;
      this.escapeToolStripMenuItem.Text = this.M_LOC_MenuEscape;
      this.moveToolStripMenuItem.Text = this.M_LOC_MenuMove;
    }
    private void m_chkZoomWithBoxButton_Click(object sender, EventArgs e)
    {
      this.ProcessInput(TunnelCrossSection.Inputs.IN_ZOM, 0, 0, 0);
    }
    /// <summary>
    /// Resets the view to the whole drawing: unit scaling, zero zoom origin and scroll offsets, and
    /// the full chainage range.
    /// </summary>
    private void m_btnZoomExtentButton_Click(object sender, EventArgs e)
    {
      string str = "";
      double x1 = 0.0;
      double x2 = 0.0;
      double y = 0.0;
      this.EnableButtons(true);
      this.m_picTunnelCrossSection.Cursor = Cursors.Default;
      this.m_drawingAttributes.SetScaling(1.0);
      this.m_drawingAttributes.SetZoomOrgX(0.0);
      this.m_drawingAttributes.SetZoomOrgY(0.0);
      this.m_drawingAttributes.SetZoomSizeFac(1.0);
      this.m_drawingAttributes.SetHorScroll(0.0, 0);
      this.m_drawingAttributes.SetVertScroll(0.0, 0);
      this.M_PlanDrawingFromChainage = this.M_FromChainage;
      // With the tunnel turned, the start chainage is shifted by one full range.
      if (this.TurnTunnel.Checked)
        this.M_PlanDrawingFromChainage += this.M_ChainageRange;
      this.M_PlanDrawingChainageInterval = this.M_ChainageRange;
      // CalcZoom is cleared, unlike in Job40, so the redraw ignores any zoom rectangle.
      this.CalcZoom = false;
      this.UpdateImage();
      this.CalcConversionFactor();
      this.ToScrollBarInfo();
      this.RaisePlanDrawingDisplayChanged(0.0, true);
      // Converts the left and right edges to world X to set the horizontal scroll position and
      // width, as Job40 does.
      this.DrawAttributes.ConvertToWorldCoordinate(this.m_picTunnelCrossSection.Handle, ref x1, ref y);
      x2 = (double) this.m_picTunnelCrossSection.Right;
      this.DrawAttributes.ConvertToWorldCoordinate(this.m_picTunnelCrossSection.Handle, ref x2, ref y);
      this.M_XPosForScrolling = x1;
      this.M_XWidthForScrolling = x2 - x1;
      // After the Diff against an empty string, the current attributes are copied into
      // m_drawingAttributesDB as its stored state.
      this.m_drawingAttributesDB.Diff(this.m_drawingAttributes, str);
      this.m_drawingAttributesDB.Copy(this.m_drawingAttributes);
    }
    private void ButtonPanClicked(object sender, EventArgs e)
    {
      this.ProcessInput(TunnelCrossSection.Inputs.IN_PAN, 0, 0, 0);
    }
    /// <summary>
    /// Routes mouse presses into ProcessInput according to button and current state; focus is taken
    /// first so keys reach the drawing.
    /// </summary>
    private void m_picTunnelCrossSection_MouseDown(object sender, MouseEventArgs e)
    {
      this.m_picTunnelCrossSection.Focus();
      this.Focus();
      if (this.RefLine == null)
        return;
      if (e.Button == MouseButtons.Left)
        this.ProcessInput(TunnelCrossSection.Inputs.IN_LBD, e.X, e.Y, e.Delta);
      else if (e.Button == MouseButtons.Middle)
        this.ProcessInput(TunnelCrossSection.Inputs.IN_MWD, e.X, e.Y, e.Delta);
      else if (e.Button == MouseButtons.Right && this.M_State == 12)
        this.ProcessInput(TunnelCrossSection.Inputs.IN_BAS, e.X, e.Y, e.Delta);
      else if (e.Button == MouseButtons.Right && (this.M_State == 0 || this.M_State == 18))
        this.ProcessInput(TunnelCrossSection.Inputs.IN_LBD, e.X, e.Y, e.Delta);
      else
      {
        if (e.Button != MouseButtons.Right)
          return;
        if (this.M_State == 17 || this.M_State == 15)
          this.ProcessInput(TunnelCrossSection.Inputs.IN_ARO, e.X, e.Y, e.Delta);
      }
    }
    /// <summary>
    /// The cursor position is recorded before the RefLine check, so it stays current even when
    /// nothing can be drawn.
    /// </summary>
    private void m_picTunnelCrossSection_MouseMove(object sender, MouseEventArgs e)
    {
      this.m_CurrentCursorPosition.X = e.X;
      this.m_CurrentCursorPosition.Y = e.Y;
      this.m_CurrentCursorScreenPosition = Cursor.Position;
      if (this.RefLine == null)
        return;
      this.ProcessInput(TunnelCrossSection.Inputs.IN_MOM, e.X, e.Y, e.Delta);
    }
    /// <summary>
    /// Only left and middle releases are forwarded; right releases are ignored.
    /// </summary>
    private void m_picTunnelCrossSection_MouseUp(object sender, MouseEventArgs e)
    {
      if (this.RefLine == null)
        return;
      if (e.Button == MouseButtons.Left)
        this.ProcessInput(TunnelCrossSection.Inputs.IN_LBU, e.X, e.Y, e.Delta);
      if (e.Button != MouseButtons.Middle)
        return;
      this.ProcessInput(TunnelCrossSection.Inputs.IN_MWU, e.X, e.Y, e.Delta);
    }
    /// <summary>
    /// Clears the shown distance before entering distance-measuring mode.
    /// </summary>
    private void m_btnDistance_Click(object sender, EventArgs e)
    {
      this.RaiseDistanceUpdate("");
      this.ProcessInput(TunnelCrossSection.Inputs.IN_DST, 0, 0, 0);
    }
    private void m_btnAreaCalculation_Click(object sender, EventArgs e)
    {
      if (this.RefLine == null)
        return;
      // A new form is created when none exists or the old one is hidden; a visible one is just
      // brought to the front. Event 0 is raised before showing and event 1 when it closes.
      if (this.m_AreaCalculationForm == null || !this.m_AreaCalculationForm.Visible)
      {
        this.m_AreaCalculationForm = new AreaCalculationForm();
        this.m_AreaCalculationForm.Init(this);
        this.m_AreaCalculationForm.AreaCalculationChanged += new AreaCalculationForm.AreaCalculationChangedHandler(this.AreaCalculationChanged);
        this.m_AreaCalculationForm.FormClosed += new FormClosedEventHandler(this.AreaCalculationClosed);
        this.m_AreaCalculationForm.Owner = this.m_ParentForm;
        this.m_AreaCalculationForm.TopMost = false;
        this.RaiseAreaCalculationFormEvent(0);
        this.m_AreaCalculationForm.Show();
      }
      else
        this.m_AreaCalculationForm.BringToFront();
    }
    private void AreaCalculationClosed(object sender, FormClosedEventArgs e)
    {
      this.RaiseAreaCalculationFormEvent(1);
    }
    private void m_btnDrawingSetup_Click(object sender, EventArgs e)
    {
      if (this.RefLine == null)
        return;
      if (this.m_DrawingSetup == null || !this.m_DrawingSetup.Visible)
      {
        // The setup form gets the drawing attributes by reference. In drawing mode 1 it edits only
        // the text size.
        this.m_DrawingSetup = new DrawingSetup((CommonControl) this, 1, ref this.m_drawingAttributes);
        this.m_DrawingSetup.DrawingAttributeChanged += new DrawingSetup.DrawingAttributeChangedHandler(this.DrawingAttributesChanged);
        this.m_DrawingSetup.Owner = this.m_ParentForm;
        this.m_DrawingSetup.TopMost = false;
        if (this.DrawingMode == 1)
          this.m_DrawingSetup.OnlyTextSize = true;
        this.m_DrawingSetup.Show();
      }
      else
        this.m_DrawingSetup.BringToFront();
    }
    /// <summary>
    /// Turns the grid on and disables its button. With no RefLine it stops after that, keeping the
    /// current reference point.
    /// </summary>
    private void m_btnShowGrid_Click(object sender, EventArgs e)
    {
      this.m_btnShowGrid.Enabled = false;
      this.m_drawingAttributes.SetGridColor(Color.FromArgb(232, 232, 255));
      this.m_drawingAttributes.SetShowGrid(true);
      if (this.RefLine == null)
        return;
      structure.BaseSectPoint NewPoint1;
      NewPoint1 = new structure.BaseSectPoint();
      // In any drawing mode other than 0, the grid is anchored at the RefLine's grid X origin,
      // taken regardless of blast direction.
      if (this.m_drawingAttributes.GetDrawingMode() != 0)
      {
        NewPoint1.SetX(this.RefLine.GetGridXOrigo());
        structure.BaseSectPoint NewPoint2 = this.RefLine.GetOnePointRegardlessToBlastDirection(NewPoint1);
        this.m_drawingAttributes.SetGridReferencePoint(NewPoint2);
      }
      BaseRoadProfile roadProfilePtr = this.RefLine.GetRoadProfilePtr(this.CurrentChainageNo);
      // When a road profile exists at the current chainage, its point at 0.0 (or (0, 0) if it has
      // none) becomes the grid reference, overriding the step above.
      if (roadProfilePtr != null && (NewPoint1 = roadProfilePtr.GetRoadPoint(0.0)) == null)
      {
        NewPoint1 = new structure.BaseSectPoint();
        NewPoint1.SetX(0.0);
        NewPoint1.SetY(0.0);
      }
      if (roadProfilePtr != null)
        this.m_drawingAttributes.SetGridReferencePoint(NewPoint1);
      this.UpdateImage();
    }
    /// <summary>
    /// Recalculates all angles only after confirmation, with the wait cursor shown; DoEvents first
    /// lets the dialog close.
    /// </summary>
    private void m_btnReCalcAngleX_Click(object sender, EventArgs e)
    {
      if (MessageBox.Show(Properties.Resources.strWarningAngleToXTimeConsuming, Properties.Resources.strHeadingAngleToXTimeConsuming, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
        return;
      Application.DoEvents();
      Cursor current = Cursor.Current;
      Cursor.Current = Cursors.WaitCursor;
      Graphics graphics = Graphics.FromHwnd(this.m_picTunnelCrossSection.Handle);
      this.RefLine.ReCalcAngleToX(this.m_picTunnelCrossSection.Handle, graphics.GetHdc());
      this.UpdateImage();
      Cursor.Current = current;
    }
    private void EnableButtons(bool enable)
    {
      this.m_btnDistance.Enabled = enable;
      this.m_btnAreaCalculation.Enabled = enable;
      this.m_btnDrawingSetup.Enabled = enable;
      this.m_chkPan.Enabled = enable;
      this.m_btnZoomExtentButton.Enabled = enable;
      this.m_chkZoomWithBoxButton.Enabled = enable;
    }
    /// <summary>
    /// The drawing strategy must be a CDrawInnerTunnelProfileStrategy; any other strategy makes
    /// this cast throw InvalidCastException.
    /// </summary>
    public void SetRefLine(structure.RefLine NewRefLine)
    {
      ((CDrawInnerTunnelProfileStrategy) (object) this.m_DrawingStrategy).MyRefLine = NewRefLine;
    }
    /// <summary>
    /// Redraws into the picture box's bitmap; it is skipped while drawing is suppressed or the box
    /// has zero width or height.
    /// </summary>
    public void UpdateImage()
    {
      if (this.M_NoDraw || this.m_picTunnelCrossSection.Size.Height == 0 || this.m_picTunnelCrossSection.Size.Width == 0)
        return;
      // ToChainage comes from the world Y of the top edge saved by the previous draw, so each draw
      // uses the mapping from the one before.
      this.m_DrawingStrategy.ToChainage = (double) this.M_PrevTopY;
      // A new bitmap is made only when none exists or the picture box size has changed, so a
      // resize gets a matching canvas.
      if (this.m_picTunnelCrossSection.Image == null || this.m_picTunnelCrossSection.Image.Size != this.m_picTunnelCrossSection.Size && this.m_picTunnelCrossSection.Size.Height != 0 && this.m_picTunnelCrossSection.Size.Width != 0)
        this.m_picTunnelCrossSection.Image = (Image) new Bitmap(this.m_picTunnelCrossSection.Size.Width, this.m_picTunnelCrossSection.Size.Height);
      this.m_DrawingStrategy.Draw((CommonControl) this);
      Rectangle clientRectangle = this.m_picTunnelCrossSection.ClientRectangle;
      double x = (double) clientRectangle.Left;
      // After drawing, the top-left pixel is converted to world coordinates and its Y is stored
      // for the next call.
      this.M_PrevTopY = clientRectangle.Top;
      this.DrawAttributes.ConvertToWorldCoordinate(this.m_picTunnelCrossSection.Handle, ref x, ref this.M_PrevTopY);
      this.m_picTunnelCrossSection.Refresh();
    }
  }
}
