using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using PriveLiaClassLibrary.Forms;
using PriveLiaClassLibrary.RockSupport;
using PriveLiaClassLibrary.Source;
using structure;

namespace PriveLiaClassLibrary.Controls
{
	public partial class TunnelCrossSection : UserControl
	{
				void m_picTunnelCrossSection_Resize(Object sender, EventArgs e)
		{
			// In states 1 and 2 a rubber-band rectangle is drawn in screen coordinates. A resize
			// would leave it stale, so the operation is cancelled as if ESC had been pressed.
			if (M_State == 1 || M_State == 2) {
				// Are we drawing a selection rectangle - cancel this operation
				ProcessInput(Inputs.IN_ESC, 0, 0, 0);
			}
		}

		void m_picTunnelCrossSection_SizeChanged(System.Object sender, System.EventArgs e)
		{
			if (!(RefLine == null || DoNotDraw)) {
				// The image is rebuilt only when none exists yet or its size no longer matches. A
				// zero width or height is skipped, which happens for example while the control is
				// minimised.
				if (m_picTunnelCrossSection.Image == null || (m_picTunnelCrossSection.Image.Size != m_picTunnelCrossSection.Size && m_picTunnelCrossSection.Size.Height != 0 && m_picTunnelCrossSection.Size.Width != 0)) {
					UpdateImage();
				}
			}
		}

		private void TunnelCrossSection_MouseWheel(System.Object sender, System.Windows.Forms.MouseEventArgs e)
		{
			ProcessInput(Inputs.IN_MWR, e.X, e.Y, e.Delta);
		}


		/// <summary>
		/// Runs the input through a table-driven state machine. The table slot is M_State * 20 +
		/// Item, so each state has exactly 20 input slots. C_Action holds up to three two-digit job
		/// numbers, and C_States holds the next state.
		/// </summary>
		void ProcessInput(Inputs Item, int X, int Y, int Delta)
		{

			int Job;
			int Jobs;
			int JobPos = 10000;


			// The jobs are packed with the first one in the highest digits. For example, 10203
			// runs Job1, then Job2, then Job3, and 00005 runs only Job5. A job number of 0 runs
			// nothing.
			Jobs = C_Action[(int)(M_State * 20 + (int)Item)];


			// JobPos steps through 10000, 100 and 1, then reaches 0. That is why an action can
			// name at most three jobs.
			while (JobPos > 0)
			{
				Job = Jobs / JobPos % 100;
				JobPos = JobPos / 100;
				 switch (Job) {
					 case 1:
						 {
							 Job1(X, Y, Item);
							 break;
						 }
					 case 2:
						 {
							 Job2(X, Y);
							 break;
						 }
					 case 3:
						 {
							 Job3(X, Y, Delta);
							 break;
						 }
					 case 4:
						 {
							 Job4();
							 break;
						 }
					 case 5:
						 {
							 Job5();
							 break;
						 }
					 case 6:
						 {
							 Job6(X, Y);
							 break;
						 }
					 case 7:
						 {
							 Job7(Item);
							 break;
						 }
					 case 8:
						 {
							 Job8(X, Y);
							 break;
						 }
					 case 9:
						 {
							 Job9(X, Y);
							 break;
						 }
					 case 10:
						 {
							 Job10();
							 break;
						 }
					 case 11:
						 {
							 Job11(X, Y);
							 break;
						 }
					 case 12:
						 {
							 Job12(X, Y);
							 break;
						 }
					 case 13:
						 {
							 Job13();
							 break;
						 }
					 case 14:
						 {
							 Job14(X, Y);
							 break;
						 }
					 case 15:
						 {
							 Job15(X, Y);
							 break;
						 }
					 case 16:
						 {
							 Job16();
							 break;
						 }
					 case 17:
						 {
							 Job17();
							 break;
						 }
					 case 18:
						 {
							 Job18(X, Y);
							 break;
						 }
					 case 19:
						 {
							 Job19(X, Y);
							 break;
						 }
					 case 20:
						 {
							 Job20();
							 break;
						 }
					 case 21:
						 {
							 Job21();
							 break;
						 }
					 case 22:
						 {
							 Job22(X, Y);
							 break;
						 }
					 case 23:
						 {
							 Job23(X, Y);
							 break;
						 }
					 case 24:
						 {
							 Job24(X, Y);
							 break;
						 }
					 case 25:
						 {
							 Job25(X, Y);
							 break;
						 }
					 case 26:
						 {
							 Job26();
							 break;
						 }
					 case 27:
						 {
							 Job27(X, Y);
							 break;
						 }
					 case 28:
						 {
							 Job28();
							 break;
						 }
					 case 29:
						 {
							 Job29(X, Y);
							 break;
						 }
					 case 30:
						 {
							 Job30(X, Y);
							 break;
						 }
					 case 31:
						 {
							 Job31();
							 break;
						 }
					 case 32:
						 {
							 Job32(X, Y);
							 break;
						 }
					 case 33:
						 {
							 Job33();
							 break;
						 }
					 case 34:
						 {
							 Job34(Item);
							 break;
						 }
					 case 35:
						 {
							 Job35();
							 break;
						 }
					 case 36:
						 {
							 Job36(X, Y);
							 break;
						 }
					 case 37:
						 {
							 Job37(X, Y);
							 break;
						 }
					 case 38:
						 {
							 Job38(X, Y);
							 break;
						 }
					 case 39:
						 {
							 Job39(X);
							 break;
						 }
					 case 40:
						 {
							 Job40();
							 break;
						 }
					 case 41:
						 {
							 Job41();
							 break;
						 }
					 case 42:
						 {
							 Job42();
							 break;
						 }
					 case 43:
						 {
							 Job43(X, Y);
							 break;
						 }
					 case 44:
						 {
							 Job44(X, Y);
							 break;
						 }
					 case 45:
						 {
							 Job45(X, Y);
							 break;
						 }

				 }

				// A job sets M_StopTransition to cancel the rest of the jobs and to keep the
				// current state.
				if (M_StopTransition) {
					break;
				}

			}

			// The state advances only when no job vetoed the transition. Some jobs, such as Job1,
			// set M_State themselves; in that case the table value read here replaces it.
			if ((M_StopTransition == false)) {
				M_State = C_States[(int)(M_State * 20 + (int)Item)];
			}


			UpdateMenu(M_State);
			UpdateCursorAndArrowButton(M_State);

			// This must be reset on every call, or one veto would also block the next input.
			M_StopTransition = false;

		}

