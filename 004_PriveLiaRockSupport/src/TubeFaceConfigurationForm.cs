/*
 * Lets the user edit faces grouped by tube into tube-to-road-model mappings, shown in two
 * Syncfusion grids that run in virtual mode. The constructor copies the diary's faces and rounds
 * and takes the road model file name from the active ref line. Load builds the mappings in Fill
 * and wires Query/Save handlers, so the grids read from and write to m_RoadModelVirtualGrid and
 * m_FacesVirtualGrid. Selecting a mapping row swaps the face list behind the face grid. Edited
 * rows, added ids and removed ids are tracked, and a non-Cancel close validates, writes faces back
 * to the diary and raises face-updated notifications on shiftLogReportControl, which must be
 * assigned before then.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.Windows.Forms;
using PriveLiaClassLibrary.Source;
using structure;
using System.IO;
using Syncfusion.Windows.Forms.Grid;

namespace PriveLia.RockSupport {
	public partial class TubeFaceConfigurationForm : Form {
		/// <summary>
		/// Assigned by the caller through shiftLogReportControl; UpdateRoundInTheSystem
		/// dereferences it when the dialog closes with any result other than Cancel.
		/// </summary>
		private ShiftLogReportControl m_ShiftLogReportControl;
		/// <summary>
		/// Mapping whose faces fill the face grid, set by UpdateFaceGridOnSelection; AddFace and
		/// FaceNameExist read it, so they need a mapping row to have been selected first.
		/// </summary>
		private TubeToRoadModelMapping m_CurrentSelected;
		/// <summary>
		/// Holds two choices: index 0 is ascending and index 1 is descending. Saved cells are
		/// matched against index 0 by value, so any other text counts as descending.
		/// </summary>
		private StringCollection m_BlastDirections;
		/// <summary>
		/// Every face in the session; stays null when the constructor gets a null diary, and Load
		/// uses that to disable the form.
		/// </summary>
		private List<Face> m_Faces;
		/// <summary>
		/// Rounds loaded at construction; IsFaceUsed scans them to refuse deleting faces that
		/// rounds still reference.
		/// </summary>
		private List<RoundItem> m_Rounds;
		/// <summary>
		/// Rows of the road model grid: grid row n maps to index n-1, and row Count+1 is the blank
		/// row for adding a mapping.
		/// </summary>
		private List<TubeToRoadModelMapping> m_RoadModelVirtualGrid = new List<TubeToRoadModelMapping>();
		/// <summary>
		/// Rows of the face grid, replaced whenever the selected mapping changes; same row layout
		/// as the road model list.
		/// </summary>
		private List<Face> m_FacesVirtualGrid = new List<Face>();
		/// <summary>
		/// Ids of faces deleted in this session; on close they are cleared from rounds and deleted
		/// from the active ref line.
		/// </summary>
		private List<long> m_RemovedFaceIds;
		private List<long> m_AddedFaceIds;
		private string m_DCMTubeName;
		private string m_DCMRoadModel;
		/// <summary>
		/// One-based grid row numbers of edited rows, kept free of duplicates;
		/// UpdateRoundInTheSystem reads each value minus one as an index into the diary's face
		/// list.
		/// </summary>
		List<int> m_facedIndexModfied = new List<int>();
		private Diary m_Diary;

		public TubeFaceConfigurationForm( Diary d ) {
			InitializeComponent();
			m_Diary = d;
			// With a null diary every list except the two virtual grids stays null.
			if ( d != null ) {
				var facesArrayList = new ArrayList();
				// GetFaces fills an untyped list; the foreach casts each item to Face, so a
				// non-Face entry throws InvalidCastException.
				d.GetFaces( facesArrayList );
				var faces = new List<Face>( facesArrayList.Count );
				foreach ( Face item in facesArrayList ) {
					faces.Add( item );
				}

				m_Faces = faces;
				m_RemovedFaceIds = new List<long>();
				m_AddedFaceIds = new List<long>();
				m_Rounds = RoundReport.GetRounds( d );
				m_DCMTubeName = d.GetDesignTaskName();
				RefLine lastProject = d.GetActiveRefLine();
				// With no active ref line the path stays empty, LastIndexOf returns -1, and
				// m_DCMRoadModel stays null.
				string path = "";
				if ( lastProject != null ) {
					path = lastProject.GetPathToRoadGeom();
				}

				// Keeps the text after the last backslash; for "C:\roads\Main.GEN" the backslash
				// is at 8 and the result is "Main.GEN". A trailing backslash fails the length
				// check, so an empty name is never stored.
				int indexLastBackSlash = path.LastIndexOf( '\\' );
				int pos = indexLastBackSlash;
				if ( indexLastBackSlash >= 0 && pos < path.Length - 1 )
					m_DCMRoadModel = path.Substring( pos + 1 );
			}
		}

		public ShiftLogReportControl shiftLogReportControl {
			get { return m_ShiftLogReportControl; }
			set { m_ShiftLogReportControl = value; }
		}

		/// <summary>
		/// Scans every diary item and sets the face id to -1 on each round that points at a removed
		/// face. Rounds are written back only for items where something changed.
		/// </summary>
		public static void ClearIdFromRoundToFace( Diary diary, List<long> listOfRemovedFaceIds ) {
			var diaryItems = new ArrayList();
			diary.GetDiaryItems( diaryItems );

			foreach ( DiaryItem diaryItem in diaryItems ) {
				var rounds = new ArrayList();
				bool needSetRounds = false;
				diaryItem.GetRounds( rounds );
				foreach ( Round round in rounds ) {
					// The face id is narrowed to int before the lookup and widened back to long
					// for Contains on the list.
					if ( listOfRemovedFaceIds.Contains( (int)round.GetFaceId() ) ) {
						needSetRounds = true;
						round.SetFaceId( -1 );
					}
				}

				if ( needSetRounds ) {
					diaryItem.SetRounds( rounds );
				}
			}
		}

		/// <summary>
		/// Delegates saving to each mapping in grid order.
		/// </summary>
		public void Save() {
			foreach ( var item in m_RoadModelVirtualGrid ) {
				item.Save();
			}
		}

		public List<Face> Faces {
			get { return m_Faces; }
		}

		public List<long> AddedFaceIds {
			get { return m_AddedFaceIds; }
		}

		public List<long> RemovedFaceIds {
			get { return m_RemovedFaceIds; }
		}

		/// <summary>
		/// Both grids get their headers and widths before the null check, so a disabled form still
		/// shows empty, labelled grids.
		/// </summary>
		private void TubeFaceConfigurationForm_Load( object sender, EventArgs e ) {
			m_FacesGroupBox.Text = PriveLia.RockSupport.Properties.Resource.strTubeFaceFaceListGroupText;
			this.Text = PriveLia.RockSupport.Properties.Resource.strTubeDialogText;

			InitGridProject();
			InitGridFace();
			if ( m_Faces == null ) {
				DisableControls();
				RockSupportMessageBox.Show( PriveLia.RockSupport.Properties.Resource.strNoShiftLogFileName );
				return;
			}

			// Event wiring and Fill run only when faces exist; until then the grids are not in
			// virtual mode.
			InitGridProjectListEvents();
			InitGridFaceListEvents();
			Fill();
			// Selects the first mapping and loads its faces so the face grid is not empty on open.
			if (m_RoadModelVirtualGrid.Count>0) {
				m_GridControlRoadModelList.Selections.ChangeSelection( GridRangeInfo.Row( 1 ), GridRangeInfo.Row( 1 ) );
				UpdateFaceGridOnSelection( 1 );
			}

			m_GridControlRoadModelList.Refresh();
			m_GridControlFaceList.Refresh();
			if ( GlobalData.GetSingleton().IsDCM ) {
				m_DeleteRoadModelButton.Visible = false;
			}
		}

		private void DisableControls() {
			m_GridControlFaceList.Enabled = false;
			m_GridControlRoadModelList.Enabled = false;
			m_DeleteFaceButton.Enabled = false;
			m_DeleteRoadModelButton.Enabled = false;
			m_OKButton.Enabled = false;
		}

		/// <summary>
		/// In DCM mode a single mapping is created up front and every face is renamed to the DCM
		/// tube, so all faces join that one mapping. Otherwise faces are grouped by tube name
		/// ignoring case, and the first face of each new tube creates its mapping; tubes "A", "a"
		/// and "B" give two mappings.
		/// </summary>
		private void Fill() {
			var dcmMapping = new TubeToRoadModelMapping( null );
			dcmMapping.TubeName = m_DCMTubeName;
			// The suffix is appended to whatever the constructor found; a null m_DCMRoadModel
			// yields just ".GEN".
			dcmMapping.RoadModelPath = m_DCMRoadModel + ".GEN";
			if ( GlobalData.GetSingleton().IsDCM ) {
				m_RoadModelVirtualGrid.Add( dcmMapping );
			}

			foreach ( Face item in Faces ) {
				if ( GlobalData.GetSingleton().IsDCM ) {
					item.SetTubeName( m_DCMTubeName );
				}

				var tubeName = item.GetTubeName();
				var existingMapping = m_RoadModelVirtualGrid.Find( item1 => item1.TubeName.ToUpper() == tubeName.ToUpper() );

				if ( existingMapping != null || GlobalData.GetSingleton().IsDCM ) {
					existingMapping.AddFace( item );
				} else {
					m_RoadModelVirtualGrid.Add( new TubeToRoadModelMapping( item ) );
				}
			}
		}

		/// <summary>
		/// Column 0 holds row headers and is hidden; the row count set here is superseded by
		/// QueryRowCount once virtual mode is wired.
		/// </summary>
		private void InitGridFace() {
			m_GridControlFaceList.Cols.Hidden[0] = true;
			m_GridControlFaceList.ColCount = 2;
			m_GridControlFaceList.RowCount = m_FacesVirtualGrid.Count + 1;
			m_GridControlFaceList.Model.Options.WrapCell = true;
			m_GridControlFaceList[0, 1].Text = PriveLia.RockSupport.Properties.Resource.strTubeFaceFaceCol1;
			m_GridControlFaceList[0, 2].Text = PriveLia.RockSupport.Properties.Resource.strTubeFaceFaceCol2;

			SetGridFacesColumnWidth();
		}

		/// <summary>
		/// Splits the usable width 60/40; for a 504-pixel grid, 500 is left, column 1 gets 300 and
		/// column 2 gets 200.
		/// </summary>
		private void SetGridFacesColumnWidth() {
			int totalWidth = m_GridControlFaceList.Width;
			// 2 for border
			totalWidth = totalWidth - 4;

			int col1Width;
			m_GridControlFaceList.ColWidths[1] = col1Width = (int)( totalWidth / 100d * 60d );
			m_GridControlFaceList.ColWidths[2] = totalWidth - col1Width;
		}

		/// <summary>
		/// Also registers the EllipsisText cell model used by the road model column, whose button
		/// opens a file dialog through CellButtonClicked.
		/// </summary>
		private void InitGridProject() {
			m_GridControlRoadModelList.Cols.Hidden[0] = true;
			m_GridControlRoadModelList.ColCount = 2;
			m_GridControlRoadModelList.RowCount = m_RoadModelVirtualGrid.Count + 1;
			// ReSharper disable LocalizableElement
			m_GridControlRoadModelList[0, 1].Text = PriveLia.RockSupport.Properties.Resource.strTubeFaceRoadCol2;
			m_GridControlRoadModelList[0, 2].Text = PriveLia.RockSupport.Properties.Resource.strTubeFaceRoadCol1;
			// ReSharper restore LocalizableElement
			m_GridControlRoadModelList.CellModels.Add( "EllipsisText", new EllipsisCellModel( m_GridControlRoadModelList.Model ) );
			m_GridControlRoadModelList.CellButtonClicked += m_GridControlRoadModelList_CellButtonClicked;
			m_GridControlRoadModelList.CurrentCellMoved += m_GridControlRoadModelList_CurrentCellMoved;

			m_GridControlRoadModelList.Model.Options.WrapCell = true;

			SetGridRoadModelColumnWidth();

			// Built here because Load calls this before InitGridFace and Fill, and the face grid's
			// direction combo reads these strings.
			m_BlastDirections = new StringCollection();
			m_BlastDirections.Add( PriveLia.RockSupport.Properties.Resource.strTubeFaceAscending );
			m_BlastDirections.Add( PriveLia.RockSupport.Properties.Resource.strTubeFaceDescending );
			// In DCM mode the road model column is hidden and the grid is made read-only;
			// QueryRowCount still supplies the real row count later.
			if ( GlobalData.GetSingleton().IsDCM ) {
				m_GridControlRoadModelList.Cols.Hidden[2] = true;
				m_GridControlRoadModelList.RowCount = 0;
				m_GridControlRoadModelList.Selections.Add( GridRangeInfo.Rows( 1, 1 ) );
				m_GridControlRoadModelList.Enabled = false;
			}
		}

		/// <summary>
		/// Splits the width 39/61; for a 504-pixel grid column 1 gets 195 and column 2 gets 305. In
		/// DCM mode column 1 takes all 500 because column 2 is hidden.
		/// </summary>
		private void SetGridRoadModelColumnWidth() {
			int totalWidth = m_GridControlRoadModelList.Width;
			// 2 for border
			totalWidth = totalWidth - 4;

			int col1Width;
			m_GridControlRoadModelList.ColWidths[1] = col1Width = (int)( totalWidth / 100d * 39d );
			m_GridControlRoadModelList.ColWidths[2] = totalWidth - col1Width;
			if ( GlobalData.GetSingleton().IsDCM ) {
				m_GridControlRoadModelList.ColWidths[1] = totalWidth;
			}
		}

		/// <summary>
		/// After this the grid asks for its size and cell contents on every paint and passes edits
		/// to SaveCellInfo instead of storing them itself.
		/// </summary>
		private void InitGridProjectListEvents() {
			m_GridControlRoadModelList.QueryCellInfo += m_GridControlRoadModelList_QueryCellInfo;
			m_GridControlRoadModelList.QueryRowCount += m_GridControlRoadModelList_QueryRowCount;
			m_GridControlRoadModelList.QueryColCount += m_GridControlRoadModelList_QueryColCount;
			m_GridControlRoadModelList.SaveCellInfo += m_GridControlRoadModelList_SaveCellInfo;
		}

		private void InitGridFaceListEvents() {
			m_GridControlFaceList.QueryCellInfo += m_GridControlFaceList_QueryCellInfo;
			m_GridControlFaceList.QueryRowCount += m_GridControlFaceList_QueryRowCount;
			m_GridControlFaceList.QueryColCount += m_GridControlFaceList_QueryColCount;
			m_GridControlFaceList.SaveCellInfo += m_GridControlFaceList_SaveCellInfo;
		}

		/// <summary>
		/// Row Count+1 is the blank row, so typing a name there creates a face, while lower rows
		/// rename or change the blast direction. Any exception, such as ToString on a null cell
		/// value, is swallowed and leaves the data unchanged. Handled is always set, so the grid
		/// keeps nothing itself and redisplays what QueryCellInfo reports.
		/// </summary>
		private void m_GridControlFaceList_SaveCellInfo( object sender, GridSaveCellInfoEventArgs e ) {
			try {
				if ( e.ColIndex > 0 && e.RowIndex > 0 ) {
					var update = false;

					if ( e.ColIndex == 1 ) {
						
						if ( e.RowIndex == m_FacesVirtualGrid.Count + 1 ) {

							string cellValue = e.Style.CellValue.ToString();
							// Duplicate check is exact and case-sensitive, and covers only faces
							// of the selected mapping.
							if ( !FaceNameExist( cellValue ) ) {
								AddFace( cellValue );
								update = true;
							} else {
								RockSupportMessageBox.Show(
									PriveLia.RockSupport.Properties.Resource.strFaceNameExist );
							}

						} else if ( e.RowIndex <= m_FacesVirtualGrid.Count ) {
							string cellValue = e.Style.CellValue.ToString();
							if ( !FaceNameExist( cellValue ) ) {
								m_FacesVirtualGrid[e.RowIndex - 1].SetFaceName( cellValue );
								update = true;
							} else {
								MessageBox.Show(
									PriveLia.RockSupport.Properties.Resource.strFaceNameExist );
							}
						}
						
					} else if ( e.ColIndex == 2 ) {
						//blast direction
						string cellValue = e.Style.CellValue.ToString();
						Face face = m_FacesVirtualGrid[e.RowIndex - 1];
						if ( cellValue == m_BlastDirections[0] ) {
							face.SetBlastDirection( BlastDirection.ASCENDING );
						} else {
							face.SetBlastDirection( BlastDirection.DESCENDING );
						}
						// The row is recorded so the blast direction change reaches the rounds of
						// this face on close.
						AddFaceToModfierList(e.RowIndex);
						update = true;
					}

					// Both grids repaint because the road model grid also flags empty face names
					// of its mappings.
					if ( update ) {
						m_GridControlFaceList.Refresh();
						m_GridControlRoadModelList.Refresh();
					}
				}
			} catch {}
			e.Handled = true;
		}

		/// <summary>
		/// Linear scan keeps the list free of duplicates: adding 3 to [3] leaves [3].
		/// </summary>
		private void AddFaceToModfierList( int faceRow ) {
			bool exists = false;
			for ( int i = 0; i < m_facedIndexModfied.Count; i++ ) {
				if ( m_facedIndexModfied[i] == faceRow ) {
					exists = true;
				}
			}

			if ( !exists ) {
				m_facedIndexModfied.Add( faceRow );
			}
		}

		/// <summary>
		/// The new face takes the tube name and road model of the selected mapping and defaults to
		/// ascending; it is added to the visible list and to m_Faces, and its id is recorded.
		/// </summary>
		private void AddFace( string cellValue ) {
			var newFace = new Face();
			newFace.SetFaceName( cellValue );
			newFace.SetBlastDirection( BlastDirection.ASCENDING ); // default
			newFace.SetRoadModelPath( m_CurrentSelected.RoadModelPath );
			newFace.SetTubeName( m_CurrentSelected.TubeName );
			m_AddedFaceIds.Add( newFace.GetFaceId() );
			m_FacesVirtualGrid.Add( newFace );
			m_Faces.Add( newFace );
		}

		private void m_GridControlFaceList_QueryColCount( object sender, GridRowColCountEventArgs e ) {
			e.Count = 2;
			e.Handled = true;
		}

		/// <summary>
		/// One extra row for the blank append row: with 2 faces, rows 1 and 2 show faces and row 3
		/// is blank.
		/// </summary>
		private void m_GridControlFaceList_QueryRowCount( object sender, GridRowColCountEventArgs e ) {
			e.Count = m_FacesVirtualGrid.Count + 1;
			e.Handled = true;
		}

		private void m_GridControlFaceList_QueryCellInfo( object sender, GridQueryCellInfoEventArgs e ) {
			// With no faces every cell, the append row included, keeps the grid's default style.
			if ( m_FacesVirtualGrid.Count == 0 ) {
				return;
			}

			if ( e.RowIndex > 0 && e.ColIndex > 0 ) {
				//we just want to set color on cells with data what is needed
				if ( ( e.RowIndex - 1 ) % 2 == 0 ) {
					e.Style.BackColor = Color.White;
				} else {
					e.Style.BackColor = Color.FromArgb( 245, 245, 255 );
				}

				if ( e.RowIndex == m_FacesVirtualGrid.Count + 1 ) {
					e.Style.CellValue = string.Empty;
					if ( e.ColIndex == 2 ) {
						// The append row's direction cell is static, so a direction cannot be
						// picked before the face exists.
						e.Style.CellType = "Static";
					}
				} else if ( e.RowIndex - 1 < m_FacesVirtualGrid.Count ) {
					if ( e.ColIndex == 1 ) {
						Face face = m_FacesVirtualGrid[ e.RowIndex - 1 ];
						if ( face != null ) {
							var cellValue = face.GetFaceName();
							e.Style.CellValue = cellValue;
							e.Style.Trimming = StringTrimming.EllipsisCharacter;
							// An empty name is flagged only when the list has more than one face,
							// matching the rule in ValidateForm, and not while the progress bar
							// shows during the close update.
							if ( cellValue == string.Empty && m_FacesVirtualGrid.Count != 1 && !m_progressBar.Visible ) {
								SetStyleError( e.Style, PriveLia.RockSupport.Properties.Resource.strFaceNameEmpty );
							}
						}
					} else if ( e.ColIndex == 2 ) {
						Face face = m_FacesVirtualGrid[ e.RowIndex - 1 ];
						if ( face != null ) {
							e.Style.CellType = "ComboBox";
							e.Style.ChoiceList = m_BlastDirections;
							e.Style.CellValueType = typeof( string );
							e.Style.DropDownStyle = GridDropDownStyle.Exclusive;
							if ( face.GetBlastDirection() == BlastDirection.ASCENDING ) {
								e.Style.CellValue = m_BlastDirections[ 0 ].ToString();
							} else {
								e.Style.CellValue = m_BlastDirections[ 1 ].ToString();
							}
						}
					}
				}
				// Only data cells are marked handled; header cells keep the texts set in
				// InitGridFace.
				e.Handled = true;
			}
		}

		/// <summary>
		/// Sets tooltip and orange background; a later call on the same style replaces both, so the
		/// last error wins.
		/// </summary>
		private void SetStyleError( GridStyleInfo info, string tiptext ) {
			info.CellTipText = tiptext;
			info.BackColor = Color.FromArgb( 255, 175, 100 );
		}

		private void m_GridControlFaceList_CurrentCellMoved( object sender, GridCurrentCellMovedEventArgs e ) {
			// Deleting is allowed only on a real face row, never on the header or the append row.
			if ( m_GridControlFaceList.CurrentCell.RowIndex > 0 && m_GridControlFaceList.CurrentCell.RowIndex <= m_FacesVirtualGrid.Count ) {
				m_DeleteFaceButton.Enabled = true;
			} else {
				m_DeleteFaceButton.Enabled = false;
			}
		}

		private void m_GridControlRoadModelList_SaveCellInfo( object sender, GridSaveCellInfoEventArgs e ) {
			if ( e.ColIndex > 0 && e.RowIndex > 0 ) {
				// Editing a column of the append row creates a mapping holding one new face;
				// typing "T2" in column 1 gives tube "T2" with an empty road model path.
				if ( e.RowIndex == m_RoadModelVirtualGrid.Count + 1 ) {
					//Add new line. Only save name.
					string tubeName = string.Empty;
					string roadModel = string.Empty;
					if ( e.ColIndex == 1 ) {
						tubeName = e.Style.CellValue.ToString();
					} else if ( e.ColIndex == 2 ) {
						roadModel = e.Style.CellValue.ToString();
					}

					AddTube( tubeName, roadModel );
					m_GridControlRoadModelList.Refresh();
				} else if ( e.RowIndex <= m_RoadModelVirtualGrid.Count ) {
					TubeToRoadModelMapping row = m_RoadModelVirtualGrid[e.RowIndex - 1];
					if ( e.ColIndex == 1 ) {
						if ( row != null ) {
							// Checked across all faces; an empty name never counts as taken.
							if ( TubeNameExist( e.Style.CellValue.ToString() ) ) {
								RockSupportMessageBox.Show( PriveLia.RockSupport.Properties.Resource.strTubeNameExist );
							} else {
								row.TubeName = e.Style.CellValue.ToString();
							}
						}
					} else if ( e.ColIndex == 2 ) {
						if ( row != null ) {
							// The road model row number goes into the same list as face row
							// numbers.
							AddFaceToModfierList( e.RowIndex );
							SetRoadModelOnTube( row, e.Style.CellValue.ToString() );
						}
					}
				}
			}
			e.Handled = true;
		}

		public List<int> getFaceModfiedList() {
			return m_facedIndexModfied;
		}

		/// <summary>
		/// Empty tube names pass the duplicate check, so a mapping created from the file picker
		/// starts unnamed until the user types a name.
		/// </summary>
		private bool AddTube( string tubename, string roadmodel ) {
			if ( TubeNameExist( tubename ) ) {
        RockSupportMessageBox.Show( PriveLia.RockSupport.Properties.Resource.strTubeNameExist );
				return false;
			} else {
				var newFace = new Face();
				newFace.SetRoadModelPath( roadmodel );
				newFace.SetTubeName( tubename );
				newFace.SetBlastDirection( BlastDirection.ASCENDING );
				var item = new TubeToRoadModelMapping( newFace );
				m_RoadModelVirtualGrid.Add( item );
				m_Faces.Add( newFace );
			}
			return true;
		}

		private bool SetRoadModelOnTube( TubeToRoadModelMapping row, string value ) {
			row.RoadModelPath = value;
			return true;
		}

		private bool TubeNameExist( string name ) {
			if ( name == string.Empty )
				return false;
			foreach ( Face item in m_Faces ) {
				if ( item.GetTubeName() == name ) {
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Reads m_CurrentSelected, so it needs a selected mapping.
		/// </summary>
		private bool FaceNameExist( string name ) {
			foreach ( Face item in m_CurrentSelected.GetFaceList() ) {
				if ( item.GetFaceName() == name ) {
					return true;
				}
			}
			return false;
		}

		private void m_GridControlRoadModelList_QueryColCount( object sender, GridRowColCountEventArgs e ) {
			e.Count = 2;
			e.Handled = true;
		}

		private void m_GridControlRoadModelList_QueryRowCount( object sender, GridRowColCountEventArgs e ) {
			e.Count = m_RoadModelVirtualGrid.Count + 1;
			e.Handled = true;
		}

		/// <summary>
		/// The append row's road model cell uses the ellipsis button so a new mapping can be
		/// started from a file. Name errors are suppressed when the mapping has exactly one face or
		/// the progress bar is showing; an empty face name overwrites an empty tube name error. A
		/// road model path is flagged only when it is non-empty and RoadModelExist is false.
		/// </summary>
		private void m_GridControlRoadModelList_QueryCellInfo( object sender, GridQueryCellInfoEventArgs e ) {
			if ( e.RowIndex > 0 && e.ColIndex > 0 ) {
				//we just want to set color on cells with data what is needed
				if ( ( e.RowIndex - 1 ) % 2 == 0 ) {
					e.Style.BackColor = Color.White;
				} else {
					e.Style.BackColor = Color.FromArgb( 245, 245, 255 );
				}

				if ( e.RowIndex == m_RoadModelVirtualGrid.Count + 1 ) {
					e.Style.CellValue = string.Empty;
					switch ( e.ColIndex ) {
						case 2:
							e.Style.CellType = "EllipsisText";
							break;
					}
				} else {
					if ( e.ColIndex == 1 ) {
						bool showFileNameEmptyError = false;
						TubeToRoadModelMapping mapping = m_RoadModelVirtualGrid[e.RowIndex - 1];
						
						List<Face> facesInMapping = mapping.GetFaceList();
						if ( facesInMapping.Count == 1 || m_progressBar.Visible ) {
							showFileNameEmptyError = true;
						} else {
							showFileNameEmptyError = false;
						}

						var cellValue = mapping.TubeName;
						e.Style.CellValue = cellValue;
						e.Style.Trimming = StringTrimming.EllipsisCharacter;

						if ( mapping.TubeName == string.Empty && !showFileNameEmptyError ) {
							SetStyleError( e.Style, PriveLia.RockSupport.Properties.Resource.strNoTubeName );
						}

						for ( int i = 0; i < facesInMapping.Count; i++) {
							if ( facesInMapping[i].GetFaceName() == string.Empty && (!showFileNameEmptyError)) {
									SetStyleError( e.Style, PriveLia.RockSupport.Properties.Resource.strFaceNameEmpty );
							}
						}

					} else if ( e.ColIndex == 2 ) {
						TubeToRoadModelMapping tubeToRoadModelMapping = m_RoadModelVirtualGrid[ e.RowIndex - 1 ];
						e.Style.Trimming = StringTrimming.EllipsisPath;
						e.Style.CellValue = tubeToRoadModelMapping.RoadModelPath;
						e.Style.CellType = "EllipsisText";
						if ( !tubeToRoadModelMapping.RoadModelExist && tubeToRoadModelMapping.RoadModelPath != string.Empty ) {
							SetStyleError( e.Style, PriveLia.RockSupport.Properties.Resource.strRoadModelDontExist );
						}
					}
				}
			}
		}

		private void m_GridControlRoadModelList_CurrentCellMoved( object sender, GridCurrentCellMovedEventArgs e ) {
			if ( m_RoadModelVirtualGrid.Count == 0 ) {
				return;
			}

			if ( m_GridControlRoadModelList.CurrentCell.RowIndex > 0 && m_GridControlRoadModelList.CurrentCell.RowIndex <= m_RoadModelVirtualGrid.Count ) {
				// EnableControlsOnSelection inside UpdateFaceGridOnSelection switches the button
				// back on, so it ends enabled.
				m_DeleteRoadModelButton.Enabled = false;
				UpdateFaceGridOnSelection( m_GridControlRoadModelList.CurrentCell.RowIndex );
			} else if ( m_GridControlRoadModelList.CurrentCell.RowIndex == m_RoadModelVirtualGrid.Count + 1 ) {
				// On the append row the face grid is emptied and disabled, while m_CurrentSelected
				// keeps pointing at the last mapping.
				DisableControlsOnEmptySelection();
				m_FacesVirtualGrid = new List<Face>();
				m_GridControlFaceList.Refresh();
			}
		}

		/// <summary>
		/// Takes a one-based grid row, so row 0 would index -1 and throw.
		/// </summary>
		private void UpdateFaceGridOnSelection( int row ) {
			m_CurrentSelected = m_RoadModelVirtualGrid[row - 1];
			if ( m_CurrentSelected != null ) {
				m_FacesVirtualGrid = m_CurrentSelected.GetFaceList();
				m_GridControlFaceList.Refresh();
				EnableControlsOnSelection();
			}
		}

		private void DisableControlsOnEmptySelection() {
			m_GridControlFaceList.Enabled = false;
			m_DeleteFaceButton.Enabled = false;
		}

		private void EnableControlsOnSelection() {
			m_DeleteRoadModelButton.Enabled = true;

			m_GridControlFaceList.Enabled = true;
			m_DeleteFaceButton.Enabled = true;
		}

		/// <summary>
		/// On an existing row the chosen file replaces the road model; on the append row it creates
		/// a mapping with an empty tube name. A cancelled or failed pick changes nothing. The
		/// cursor then moves to column 1 so a tube name can be typed.
		/// </summary>
		private void m_GridControlRoadModelList_CellButtonClicked( object sender, GridCellButtonClickedEventArgs e ) {
			TubeToRoadModelMapping row = GetTube( e.RowIndex );
			string roadModel = OpenRoadModel();
			if ( roadModel == string.Empty ) {
				return;
			}

			if ( row != null ) {
				SetRoadModelOnTube( row, roadModel );
			} else {
				AddTube( string.Empty, roadModel );
			}
			AddFaceToModfierList( e.RowIndex );
			m_GridControlRoadModelList.Refresh();
			m_GridControlRoadModelList.CurrentCell.MoveTo( e.RowIndex, 1 );
		}

		/// <summary>
		/// Returns null for the header and the append row, which is how CellButtonClicked tells
		/// creation from update.
		/// </summary>
		private TubeToRoadModelMapping GetTube( int row ) {
			if ( ( row > 0 && row <= m_RoadModelVirtualGrid.Count ) ) {
				return m_RoadModelVirtualGrid[ row - 1 ];
			}
			return null;
		}

		private void m_OKButton_Click( object sender, EventArgs e ) {
		}

		/// <summary>
		/// Fails when any face has an empty tube name, or an empty face name while its mapping,
		/// matched by face id, holds more than one face. A mapping with faces "F1" and "" fails;
		/// one holding only "" passes if its tube is named.
		/// </summary>
		private bool ValidateForm() {
			if ( m_Faces == null ) {
				return true;
			}
			foreach ( Face item in m_Faces ) {
				for ( int i = 0; i < m_RoadModelVirtualGrid.Count; i++ ) {
					TubeToRoadModelMapping mapping = m_RoadModelVirtualGrid[i];
					if ( mapping != null ) {
						if ( item.GetFaceName() == "" ) {
							var Faces = mapping.GetFaceList();
							for ( int x = 0; x < Faces.Count; x++ ) {
								if ( item.GetFaceId() == Faces[x].GetFaceId() && Faces.Count != 1 ) {
									return false;
								}
							}
						}
					}
				}
				if ( item.GetTubeName() == string.Empty ) {
					return false;
				}
			}
			return true;
		}

		private void m_CancelButton_Click( object sender, EventArgs e ) {
			Close();
		}

		private void m_DeleteRoadModelButton_Click( object sender, EventArgs e ) {
			// Only the active range's top row is used; the name shown in the prompt is read back
			// through QueryCellInfo.
			GridRangeInfoList rangeList = m_GridControlRoadModelList.Selections.GetSelectedRows( true, true );
			if ( rangeList.Count > 0 ) {
				int selectedRow = rangeList.ActiveRange.Top;
				if ( selectedRow > 0 && m_RoadModelVirtualGrid.Count > 0 ) {
					string tubeName = m_GridControlRoadModelList[ selectedRow, 1 ].Text;
					string strQuery = string.Format(PriveLia.RockSupport.Properties.Resource.strShiftLogDeleteTunnelTube, tubeName);

					if ( DialogResult.Yes ==
							MessageBox.Show( ParentForm, strQuery, PriveLia.RockSupport.Properties.Resource.strShiftLogDeleteRoadModelHeader,
							MessageBoxButtons.YesNo, MessageBoxIcon.Question ) ) {
						TubeToRoadModelMapping tubeToRoadModelMapping =
							m_RoadModelVirtualGrid[ selectedRow - 1 ];

						var isFaceUsed = false;

						// The whole mapping is refused if even one of its faces is referenced by a
						// round.
						foreach ( Face face in tubeToRoadModelMapping.GetFaceList() ) {
							if ( IsFaceUsed( face ) ) {
								isFaceUsed = true;
								break;
							}
						}

						if ( !isFaceUsed ) {
							foreach ( Face face in tubeToRoadModelMapping.GetFaceList() ) {
								// Runs while the face is still in m_Faces because it looks up the
								// face's position there.
								RemoveFaceIdFromIndexModfiedList( face.GetFaceId() );
								m_Faces.Remove( face );
							}

							m_RoadModelVirtualGrid.RemoveAt( selectedRow - 1 );
							m_FacesVirtualGrid = new List<Face>();
							m_DeleteRoadModelButton.Enabled = false;
							m_GridControlRoadModelList.Refresh();
							m_GridControlFaceList.Refresh();
						} else {
							RockSupportMessageBox.Show(
								PriveLia.RockSupport.Properties.Resource.strCannotDeleteFaceWithRounds );
						}
					}
				}
			}
		}

		/// <summary>
		/// Treats the face's position in m_Faces plus one as its row number when dropping entries
		/// from the edited-row list.
		/// </summary>
		private void RemoveFaceIdFromIndexModfiedList( long faceID ) {
			for ( int k = 0; k < m_Faces.Count; k++ ) {
				if ( m_Faces[k].GetFaceId() == faceID ) {
					for ( int i = 0; i < m_facedIndexModfied.Count; i++ ) {
						if ( m_facedIndexModfied[i] - 1 == k ) {
							m_facedIndexModfied.RemoveAt( i );
						}
						for ( int o = i; o < m_facedIndexModfied.Count; o++ ) {
							m_facedIndexModfied[o] = m_facedIndexModfied[o] - 1; //Subract all from 1 = 0 must be minimum
						}
					}
				}
			}
		}

		private void m_DeleteFaceButton_Click( object sender, EventArgs e ) {
			GridRangeInfoList rangeList = m_GridControlFaceList.Selections.GetSelectedRows( true, true );
			if ( rangeList.Count > 0 ) {
				int selectedIndex = rangeList.ActiveRange.Top;
				if ( selectedIndex > 0 && m_FacesVirtualGrid.Count > 0 ) {
					string faceName = m_GridControlFaceList[ selectedIndex, 1 ].Text;
					string strQuery = string.Format(PriveLia.RockSupport.Properties.Resource.strShiftLogDeleteFace, faceName);
					if ( DialogResult.Yes ==
							MessageBox.Show( ParentForm, strQuery, PriveLia.RockSupport.Properties.Resource.strShiftLogDeleteFaceHeader,
							MessageBoxButtons.YesNo, MessageBoxIcon.Question ) ) {
						Face removedFaceItem = m_FacesVirtualGrid[ selectedIndex - 1 ];
						if ( IsFaceUsed( removedFaceItem ) ) {
							RockSupportMessageBox.Show(
								PriveLia.RockSupport.Properties.Resource.strCannotDeleteFaceWithRounds );
							return; // Canceled
						}
						// Walks backwards so RemoveAt does not skip entries; deleting row 3 turns
						// [1, 3, 4] into [1, 3].
						for ( int i = m_facedIndexModfied.Count - 1; i >= 0; i-- ) {
							if ( m_facedIndexModfied[i] > selectedIndex ) {
								m_facedIndexModfied[i]--;
							} else if ( m_facedIndexModfied[i] == selectedIndex ) {
								m_facedIndexModfied.RemoveAt( i );
							}
						}

						// The id is kept so the close step clears it from rounds and deletes it
						// from the ref line.
						m_RemovedFaceIds.Add( removedFaceItem.GetFaceId() );
						Faces.Remove( removedFaceItem );

						m_FacesVirtualGrid.RemoveAt( selectedIndex - 1 );
						m_DeleteFaceButton.Enabled = false;
						m_GridControlFaceList.Refresh();
					}
				}
			}
		}

		/// <summary>
		/// Linear match on face id against all loaded rounds.
		/// </summary>
		private bool IsFaceUsed( Face f ) {
			foreach ( RoundItem item in m_Rounds ) {
				if ( item.Round.GetFaceId() == f.GetFaceId() ) {
					return true;
				}
			}

			return false;
		}

		private void m_TunnelProjectOpenButton_Click( object sender, EventArgs e ) {
		}

		/// <summary>
		/// Returns an empty string on cancel or when the chosen file is missing; only the latter
		/// shows a message.
		/// </summary>
		private string OpenRoadModel() {
			OpenFileDialog openFile = new OpenFileDialog();
			openFile.Filter = "GEN files (*.gen)|*.gen|" + "All files (*.*)|*.*";
			openFile.FilterIndex = 1;
			if ( openFile.ShowDialog() == DialogResult.OK ) {
				if ( File.Exists( openFile.FileName ) ) {
					return openFile.FileName;
				}
				RockSupportMessageBox.Show( string.Format( PriveLia.RockSupport.Properties.Resource.strFileDontExist, openFile.FileName ) );
			}
			return string.Empty;
		}

		private void TubeFaceConfigurationForm_FormClosing( object sender, FormClosingEventArgs e ) {
			// The Cancel button sets DialogResult to Cancel and skips all of this; closing from
			// the title bar leaves it as None and goes through validation.
			if ( DialogResult != DialogResult.Cancel ) {
				if ( !ValidateForm() ) {
					RockSupportMessageBox.Show( PriveLia.RockSupport.Properties.Resource.strTubeFaceValidationFailed );
					// Cancelling the event keeps the dialog open; UpdateRoundInTheSystem runs next
					// in either case.
					e.Cancel = true;
				}

				UpdateRoundInTheSystem();
			}
		}

		private void UpdateRoundInTheSystem() {
			// CLEAR ALL ID's FROM ROUNDS IF THOSE ARE DELETED
			ArrayList faces = new ArrayList();
			// CLEAR ALL ID's FROM History IF THOSE ARE DELETED

			RefLine RefLine = m_Diary.GetActiveRefLine();
			// Removed faces are deleted from the active ref line only when the diary has one.
			if ( RefLine != null ) {
				m_Diary.GetFaces( faces );
				for ( int i = 0; i < RemovedFaceIds.Count; i++ ) {
					for ( int k = 0; k < faces.Count; k++ ) {
						Face face = (Face)faces[k];
						if ( face.GetFaceId() == RemovedFaceIds[i] ) {
							RefLine.DCMDeleteFace( face );
						}
					}
				}
			}

			// Removed ids are cleared from rounds before the face list is written, then the first
			// mapping receives every face, which requires at least one mapping.
			ClearIdFromRoundToFace( shiftLogReportControl.diary, RemovedFaceIds );
			shiftLogReportControl.diary.SetFaces( new ArrayList( Faces.ToArray() ) );
			m_RoadModelVirtualGrid[ 0 ].SetFaceList( Faces );
			var FacesSetInDiary = new ArrayList();
			shiftLogReportControl.diary.GetFaces( FacesSetInDiary );
			if ( FacesSetInDiary.Count > 0 ) {
				// First pass counts matching rounds only to size the progress bar; the second pass
				// repeats the walk and notifies.
				int counter = 0;
				List<int> indexes = getFaceModfiedList();
				for ( int i = 0; i < indexes.Count; i++ ) {
					// Edited row numbers are one-based, so row 1 reads index 0 of the faces just
					// written to the diary.
					Face facet = (Face)FacesSetInDiary[indexes[i] - 1];
					ArrayList diaryItemsArr = new ArrayList();
					shiftLogReportControl.diary.GetDiaryItems( diaryItemsArr );
					for ( int a = 0; a < diaryItemsArr.Count; a++ ) {
						DiaryItem dItemSetter = (DiaryItem)diaryItemsArr[a];
						ArrayList roundArr = new ArrayList();
						dItemSetter.GetRounds( roundArr );
						for ( int j = 0; j < roundArr.Count; j++ ) {
							Round r = (Round)roundArr[j];
							r.GetRoundNumber();
							facet.GetFaceId();
							if ( facet.GetFaceId() == r.GetFaceId() ) {
								counter++;
							}
						}
					}
				}
				m_progressBar.Select();
				m_label_Updating_blast_symbol.Visible = true;
				m_progressBar.Visible = true;
				Refresh();
				m_progressBar.Maximum = counter;
				int stepCounter = 0;
				for ( int i = 0; i < indexes.Count; i++ ) {
					Face facet = (Face)FacesSetInDiary[indexes[i] - 1];
					ArrayList diaryItemsArr = new ArrayList();
					shiftLogReportControl.diary.GetDiaryItems( diaryItemsArr );
					for ( int a = 0; a < diaryItemsArr.Count; a++ ) {
						DiaryItem dItemSetter = (DiaryItem)diaryItemsArr[a];
						ArrayList roundArr = new ArrayList();
						dItemSetter.GetRounds( roundArr );
						for ( int j = 0; j < roundArr.Count; j++ ) {
							Round r = (Round)roundArr[j];
							r.GetRoundNumber();
							if ( facet.GetFaceId() == r.GetFaceId() ) {
								m_progressBar.Value = stepCounter;
								stepCounter++;
								ShiftLogEventArgs eventargs = new ShiftLogEventArgs( shiftLogReportControl.diary,
										dItemSetter, r );
								// Update is false for the first diary item and true for the last;
								// with one item the second test wins and Update is true.
								if ( a == 0 ) {
									eventargs.Update = false;
								}
								if ( a == diaryItemsArr.Count - 1 ) {
									eventargs.Update = true;
								}
								shiftLogReportControl.OnFacesUpdated( eventargs );
							}
						}
					}
				}
			}

			// A final call with null follows all per-round notifications, then the progress
			// display is hidden.
			shiftLogReportControl.OnFacesUpdated( null );
			m_label_Updating_blast_symbol.Visible = false;
			m_progressBar.Visible = false;
		}

		private void m_HelpButton_Click( object sender, EventArgs e ) {
			Novapoint.Environment.Wrapper.NpEnviro.WikiHelp( 150621 );
		}
		/// <summary>
		/// Widths are derived from the grid width, so they are recomputed after the user resizes
		/// the dialog.
		/// </summary>
		private void TubeFaceConfigurationForm_ResizeEnd( object sender, EventArgs e ) {
			SetGridRoadModelColumnWidth();
			SetGridFacesColumnWidth();
		}
	}
}
