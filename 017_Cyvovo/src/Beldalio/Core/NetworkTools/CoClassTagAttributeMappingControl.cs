/*
 * A grid editor for the options' list of LocationFeatureInfo records. The constructor fills two
 * group selectors and loads the stored records into rows, and UpdateToTask writes the rows back
 * into that list. Choosing a feature-type group fills the location feature type column. The
 * attribute-type group, which only the master control's event changes, fills the two mapped code
 * columns. The two location code columns are refilled each time a cell in them starts editing,
 * from the feature type of that cell's row. m_attrTypes, filled while loading groups, turns stored
 * attribute IDs back into the objects that grid cells hold.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using Cyvovo.Core.Collections;
using Cyvovo.Novapoint.Core.NetworkTools.Utils;

namespace Cyvovo.Novapoint.Core.NetworkTools
{
	public partial class CoClassTagAttributeMappingControl : UserControl
	{
		/// <summary>
		/// The load order matters: the SelectedItem assignments inside the two group loaders raise
		/// the wired SelectedIndexChanged handlers, which fill the combo column items.
		/// LoadAttributeTypeGroup must run before LoadLocationFeatureInfo, because rows resolve
		/// their attribute IDs through m_attrTypes.
		/// </summary>
		public CoClassTagAttributeMappingControl(ClassifyObjectsToolOptions options, ClassifyObjects.ClassificationMappingControl master)
		{
			m_options = options;
			InitializeComponent();
			// Each combo column gets a DataGridViewComboBoxCellEx template and a ValueType, so its
			// cells hold the FeatureType or AttributeType wrapper objects themselves, which
			// SaveLocationFeatureInfo reads back with "as" casts.
			m_colLocationFeatureType.CellTemplate = new DataGridViewComboBoxCellEx();
			m_colLocationFeatureType.ValueType = typeof(AttributeMappingControl.FeatureType);
			m_colLocFTypeCodeAType.CellTemplate = new DataGridViewComboBoxCellEx();
			m_colLocFTypeCodeAType.ValueType = typeof(AttributeMappingControl.AttributeType);
			m_colLocFTypeCodeNumberAType.CellTemplate = new DataGridViewComboBoxCellEx();
			m_colLocFTypeCodeNumberAType.ValueType = typeof(AttributeMappingControl.AttributeType);
			m_colMappedCodeAType.CellTemplate = new DataGridViewComboBoxCellEx();
			m_colMappedCodeAType.ValueType = typeof(AttributeMappingControl.AttributeType);
			m_colMappedCodeNumberAType.CellTemplate = new DataGridViewComboBoxCellEx();
			m_colMappedCodeNumberAType.ValueType = typeof(AttributeMappingControl.AttributeType);
			m_colRunningNumberDigits.ValueType = typeof(int);
			m_colDefValue.ValueType = typeof(string);
			m_colDefRN.ValueType = typeof(string);
			LoadFeatureTypeGroup();
			LoadAttributeTypeGroup();
			LoadLocationFeatureInfo();
			master.CoClassPropertySetChanged += Master_CoClassPropertySetChanged;
		}

		private void LoadFeatureTypeGroup()
		{
			QuadriFeatureTypeGroupCollection allFeatureTypeGroups = m_options.CurrentProject.FeatureTypeGroups;
			QuadriFeatureTypeGroup coClassDefaultFeatureTypeGrp = null;
			foreach (QuadriFeatureTypeGroup group in allFeatureTypeGroups)
			{
				m_cbCoClassFTypeGrp.Items.Add(group);
				// The group whose ID equals 3100003 becomes the default. If several match, the
				// last one wins, and if none matches, the first item is used, which requires at
				// least one group.
				if (3100003 == group.ID)
				{
					coClassDefaultFeatureTypeGrp = group;
				}
			}
			m_cbCoClassFTypeGrp.SelectedItem = coClassDefaultFeatureTypeGrp == null ? m_cbCoClassFTypeGrp.Items[0] : coClassDefaultFeatureTypeGrp;
		}

		/// <summary>
		/// Builds the selector list from groups that hold at least one enum attribute type, sorted
		/// by display text. As a side effect, LoadAttributeType fills m_attrTypes with the enum and
		/// int types of every group.
		/// </summary>
		private void LoadAttributeTypeGroup()
		{
			m_cachedAttrTypesByGrp = new Dictionary<int, List<AttributeMappingControl.AttributeType>>();
			m_attrTypes = new Dictionary<int, AttributeMappingControl.AttributeType>();
			QuadriAttributeTypeGroupCollection allAttrTypeGroups = m_options.CurrentModel.Project.AttributeTypeGroups;
			var mappingGroups = new List<AttributeMappingControl.AttributeTypeGroup>(allAttrTypeGroups.Count);
			AttributeMappingControl.AttributeTypeGroup coClassDefaultAttrTypeGrp = null;
			for (int i = 0; i < allAttrTypeGroups.Count; ++i)
			{
				QuadriAttributeTypeGroup group = allAttrTypeGroups[i];
				var types = LoadAttributeType(group);
				if (types != null && types.Count > 0)
				{
					var mappingGroup = new AttributeMappingControl.AttributeTypeGroup(group);
					mappingGroups.Add(mappingGroup);
					// Maps each kept group's ID to its sorted enum types. Groups with no enum
					// types get no entry here and no selector item.
					m_cachedAttrTypesByGrp.Add(group.ID, types);
					if (group.ID == 181301)
					{
						coClassDefaultAttrTypeGrp = mappingGroup;
					}
				}
			}
			mappingGroups.Sort((a, b) => Comparer.Default.Compare(a.Display, b.Display));
			m_cbCoClassATypeGrp.DataSource = new BindingSource(mappingGroups, null);
			m_cbCoClassATypeGrp.ValueMember = "Value";
			m_cbCoClassATypeGrp.DisplayMember = "Display";
			// Defaults to the group with ID 181301, or else the first sorted group. The selector
			// is then disabled, so after this only Master_CoClassPropertySetChanged changes the
			// selection.
			m_cbCoClassATypeGrp.SelectedItem = coClassDefaultAttrTypeGrp == null ? m_cbCoClassATypeGrp.Items[0] : coClassDefaultAttrTypeGrp;
			m_cbCoClassATypeGrp.Enabled = false;
		}

		/// <summary>
		/// Returns the group's enum-typed attributes sorted by Display. Int-typed attributes are
		/// only registered in m_attrTypes, so stored code-number IDs can be resolved when rows are
		/// loaded.
		/// </summary>
		private List<AttributeMappingControl.AttributeType> LoadAttributeType(QuadriAttributeTypeGroup atGrp)
		{
			QuadriAttributeTypeSet allTypes = atGrp.AttributeTypes;
			var types = new List<AttributeMappingControl.AttributeType>(allTypes.Count);
			for (int i = 0; i < allTypes.Count; ++i)
			{
				QuadriAttributeType type = allTypes[i];
				var typeValueType = type.ValueType;
				if (typeValueType == QuadriAttributeValueType.ENUM_TYPE)
				{
					// An ID already seen in another group reuses the cached instance, so every
					// list refers to one AttributeType object per ID.
					if (!m_attrTypes.TryGetValue(type.Id, out AttributeMappingControl.AttributeType at))
					{
						at = new AttributeMappingControl.AttributeType(type);
						m_attrTypes.Add(type.Id, at);
					}
					types.Add(at);
				}
				else if (typeValueType == QuadriAttributeValueType.INT_TYPE && !m_attrTypes.ContainsKey(type.Id))
				{
					m_attrTypes.Add(type.Id, new AttributeMappingControl.AttributeType(type));
				}
			}
			types.Sort((a, b) => Comparer.Default.Compare(a.Display, b.Display));
			return types;
		}

		private void LoadLocationFeatureInfo()
		{
			// Adding rows is switched off while filling, so no new-row placeholder exists among
			// the loaded rows.
			m_mappingTable.AllowUserToAddRows = false;
			m_mappingTable.SuspendLayout();
			m_mappingTable.Rows.Clear();
			ReadOnlyDictionary<int, QuadriFeatureTypeItem> allFTypes = m_options.CurrentProject.FeatureTypes;
			foreach (LocationFeatureInfo lfInfo in m_options.LocationFeatureInfos)
			{
				// Records whose LocFeatureCodeATypeId is 0, or whose feature type ID is not in the
				// project, are dropped from the grid. Because saving clears the list, they are
				// also lost when UpdateToTask runs.
				if (lfInfo.LocFeatureCodeATypeId != 0 && allFTypes.TryGetValue(lfInfo.LocationFeatureTypeId, out QuadriFeatureTypeItem fType))
				{
					int iMappingRow = m_mappingTable.Rows.Add();
					DataGridViewRow mappingRow = m_mappingTable.Rows[iMappingRow];
					DataGridViewCell cell = mappingRow.Cells[m_colLocationFeatureType.Index];
					cell.Value = new AttributeMappingControl.FeatureType(fType);
					// Once a loaded row exists, its feature type is fixed, and only the other
					// columns can be edited.
					cell.ReadOnly = true;
					if (m_attrTypes.TryGetValue(lfInfo.LocFeatureCodeATypeId, out AttributeMappingControl.AttributeType attrType))
					{
						mappingRow.Cells[m_colLocFTypeCodeAType.Index].Value = attrType;
					}
					if (lfInfo.LocFeatureCodeNumberATypeId != 0 && m_attrTypes.TryGetValue(lfInfo.LocFeatureCodeNumberATypeId, out attrType))
					{
						mappingRow.Cells[m_colLocFTypeCodeNumberAType.Index].Value = attrType;
						// The digit count is shown only when the code-number attribute resolves.
						// Otherwise the cell stays empty, and saving turns that empty cell back
						// into 2.
						mappingRow.Cells[m_colRunningNumberDigits.Index].Value = lfInfo.NumberOfDigitInCodeNumber;
					}
					if (lfInfo.FeatureCodeATypeId != 0 && m_attrTypes.TryGetValue(lfInfo.FeatureCodeATypeId, out attrType))
					{
						mappingRow.Cells[m_colMappedCodeAType.Index].Value = attrType;
					}
					if (lfInfo.FeatureCodeNumberATypeId != 0 && m_attrTypes.TryGetValue(lfInfo.FeatureCodeNumberATypeId, out attrType))
					{
						mappingRow.Cells[m_colMappedCodeNumberAType.Index].Value = attrType;
					}
					mappingRow.Cells[m_colDefValue.Index].Value = lfInfo.DefaultValue;
					mappingRow.Cells[m_colDefRN.Index].Value = lfInfo.DefaultRN;
				}
			}
			// Turning adding back on creates the placeholder row, so NewRowIndex is valid below.
			// That row is then locked except for its feature type cell.
			m_mappingTable.AllowUserToAddRows = true;
			m_mappingTable.ResumeLayout();
			var lastRow = m_mappingTable.Rows[m_mappingTable.NewRowIndex];
			UpdateNewRow(lastRow);
		}

		/// <summary>
		/// Replaces the whole options list with one record per complete row. A row is skipped
		/// unless its feature type, location code type and mapped code type cells all hold objects.
		/// </summary>
		private void SaveLocationFeatureInfo()
		{
			var infos = m_options.LocationFeatureInfos;
			infos.Clear();
			for (int i = 0; i < m_mappingTable.RowCount; ++i)
			{
				DataGridViewRow mappingRow = m_mappingTable.Rows[i];
				if (!mappingRow.IsNewRow)
				{
					var fType = mappingRow.Cells[m_colLocationFeatureType.Index].Value as AttributeMappingControl.FeatureType;
					var fTypeCodeAType = mappingRow.Cells[m_colLocFTypeCodeAType.Index].Value as AttributeMappingControl.AttributeType;
					var fTypeCodeNumberAType = mappingRow.Cells[m_colLocFTypeCodeNumberAType.Index].Value as AttributeMappingControl.AttributeType;
					var attrOfCodeAType = mappingRow.Cells[m_colMappedCodeAType.Index].Value as AttributeMappingControl.AttributeType;
					var attrOfCodeNumberAType = mappingRow.Cells[m_colMappedCodeNumberAType.Index].Value as AttributeMappingControl.AttributeType;
					var numberOfDigit = mappingRow.Cells[m_colRunningNumberDigits.Index].Value;
					var defaultValue = mappingRow.Cells[m_colDefValue.Index].Value;
					var defaultRN = mappingRow.Cells[m_colDefRN.Index].Value;
					if (fType != null && fTypeCodeAType != null && attrOfCodeAType != null)
					{
						// Example: for a row with the number columns set to Empty and no digit
						// count, the record gets both code-number IDs as 0 and
						// NumberOfDigitInCodeNumber as 2. Default text cells become string.Empty
						// when Utils.Utils.IsNull holds for them.
						var info = new LocationFeatureInfo
						{
							LocationFeatureTypeId = fType.Value.FeatureTypeId,
							LocFeatureCodeATypeId = fTypeCodeAType.Value,
							LocFeatureCodeNumberATypeId = Utils.Utils.IsNull(fTypeCodeNumberAType) || AttributeMappingControl.AttributeType.Empty == fTypeCodeNumberAType ? 0 : fTypeCodeNumberAType.Value,
							NumberOfDigitInCodeNumber = Utils.Utils.IsNull(numberOfDigit) ? 2 : (int)numberOfDigit,
							FeatureCodeATypeId = attrOfCodeAType.Value,
							FeatureCodeNumberATypeId = Utils.Utils.IsNull(attrOfCodeNumberAType) || AttributeMappingControl.AttributeType.Empty == attrOfCodeNumberAType ? 0 : attrOfCodeNumberAType.Value,
							DefaultValue = Utils.Utils.IsNull(defaultValue) ? string.Empty : defaultValue.ToString(),
							DefaultRN = Utils.Utils.IsNull(defaultRN) ? string.Empty : defaultRN.ToString()
						};
						infos.Add(info);
					}
				}
			}
		}

		/// <summary>
		/// The only public way to commit the grid's edits into m_options.
		/// </summary>
		public void UpdateToTask()
		{
			SaveLocationFeatureInfo();
		}

		/// <summary>
		/// In a fresh row, only the feature type cell can be edited. OnBeginEditMapping reads the
		/// row's feature type, so the attribute columns must stay locked until it is set.
		/// </summary>
		private void UpdateNewRow(DataGridViewRow row)
		{
			for (int i = 0; i < m_mappingTable.ColumnCount; ++i)
			{
				row.Cells[i].ReadOnly = i != m_colLocationFeatureType.Index;
			}
		}

		private void OnNewRowAdded(object sender, DataGridViewRowEventArgs e)
		{
			var row = e.Row;
			UpdateNewRow(row);
		}

		private void OnSelectedFeatureTypeGroupChanged(object sender, EventArgs e)
		{
			int coClassFTypeGrpIndex = m_cbCoClassFTypeGrp.SelectedIndex;
			if (coClassFTypeGrpIndex < 0)
			{
				return;
			}
			var coClassFTypeGrp = (m_cbCoClassFTypeGrp.Items[coClassFTypeGrpIndex] as QuadriFeatureTypeGroup).FeatureTypes;
			var mappingFeatures = new List<AttributeMappingControl.FeatureType>(coClassFTypeGrp.Count);
			for (int i = 0; i < coClassFTypeGrp.Count; ++i)
			{
				var ft = new AttributeMappingControl.FeatureType(coClassFTypeGrp.GetItem(i));
				mappingFeatures.Add(ft);
			}
			mappingFeatures.Sort((a, b) => Comparer.Default.Compare(a.Display, b.Display));
			m_colLocationFeatureType.Items.Clear();
			m_colLocationFeatureType.Items.AddRange(mappingFeatures.ToArray());
		}

		private void OnCoClassAttrTypeGroupChanged(object sender, EventArgs e)
		{
			int atIndex = m_cbCoClassATypeGrp.SelectedIndex;
			if (atIndex < 0)
			{
				return;
			}
			var types = (m_cbCoClassATypeGrp.Items[atIndex] as AttributeMappingControl.AttributeTypeGroup).AttributeTypes;
			var mappingAttrsOfCodeAType = new List<AttributeMappingControl.AttributeType>(types.Count);
			var mappingAttrsOfCodeNumberAType = new List<AttributeMappingControl.AttributeType>(types.Count);
			for (int i = 0; i < types.Count; ++i)
			{
				QuadriAttributeType type = types[i];
				var typeValueType = type.ValueType;
				if (typeValueType == QuadriAttributeValueType.ENUM_TYPE)
				{
					var at = new AttributeMappingControl.AttributeType(type);
					mappingAttrsOfCodeAType.Add(at);
				}
				else if (typeValueType == QuadriAttributeValueType.INT_TYPE)
				{
					var at = new AttributeMappingControl.AttributeType(type);
					mappingAttrsOfCodeNumberAType.Add(at);
				}
			}
			mappingAttrsOfCodeAType.Sort((a, b) => Comparer.Default.Compare(a.Display, b.Display));
			mappingAttrsOfCodeNumberAType.Add(AttributeMappingControl.AttributeType.Empty);
			mappingAttrsOfCodeNumberAType.Sort((a, b) => Comparer.Default.Compare(a.Display, b.Display));
			m_colMappedCodeAType.Items.Clear();
			m_colMappedCodeAType.Items.AddRange(mappingAttrsOfCodeAType.ToArray());
			m_colMappedCodeNumberAType.Items.Clear();
			m_colMappedCodeNumberAType.Items.AddRange(mappingAttrsOfCodeNumberAType.ToArray());
		}

		/// <summary>
		/// Combo items are shared by the whole column. So each time a location code cell starts
		/// editing, that column's items are rebuilt from the edited row's feature type. Enum types
		/// go to the code column, and int types plus Empty go to the number column. Example: if a
		/// feature type has enum attributes B and A and int attribute N, the code column offers A,
		/// B and the number column offers N and Empty, in Display order.
		/// </summary>
		private void OnBeginEditMapping(object sender, DataGridViewCellCancelEventArgs e)
		{
			if (e.ColumnIndex == m_colLocFTypeCodeAType.Index || e.ColumnIndex == m_colLocFTypeCodeNumberAType.Index)
			{
				QuadriAttributeValueType atType = e.ColumnIndex == m_colLocFTypeCodeAType.Index ? QuadriAttributeValueType.ENUM_TYPE : QuadriAttributeValueType.INT_TYPE;
				var featureInMappingRow = m_mappingTable.Rows[e.RowIndex].Cells[m_colLocationFeatureType.Index].Value as AttributeMappingControl.FeatureType;
				// Relies on the feature type cell being set, which the ReadOnly locks from
				// UpdateNewRow guarantee before these columns can be edited.
				var attrTypes = featureInMappingRow.AttributeTypes;
				var mappingAttrTypes = new List<AttributeMappingControl.AttributeType>(attrTypes.Count);
				for (int i = 0; i < attrTypes.Count; ++i)
				{
					QuadriAttributeType type = attrTypes[i];
					if (type.ValueType == atType)
					{
						var attrType = new AttributeMappingControl.AttributeType(type);
						mappingAttrTypes.Add(attrType);
					}
				}
				DataGridViewComboBoxColumn column = null;
				if (e.ColumnIndex == m_colLocFTypeCodeNumberAType.Index)
				{
					mappingAttrTypes.Add(AttributeMappingControl.AttributeType.Empty);
					column = m_colLocFTypeCodeNumberAType;
				}
				else
				{
					column = m_colLocFTypeCodeAType;
				}
				mappingAttrTypes.Sort((a, b) => Comparer.Default.Compare(a.Display, b.Display));
				column.Items.Clear();
				column.Items.AddRange(mappingAttrTypes.ToArray());
			}
		}

		/// <summary>
		/// After the feature type is chosen in a row, that cell is locked and every other cell is
		/// unlocked. This is the reverse of UpdateNewRow.
		/// </summary>
		private void OnEndEditMapping(object sender, DataGridViewCellEventArgs e)
		{
			if (e.ColumnIndex == m_colLocationFeatureType.Index)
			{
				DataGridViewRow lastRow = m_mappingTable.Rows[e.RowIndex];
				for (int i = 0; i < m_mappingTable.ColumnCount; ++i)
				{
					lastRow.Cells[i].ReadOnly = i == m_colLocationFeatureType.Index ? true : false;
				}
			}
		}

		/// <summary>
		/// Shows the exception text of grid data errors, for example a cell value that does not
		/// convert to the column's ValueType.
		/// </summary>
		private void OnDataError(object sender, DataGridViewDataErrorEventArgs e)
		{
			if (e.Exception != null)
			{
				Cyvovo.Core.UI.VnMessageBox.Show(e.Exception.Message);
			}
		}

		private void OnAddMapping(object sender, EventArgs e)
		{
			if (m_mappingTable.NewRowIndex < 0)
			{
				return;
			}
			m_mappingTable.CurrentCell = m_mappingTable[m_colLocationFeatureType.Index, m_mappingTable.NewRowIndex];
			if (m_mappingTable.BeginEdit(true)) //Begin editing and ability to drop down combo box.
			{
				var comboBox = m_mappingTable.EditingControl as ComboBox;
				if (comboBox != null)
				{
					comboBox.DroppedDown = true;
				}
			}
		}

		/// <summary>
		/// Turns any selected cell into a selection of its whole row, then sends message 256 with
		/// Keys.Delete to the grid's window handle, so the grid's Delete key handling acts on those
		/// rows.
		/// </summary>
		private void OnRemoveMapping(object sender, EventArgs e)
		{
			foreach (DataGridViewCell cell in m_mappingTable.SelectedCells)
			{
				if (!cell.OwningRow.IsNewRow) //Selecting dummy row is not allowed. Adding it will throw an exception.
				{
					cell.OwningRow.Selected = true;
				}
			}

			Utils.Utils.SendMessage(m_mappingTable.Handle, 256, (System.IntPtr)Keys.Delete, System.IntPtr.Zero);
		}

		/// <summary>
		/// Column widths are recomputed on every grid resize.
		/// </summary>
		private void OnGridSizeChanged(object sender, EventArgs e)
		{
			GridUtil.ResizeColumnToFillGrid(m_mappingTable);
		}

		/// <summary>
		/// Expects the sender to be the ClassificationMappingControl passed to the constructor. It
		/// selects the bound group whose Value equals the master's CoClassGroup ID, and that
		/// selection change refills the mapped code columns. If no group matches, Find returns null
		/// and null is assigned.
		/// </summary>
		private void Master_CoClassPropertySetChanged(object sender, EventArgs e)
		{
			var master = (ClassifyObjects.ClassificationMappingControl)sender;
			var coClassAttrGroups = (List<AttributeMappingControl.AttributeTypeGroup>)((BindingSource)m_cbCoClassATypeGrp.DataSource).DataSource;
			var coClassGrp = coClassAttrGroups.Find(grp => grp.Value == master.CoClassGroup.ID);
			m_cbCoClassATypeGrp.SelectedItem = coClassGrp;
		}
	}
}