		/// <summary>
		/// Hit-tests at the mouse position and updates the selection. It then chooses the state: 18
		/// when one or more items of the first queried kind are found, and 19 to start drawing when
		/// nothing that can be moved is selected.
		/// </summary>
		void Job1(double X, double Y, Inputs Item)
		{
			int mouseX = Convert.ToInt32(X);
			int mouseY = Convert.ToInt32(Y);

			if (DrawingMode != PlanDrawingAction.PDA_Select)
				return;

			//clear drawn selection rectangle
			m_reversibleRectangle = new Rectangle(0, 0, 0, 0);

			double rLowerRightX;
			double rLowerRightY = Y;
			// The pick tolerance is C_RimWidth screen pixels. Converting both corners to world
			// coordinates turns it into a world width at the current zoom, and the selection is
			// centred on the cursor.
			rLowerRightX = X + C_RimWidth;

			m_drawingAttributes.ConvertToWorldCoordinate(m_picTunnelCrossSection.Handle, ref X, ref Y);
			m_drawingAttributes.ConvertToWorldCoordinate(m_picTunnelCrossSection.Handle, ref rLowerRightX, ref rLowerRightY);

			double width = rLowerRightX - X;

			// Selection mode: 0 without CTRL, 1 with CTRL, and 3 for the IN_BAS input without
			// CTRL.
			int control = (ModifierKeys & Keys.Control) == 0 ? 0 : 1;

			// Make sure we don't activate BlastHoles with CTRL
			if (Item == Inputs.IN_BAS && control == 0) {
				control = 3;
			}

			if (!m_chkPan.Checked) {
				RefLine.PlanDrawingSelection(m_picTunnelCrossSection.Handle, m_drawingAttributes, X + width / 2, Y, width, control);
			}

			M_GeologyItemTypeSelected = RefLine.PlanDrawingSelectedItemType();

			if (RefLine.GetAllPlanDrawingElements(257).Count >= 1) {
				M_State = 18;
			} else if (M_State == 18) {
				// Leave the state-18 selection when nothing of that kind is selected any more.
				M_State = 0;
			}

			// Prepare to draw a new item, unless an item is already selected (then it may be moved);
			// (this code also facilitates switching to a new point on an item, keeping a key down while selecting the point with CTRL
			if (RefLine.PlanDrawingNumberOfSelectedItems(4062) < 1 || control == 1) {
				// These are the screen coordinates where the drawing started. They are stored
				// before the state is forced to 19.
				m_rRect.Y = mouseY;
				m_rRect.X = mouseX;
				M_State = 19;
			}


			EditUpdate();

			UpdateImage();

			//Set focus on drawing area - otherwise keypresses doesnt work (ESC during interactive editing changes action)
			m_picTunnelCrossSection.Focus();

		}


		void Job2(int X, int Y)
		{
			m_rPan.X = X;
			m_rPan.Y = Y;
			M_SelectionMarkerOn = false;
			SelectionMarker();
			M_PanReturnState = M_State;
		}

