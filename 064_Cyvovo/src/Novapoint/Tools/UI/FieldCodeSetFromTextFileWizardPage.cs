/*
 * Lets the user pick a text file of field codes, set the line to start reading at and a padding
 * character, and preview the parsed code tree in a read-only grid. Settings come from a shared
 * FieldCodeTextFileInfo found when the page opens and are written back to it when the page closes.
 * Browsing runs AnalyzeFile to suggest settings and then ReadFile. Later edits to the start line
 * or padding character re-read the file, unless the page itself is setting the controls.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.IO;
using Divelements.SandGrid;
using Cyvovo.Core.Application;
using Cyvovo.Core.Log;
using Cyvovo.Core.UI.SandGrid;
using Cyvovo.Core.UI.Wizards.Controls;
using Cyvovo.Novapoint.Properties;

namespace Cyvovo.Novapoint.Tools.UI
{
	public partial class FieldCodeSetFromTextFileWizardPage : WizardPageControl
	{
		/// <summary>
		/// Shared settings object looked up in PageOpening; it stays null when the wizard holds
		/// none.
		/// </summary>
		private FieldCodeTextFileInfo m_FieldCodeTextFileInfo;
		private readonly GridBase m_PreviewGrid;
		/// <summary>
		/// Set while code writes to the controls, so their change handlers skip ReadFile instead of
		/// re-reading the file once per assignment.
		/// </summary>
		private bool m_Updating;

		public FieldCodeSetFromTextFileWizardPage()
		{
			InitializeComponent();
			SummaryText = Resources.FieldCodeSetFromTextFileWizardPage_SummaryText;

			// The grid is built here, not in the designer, and goes into row 2 of the client
			// table, spanning both columns below the start-line row (0) and the padding row (1).
			m_PreviewGrid = new GridBase
			                	{
			                		Name = "previewGrid",
			                		SelectionGranularity = SelectionGranularity.Cell,
			                		CheckBoxes = false,
			                		ReadOnly = true,
			                		Dock = DockStyle.Fill,
			                		ShowTreeButtons = true,
			                		BorderStyle = BorderStyle.FixedSingle
			                	};

            // Base columns are Code, Description, Measure and Unit. AddNameOfColumns inserts extra
            // columns from index 1, which matches FillGrid's cell order: code, details,
            // description, measure, unit.
            m_PreviewGrid.Columns.AddRange(new GridColumn[]
            {
            	new GridColumn(Resources.FieldCodeSetFromTextFileWizardPage_GridColumn_Code) { MinimumWidth = 60, AutoSize = ColumnAutoSizeMode.Fill },
            	new GridColumn(Resources.FieldCodeSetFromTextFileWizardPage_GridColumn_Description) { AutoSize = ColumnAutoSizeMode.AllCells },
            	new GridColumn(Resources.FieldCodeSetFromTextFileWizardPage_GridColumn_Measure) { AutoSize = ColumnAutoSizeMode.Fill },
            	new GridColumn(Resources.FieldCodeSetFromTextFileWizardPage_GridColumn_Unit) { AutoSize = ColumnAutoSizeMode.Fill }
            });
            tableLayoutPanelClient.Controls.Add(m_PreviewGrid, 0, 2);
            tableLayoutPanelClient.SetColumnSpan(m_PreviewGrid, 2);
		}

		public override void PageOpening()
		{
			base.PageOpening();

			m_FieldCodeTextFileInfo = (FieldCodeTextFileInfo)FindObjectOfType(typeof(FieldCodeTextFileInfo));
			if(m_FieldCodeTextFileInfo != null)
			{
				m_Updating = true;
				try
				{
					// NumericUpDown throws if the stored line number is below its minimum of 1.
					numericUpDownStartLine.Value = m_FieldCodeTextFileInfo.LineNumberToStartAt;
					textBoxPaddingChar.Text =
						m_FieldCodeTextFileInfo.CodePaddingCharacter.ToString((IFormatProvider)CultureInfo.InvariantCulture);
					// The dialog's FileName serves as the page's current file path, read by
					// validation, PageClosing and ReadFile.
					openFileDialog1.FileName = m_FieldCodeTextFileInfo.FileName;

				}
				finally
				{
					m_Updating = false;
				}
			}
			ValidateUserInput();
		}
		#region ValidateUserInput

		private bool ValidateUserInput()
		{
			// The page counts as valid only while the chosen path names an existing file.
			return System.IO.File.Exists(openFileDialog1.FileName);
		}


		public override bool IsValid()
		{
			return ValidateUserInput();
		}
		#endregion

		public override void PageClosing()
		{
            if (m_FieldCodeTextFileInfo != null)
            {
                if(System.IO.File.Exists(openFileDialog1.FileName))
                {
                    m_FieldCodeTextFileInfo.FileName = openFileDialog1.FileName;
                }
                else
                {
                    // A missing file clears FileInfo on the settings object instead of storing the
                    // path.
                    m_FieldCodeTextFileInfo.FileInfo = null;
                }
                var paddingChar = textBoxPaddingChar.Text;
                // Empty text becomes '\0'; otherwise only the first character is kept, so "0x" is
                // stored as '0'.
                m_FieldCodeTextFileInfo.CodePaddingCharacter = string.IsNullOrEmpty(paddingChar) ? '\0' : paddingChar[0];
                m_FieldCodeTextFileInfo.LineNumberToStartAt = (int)numericUpDownStartLine.Value;
            }

            base.PageClosing();
        }

		private void buttonBrowse_Click(object sender, EventArgs e)
		{
			if(openFileDialog1.ShowDialog(this) == DialogResult.OK)
			{
				int lineNumberToStartAt;
				char paddingChar;
				List<string> measureData;
                int nmuColumn;
				// AnalyzeFile suggests the start line, padding character, detail column names and
				// column count. If it returns false, the controls keep their values and the file
				// is still read below.
				if (FieldCodeSetFromTextFileApplier.AnalyzeFile(new FileInfo(openFileDialog1.FileName), out lineNumberToStartAt, out paddingChar, out measureData, out nmuColumn))
				{
					m_Updating = true;
					try
					{
						textBoxPaddingChar.Text = paddingChar == '\0'
						                          	? string.Empty
						                          	: paddingChar.ToString((IFormatProvider)CultureInfo.InvariantCulture);
						numericUpDownStartLine.Value = lineNumberToStartAt;
                        // ReadFile passes this column count back into ReadFromFile.
                        m_FieldCodeTextFileInfo.NumColumn = nmuColumn;
                        if (measureData != null)
						{
							AddNameOfColumns(measureData);
						}
					}
					finally
					{
						m_Updating = false;
					}
				}
				ReadFile();
			}
		}

		private void numericUpDownStartLine_ValueChanged(object sender, EventArgs e)
		{
			if(m_Updating == true)
				return;
			if(!String.IsNullOrWhiteSpace(openFileDialog1.FileName))
			{
				ReadFile();
			}
		}

		private void textBoxPaddingChar_TextChanged(object sender, EventArgs e)
		{
			if(m_Updating == true)
				return;
			if(!String.IsNullOrWhiteSpace(openFileDialog1.FileName))
			{
				ReadFile();
			}
		}

		private void ReadFile()
		{
			string fileName = openFileDialog1.FileName;
			// The label shows the full path and adds an ellipsis when it is too long.
			labelCsvFile.Text = fileName;
			string paddingCharText = textBoxPaddingChar.Text;

			List<FieldCodeNode> nodeStructure = null;
			try
			{
                // Any exception from reading or building the tree is logged, and nodeStructure
                // stays null.
                List<FieldCodeData> fieldCodeData = FieldCodeSetFromTextFileApplier.ReadFromFile(
                       new FileInfo(fileName),
                       (int)numericUpDownStartLine.Value,
                       string.IsNullOrEmpty(paddingCharText) ? '\0' : paddingCharText[0],
                       m_FieldCodeTextFileInfo.NumColumn);
				nodeStructure = FieldCodeSetFromTextFileApplier.BuildNodeStructure(fieldCodeData);
			}
			catch(Exception ex)
			{
				IUserLog log = ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType);
				log.Fatal(Resources.FieldCodeSetFromTextFileWizardPage_ReadFileError, ex);
			}

			// Clearing happens even after a failed read, so rows from earlier settings never stay
			// on screen.
			m_PreviewGrid.Rows.Clear();
			if(nodeStructure != null)
			{
				FillGrid(nodeStructure, m_PreviewGrid.Rows);
				m_PreviewGrid.PrimaryGrid.ExpandAll();
			}
		}

		private void AddNameOfColumns(List<string> specificDetailNames)
		{
			// Insert positions start right after Code and count up, so names keep their order:
			// ["A","B"] gives Code, A, B, Description, Measure, Unit.
			var firstColumn = 1;
			foreach(var specificDetailName in specificDetailNames)
			{
				var gridColumn = new GridColumn(specificDetailName) { AutoSize = ColumnAutoSizeMode.AllCells };
				m_PreviewGrid.Columns.Insert(firstColumn, gridColumn);
				firstColumn++;
			}
		}
		private static void FillGrid(IEnumerable<FieldCodeNode> nodes, GridRowCollection rows)
		{
			foreach(FieldCodeNode childNode in nodes)
			{
				FieldCodeData childData = childNode.Data;
				var cells = new List<string>();
				cells.Add(childData.Code);
				cells.AddRange(childNode.Data.SpecificDetails);
				cells.Add((childData.CodeDescription));
				// With no measure, two empty cells keep the row aligned with the Measure and Unit
				// columns.
				if(childData.Measure == null)
				{
					cells.Add(string.Empty);
					cells.Add(string.Empty);
				}
				else
				{
					// The measure's type name is turned into its display name.
					cells.Add(MeasureUnitConfig.GetName(childData.Measure.TypeName));
					cells.Add(childData.MeasureUnit);
				}
				var row = new GridRow(cells.ToArray());
				// Children are filled recursively into the row's nested rows, which builds the
				// tree that ReadFile then expands.
				if(childNode.HasChildren)
				{
					FillGrid(childNode.Children, row.NestedRows);
				}
				rows.Add(row);
			}
		}

	}
}
