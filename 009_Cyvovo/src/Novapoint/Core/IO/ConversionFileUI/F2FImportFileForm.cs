/*
 * A five-step wizard dialog that reads a delimited text file and lets the user map its columns
 * onto feature types and attributes of the supplied Conversion. Picking a file parses it into a
 * TextFile, and every later control is data-bound to that object, so the user's choices accumulate
 * there rather than in the form. Next and Back move m_currentWizardStep, and WizardStep shows that
 * step's panel, sets button states and runs the step's own setup method. Returning to step 1 drops
 * the bindings of later steps, so they are rebuilt from the current file. Finish calls
 * TextFile.Generate on the Conversion and hides the form with an OK result.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Cyvovo.Novapoint.Core.IO.ConversionFileDomain;
using static Cyvovo.Novapoint.Core.IO.ConversionFileDomain.FeatureCatalog;
using Cyvovo.Novapoint.Core.IO.ConversionFileDomain.Import;
using Cyvovo.Novapoint.Core.IO.ConversionFileUI.Properties;
using log4net;

namespace Cyvovo.Novapoint.Core.IO.ConversionFileUI
{
    public partial class F2FImportFileForm : Form
    {
        /// <summary>
        /// Next and Back add or subtract one from this value, so the member order is the page order
        /// and must match the panels and the header list built in Load.
        /// </summary>
        private enum WizardStepEnum
        {
            Step1SelectFile,
            Step2Geometry2SourceFeatures,
            Step3DefineConversionKeys,
            Step4DefineDestinationFeatures,
            Step5DefineDefaltValues
        }

        /// <summary>
        /// Logger shared by all instances; used for file-read failures and mapping-dialog failures.
        /// </summary>
        private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Parsed file and holder of all wizard choices; null until a file is read, and every step
        /// method returns early while it is null.
        /// </summary>
        private TextFile m_textFile;
        /// <summary>
        /// Supplies the source and destination feature catalogs and receives the result of Generate
        /// on Finish.
        /// </summary>
        private readonly Conversion m_conversion;
        /// <summary>
        /// Starts at the enum's first member, Step1SelectFile, since the field is never assigned
        /// before Load.
        /// </summary>
        private WizardStepEnum m_currentWizardStep;

        public F2FImportFileForm(Conversion conversion)
        {
            m_conversion = conversion;
            InitializeComponent();
        }

        /// <summary>
        /// Fills the step list on the left and the delimiter choices, then shows step 1; Next stays
        /// disabled because no file has been read yet.
        /// </summary>
        private void F2FImportFileForm_Load(object sender, EventArgs e)
        {
            var list = new List<ComboItem>
                {
                    new ComboItem(Resources.F2FImportFileForm_F2FImportFileForm_Load_Select_File, WizardStepEnum.Step1SelectFile),
                    new ComboItem(
                        Resources.F2FImportFileForm_F2FImportFileForm_Load_Geometry_to_Source_Features,
                        WizardStepEnum.Step2Geometry2SourceFeatures),
                    new ComboItem(
                        Resources.F2FImportFileForm_F2FImportFileForm_Load_Define_Conversion_Keys,
                        WizardStepEnum.Step3DefineConversionKeys),
                    new ComboItem(
                        Resources.F2FImportFileForm_F2FImportFileForm_Load_Define_Destination_Features,
                        WizardStepEnum.Step4DefineDestinationFeatures),
                    new ComboItem(
                        Resources.F2FImportFileForm_F2FImportFileForm_Load_Default_Values_for_Destination_Features,
                        WizardStepEnum.Step5DefineDefaltValues)
                };

            // Column generation is off so only the designer's DisplayText column appears.
            gridHeaders.AutoGenerateColumns = false;
            gridHeaders.DataSource = list;

            var list2 = new List<ComboItem>
                {
	                new ComboItem(",", PostDelimiterEnum.Comma), 
                    new ComboItem(";", PostDelimiterEnum.Semicolon), 
                    new ComboItem(
                        Resources.F2FImportFileForm_F2FImportFileForm_Load__tab_, PostDelimiterEnum.Tab), 
                    new ComboItem(
                        Resources.F2FImportFileForm_F2FImportFileForm_Load__space_, PostDelimiterEnum.Space)
                };
            // DisplayMember and ValueMember are set before DataSource so the combo binds the
            // PostDelimiterEnum value straight away; binding to TextFile.PostDelimiter happens
            // later, once a file is read.
            cmbPostDelimiter.DisplayMember = "DisplayText";
            cmbPostDelimiter.ValueMember = "Value";
            cmbPostDelimiter.DataSource = list2;

            // Runs step 1 with m_textFile still null, which disables Next, Back and Finish.
            WizardStep();
        }

        /// <summary>
        /// Reads the chosen file into a new TextFile and binds the preview and step 1 options to
        /// it; a cancelled dialog or a missing file leaves the form unchanged.
        /// </summary>
        private void btnFileName_Click(object sender, EventArgs e)
        {
            if (openImportFile.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            var fileInfo = new FileInfo(openImportFile.FileName);
            if (!fileInfo.Exists)
            {
                return;
            }

            txtFileName.Text = fileInfo.FullName;

            // Step 1 options are switched on before parsing, so they stay enabled even if reading
            // the file fails below.
            chkHeaderRow.Enabled = true;
            lblPostDelimiter.Enabled = true;
            cmbPostDelimiter.Enabled = true;
            gridPreview.Enabled = true;

            try
            {
                using (var reader = new StreamReader(fileInfo.FullName, Encoding.Default))
                {
                    var fileContent = reader.ReadToEnd();
                    // Lines are split only on Environment.NewLine and blank lines are dropped; for
                    // example "a;b", "", "c;d" yields two rows.
                    var lines = fileContent.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);

                    m_textFile = new TextFile(lines);

	                gridPreview.DataSource = m_textFile.Rows;
	                
	                // Existing bindings are cleared first because picking a second file would
	                // otherwise add a second binding to the same control property.
	                chkHeaderRow.DataBindings.Clear();
					chkHeaderRow.DataBindings.Add("CheckState", m_textFile, "RowHeader", true, DataSourceUpdateMode.OnPropertyChanged);

					cmbPostDelimiter.DataBindings.Clear();
	                cmbPostDelimiter.DataBindings.Add("SelectedValue", m_textFile, "PostDelimiter", true, DataSourceUpdateMode.OnPropertyChanged);
					
					// Headers are refreshed before WizardStep so Next becomes enabled now that
					// m_textFile is set.
					PopulatePrev();
                    WizardStep();
                }
            }
            catch (Exception exc)
            {
                // Any failure while reading or parsing is shown with the full exception text and
                // logged; m_textFile keeps its previous value.
                MessageBox.Show(Resources.F2FImportFileForm_btnFileName_Click_Error_Read_File + exc, Resources.F2FImportFileForm_btnFileName_Click_Read_Text_File, MessageBoxButtons.OK, MessageBoxIcon.Error);
                m_Log.Error("Error in reading text file!\n" + exc);
            }
        }

        /// <summary>
        /// Matches the ten designer columns to TextFile.TextColumns by position, hiding the extra
        /// ones; with three text columns, colValue1 to colValue3 show their names and colValue4 to
        /// colValue10 are hidden, so at most ten columns can be previewed.
        /// </summary>
        private void PopulatePrev()
        {
            // Guards the early calls from SelectedIndexChanged while Load fills the delimiter
            // combo, before any file (and m_textFile) exists.
            if (gridPreview.DataSource == null)
            {
                return;
            }
            
			foreach (DataGridViewColumn column in gridPreview.Columns)
            {
                if (column.Index >= m_textFile.TextColumns.Count)
                {
                    column.Visible = false;
                }
                else
                {
                    column.Visible = true;
                    column.HeaderText = m_textFile.TextColumns[column.Index].Name;
                }
            }
        }

        /// <summary>
        /// No range check is needed because WizardStep disables Next on the last step and Back on
        /// the first.
        /// </summary>
        private void btnNext_Click(object sender, EventArgs e)
        {
            m_currentWizardStep++;
            WizardStep();
        }

        private void btnBack_Click(object sender, EventArgs e)
        {
            m_currentWizardStep--;
            WizardStep();
        }

        /// <summary>
        /// Central page switch: sets the general button states, shows one panel, highlights the
        /// matching header row and then runs the step's own method, which may override the Next or
        /// Finish state set here.
        /// </summary>
        private void WizardStep()
        {
            if (m_textFile == null)
            {
                btnNext.Enabled = false;
            }
            else
            {
                // Without a file the user cannot leave step 1; with one, Next is open on every
                // step but the last.
                btnNext.Enabled = (m_currentWizardStep != WizardStepEnum.Step5DefineDefaltValues);
            }

            btnBack.Enabled = m_currentWizardStep != WizardStepEnum.Step1SelectFile;
            btnFinish.Enabled = (m_currentWizardStep == WizardStepEnum.Step5DefineDefaltValues);

            panStep1.Visible = (m_currentWizardStep == WizardStepEnum.Step1SelectFile);
            panStep2.Visible = (m_currentWizardStep == WizardStepEnum.Step2Geometry2SourceFeatures);
            panStep3.Visible = (m_currentWizardStep == WizardStepEnum.Step3DefineConversionKeys);
            panStep4.Visible = (m_currentWizardStep == WizardStepEnum.Step4DefineDestinationFeatures);
            panStep5.Visible = (m_currentWizardStep == WizardStepEnum.Step5DefineDefaltValues);

            // Moves the highlight in the step list to the current step by comparing each row's
            // bound ComboItem value.
            foreach (DataGridViewRow row in gridHeaders.Rows)
            {
                var item = row.DataBoundItem as ComboItem;
                if (item == null)
                {
                    // A row without a ComboItem ends the whole method here, so the per-step method
                    // below is then not run.
                    return;
                }
                
                if ((WizardStepEnum)item.Value == m_currentWizardStep)
                {
                    gridHeaders.CurrentCell = row.Cells[colHeader.Index];
                    break;
                }
            }

            switch (m_currentWizardStep)
            {
                case WizardStepEnum.Step1SelectFile:
                    WizardStep1();
                    break;
                case WizardStepEnum.Step2Geometry2SourceFeatures:
                    WizardStep2();
                    break;
                case WizardStepEnum.Step3DefineConversionKeys:
                    WizardStep3();
                    break;
                case WizardStepEnum.Step4DefineDestinationFeatures:
                    WizardStep4();
                    break;
                case WizardStepEnum.Step5DefineDefaltValues:
                    WizardStep5();
                    break;
            }
        }

        /// <summary>
        /// Drops the data sources and bindings of steps 2 to 5, which makes steps 2 and 4 rebuild
        /// them on the next visit because they only bind when DataSource is null; this keeps them
        /// in step with a newly chosen file.
        /// </summary>
        private void WizardStep1()
        {
            cmbSourceFeatureType.DataSource = null;
            cmbSourceFeatureType.DataBindings.Clear();
			cmbDestinationFeatureType.DataSource = null;
			cmbDestinationFeatureType.DataBindings.Clear();
			cmbSourceFTTextColumn.DataSource = null;
			cmbSourceFTTextColumn.DataBindings.Clear();
			cmbDestinationFTTextColumn.DataSource = null;
			cmbDestinationFTTextColumn.DataBindings.Clear();

			gridAttributes.DataSource = null;
			colSourceNameTextColumn.DataSource = null;
			colSourceValueTextColumn.DataSource = null;
			colDestinationNameTextColumn.DataSource = null;
			colDestinationValueTextColumn.DataSource = null;
        }

        /// <summary>
        /// Sets up the source feature type page once per file and decides whether Next is allowed
        /// from the selected radio option.
        /// </summary>
        private void WizardStep2()
        {
            if (m_textFile == null)
            {
                return;
            }

            if (cmbSourceFeatureType.DataSource == null)
            {
                // Lists every source feature type sorted by FeatureTypeName, with no filter.
                cmbSourceFeatureType.DataSource = m_conversion.SourceFeatureCatalog.FeatureTypes.Select(String.Empty, "FeatureTypeName");
                cmbSourceFeatureType.DisplayMember = "FeatureTypeName";
                cmbSourceFeatureType.ValueMember = "Self";
                cmbSourceFeatureType.DataBindings.Clear();
                cmbSourceFeatureType.DataBindings.Add("SelectedValue", m_textFile, "SourceFeatureType", true, DataSourceUpdateMode.OnPropertyChanged);

				var textColumnList = new List<TextColumn>();
	            // A leading entry with index -1 gives an empty choice; Next and the mapping button
	            // treat index -1 as no column selected.
	            textColumnList.Add(new TextColumn(string.Empty, -1));
				textColumnList.AddRange(m_textFile.TextColumns);
                cmbSourceFTTextColumn.DataSource = textColumnList; 
				cmbSourceFTTextColumn.DisplayMember = "Name";
                cmbSourceFTTextColumn.DataBindings.Clear();
				cmbSourceFTTextColumn.DataBindings.Add("SelectedItem", m_textFile, "SourceFeatureTypeTextColumn", true, DataSourceUpdateMode.OnPropertyChanged);
            }

            // Next is enabled here only for a real choice: a feature type with FeatureTypePid
            // above zero, or a text column with index zero or more; the unused combo's selection
            // is cleared so only one source choice stays selected.
            if (optSourceFeatureType.Checked)
            {
                var source = cmbSourceFeatureType.SelectedItem as FeatureTypesRow;
                btnNext.Enabled = source != null && source.FeatureTypePid > 0;
                cmbSourceFTTextColumn.SelectedItem = null;
            }
            else if (optSourceTextColumn.Checked)
            {
                var textColumn = cmbSourceFTTextColumn.SelectedItem as TextColumn;
                btnNext.Enabled = textColumn != null && textColumn.Index >= 0;
                cmbSourceFeatureType.SelectedItem = null;
            }
            else
            {
                // The third option needs no selection, so both combos are cleared and Next is
                // always allowed.
                cmbSourceFeatureType.SelectedItem = null;
                cmbSourceFTTextColumn.SelectedItem = null;
                btnNext.Enabled = true;
            }
        }

        /// <summary>
        /// Rebinds the source attribute grid on every visit, so changes made by the mapping dialog
        /// in step 2 appear.
        /// </summary>
        private void WizardStep3()
        {
            if (m_textFile == null)
            {
                return;
            }

            gridAttributes.AutoGenerateColumns = false;
            gridAttributes.DataSource = m_textFile.SourceAttributeSettings;

            // One list, headed by the index -1 empty entry, is shared by both text-column combo
            // columns.
            var textColumns = new List<TextColumn>();
			textColumns.Add(new TextColumn(string.Empty, -1));
			textColumns.AddRange(m_textFile.TextColumns);

            this.colSourceNameTextColumn.DisplayMember = "Name";
            this.colSourceNameTextColumn.ValueMember = "Self";
            this.colSourceNameTextColumn.DataSource = textColumns;
            this.colSourceValueTextColumn.DisplayMember = "Name";
            this.colSourceValueTextColumn.ValueMember = "Self";
            this.colSourceValueTextColumn.DataSource = textColumns;
        }

        /// <summary>
        /// Same pattern as WizardStep2 for the destination, except that this step's choice drives
        /// Finish rather than Next.
        /// </summary>
        private void WizardStep4()
        {
            if (m_textFile==null)
            {
                return;
            }
            
			if (cmbDestinationFeatureType.DataSource == null)
			{
				cmbDestinationFeatureType.DataSource = m_conversion.DestinationFeatureCatalog.FeatureTypes.Select(String.Empty, "FeatureTypeName");
				cmbDestinationFeatureType.DisplayMember = "FeatureTypeName";
                cmbDestinationFeatureType.ValueMember = "Self";
				cmbDestinationFeatureType.DataBindings.Clear();
				cmbDestinationFeatureType.DataBindings.Add("SelectedValue", m_textFile, "DestinationFeatureType", true, DataSourceUpdateMode.OnPropertyChanged);

				var textColumnList = new List<TextColumn>();
				textColumnList.Add(new TextColumn(string.Empty, -1));
				textColumnList.AddRange(m_textFile.TextColumns);
				cmbDestinationFTTextColumn.DataSource = textColumnList;
				cmbDestinationFTTextColumn.DisplayMember = "Name";
				cmbDestinationFTTextColumn.DataBindings.Clear();
				cmbDestinationFTTextColumn.DataBindings.Add("SelectedItem", m_textFile, "DestinationFeatureTypeTextColumn", true, DataSourceUpdateMode.OnPropertyChanged);
			}

            // This runs after WizardStep has disabled Finish for step 4, so a valid destination
            // choice enables Finish here before reaching step 5.
            if (optDestFeatureType.Checked)
            {
                var destinationFeatureTypesRow = cmbDestinationFeatureType.SelectedItem as FeatureTypesRow;
                btnFinish.Enabled = destinationFeatureTypesRow!=null && destinationFeatureTypesRow.FeatureTypePid>0;
				cmbDestinationFTTextColumn.SelectedItem = null;
            }
            else if (optDestTextColumn.Checked)
            {
                var textColumn = cmbDestinationFTTextColumn.SelectedItem as TextColumn;
                btnFinish.Enabled = textColumn != null && textColumn.Index >= 0;
                cmbDestinationFeatureType.SelectedItem = null;
            }
            else
            {
	            cmbDestinationFeatureType.SelectedItem = null;
	            cmbDestinationFTTextColumn.SelectedItem = null;
                btnFinish.Enabled = true;
            }
        }

        /// <summary>
        /// Rebinds the destination default values grid and its text-column choices on every visit,
        /// like WizardStep3 does for the source grid.
        /// </summary>
        private void WizardStep5()
        {
            if (m_textFile==null)
            {
                return;
            }
            
			gridDefaultValues.AutoGenerateColumns = false;
			gridDefaultValues.DataSource = m_textFile.DestinationAttributeSettings;

			var textColumns = new List<TextColumn>();
			textColumns.Add(new TextColumn(string.Empty, -1));
			textColumns.AddRange(m_textFile.TextColumns);

			this.colDestinationNameTextColumn.DisplayMember = "Name";
			this.colDestinationNameTextColumn.ValueMember = "Self";
            this.colDestinationNameTextColumn.DataSource = textColumns;
			this.colDestinationValueTextColumn.DisplayMember = "Name";
			this.colDestinationValueTextColumn.ValueMember = "Self";
            this.colDestinationValueTextColumn.DataSource = textColumns;
        }

	    /// <summary>
	    /// The form is hidden, not closed, so the caller can still read DialogResult and the form's
	    /// state.
	    /// </summary>
	    private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            this.Hide();
        }

        /// <summary>
        /// Generate writes the collected settings into the Conversion before the OK result is set.
        /// </summary>
        private void btnFinish_Click(object sender, EventArgs e)
        {
            this.m_textFile.Generate(this.m_conversion);
            DialogResult = DialogResult.OK;
            this.Hide();
        }

        /// <summary>
        /// Opens the mapping dialog for the source feature types read from the chosen text column,
        /// then rebuilds the source attribute settings whatever the dialog returned.
        /// </summary>
        private void btnSourceFeatureMapping_Click(object sender, EventArgs e)
        {
            try
            {
                // Nothing is shown when there are no source mappings yet.
                if (m_textFile.SourceFeatureTypeMappings == null)
                {
                    return;
                }
                var dialogResult = new ImportMapping(this.m_textFile.SourceFeatureTypeMappings,  
                    m_conversion.SourceFeatureCatalog);
                dialogResult.ShowDialog();
                m_textFile.PopulateSourceAttributeSettings();
            }
            catch
            {
                // Any exception is swallowed and only logged at debug level; the user sees no
                // message.
                m_Log.DebugFormat("Error in showing Source Mapping Dialog");
            }
        }

        /// <summary>
        /// Destination counterpart of btnSourceFeatureMapping_Click, rebuilding the destination
        /// attribute settings after the dialog closes.
        /// </summary>
        private void btnDestinationFeatureMapping_Click(object sender, EventArgs e)
        {
            try
            {
                if (m_textFile.DestinationFeatureTypeMappings == null)
                {
                    return;
                }
                var dialogResult = new ImportMapping(m_textFile.DestinationFeatureTypeMappings,   
                    m_conversion.DestinationFeatureCatalog);
                dialogResult.ShowDialog();
                m_textFile.PopulateDestinationAttributeSettings();
            }
            catch
            {
                m_Log.DebugFormat("Error in showing Destination Mapping Dialog");
            }
        }

        /// <summary>
        /// Sets editability per bound row: name cells are editable only for name/value-list
        /// attributes, value cells only for primary attributes; read-only cells get the ButtonFace
        /// colour used by the read-only type column.
        /// </summary>
        private void gridAttributes_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            for (var n = 0; n < e.RowCount; n++)
            {
                var r = gridAttributes.Rows[e.RowIndex + n];
                // The placeholder new row has no AttributeSetting, so it is skipped.
                if (!r.IsNewRow)
                {
                    var attributeSetting = r.DataBoundItem as AttributeSetting;
                    if (attributeSetting != null)
                    {
                        var cellAttributeName = r.Cells[colSourceName.Index];
                        var cellAttributeNameTextColumn = r.Cells[colSourceNameTextColumn.Index];
                        var cellAttributeValue = r.Cells[colSourceValue.Index];
                        var cellAttributeValueTextColumn = r.Cells[colSourceValueTextColumn.Index];

                        if (attributeSetting.IsAttributeNameValueList)
                        {
                            cellAttributeName.ReadOnly = false;
                            cellAttributeName.Style.BackColor = Color.FromKnownColor(KnownColor.Window);
                            cellAttributeNameTextColumn.ReadOnly = false;
                            cellAttributeNameTextColumn.Style.BackColor = Color.FromKnownColor(KnownColor.Window);
                        }
                        else
                        {
                            cellAttributeName.ReadOnly = true;
                            cellAttributeName.Style.BackColor = Color.FromKnownColor(KnownColor.ButtonFace);
                            cellAttributeNameTextColumn.ReadOnly = true;
                            cellAttributeNameTextColumn.Style.BackColor = Color.FromKnownColor(KnownColor.ButtonFace);
                        }

                        if (attributeSetting.IsPrimary)
                        {
                            cellAttributeValue.ReadOnly = false;
                            cellAttributeValue.Style.BackColor = Color.FromKnownColor(KnownColor.Window);
                            cellAttributeValueTextColumn.ReadOnly = false;
                            cellAttributeValueTextColumn.Style.BackColor = Color.FromKnownColor(KnownColor.Window);
                        }
                        else
                        {
                            cellAttributeValue.ReadOnly = true;
                            cellAttributeValue.Style.BackColor = Color.FromKnownColor(KnownColor.ButtonFace);
                            cellAttributeValueTextColumn.ReadOnly = true;
                            cellAttributeValueTextColumn.Style.BackColor = Color.FromKnownColor(KnownColor.ButtonFace);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Enables only the controls for the selected source option; the mapping button needs a
        /// text column with index zero or more, since it maps values from that column.
        /// </summary>
        private void EnableSourceFeatureTypeControls()
        {
            if (optSourceFeatureType.Checked)
            {
                cmbSourceFeatureType.Enabled = true;
                cmbSourceFTTextColumn.Enabled = false;
	            btnSourceFeatureMapping.Enabled = false;
            }
            else if (optSourceTextColumn.Checked)
            {
                var textColumn = cmbSourceFTTextColumn.SelectedItem as TextColumn;
                cmbSourceFeatureType.Enabled = false;
                cmbSourceFTTextColumn.Enabled = true;
                if (textColumn != null && textColumn.Index >= 0)
                {
                    btnSourceFeatureMapping.Enabled = true;
                }
                else
                {
                    btnSourceFeatureMapping.Enabled = false;
                }
            }
            else
            {
                cmbSourceFeatureType.Enabled = false;
                cmbSourceFTTextColumn.Enabled = false;
                btnSourceFeatureMapping.Enabled = false;
            }

            // Re-runs the current step so Next reflects the new choice; it is called for whichever
            // step is current, including when WizardStep1 clears the combos.
            WizardStep();
        }

        /// <summary>
        /// Destination counterpart of EnableSourceFeatureTypeControls, ending with the same
        /// WizardStep refresh.
        /// </summary>
        private void EnableDestinationFeatureTypeControls()
        {
            if (optDestFeatureType.Checked)
            {
                cmbDestinationFeatureType.Enabled = true;
                cmbDestinationFTTextColumn.Enabled = false;
	            btnDestinationFeatureMapping.Enabled = false;
            }
            else if (optDestTextColumn.Checked)
            {
                var textColumn = cmbDestinationFTTextColumn.SelectedItem as TextColumn;
                cmbDestinationFeatureType.Enabled = false;
                cmbDestinationFTTextColumn.Enabled = true;
                if (textColumn != null && textColumn.Index >= 0)
                {
                    btnDestinationFeatureMapping.Enabled = true;
                }
                else
                {
                    btnDestinationFeatureMapping.Enabled = false;
                }
            }
            else
            {
                cmbDestinationFeatureType.Enabled = false;
                cmbDestinationFTTextColumn.Enabled = false;
                btnDestinationFeatureMapping.Enabled = false;
            }

            WizardStep();
        }

        /// <summary>
        /// Shared handler for the three destination radio buttons and both destination combos.
        /// </summary>
        private void DestinationFeatureType_SelectedValueChanged(object sender, EventArgs e)
        {
            EnableDestinationFeatureTypeControls();
        }

        /// <summary>
        /// Refreshes the preview headers after the header row setting changes, so they follow
        /// whatever TextColumns holds after the change.
        /// </summary>
        private void chkHeaderRow_Click(object sender, EventArgs e)
        {
            PopulatePrev();
        }

        /// <summary>
        /// Also fires while Load fills the combo; PopulatePrev returns early then because the
        /// preview has no data source yet.
        /// </summary>
        private void cmbPostDelimiter_SelectedIndexChanged(object sender, EventArgs e)
        {
            PopulatePrev();
        }

        /// <summary>
        /// Custom heading drawing: the label's image is stretched over the whole label and the text
        /// is drawn in black at the left edge, centred vertically; a 30-pixel label with
        /// 14-pixel-high text puts the text at y 8.
        /// </summary>
        private void lblHeading_Paint(object sender, PaintEventArgs e)
        {
            var lbl = sender as Label;
            if (lbl == null)
            {
                return;
            }

            e.Graphics.DrawImage(lbl.Image, 0, 0, lbl.Width, lbl.Height);

            var stringSize = e.Graphics.MeasureString(lbl.Text, lbl.Font);
            e.Graphics.DrawString(lbl.Text, lbl.Font, Brushes.Black, 0, (lbl.Height - stringSize.Height) / 2);
        }

        /// <summary>
        /// Shared handler for the three source radio buttons and both source combos.
        /// </summary>
        private void SourceFeatureType_CheckedChanged(object sender, EventArgs e)
        {
            EnableSourceFeatureTypeControls();
        }

		/// <summary>
		/// Destination counterpart of gridAttributes_RowsAdded with the same rules: name cells open
		/// for name/value-list attributes, value cells open for primary attributes.
		/// </summary>
		private void gridDefaultValues_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
		{
			for (var n = 0; n < e.RowCount; n++)
			{
				var r = gridDefaultValues.Rows[e.RowIndex + n];
				if (!r.IsNewRow)
				{
					var attributeSetting = r.DataBoundItem as AttributeSetting;
					if (attributeSetting != null)
					{
						var cellAttributeName = r.Cells[colDestinationName.Index];
						var cellAttributeNameTextColumn = r.Cells[colDestinationNameTextColumn.Index];
						var cellAttributeValue = r.Cells[colDestinationValue.Index];
						var cellAttributeValueTextColumn = r.Cells[colDestinationValueTextColumn.Index];

						if (attributeSetting.IsAttributeNameValueList)
						{
							cellAttributeName.ReadOnly = false;
							cellAttributeName.Style.BackColor = Color.FromKnownColor(KnownColor.Window);
							cellAttributeNameTextColumn.ReadOnly = false;
							cellAttributeNameTextColumn.Style.BackColor = Color.FromKnownColor(KnownColor.Window);
						}
						else
						{
							cellAttributeName.ReadOnly = true;
							cellAttributeName.Style.BackColor = Color.FromKnownColor(KnownColor.ButtonFace);
							cellAttributeNameTextColumn.ReadOnly = true;
							cellAttributeNameTextColumn.Style.BackColor = Color.FromKnownColor(KnownColor.ButtonFace);
						}

						if (attributeSetting.IsPrimary)
						{
							cellAttributeValue.ReadOnly = false;
							cellAttributeValue.Style.BackColor = Color.FromKnownColor(KnownColor.Window);
							cellAttributeValueTextColumn.ReadOnly = false;
							cellAttributeValueTextColumn.Style.BackColor = Color.FromKnownColor(KnownColor.Window);
						}
						else
						{
							cellAttributeValue.ReadOnly = true;
							cellAttributeValue.Style.BackColor = Color.FromKnownColor(KnownColor.ButtonFace);
							cellAttributeValueTextColumn.ReadOnly = true;
							cellAttributeValueTextColumn.Style.BackColor = Color.FromKnownColor(KnownColor.ButtonFace);
						}
					}
				}
			}
		}

		/// <summary>
		/// Adds one empty setting copying the attribute type of the first name/value-list
		/// destination setting, so that attribute can take another name/value pair; if there is
		/// none, nothing is added.
		/// </summary>
		private void OnAddNewRow(object sender, System.EventArgs e)
		{
			// The grid is detached while the list changes and reattached afterwards, so it
			// rebuilds its rows and RowsAdded styles the new one.
			this.gridDefaultValues.DataSource = null;
            if (m_textFile.DestinationAttributeSettings != null && m_textFile.DestinationAttributeSettings.Count > 0)
            {

                for (var i = 0; i < m_textFile.DestinationAttributeSettings.Count; i++)
                {
                    if (m_textFile.DestinationAttributeSettings[i].IsAttributeNameValueList)
                    {
                        AttributeSetting setting = new AttributeSetting(m_textFile.DestinationAttributeSettings[i].GetAttributeType(), null, null, null, null);

                        if (setting != null)
                        {
                            this.m_textFile.DestinationAttributeSettings.Add(setting);
                        }
                        // Only the first name/value-list setting is used, so one click adds at
                        // most one row.
                        break;
                    }
                }
            }
			this.gridDefaultValues.DataSource = this.m_textFile.DestinationAttributeSettings;
		}
    }
}