		/// <summary>
		/// Zooms about the point (EX, EY) by 8% of the margin rectangle per wheel notch direction.
		/// When Delta is 0 it only rebuilds the view rectangle without zooming, which is how Job14
		/// reuses it after panning.
		/// </summary>
		void Job3(int EX, int EY, int Delta)
		{

			int X2;
			int Y2;

			int W5;
			int H5;

			double CrossX = 0;
			double dummy = 0;
			double CrossX2 = 0;

			double Margin;
			int DeltaX;
			int DeltaY;

			M_SelectionMarkerOn = false;
			SelectionMarker();

			Margin = m_drawingAttributes.GetMarginFactor();

			W5 = m_picTunnelCrossSection.ClientRectangle.Width / 2;
			H5 = m_picTunnelCrossSection.ClientRectangle.Height / 2;
			X2 = EX - m_picTunnelCrossSection.Left - (m_picTunnelCrossSection.Width - m_picTunnelCrossSection.ClientRectangle.Width) / 2;
			Y2 = EY - m_picTunnelCrossSection.Top - (m_picTunnelCrossSection.Height - m_picTunnelCrossSection.ClientRectangle.Height) / 2;

			m_rRect.Width = (int)(m_picTunnelCrossSection.ClientRectangle.Width * Margin + 0.5);
			m_rRect.X = (m_picTunnelCrossSection.ClientRectangle.Width - m_rRect.Width) / 2;
			m_rRect.Height = (int)(m_picTunnelCrossSection.ClientRectangle.Height * Margin + 0.5);
			m_rRect.Y = (m_picTunnelCrossSection.ClientRectangle.Height - m_rRect.Height) / 2;

			// Example: a client width of 800 with a margin factor of 1 gives DeltaX = 64. Zooming
			// in shrinks the width by 128 to 672. The X shift keeps the point under the cursor
			// fixed; with the cursor at the centre (X2 == W5) the rectangle shrinks evenly from
			// both sides.
			DeltaX = (int)(m_rRect.Width * 0.08) * (Delta > 0 ? 1 : -1);
			DeltaY = (int)(m_rRect.Height * 0.08) * (Delta > 0 ? 1 : -1);

			if (Delta == 0) {
				DeltaX = DeltaY = 0;
			}

			m_rRect.X = m_rRect.X + DeltaX - (int)((W5 - X2) * 2 * ((double)DeltaX / m_rRect.Width));
			// This equals Width - 2 * DeltaX, written as a scale factor. Height gets the same
			// change directly.
			m_rRect.Width = (int)(m_rRect.Width * ((double)(m_rRect.Width - DeltaX * 2) / m_rRect.Width));

			m_rRect.Y = m_rRect.Y + DeltaY - (int)((H5 - Y2) * 2 * ((double)DeltaY / m_rRect.Height));
			m_rRect.Height -= DeltaY * 2;

			CalcZoom = true;

			UpdateImage();

			// The conversion factor must be recalculated after UpdateImage has applied the new
			// zoom, otherwise the scrollbars and the edge coordinates below would use the old
			// scale.
			CalcConversionFactor();
			ToScrollBarInfo();
			RaisePlanDrawingDisplayChanged(0, false);
			// UpdateCoordinates - left and right
			DrawAttributes.ConvertToWorldCoordinate(m_picTunnelCrossSection.Handle, ref CrossX, ref dummy);
			// The control's right edge converted to world X gives the visible world width used for
			// scrolling.
			CrossX2 = m_picTunnelCrossSection.Right;
			DrawAttributes.ConvertToWorldCoordinate(m_picTunnelCrossSection.Handle, ref CrossX2, ref dummy);
			M_XPosForScrolling = CrossX;
			M_XWidthForScrolling = CrossX2 - CrossX;

			StoreUserSettings();

			//Record the latest active transition for debugging
			M_DebugLatestSet = "Job3";
		}


		void Job4()
		{
			// Copied from Buttonclickhandler where we want to call this without buttonclick-events

			m_bFirstZoomCorner = true;
			CalcZoom = false;
			m_btnZoomExtentButton.Enabled = true;

			// Set focus on drawing area / picbox - otherwise keypresses doesnt work (such as ESC during interactive editing which changes action?)
			m_picTunnelCrossSection.Focus();

		}

		void Job5()
		{
			// T4068 Mouse zoom
			// Mouse movements is used to determine zoom rectangle - redraw window as scaled on mouse movement
			if (m_chkZoomWithBoxButton.Checked == true) {
				//Must deselect all buttons (picBox2light)
				EnableButtons(true);
				m_bFirstZoomCorner = true;
				m_picTunnelCrossSection.Cursor = Cursors.Cross;

				// Set focus on drawing area / picbox - otherwise keypresses doesnt work (such as ESC during interactive editing which changes action?)
				m_picTunnelCrossSection.Focus();
			}

		}

		/// <summary>
		/// Adds a point to the interactive polyline. The stored position is offset 2 pixels from
		/// the cursor before it is converted to world coordinates.
		/// </summary>
		void Job6(int X, int Y)
		{
			double x = X + 2;
			double y = Y + 2;

			Job27(X, Y);

			if (M_LineDrawing == false) {
				M_IDrawID = RefLine.InteractiveBeginDrawing();
			}

			M_LineDrawing = true;

			m_drawingAttributes.ConvertToWorldCoordinate(m_picTunnelCrossSection.Handle, ref x, ref y);

			RefLine.InteractiveMovePoint(x, y, -1, M_CurrentPoint);

			// -10 means the new segment crosses the polyline. The point is rejected and the state
			// stays unchanged.
			int pointIndex = RefLine.InteractiveAddPoint(x, y, M_IDrawID);

			// Check if polylines cross:
			if (pointIndex == -10) {
				MessageBox.Show(M_LOC_MsgCrossLines, M_LOC_HeadCrossLines, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				M_StopTransition = true;
				return;
			}

			M_CurrentPoint = pointIndex;

			// On the first click the point is added twice. The second copy becomes M_CurrentPoint,
			// the point that follows the mouse, while the first copy stays fixed.
			if (M_FirstPoint) {
				M_CurrentPoint = RefLine.InteractiveAddPoint(x, y, M_IDrawID);
			}

			M_FirstPoint = false;

			UpdateImage();
		}

		/// <summary>
		/// Opens the edit dialog for the current selection. Document markers take priority over
		/// rock support, and rock support over geometry editing. Only the IN_GED input opens
		/// dialogs; other inputs begin interactive point editing.
		/// </summary>
		void Job7(Inputs eCommand)
		{
			int Code;

			//Select the first element of the list
			List<BaseSupportWrapper> Documents = RefLine.GetAllPlanDrawingElements(17);
			if (Documents.Count != 0 && eCommand == Inputs.IN_GED) {
				DocumentsAdmin frmDocumentsAdmin = new DocumentsAdmin();
				if (GlobalData.GetSingleton().IsDCM) {
					frmDocumentsAdmin.Repository = GlobalData.GetSingleton().Repository;
				} else {
					frmDocumentsAdmin.Repository = Repository;
				}
				frmDocumentsAdmin.DocumentObject = (DocumentRegistration)(Documents[0]);
				frmDocumentsAdmin.ShowDialog();
				// Refresh blast holes when dialog closes
				PlanDrawingSelectionChanged(null, null);
				M_StopTransition = true;
				//return here so it doesn't open the other forms with double edit
				return;
			}


			//Select the first element of the list if only one RS item is selected
			List<BaseSupportWrapper> rockSupportItems = RefLine.GetAllRockSupport(true);
			if (rockSupportItems.Count != 0 && eCommand == Inputs.IN_GED) {
				// Chainages and boundaries from selected item
				double from = 0.0;
				double to = 0.0;
				int right = 0;
				int left = 0;
				int tabCode = 0;
				bool drillingDirection = false;
				double drillHoleDepth = 0;

				BaseSupportWrapper selectedItem = rockSupportItems[0];
				// Retrieve common attribute from the base class (from structure.dll)
				from = selectedItem.GetFromChainage();
				to = selectedItem.GetToChainage();
				right = selectedItem.GetRightSectorBoundary();
				left = selectedItem.GetLeftSectorBoundary();

				// An exact type match is used, so subclasses of BaseInjection do not take this
				// branch.
				if (selectedItem.GetType() == typeof(BaseInjection)) {
					// Retrieve injection part of shotcrete layer
					BaseInjection injectionItem = ((BaseInjection)selectedItem);
					from = injectionItem.GetChainage();
					to = injectionItem.GetChainage();

					if (injectionItem.GetDrillingDirection() == 1) {
						drillingDirection = true;
					} else {
                        drillingDirection = false;
					}

					drillHoleDepth = injectionItem.GetDrillHoleDepth();


				}//end of setting from and to on shotcrete layer

				if (selectedItem.GetType() == typeof(RockSupportBoltGroup)) {
					// Retrieve bolt part of shotcrete layer
					RockSupportBoltGroup boltGroup = ((RockSupportBoltGroup)selectedItem);
					if (boltGroup.PlanDrawingTypeIndex() == RockSupportIndex.RSI_Bolt) {
						from = ((BaseSupportWrapper)boltGroup).GetFromChainage();
						to = ((BaseSupportWrapper)boltGroup).GetToChainage();
						right = ((BaseSupportWrapper)boltGroup).GetRightSectorBoundary();
						left = ((BaseSupportWrapper)boltGroup).GetLeftSectorBoundary();

						if (boltGroup.GetDrillingDirection() == 1) {
							drillingDirection = true;
						} else {
                            drillingDirection = false;
						}
					}
				}//end of set from and to on bolts


				// Get the appropriate tabCode
				tabCode = FindTabIdx(selectedItem);

				// Copy the reflines into a structure - necessary for the dialog
				Structure dataToPassToForm = new Structure(36);

				//add reflines
				dataToPassToForm.AddRefLine(RefLine, 0);

				//necessary for editing shotcrete layer. Add these lines to get correct default length for new lines in other dialogs though
				BackUpVisibilityState(m_VisibilityState);
				if (m_GES != null) {
					dataToPassToForm.CopyNonRefLineData(m_GES());
                }

                // Show the dialog form///////////////////////////////////
                RockSupportFormController myController = new RockSupportFormController(dataToPassToForm);
                myController.Saved += new EventHandler(Controller_Saved);
				myController.TunnelCrossSection = this;
				myController.ReadEntries();
				myController.LeftSectorBoundary = left;
				myController.RightSectorBoundary = right;
				myController.DrillHoleDepth = drillHoleDepth;
				myController.DrillingDirection = drillingDirection;

				//for the Custom Support -> read actual chainage instead
				if (myController.ShowForm(m_ParentForm, tabCode, from, to, this)) {
					// Save results and close dialog form
					myController.SaveEntriesAndDeletePolyLines();
					UpdateImage();
					RaiseRockSupportDialogClosed();
				}
				// The RefLine was only borrowed by the dialog structure and is detached
				// afterwards, whether the dialog was accepted or not.
				dataToPassToForm.EmptyRefLineList();

				//Clear cache and update image to see new items
				m_RockSupportEdited = true;

				return;
			}

			double n1;
			double n2;
			// Maps the current screen cursor back to control coordinates using the offset recorded
			// between the stored control position and the stored screen position.
			n1 = m_CurrentCursorPosition.X - m_CurrentCursorScreenPosition.X + Cursor.Position.X;
			n2 = m_CurrentCursorPosition.Y - m_CurrentCursorScreenPosition.Y + Cursor.Position.Y;
			Point LastPos = new Point(Cursor.Position.X, Cursor.Position.Y);

			DrawAttributes.ConvertToWorldCoordinate(m_picTunnelCrossSection.Handle, ref n1, ref n2);

			Code = RefLine.InteractiveBeginEdit(eCommand == Inputs.IN_MOV, n1, n2);

			// -11 from InteractiveBeginEdit marks a closed polygon. Its points cannot be deleted
			// through Job29 and Job30.
			M_ClosedPolygon = (Code == -11);
			// double.MinValue marks that no undo position has been recorded yet.
			M_UndoX = double.MinValue;


			UpdateImage();

			// The cursor is put back because a redraw or a dialog above may have moved it.
			Cursor.Position = LastPos;
		}

		void Controller_Saved(System.Object sender, System.EventArgs e)
		{
			RestoreVisibilityStates(m_VisibilityState);
		}

		void Job8(int X, int Y)
		{
			m_rRect.Y = Y;
			m_rRect.X = X;

			m_bFirstZoomCorner = false;
			CalcZoom = true;
		}

		void Job9(int X, int Y)
		{
			double CrossX = 0;
			double dummy = 0;
			double CrossX2 = 0;

			// The second corner is given relative to the first one from Job8. Dragging up or left
			// gives a negative width or height.
			m_rRect.Width = (X - m_rRect.X);
			m_rRect.Height = (Y - m_rRect.Y);

			m_bFirstZoomCorner = true;

			CalcZoom = true;
			UpdateImage();

			m_reversibleRectangle.Width = m_reversibleRectangle.Height = 0;

			CalcConversionFactor();
			ToScrollBarInfo();
			RaisePlanDrawingDisplayChanged(0, false);
			// UpdateCoordinates - left and right
			DrawAttributes.ConvertToWorldCoordinate(m_picTunnelCrossSection.Handle, ref CrossX, ref dummy);
			CrossX2 = m_picTunnelCrossSection.Right;
			DrawAttributes.ConvertToWorldCoordinate(m_picTunnelCrossSection.Handle, ref CrossX2, ref dummy);
			M_XPosForScrolling = CrossX;
			M_XWidthForScrolling = CrossX2 - CrossX;

			M_DebugLatestSet = "Job9";
		}

		void Job10()
		{
			//deselect zoom-to-selection button
			m_bFirstZoomCorner = true;
			CalcZoom = false;
			m_chkZoomWithBoxButton.Checked = false;
			//Remove zoom rectangle
			System.Windows.Forms.ControlPaint.DrawReversibleFrame(m_reversibleRectangle, Color.Black, FrameStyle.Dashed);
			m_reversibleRectangle.Width = m_reversibleRectangle.Height = 0;
		}

		void Job11(int X, int Y)
		{
			// T4069 mouse zoom
			// Create pen with dash style
			Pen dashPen = new Pen(Color.Black);

			//Box is on screen
			if (!(0 > X || X > m_picTunnelCrossSection.Width || 0 > Y || Y > m_picTunnelCrossSection.Height)) {
				//Define dash pen for drawing zoom rectangle when standing on PlanDrawBox (control)
				dashPen.DashStyle = DashStyle.Dash;

				//Remove last drawn rectangle
				System.Windows.Forms.ControlPaint.DrawReversibleFrame(m_reversibleRectangle, dashPen.Color, FrameStyle.Dashed);


				//Define repainted zoom rectangle
				m_rRect.Width = X - m_rRect.X;
				m_rRect.Height = Y - m_rRect.Y;

				//Convert to parent window coordinates
				Rectangle redefinedRectangle = m_rRect;
				redefinedRectangle = m_picTunnelCrossSection.RectangleToScreen(redefinedRectangle);

				//Define region to make repainted window show
				m_reversibleRectangle = redefinedRectangle;

				//Draw zoom rectangle
				System.Windows.Forms.ControlPaint.DrawReversibleFrame(redefinedRectangle, dashPen.Color, FrameStyle.Dashed);
				Job27(X, Y);
			}
		}


		void Job12(int X, int Y)
		{
			m_rPan.X = X;
			m_rPan.Y = Y;
		}

		void Job13()
		{
			//Deselect pan butto
			m_chkPan.Checked = false;
		}

		/// <summary>
		/// Pans by the mouse movement since the last event. Pixels are divided by twice the height,
		/// or twice the width when X sets the scale, to give the scroll fraction. The zoom is
		/// locked while Job3 rebuilds the view, then the caller's lock setting is restored.
		/// </summary>
		void Job14(int X, int Y)
		{
			double Epsilon;

			bool TmpLock = m_drawingAttributes.GetLockZoom();
			m_drawingAttributes.SetLockZoom(true);

			Epsilon = 2 * m_picTunnelCrossSection.Height;

			if (m_drawingAttributes.GetXDeterminesScaling()) {
				Epsilon = 2 * m_picTunnelCrossSection.Width;
			}

			m_drawingAttributes.SetHorScroll((m_rPan.X - X) / Epsilon, 0);
			m_drawingAttributes.SetVertScroll((m_rPan.Y - Y) / Epsilon, 0);
			m_rPan.X = X;
			m_rPan.Y = Y;
			Job3(0, 0, 0);

			m_drawingAttributes.SetLockZoom(TmpLock);
		}


		/// <summary>
		/// Removes the point that follows the mouse and resets M_CurrentPoint to 0. If an earlier
		/// job already vetoed the transition, nothing is removed.
		/// </summary>
		void Job15(int X, int Y)
		{
			//ESC during interactive edit, reset drawing mode to point
			if (M_StopTransition) {
				return;
			}

			// T4011/Appendix E, item A07: Erase last point from polyline
			RefLine.InteractiveDeletePoint(-1, M_CurrentPoint);
			M_CurrentPoint = 0;
			UpdateImage();
		}

		void Job16()
		{
			InteractiveCodes Code = InteractiveCodes.IC_UndefinedCode;

			//Erase last point from polyline
			//* This deletes the last point, which is picked more often, but
			//* its not clear what M_CurrentPoint is pointing to _after_ the delete
			//* so its better just to restart the process of what point is first hit.
			RefLine.InteractiveDeletePoint(-1, M_CurrentPoint);

			// If both a geology and a leakage item are requested, the leakage result overwrites
			// Code, and only that result is checked below.
			if (m_eGeologyItemRequested != 0) {
				// Submit changes to DCM or Civil3D depending on platform
				Code = (InteractiveCodes)RefLine.InteractiveCreateEntity(m_eGeologyItemRequested);
			}

			if (m_eLeakageItemRequested != 0) {
				// Submit changes to DCM or Civil3D depending on platform
				Code = (InteractiveCodes)RefLine.InteractiveCreateEntity(m_eLeakageItemRequested);
			}

			// Ends drawing with -1 here, then Job17 ends it again with the real M_IDrawID.
			RefLine.InteractiveEndDrawing(-1);

			// Report back new selected item
			PlanDrawingSelectionChanged(null, null);

			EditUpdate();

			//Check for errors:
			if (Code == InteractiveCodes.IC_GeometryNotInDCMDataRange) {
				MessageBox.Show(null, M_LOC_DCMRangeError, M_LOC_HeadDCMRangeError, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}

			if (Code == InteractiveCodes.IC_GeometryNotInDCMAngleRange) {
				System.String Debug;
				// T4977 Unhandled DCM linking error
				Debug = "\r\n\r\n" + RefLine.GetDebugString() + "\r\n\r\nPlease take a screenshot of this message and contact Brimeto support";
				MessageBox.Show(null, M_LOC_DCMAngleError + Debug, M_LOC_HeadDCMAngleError, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}

			//Fall through to Job17
			//Fall-through is not supported in C#. Manual workaround:
			Job17();
		}

		void Job17()
		{
			M_LineDrawing = false;

			RefLine.InteractiveEndDrawing(M_IDrawID);
			M_IDrawID = -1;

			EditUpdate();
			UpdateImage();
		}


		/// <summary>
		/// Starts a point drag. It records the hit position as the undo point that Job22 uses. A
		/// hit code below -1 means nothing was hit, and the transition is vetoed.
		/// </summary>
		void Job18(int X, int Y)
		{
			double xWorld = X;
			double yWorld = Y;

			//Store original point to know WHICH point changes
			int retHitPosition;
			m_drawingAttributes.ConvertToWorldCoordinate(m_picTunnelCrossSection.Handle, ref xWorld, ref yWorld);

			double pointX = xWorld;
			double pointY = yWorld;
			// Find closest point in drawing area:
			retHitPosition = RefLine.InteractiveQueryPositionHit(ref xWorld, ref yWorld, 0.5, ref M_CurrentPoint, ref M_EndStatus);

			M_UndoX = xWorld;
			M_UndoY = yWorld;

			if (retHitPosition < -1) {
				M_StopTransition = true;
				return;
			}

			M_SelectionMarkerOn = false;
			SelectionMarker();

			RefLine.InteractiveMovePoint(pointX, pointY, -1, M_CurrentPoint);


			UpdateImage();
		}


		void Job19(int X, int Y)
		{
			int HitIndex;
			double hitX;
			double hitY;

			// Position-møde
			Job27(X, Y);

			hitX = X;
			hitY = Y;
			m_drawingAttributes.ConvertToWorldCoordinate(m_picTunnelCrossSection.Handle, ref hitX, ref hitY);

			HitIndex = 0;

			// A return value below -1 means no point lies within the 0.5 world-unit tolerance, so
			// the marker is hidden.
			if (RefLine.InteractiveQueryPositionHit(ref hitX, ref hitY, 0.5, ref HitIndex, ref M_EndStatus) < -1) {
				M_SelectionMarkerOn = false;
				SelectionMarker();
				return;
			}

			// convert back to screen coordinate to present a marker at this location
			m_drawingAttributes.ConvertToScreenCoordinate(m_picTunnelCrossSection.Handle, ref hitX, ref hitY);

			Point Pt = new Point((int)hitX, (int)hitY);
			Point TmpPt = m_picTunnelCrossSection.PointToScreen(Pt);

			hitX = TmpPt.X;
			hitY = TmpPt.Y;

			M_SelectionMarkerPoint.X = (int)hitX;
			M_SelectionMarkerPoint.Y = (int)hitY;
			M_SelectionMarkerOn = true;

			SelectionMarker();

		}

		void Job20()
		{
			// T4978 Display error on linking error:
			int ErrorCode;

			// -13 and -14 are the range and angle linking errors. They are reported together with
			// RefLine's debug text.
			ErrorCode = RefLine.InteractiveEndEdit(false);
			M_SelectionMarkerOn = false;
			SelectionMarker();

			UpdateImage();

			//Check for errors:
			if (ErrorCode == -13) {
				MessageBox.Show(null, M_LOC_DCMRangeError + "\r\n" + RefLine.GetDebugString(), M_LOC_HeadDCMRangeError, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}

			if (ErrorCode == -14) {
				// T4977 Unhandled DCM linking error
				MessageBox.Show(null, M_LOC_DCMAngleError + "\r\n" + RefLine.GetDebugString(), M_LOC_HeadDCMAngleError, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		void Job21()
		{
			RefLine.InteractiveEndEdit(true);

			// restore the position marker
			M_SelectionMarkerOn = false;
			SelectionMarker();

			UpdateImage();
		}

		void Job22(int X, int Y)
		{

			RefLine.InteractiveMovePoint(M_UndoX, M_UndoY, -1, M_CurrentPoint);

			UpdateImage();
		}

		void Job23(int x, int Y)
		{
			// T4030 Snap to snapping point

			double pointX = x + 2;
			double pointY = Y + 2;

			// Position-mode
			Job27(x, Y);

			if (M_CurrentPoint == -1) {
				return;
			}

			m_drawingAttributes.ConvertToWorldCoordinate(m_picTunnelCrossSection.Handle, ref pointX, ref pointY);

			RefLine.InteractiveMovePoint(pointX, pointY, -1, M_CurrentPoint);
			UpdateImage();
		}

		/// <summary>
		/// Collects every designed-base section point within 0.1 of the click. With more than one
		/// candidate the user chooses an edge; cancelling or closing that dialog leaves the image
		/// unchanged.
		/// </summary>
		void Job24(int X, int Y)
		{
			ArrayList ArrDesignHits = new ArrayList();

			double tunnelSectionX = X;
			double tunnelSectionY = Y;

			double HitX = 0;
			int i = 0;

			m_drawingAttributes.ConvertToWorldCoordinate(m_picTunnelCrossSection.Handle, ref tunnelSectionX, ref tunnelSectionY);

			// Loop all points to see if they are within the tolerance
			while (m_DesignedBase.HitSectionPoint2(tunnelSectionX, tunnelSectionY, 0.1, i, ref HitX)) {
				m_DesignedBase.HitSectionPoint2(tunnelSectionX, tunnelSectionY, 0.1, i, ref HitX);
				ArrDesignHits.Add(HitX);
				i++;
			}

			if (ArrDesignHits.Count == 1) {
				m_DesignedBase.HitSectionPoint2(tunnelSectionX, tunnelSectionY, 0.1, 0, ref HitX);
			} else if (ArrDesignHits.Count > 1) {
				Point tmpPoint = new Point(X, Y);
				SelectBaseDesignEdge frmSelectBaseDesignEdge = new SelectBaseDesignEdge();
				tmpPoint = PointToScreen(tmpPoint);
				frmSelectBaseDesignEdge.SetDesktopBounds(tmpPoint.X, tmpPoint.Y, frmSelectBaseDesignEdge.Width, frmSelectBaseDesignEdge.Height);
				frmSelectBaseDesignEdge.SetAlternatives(ArrDesignHits);
				frmSelectBaseDesignEdge.ShowDialog();
				//if the form is closed with the X CancelButton_Click will not run so we must set the
				// chosenpointindex here as negavtive (as it is if Cancel is clicked)
				if (frmSelectBaseDesignEdge.ChosenPointIndex < 0) {
					return;
				}
				m_DesignedBase.HitSectionPoint2(tunnelSectionX, tunnelSectionY, 0.1, frmSelectBaseDesignEdge.ChosenPointIndex, ref HitX);
			} else {
				return;
			}
			UpdateImage();
		}

		void Job25(int X, int Y)
		{
		}

		void Job26()
		{
			bool canceled = false;
			if (MessageBox.Show("Would you like to update the designed base with the selected points?","Novapoint Tunnel",
				MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
			{
				canceled = true;
			}

			RaiseDesignBaseUpdate(canceled);
		}

		void Job27(int X, int Y)
		{
			double x = X;
			double y = Y;
			m_drawingAttributes.ConvertToWorldCoordinate(m_picTunnelCrossSection.Handle, ref x, ref y);
			string cord = "X = n/a Y = n/a";
			// Convert.ToDecimal throws for NaN, infinity or values out of range. The text then
			// falls back to n/a instead of breaking mouse tracking.
			try {
				var XWorldRounded = Math.Round(Convert.ToDecimal(x), 3);
				var YWorldRounded = Math.Round(Convert.ToDecimal(y), 3);
				// Coordinates are rounded to 3 decimals, so 12.34567 is shown as 12.346.
				cord = "X = " + XWorldRounded.ToString() + "Y = " + YWorldRounded.ToString();
			} catch {
				cord = "X = n/a Y = n/a";
			}

			RaiseCoordinateUpdate(cord);


		}

		void Job28()
		{
			Job10();

			M_FirstPoint = true;
			M_CurrentPoint = -1;

			// Notify CrossSectionForm that we're done saving blats out of a surface
			RaisePlanDrawingInsertingObjectOfType(m_btnLatestButtonClicked.Name);
		}

		/// <summary>
		/// Moves the marker to the nearest line hit. A point hit is used instead only when it is
		/// not on a closed polygon, because polygon points cannot be deleted.
		/// </summary>
		void Job29(int X, int Y)
		{
			int HitRetOne, HitRetTwo;
			int Dummy = 0;
			int DummyOuter = 0;

			double xMouse = X;
			double yMouse = Y;

			// Position-mode
			Job27(X, Y);

			m_drawingAttributes.ConvertToWorldCoordinate(m_picTunnelCrossSection.Handle, ref xMouse, ref yMouse);

			double pX = xMouse;
			double pY = yMouse;

			HitRetOne = RefLine.InteractiveQueryLineHit(ref xMouse, ref yMouse, 0.5);

			// If the line failed test the point, the point must be returned, but only if it not part of a polygon!
			// Polygon points are not deleteable (since there must be three points at least)
			HitRetTwo = RefLine.InteractiveQueryPositionHit(ref pX, ref pY, 0.5, ref Dummy, ref DummyOuter);

			if (HitRetTwo == -1 && DummyOuter != 0 && M_ClosedPolygon == false) {
				HitRetOne = HitRetTwo;
				xMouse = pX;
				yMouse = pY;
			}

			if (HitRetOne == -1) {
					// convert back to screen coordinate to present a marker at this location
					m_drawingAttributes.ConvertToScreenCoordinate(m_picTunnelCrossSection.Handle, ref xMouse, ref yMouse);

					Point Pt = new Point((int)xMouse, (int)yMouse);
					Point TmpPt = m_picTunnelCrossSection.PointToScreen(Pt);

					xMouse = TmpPt.X;
					yMouse = TmpPt.Y;

					M_SelectionMarkerPoint.X = (int)xMouse;
					M_SelectionMarkerPoint.Y = (int)yMouse;
					M_SelectionMarkerOn = true;

			} else {
				M_SelectionMarkerOn = false;
			}

			SelectionMarker();
		}

		/// <summary>
		/// Inserts a point on the line under the cursor. The transition is vetoed first so that
		/// every early return keeps the current state. The veto and the marker flags are cleared
		/// only after a completed insert.
		/// </summary>
		void Job30(int X, int Y)
		{

			int HitRetOne, HitRetTwo;

			int HitPos = 0;

			int Dummy = 0;
			double HitY;
			double HitX;

			M_StopTransition = true;

			HitX = X;
			HitY = Y;
			m_drawingAttributes.ConvertToWorldCoordinate(m_picTunnelCrossSection.Handle, ref HitX, ref HitY);

			// We check if the user manage to hit a point, in case the X and Y is exactly the same as the top point, the point takes preference..

			double pX = HitX;
			double pY = HitY;

			HitRetOne = RefLine.InteractiveQueryLineHit(ref HitX, ref HitY, 0.5);
			HitRetTwo = RefLine.InteractiveQueryPositionHit(ref pX, ref pY, 0.5, ref HitPos, ref Dummy);

			// A point hit wins over a line hit at the same spot, unless the shape is a closed
			// polygon. Otherwise Dummy is zeroed so the insert is treated as a line insert.
			if (HitRetTwo == -1 && Dummy != 0 && M_ClosedPolygon == false) {
				HitRetOne = HitRetTwo;
				HitX = pX;
				HitY = pY;
			} else {
				Dummy = 0;
			}

			if (HitRetOne != -1) {
				return;
			}

			HitRetOne = RefLine.InteractiveInsertPoint(HitX, HitY, Dummy, ref HitPos);
			if (HitRetOne == -1) {
				// InteractiveInsertPoint returns -1 on success, and HitPos then holds the new
				// point's index.
				M_CurrentPoint = HitPos;
			}

			UpdateImage();

			M_SelectionMarkerState = M_SelectionMarkerOn = M_StopTransition = false;
		}

		/// <summary>
		/// Asks before deleting the selected items. Bound blast-symbol tasks must be removed before
		/// the entities themselves. Whether the answer is yes or no, the selection and the view are
		/// refreshed.
		/// </summary>
		void Job31()
		{
			List<BaseSupportWrapper> rockSupportItems = RefLine.GetAllPlanDrawingElements(4063);
			int numItems;
			List<BaseSupportWrapper> geometryItems = RefLine.GetAllPlanDrawingElements(3);

			numItems = rockSupportItems.Count;

			if (numItems < 1) {
				return;
			}

			var confirmResult = MessageBox.Show(string.Format(M_LOC_MsgDeleteEntity, numItems) +
										(numItems > 1 ? M_LOC_MsgDeletePluralEntity : M_LOC_MsgDeleteSingularEntity),
										M_LOC_HeadDeleteEntity,
										MessageBoxButtons.YesNo, MessageBoxIcon.Question);

			if (confirmResult == DialogResult.Yes)
			{
				// If  "Yes" delete blast symbols:
				// We also have to delete bound tasks
				DeleteTasksForBlastSymbols();
				RefLine.InteractiveDeleteEntities(Repository, Backgrounditory);
			}
			// Report back new selected item
			PlanDrawingSelectionChanged(null, null);

			// geometryItems was read before the delete, so it reflects the selection that existed
			// before deletion.
			if (geometryItems.Count > 0)
			{
				//invalidate(?) long sections, since deleting a bolt could mean that a pattern is disappearing.
				RaiseRockSupportDialogClosed();
			}

			UpdateImage();

			EditUpdate();
		}

		void Job31WithoutQuestion()
		{
			int numItems;

			numItems = RefLine.GetAllPlanDrawingElements(4063).Count;

			if (numItems < 1) {
				return;
			}

			// Delete blast symbols:
			// We also have to delete bound tasks
			DeleteTasksForBlastSymbols();
			RefLine.InteractiveDeleteEntities(Repository, Backgrounditory);
			// Report back new selected item
			PlanDrawingSelectionChanged(null, null);


			UpdateImage();

			EditUpdate();
		}

		void Job32(int EX, int EY)
		{


			// This is the default when no item type is requested; it never matches the range error
			// check below.
			InteractiveCodes ErrorCode = InteractiveCodes.IC_GeometryNotIC3Wrapper;

			if (m_eGeologyItemRequested != 0) {
				// Submit changes to DCM or Civil3D depending on platform
				ErrorCode = (InteractiveCodes)RefLine.InteractiveCreateEntity(m_eGeologyItemRequested);
			}

			if (m_eDocumentItemRequested != 0) {
				// Submit changes to DCM or Civil3D depending on platform
				ErrorCode = (InteractiveCodes)RefLine.InteractiveCreateEntity(m_eDocumentItemRequested);
			}

			if (m_eLeakageItemRequested != 0) {
				// Submit changes to DCM or Civil3D depending on platform
				ErrorCode = (InteractiveCodes)RefLine.InteractiveCreateEntity(m_eLeakageItemRequested);
			}

			//Check for errors:
			if (ErrorCode == InteractiveCodes.IC_GeometryNotInDCMDataRange) {
				MessageBox.Show(null, M_LOC_DCMRangeError, M_LOC_HeadDCMRangeError, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}

			RefLine.InteractiveEndDrawing(-1);

			if (m_eDocumentItemRequested != 0) {
				//Select the last elemtent of the list (we can have many)
				List<BaseSupportWrapper> Documents = RefLine.GetAllPlanDrawingElements(17);
				if (!(Documents.Count <= 0)) {
					// A new document is appended last, so the last element is the one just
					// created.
					DocumentRegistration doc = (DocumentRegistration)(Documents[Documents.Count - 1]);
					DocumentsAdmin frmDocumentsAdmin = new DocumentsAdmin();
					if (GlobalData.GetSingleton().IsDCM) {
						frmDocumentsAdmin.Repository = GlobalData.GetSingleton().Repository;
					} else {
						frmDocumentsAdmin.Repository = Repository;
					}
					frmDocumentsAdmin.DocumentObject = doc;
					frmDocumentsAdmin.ShowDialog();
				}
			}//end of document editors

			PlanDrawingSelectionChanged(null, null);

			EditUpdate();

			// Job17 ends drawing with the real drawing id and resets the line-drawing flag.
			Job17();
		}

	}
}
