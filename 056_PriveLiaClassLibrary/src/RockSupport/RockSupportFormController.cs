using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using PriveLiaClassLibrary.Controls;
using PriveLiaClassLibrary.Forms;
using PriveLiaClassLibrary.Source;

namespace PriveLiaClassLibrary.RockSupport
{
    /// <summary>
    /// Sits between a structure's reference line and the form's grids: each GridDataSource in
    /// m_DataSources backs one tab, in list order, and m_Form is created on the first ShowForm call
    /// and reused afterwards.
    /// </summary>
    public class RockSupportFormController
    {
        public event EventHandler Saved;

        /// <summary>
        /// Raises Saved with this controller as sender and null event arguments.
        /// </summary>
        public void RaiseSaved()
        {
            Saved(this, null);
        }

         
        /// <summary>
        /// Opens the editor on the most recently used project, saving to its structure file only
        /// when the dialog ends with OK; cancelling leaves the file untouched.
        /// </summary>
        public static void OpenWithMostRecentlyUsedProject()
        {
            // A false result means no recent project could be resolved, so the user sees an error
            // and nothing is loaded.
            if (!structure.Structure.GetMostRecentlyUsedFileNames(out string baseName, out string structureFileName, out string userInputFileName, out string materialFileName, out string materialFilterFileName))
            {
                MessageBox.Show(Properties.Resources.RockSupportError_ProjectNotFound, Properties.Resources.RockSupportError_ProjectNotFoundTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            structure.Structure temp_Structure = new structure.Structure();

            // The structure is loaded from the structure file together with the user input file;
            // the reference line list passed in starts empty.
            ArrayList alRefLines = new ArrayList();
            temp_Structure.LoadStructure(structureFileName, userInputFileName, alRefLines);
            temp_Structure.SetName(baseName);

            RockSupportFormController rockSupformController = new RockSupportFormController(temp_Structure);
            // AutoCAD mode makes ShowForm skip the task-flag read-only check, so the form is
            // always editable on this path.
            rockSupformController.IsAutoCad = true;
            if (!rockSupformController.ReadEntries())
            {
                MessageBox.Show(Properties.Resources.strErrNoRefLineSelected, Properties.Resources.strErrHeadGeneral, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // The parameterless ShowForm opens on tab 0 with start and end chainage 1.0, no parent
            // window and no cross section.
            if (rockSupformController.ShowForm())
            {
                // Entries are copied into the in-memory reference line first; WriteXML then
                // persists the whole structure over the file it was loaded from.
                rockSupformController.SaveEntries();
                temp_Structure.WriteXML(structureFileName);
            }
        }
         

        /// <summary>
        /// Column and data source construction happens here, so every controller has its nine data
        /// sources before ReadEntries or ShowForm is called.
        /// </summary>
        public RockSupportFormController(structure.Structure s)
        {
            m_Structure = s;
            InitializeColumns();
        }

        /// <summary>
        /// This value and the three properties after it are copied into the form only when ShowForm
        /// first creates it; changing them later does not reach an already created form.
        /// </summary>
        public int LeftSectorBoundary
        {
            get { return m_LeftSectorBoundary; }
            set { m_LeftSectorBoundary = value; }
        }

        public int RightSectorBoundary
        {
            get { return m_RightSectorBoundary; }
            set { m_RightSectorBoundary = value; }
        }

        public double DrillHoleDepth
        {
            get { return m_drillHoleDepth; }
            set { m_drillHoleDepth = value; }
        }

        public bool DrillingDirection
        {
            get { return m_drillingDirection; }
            set { m_drillingDirection = value; }
        }

        public void UpdateFeatureIDs(structure.RefLine rLine)
        {
             
        }
        /// <summary>
        /// Creates and wires the form on the first call only, then refreshes the per-call
        /// references and shows it modally, returning true only for DialogResult.OK.
        /// </summary>
        public bool ShowForm(IWin32Window parent, int startTabIndex, double startChainage, double endChainage, TunnelCrossSection tcs)
        {
            // Event handlers are attached only here, so repeated ShowForm calls on one controller
            // do not subscribe twice.
            if (m_Form == null)
            {
                m_Form = new PriveLiaClassLibrary.RockSupport.RockSupportForm();
                m_Form.TabControlIndexChanged += new TabControlIndexChangedDelegate(Form_TabControlIndexChanged);
                m_Form.ChainageOrderChanged += new EventHandler<ChainageOrderChangedEventArgs>(Form_ChainageOrderChanged);
                m_Form.Validating += new System.ComponentModel.CancelEventHandler(Form_Validating);
                // The title and tab titles are set after the form exists because both read m_Form
                // (its width and its tab pages).
                m_Form.Text = GetFormTitle();
                SetTabPageTitles();
                m_Form.TabIndex = startTabIndex;
                m_Form.StartChainage = startChainage;
                m_Form.EndChainage = endChainage;
                m_Form.RightSectorBoundary = RightSectorBoundary;
                m_Form.LeftSectorBoundary = LeftSectorBoundary;
                m_Form.DrillHoleDepth = DrillHoleDepth;
                m_Form.DrillingDirection = DrillingDirection;
                // Assigning through the property adopts the form's initial chainage order and runs
                // ChainageColumnOrderChanged, which needs m_Form to be set already.
                AscendingChainageOrder = m_Form.AscendingChainageOrder;
                m_Form.CanCloseDelegate = new CanCloseRockSupportFormDelegate(CanCloseRockSupportForm);
                m_Form.Resize += new EventHandler(Form_Resize);
            }

            // These assignments run on every call, so a reused form always sees the current
            // AutoCAD flag, structure and cross section.
            m_Form.rockSupportFormController = this;
            m_Form.IsAutoCad = IsAutoCad;
            m_Form.temp_Structure = m_Structure;
            m_Form.TunnelCrossSection = TunnelCrossSection;

            // Outside AutoCAD the global task flags decide editability; when IsAutoCad is true
            // IsReadOnly is left as it was.
            if (!IsAutoCad)
            {
                UInt32 taskFlags = GlobalData.GetSingleton().TaskFlags;
                // Tests bit 0 of TaskFlags: for flags 5 (binary 101) the masked value is 1 and the
                // form becomes read-only, for flags 4 (binary 100) it is 0 and the form stays
                // editable.
                if ((uint)(1 << 0) == (taskFlags & (uint)(1 << 0)))
                    m_Form.IsReadOnly = true;
                else
                    m_Form.IsReadOnly = false;
            }

            return m_Form.ShowDialog(parent) == DialogResult.OK;
        }

        /// <summary>
        /// Shorthand for the full overload with no parent, start tab 0, both chainages 1.0 and no
        /// cross section.
        /// </summary>
        public bool ShowForm()
        {
            return ShowForm(null, 0, 1.0, 1.0, null);
        }
         

        public bool ReadEntries()
        {

            if (m_Structure == null || m_Structure.GetRefLinePtr(1) == null)
                return false;
            else
            {
                foreach (GridDataSource dataSource in m_DataSources)
                {
                    // The save-button flag is pushed to each data source before it reads, so every
                    // source reads with the same setting.
                    dataSource.IsSaveButtonPushed = IsSaveButtonPushed;
                    dataSource.ReadEntries(m_Structure.GetRefLinePtr(1));
                }
                return true;
            }
        }

        /// <summary>
        /// Copied into each data source by ReadEntries; setting it afterwards has no effect until
        /// ReadEntries runs again.
        /// </summary>
        public bool IsSaveButtonPushed
        {
            get { return m_IsSaveButtonPushed; }
            set { m_IsSaveButtonPushed = value; }
        }

        public void SaveEntries()
        {
            structure.RefLine rLine = m_Structure.GetRefLinePtr(1);
            rLine.RemoveAllCastedConcreteLinings();
            rLine.RemoveAllRockSupportBoltGroups();
            rLine.RemoveAllShotCretes();
            rLine.RemoveAllSprayedRibs();
            rLine.RemoveAllSteelStraps();
            rLine.RemoveAllWireMeshes();
            rLine.RemoveAllInjections();
			
            // Data sources write in tab order, from bolts at face through injection.
            foreach (GridDataSource dataSource in m_DataSources)
                dataSource.SaveEntries(rLine);

            // Tab titles are rebuilt afterwards so their error markers match each source's current
            // error count.
            SetTabPageTitles();
        }
         

        /// <summary>
        /// Unlike SaveEntries, this writes the rows without first emptying the reference line's
        /// element lists and without refreshing tab titles, then notifies Saved subscribers.
        /// </summary>
        public void SaveEntriesAndDeletePolyLines()
        {
            structure.RefLine rLine = m_Structure.GetRefLinePtr(1);
            foreach (GridDataSource dataSource in m_DataSources)
                dataSource.SaveEntries(rLine);

            Saved(this, null);
        }

        /// <summary>
        /// Setting this always re-runs the column swap, even when the value is unchanged, because
        /// ChainageColumnOrderChanged also resets sort order and refreshes the grid.
        /// </summary>
        public bool AscendingChainageOrder
        {
            get { return m_AscendingChainageOrder; }
            set
            {
                m_AscendingChainageOrder = value;
                ChainageColumnOrderChanged();
            }
        }

        /// <summary>
        /// Reading returns true as soon as one data source has changes. Writing only touches
        /// sources that currently report changes, so setting false clears every flag, while setting
        /// true changes nothing.
        /// </summary>
        public bool HasUnsavedData
        {
            get
            {
                foreach (GridDataSource dataSource in m_DataSources)
                    if (dataSource.HasChanges)
                        return true;
                return false;
            }
            set
            {
                foreach (GridDataSource dataSource in m_DataSources)
                    if (dataSource.HasChanges)
                        dataSource.HasChanges = value;
            }
        }

        /// <summary>
        /// Passed to the form on every ShowForm call.
        /// </summary>
        public TunnelCrossSection TunnelCrossSection
        {
            get { return m_TunnelCrossSection; }
            set { m_TunnelCrossSection = value; }
        }


        /// <summary>
        /// Routes the form's order change through the property so the grid columns are swapped to
        /// match.
        /// </summary>
        private void Form_ChainageOrderChanged(object sender, ChainageOrderChangedEventArgs args)
        {
            AscendingChainageOrder = args.IsAscending;
        }

        /// <summary>
        /// Swaps the chainage and sector boundary columns in every data source between the normal
        /// columns and their inverse counterparts, which carry the same headers but bind the
        /// opposite property (for example the From Chainage header bound to ToChainage).
        /// </summary>
        private void ChainageColumnOrderChanged()
        {
            AbstractColumn forwardFromChainage, forwardToChainage;
            AbstractColumn inverseFromChainage, inverseToChainage;
            AbstractColumn forwardLSB, forwardRSB;
            AbstractColumn inverseLSB, inverseRSB;

            AbstractColumn forwardSteelStrapLSB, forwardSteelStrapRSB;
            AbstractColumn inverseSteelStrapLSB, inverseSteelStrapRSB;

            // When ascending, the "forward" variables hold the Inverse columns and the "inverse"
            // variables the normal ones, so the loop below puts the normal columns back; when
            // descending the roles flip and the normal columns are replaced by the Inverse ones.
            if (m_AscendingChainageOrder)
            {
                forwardFromChainage = m_Columns["InverseFromChainage"];
                forwardToChainage = m_Columns["InverseToChainage"];
                inverseFromChainage = m_Columns["FromChainage"];
                inverseToChainage = m_Columns["ToChainage"];

                forwardLSB = m_Columns["InverseLeftSectorBoundary"];
                forwardRSB = m_Columns["InverseRightSectorBoundary"];
                inverseLSB = m_Columns["LeftSectorBoundary"];
                inverseRSB = m_Columns["RightSectorBoundary"];

                forwardSteelStrapLSB = m_Columns["SteelStrap_InverseLeftSectorBoundary"];
                forwardSteelStrapRSB = m_Columns["SteelStrap_InverseRightSectorBoundary"];
                inverseSteelStrapLSB = m_Columns["SteelStrap_LeftSectorBoundary"];
                inverseSteelStrapRSB = m_Columns["SteelStrap_RightSectorBoundary"];

                // In ascending mode the normal From Chainage column gets descending sort order; in
                // descending mode the InverseFromChainage column gets ascending order.
                inverseFromChainage.SortOrder = AbstractColumn.SortOrderType.Descending;
            }
            else
            {
                forwardFromChainage = m_Columns["FromChainage"];
                forwardToChainage = m_Columns["ToChainage"];
                inverseFromChainage = m_Columns["InverseFromChainage"];
                inverseToChainage = m_Columns["InverseToChainage"];

                forwardLSB = m_Columns["LeftSectorBoundary"];
                forwardRSB = m_Columns["RightSectorBoundary"];
                inverseLSB = m_Columns["InverseLeftSectorBoundary"];
                inverseRSB = m_Columns["InverseRightSectorBoundary"];

                forwardSteelStrapLSB = m_Columns["SteelStrap_LeftSectorBoundary"];
                forwardSteelStrapRSB = m_Columns["SteelStrap_RightSectorBoundary"];
                inverseSteelStrapLSB = m_Columns["SteelStrap_InverseLeftSectorBoundary"];
                inverseSteelStrapRSB = m_Columns["SteelStrap_InverseRightSectorBoundary"];

                inverseFromChainage.SortOrder = AbstractColumn.SortOrderType.Ascending;
            }

            // Replace compares by reference, which works because all data sources share the
            // instances from m_Columns; a source lacking a column (spiling bolts and injection
            // have no FromChainage) is left unchanged for that pair.
            foreach (GridDataSource dataSource in m_DataSources)
            {
                // At most one occurrence per pair is swapped, matching the single place each
                // column has in a list.
                Replace(dataSource.Columns, forwardFromChainage, inverseFromChainage, 1);
                Replace(dataSource.Columns, forwardToChainage, inverseToChainage, 1);
                Replace(dataSource.Columns, forwardLSB, inverseLSB, 1);
                Replace(dataSource.Columns, forwardRSB, inverseRSB, 1);
                // Only the steel strap source uses the SteelStrap_ columns, so these two swaps
                // change that grid alone.
                Replace(dataSource.Columns, forwardSteelStrapLSB, inverseSteelStrapLSB, 1);
                Replace(dataSource.Columns, forwardSteelStrapRSB, inverseSteelStrapRSB, 1);
            }

            // After the swap the active grid is re-sorted by its second column; for bolts at face
            // that is the To Chainage slot, whichever of the pair now sits there.
            if (m_Form.ActiveGridDataSource != null)
                m_Form.ActiveGridDataSource.SortedColumnIndex = 1;

            m_Form.RefreshGrid();
        }

        /// <summary>
        /// Turns every comma into a dot, so "12,5" becomes "12.5".
        /// </summary>
        private string ChangeCommasIntoDots(string newCode)
        {
            return newCode.Replace(",", ".");
        }

        /// <summary>
        /// Normalizes decimal commas in both the old and new process code before the active data
        /// source reacts to the change.
        /// </summary>
        private void ProcessCodeChanged(AbstractColumn sender, int row, GridEntry entry, object prevValue, object newValue)
        {
		    // Values that are not strings become null here and are passed on as null.
		    string prevString = prevValue as string;
            string newString = newValue as string;

            if (prevString != null)
                prevString = ChangeCommasIntoDots(prevString);
            
            if (newString != null)
                newString = ChangeCommasIntoDots(newString);

            // The column's PropertyName tells the data source which code changed; the extra-costs
            // column reports "ProcessCode" because that is its property name.
            m_Form.ActiveGridDataSource.ProcessCodeChanged(m_Form.GridControl, sender.PropertyName, row, entry, prevString, newString);
        }

        /// <summary>
        /// Handles edits to Process_ and Subprocess_ columns by reporting the property of the
        /// process code column they were built against, without passing the edited values.
        /// </summary>
        private void ProcessDataChanged(AbstractColumn sender, int row, GridEntry entry, object prevValue, object newValue)
        {
            // For example an edit in Process_BoltType reports "ProcessCode", while
            // Subprocess_BoltType reports "ProcessCodeBolts".
            m_Form.ActiveGridDataSource.ProcessDataChanged(m_Form.GridControl, sender.ProcessCodeColumn.PropertyName, row, entry);
        }

        /// <summary>
        /// Redraws only the edited row so cells that depend on the changed value show their new
        /// state.
        /// </summary>
        private void InterdependentColumnsChanged(AbstractColumn sender, int row, GridEntry entry, object prevValue, object newValue)
        {
            m_Form.RefreshRow(row);
        }

        /// <summary>
        /// Tab indexes map one to one onto m_DataSources, since tabs and sources share the order
        /// set in InitializeColumns.
        /// </summary>
        private void Form_TabControlIndexChanged(object sender, TabControlIndexChangedEventArgs args)
        {
            // An index outside the list leaves the active data source unchanged.
            if (args.NewIndex >= 0 && args.NewIndex < m_DataSources.Count)
                m_Form.ActiveGridDataSource = m_DataSources[args.NewIndex];
            // The event is marked handled in every case, including an out-of-range index.
            args.Handled = true;
            SetTabPageTitles();
        }

        private void Form_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            bool result = true;
            // The non-short-circuit &= makes every source validate even after an earlier one
            // fails, so each one's error count is current for the tab titles.
            foreach (GridDataSource dataSource in m_DataSources)
                result &= dataSource.ValidateEntries(m_Structure.GetRefLinePtr(1));
            if (!result)
            {
                SetTabPageTitles();
                m_Form.RefreshGrid();
                // Cancelling the event keeps the form open so the user can correct the marked
                // tabs.
                e.Cancel = true;
                MessageBox.Show(Properties.Resources.RockSupportError_DialogMessage, Properties.Resources.RockSupportError_DialogTitlePlural, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Decides whether the form may close: with no unsaved changes it always may; otherwise the
        /// user chooses to save, discard or stay.
        /// </summary>
        private bool CanCloseRockSupportForm(RockSupportForm sender)
        {
            if (HasUnsavedData)
            {
                YesNoCancelForm dialog = new YesNoCancelForm();
                dialog.Text = Properties.Resources.RockSupportForm_WindowTitle;
                dialog.Message = Properties.Resources.RockSupportForm_CancelRequest;

                DialogResult result = dialog.ShowDialog();
                // Yes sets the form's DoSave flag and allows closing; No allows closing without
                // that flag; Cancel or any other result keeps the form open.
                if (result == DialogResult.Yes)
                {
                    sender.DoSave = true;
                    return true;
                }
                else if (result == DialogResult.No)
                    return true;
                else
                    return false;
            }
            else
                return true;
        }

        /// <summary>
        /// The title is recomputed on resize because the room left for the project path depends on
        /// the form width.
        /// </summary>
        private void Form_Resize(object sender, EventArgs e)
        {
            m_Form.Text = GetFormTitle();
        }

        /// <summary>
        /// Shortens a path to fit maxWidth pixels in the given font by putting an ellipsis in a
        /// middle segment and then dropping segments around it, falling back to the file name
        /// alone.
        /// </summary>
        private string CompactPath(string path, Font font, int maxWidth)
        {
            const string extraPathSegment = "…";

            int pathWidth = TextRenderer.MeasureText(path, font).Width;
            if (pathWidth <= maxWidth)
                return path;
            // A path with at most two segments cannot be shortened in the middle, so only its file
            // name is returned, even if that is still too wide.
            List<string> parts = new List<string>(path.Split(Path.DirectorySeparatorChar));
            if (parts.Count <= 2)
                return Path.GetFileName(path);
            // For "C:\a\b\c\d.xml" the five segments give index (5-1)/2 = 2, so "b" becomes the
            // ellipsis: "C:\a\…\c\d.xml".
            parts[(parts.Count - 1) / 2] = extraPathSegment;

            // remove each segment until path is short enough (potentially including separator).
            while (parts.Count > 2 && pathWidth > maxWidth)
            {
                // pathWidth is never updated in this loop, so it ends either through the break
                // when the joined path fits or when only two segments remain.
                path = string.Join(Path.DirectorySeparatorChar.ToString(), parts.ToArray());
                if (TextRenderer.MeasureText(path, font).Width <= maxWidth)
                    break;
                // An even count removes index Count/2 and an odd count index (Count-2)/2.
                // Continuing the example: with five segments "a" at index 1 goes, with four "c" at
                // index 2, with three "C:" at index 0, leaving "…" and "d.xml".
                parts.RemoveAt((parts.Count + ((parts.Count % 2 == 0) ? 0 : -2)) / 2);
            }

            // Two remaining segments means nothing wide enough was found; the last joined path
            // still ends in the file name, so only that is returned.
            if (parts.Count == 2)
                return Path.GetFileName(path);

            return path;
        }

        /// <summary>
        /// Returns the localized window title, followed by " - " and the structure name compacted
        /// to the space left in the caption.
        /// </summary>
        private string GetFormTitle()
        {
            string title = Properties.Resources.RockSupportForm_WindowTitle;

            // The room for the path is form width minus title width minus a 100-pixel margin; an
            // 800-pixel form with a 150-pixel title leaves 550 pixels.
            int maxWidth = m_Form.Width - TextRenderer.MeasureText(title, SystemFonts.CaptionFont).Width - 100;
            if (maxWidth <= 0)
                return Properties.Resources.RockSupportForm_WindowTitle;
             
            // An empty or blank structure name yields the title alone.
            string subTitle = CompactPath(m_Structure.GetName(), SystemFonts.CaptionFont, maxWidth).Trim();
            if (subTitle.Length > 0)
                return title + " - " + subTitle;
            else
                return title;
        }

        /// <summary>
        /// Sets each tab's caption from its data source, in list order, wrapping it as "** name **"
        /// whenever that source reports errors.
        /// </summary>
        private void SetTabPageTitles()
        {
            int index = 0;
            foreach (GridDataSource dataSource in m_DataSources)
            {
                string text;
                if (dataSource.NumberOfErrors != 0)
                    text = "** " + dataSource.LocalName + " **";
                else
                    text = dataSource.LocalName;
                m_Form.SetTabPageTitle(index++, text);
            }
        }

        /// <summary>
        /// Replaces every occurrence compared by reference, returning how many were replaced.
        /// </summary>
        private static int Replace<T>(List<T> list, T currentObject, T newObject) where T : class
        {
            return Replace<T>(list, currentObject, newObject, int.MaxValue);
        }

        /// <summary>
        /// Compares by reference, not Equals, and stops after maxReplacements swaps; returns the
        /// number made, 0 when currentObject is absent.
        /// </summary>
        private static int Replace<T>(List<T> list, T currentObject, T newObject, int maxReplacements) where T : class
        {
            int replacements = 0;
            for (int i = 0; i != list.Count && replacements < maxReplacements; ++i)
                if (ReferenceEquals(list[i], currentObject))
                {
                    list[i] = newObject;
                    ++replacements;
                }
            return replacements;
        }

        /// <summary>
        /// The column dictionary must be built before the data sources, since each
        /// Make...DataSource looks its column ids up in m_Columns; the add order here is the tab
        /// order.
        /// </summary>
        private void InitializeColumns()
        {
            try
            {
                m_Columns = MakeColumns();
                m_DataSources.Add(MakeBoltsAtFaceDataSource());
                m_DataSources.Add(MakeBoltsBehindFaceDataSource());
                m_DataSources.Add(MakeSpilingBoltDataSource());
                m_DataSources.Add(MakeShotCreteDataSource());
                m_DataSources.Add(MakeSprayedRibsDataSource());
                m_DataSources.Add(MakeCastedConcreteLiningDataSource());
                m_DataSources.Add(MakeSteelStrapDataSource());
                m_DataSources.Add(MakeWireMeshDataSource());
                m_DataSources.Add(MakeInjectionDataSource());
            }
            catch (KeyNotFoundException ex)
            {
                // Runs from the constructor before any form exists, so the message box has no
                // owner; data sources added before the failing one stay in the list.
                MessageBox.Show(m_Form, ex.Message, "Application error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Builds every column once, keyed by the id the data source makers use, and wires the
        /// change handlers.
        /// </summary>
        private Dictionary<string, AbstractColumn> MakeColumns()
        {
            Dictionary<string, AbstractColumn> result = new Dictionary<string, AbstractColumn>();
            AbstractColumn processCodeColumn = new ProcessCodeColumn(Properties.Resources.RockSupportColumn_ProcessCode, "ProcessCode");
            processCodeColumn.ValueChanged += new ColumnValueChangedHandler(ProcessCodeChanged);
            result[processCodeColumn.PropertyName] = processCodeColumn;

            // Shares the property name "ProcessCode" with the first column, so it is stored under
            // its own key; keying it by PropertyName would overwrite the ProcessCode entry.
            AbstractColumn processCodeExtraCostsColumn = new ProcessCodeColumn(Properties.Resources.RockSupportColumn_ProcessCodeExtraCosts, "ProcessCode");
            processCodeExtraCostsColumn.ValueChanged += new ColumnValueChangedHandler(ProcessCodeChanged);
            result["ProcessCodeExtraCosts"] = processCodeExtraCostsColumn;

            AbstractColumn processCodeReinforcementColumn = new ProcessCodeColumn(Properties.Resources.RockSupportColumn_ProcessCodeReinforcement, "ProcessCodeReinforcement");
            processCodeReinforcementColumn.ValueChanged += new ColumnValueChangedHandler(ProcessCodeChanged);
            result[processCodeReinforcementColumn.PropertyName] = processCodeReinforcementColumn;

            AbstractColumn processCodeBoltsColumn = new ProcessCodeColumn(Properties.Resources.RockSupportColumn_ProcessCodeBolts, "ProcessCodeBolts");
            processCodeBoltsColumn.ValueChanged += new ColumnValueChangedHandler(ProcessCodeChanged);
            result[processCodeBoltsColumn.PropertyName] = processCodeBoltsColumn;

            AbstractColumn processCodeConcreteColumn = new ProcessCodeColumn(Properties.Resources.RockSupportColumn_ProcessCodeConcrete, "ProcessCodeConcrete");
            processCodeConcreteColumn.ValueChanged += new ColumnValueChangedHandler(ProcessCodeChanged);
            result[processCodeConcreteColumn.PropertyName] = processCodeConcreteColumn;

            AbstractColumn processCodeInjectionColumn = new ProcessCodeColumn(Properties.Resources.RockSupportColumn_ProcessCodeInjection, "ProcessCodeInjection");
            processCodeInjectionColumn.ValueChanged += new ColumnValueChangedHandler(ProcessCodeChanged);
            result[processCodeInjectionColumn.PropertyName] = processCodeInjectionColumn;

            AbstractColumn processCodeInjectionWorkColumn = new ProcessCodeColumn(Properties.Resources.RockSupportColumn_ProcessCodeInjectionWork, "ProcessCodeInjectionWork");
            processCodeInjectionWorkColumn.ValueChanged += new ColumnValueChangedHandler(ProcessCodeChanged);
            result[processCodeInjectionWorkColumn.PropertyName] = processCodeInjectionWorkColumn;
            

            // columns with "Process_" prefixed properties are process specific, and will direct to the data from the selected process
            AbstractColumn[] processSpecificOtherColumns = new AbstractColumn[] {
                new CodeListColumn(Properties.Resources.RockSupportColumn_BoltType, "BoltType", structure.BaseCodeList.BoltType, processCodeColumn),
                new DoubleColumn(Properties.Resources.RockSupportColumn_BoltLength, "BoltLength", 0.0, double.MaxValue, processCodeColumn),
                new DoubleColumn(Properties.Resources.RockSupportColumn_BoltDiameter, "BoltDiameter", 0.0, double.MaxValue, processCodeColumn),
                new CodeListColumn(Properties.Resources.RockSupportColumn_ConstructionLocation, "ConstructionLocation", structure.BaseCodeList.ConstructionLocation, processCodeColumn), 
                new CodeListColumn(Properties.Resources.RockSupportColumn_ConcreteGrade, "ConcreteGrade", structure.BaseCodeList.ConcreteGrade, processCodeColumn),
                new CodeListColumn(Properties.Resources.RockSupportColumn_DurabilityClass, "DurabilityClass", structure.BaseCodeList.DurabilityClass, processCodeColumn),
                new CodeListColumn(Properties.Resources.RockSupportColumn_EnergyAbsorptionClass, "EnergyAbsorptionClass", structure.BaseCodeList.EnergyAbsorptionClass, processCodeColumn),
                new BooleanColumn(Properties.Resources.RockSupportColumn_HasFiberReinforcement, "HasFiberReinforcement", processCodeColumn), // note code expects HasFiberReinforcement to be boolean!
            };
            // Keys get the "Process_" prefix so they do not clash with the plain columns of the
            // same property, such as BoltType and ConcreteGrade, added further down.
            foreach (AbstractColumn column in processSpecificOtherColumns)
            {
                column.ValueChanged += new ColumnValueChangedHandler(ProcessDataChanged);
                result["Process_" + column.PropertyName] = column;
            }

            // columns with "Subprocess_" prefixed properties are subprocess specific, and will direct to the data from the selected subprocess
            AbstractColumn[] subProcessSpecificOtherColumns = new AbstractColumn[] {
                new CodeListColumn(Properties.Resources.RockSupportColumn_BoltType, "BoltType", structure.BaseCodeList.BoltType, processCodeBoltsColumn),
                new DoubleColumn(Properties.Resources.RockSupportColumn_BoltLength, "BoltLength", 0.0, double.MaxValue, processCodeBoltsColumn),
                new CodeListColumn(Properties.Resources.RockSupportColumn_ConstructionLocation, "ConstructionLocation", structure.BaseCodeList.ConstructionLocation, processCodeExtraCostsColumn), 
            };
            // These columns hang off the bolts or extra-costs process code column rather than the
            // main one, which changes the property name ProcessDataChanged reports.
            foreach (AbstractColumn column in subProcessSpecificOtherColumns)
            {
                column.ValueChanged += new ColumnValueChangedHandler(ProcessDataChanged);
                result["Subprocess_" + column.PropertyName] = column;
            }
            

            AbstractColumn[] otherColumns = new AbstractColumn[] {
                new DoubleColumn(Properties.Resources.RockSupportColumn_FromChainage, "FromChainage"),
                new DoubleColumn(Properties.Resources.RockSupportColumn_ToChainage, "ToChainage"),
                new CodeListColumn(Properties.Resources.RockSupportColumn_DrillingDirection, "DrillingDirection", structure.BaseCodeList.DrillingDirection),
                new CodeListColumn(Properties.Resources.RockSupportColumn_LeftSectorBoundary, "LeftSectorBoundary", structure.BaseCodeList.ProfileSectorBoundary),
                new CodeListColumn(Properties.Resources.RockSupportColumn_RightSectorBoundary, "RightSectorBoundary", structure.BaseCodeList.ProfileSectorBoundary),
                new DateColumn(Properties.Resources.RockSupportColumn_Date, "Date"),
                new TimeColumn(Properties.Resources.RockSupportColumn_Time, "Time"),
                new Int32Column(Properties.Resources.RockSupportColumn_NumberOfBolts, "NumberOfBolts", 1, int.MaxValue),
                new CodeListColumn(Properties.Resources.RockSupportColumn_CorrosionProtection, "CorrosionProtection", structure.BaseCodeList.CorrosionProtectionType),
                new CodeListColumn(Properties.Resources.RockSupportColumn_Plate, "Plate", structure.BaseCodeList.BoltPlateType),
                new DoubleColumn(Properties.Resources.RockSupportColumn_Chainage, "Chainage"),
                new DoubleColumn(Properties.Resources.RockSupportColumn_BoltAngle, "BoltAngle"),
                new DoubleColumn(Properties.Resources.RockSupportColumn_CenterDistanceCircumference, "CenterDistanceCircumference", double.Epsilon, double.MaxValue),
                new DoubleColumn(Properties.Resources.RockSupportColumn_Quantity, "Quantity", double.Epsilon, double.MaxValue),
                new CodeListColumn(Properties.Resources.RockSupportColumn_AdditiveCompoundType, "AdditiveCompoundType", structure.BaseCodeList.AdditiveCompoundType),
                new DoubleColumn(Properties.Resources.RockSupportColumn_AdditiveCompoundQuantity, "AdditiveCompoundQuantity", double.Epsilon, double.MaxValue),
                new CodeListColumn(Properties.Resources.RockSupportColumn_FiberType, "FiberType", structure.BaseCodeList.FiberReinforcementType),
                new DoubleColumn(Properties.Resources.RockSupportColumn_FiberQuantity, "FiberQuantity", double.Epsilon, double.MaxValue),
                new DoubleColumn(Properties.Resources.RockSupportColumn_OrderedThickness, "OrderedThickness", double.Epsilon, double.MaxValue),
                new DoubleColumn(Properties.Resources.RockSupportColumn_RoughnessFactor, "RoughnessFactor", 1.0, 3.0),
                new DoubleColumn(Properties.Resources.RockSupportColumn_LostAdhesitivity, "LostAdhesitivity", 1.0, 1.3),
                new Int32Column(Properties.Resources.RockSupportColumn_ConcreteThickness, "ConcreteThickness", 0, int.MaxValue),
                new CodeListColumn(Properties.Resources.RockSupportColumn_ExposureClass, "ExposureClass", structure.BaseCodeList.ExposureClass),
                new CodeListColumn(Properties.Resources.RockSupportColumn_ConcreteGrade, "ConcreteGrade", structure.BaseCodeList.ConcreteGrade),
                new CodeListColumn(Properties.Resources.RockSupportColumn_DurabilityClass, "DurabilityClass", structure.BaseCodeList.DurabilityClass),
                new CodeListColumn(Properties.Resources.RockSupportColumn_SupervisionClass, "SupervisionClass", structure.BaseCodeList.SupervisionClass),
                new BooleanColumn(Properties.Resources.RockSupportColumn_HasWaterproofMembrane, "HasWaterproofMembrane"), // note code expects HasWaterproofMembrane to be boolean!
                new Int32Column(Properties.Resources.RockSupportColumn_WaterproofMembraneThickness, "WaterproofMembraneThickness", 0, int.MaxValue),
                new CodeListColumn(Properties.Resources.RockSupportColumn_DrainageClothType, "DrainageClothType", structure.BaseCodeList.DrainageClothType),
                new CodeListColumn(Properties.Resources.RockSupportColumn_ReinforcementSteelQuality, "ReinforcementSteelQuality", structure.BaseCodeList.ReinforcementSteelQuality),
                new Int32Column(Properties.Resources.RockSupportColumn_ReinforcementDiameter, "ReinforcementDiameter", 0, int.MaxValue),
                new Int32Column(Properties.Resources.RockSupportColumn_ReinforcementCenterDistance, "ReinforcementCenterDistance", 0, int.MaxValue),
                new Int32Column(Properties.Resources.RockSupportColumn_RockFaceRebarCover, "RockFaceRebarCover", 0, int.MaxValue),
                new Int32Column(Properties.Resources.RockSupportColumn_NumberOfSprayedRibs, "NumberOfSprayedRibs", 1, int.MaxValue),
                new Int32Column(Properties.Resources.RockSupportColumn_NumberOfRebarsLayer1, "NumberOfRebarsLayer1", 0, int.MaxValue),
                new Int32Column(Properties.Resources.RockSupportColumn_NumberOfRebarsLayer2, "NumberOfRebarsLayer2", 0, int.MaxValue),
                new DoubleColumn(Properties.Resources.RockSupportColumn_RibWidth, "RibWidth", double.Epsilon, double.MaxValue),
                new DoubleColumn(Properties.Resources.RockSupportColumn_RibThickness, "RibThickness", double.Epsilon, double.MaxValue),
                new Int32Column(Properties.Resources.RockSupportColumn_NumberOfBoltsPerRib, "NumberOfBoltsPerRib", 1, int.MaxValue),
                new Int32Column(Properties.Resources.RockSupportColumn_ExtraCosts, "ExtraCosts", 1, int.MaxValue),
                new DoubleColumn(Properties.Resources.RockSupportColumn_Reinforcement, "Reinforcement", double.Epsilon, double.MaxValue),
                new CodeListColumn(Properties.Resources.RockSupportColumn_BoltType, "BoltType", structure.BaseCodeList.BoltType),
                new DoubleColumn(Properties.Resources.RockSupportColumn_BoltLength, "BoltLength", 0.0, double.MaxValue),
                new DoubleColumn(Properties.Resources.RockSupportColumn_TotalLength, "TotalLength", double.Epsilon, double.MaxValue),
                new Int32Column(Properties.Resources.RockSupportColumn_NumberOfSteelStraps, "NumberOfSteelStraps", 0, int.MaxValue),
                new CodeListColumn(Properties.Resources.RockSupportColumn_SteelStrapType, "SteelStrapType", structure.BaseCodeList.SteelStrapType),
                new DoubleColumn(Properties.Resources.RockSupportColumn_Area, "Area", double.Epsilon, double.MaxValue),
                new CodeListColumn(Properties.Resources.RockSupportColumn_RockSupportMaterialType, "RockSupportMaterialType", structure.BaseCodeList.RockSupportMaterialType),
                new Int32Column(Properties.Resources.RockSupportColumn_WireDiameter, "WireDiameter", 0, int.MaxValue),
                new Int32Column(Properties.Resources.RockSupportColumn_MeshWidth, "MeshWidth", 0, int.MaxValue),
                new StringColumn(Properties.Resources.RockSupportColumn_Surveyor, "Surveyor"),
                new StringColumn(Properties.Resources.RockSupportColumn_Comment, "Comment"), 
                new DateColumn(Properties.Resources.RockSupportColumn_StartDate, "StartDate"),
                new TimeColumn(Properties.Resources.RockSupportColumn_StartTime, "StartTime"),
                new DateColumn(Properties.Resources.RockSupportColumn_EndDate, "EndDate"),
                new TimeColumn(Properties.Resources.RockSupportColumn_EndTime, "EndTime"),
                new CodeListColumn(Properties.Resources.RockSupportColumn_InjectionType, "InjectionType", structure.BaseCodeList.InjectionType),
                new DoubleColumn(Properties.Resources.RockSupportColumn_QuantityOfDryMass, "QuantityOfDryMass", 0.0, double.MaxValue),
                new DoubleColumn(Properties.Resources.RockSupportColumn_PlannedPressure, "PlannedPressure", 0.0, double.MaxValue),
                new DoubleColumn(Properties.Resources.RockSupportColumn_PlannedWaterCement, "PlannedWaterCement", 0.0, double.MaxValue),
                new Int32Column(Properties.Resources.RockSupportColumn_NumberOfDrillHoles, "NumberOfDrillHoles", 1, int.MaxValue),
                new DoubleColumn(Properties.Resources.RockSupportColumn_DrillHoleDepth, "DrillHoleDepth", 0.01, double.MaxValue),
                new Int32Column(Properties.Resources.RockSupportColumn_DrillHoleDiameter, "DrillHoleDiameter", 0, int.MaxValue),
                new Int32Column(Properties.Resources.RockSupportColumn_DrillHoleAngle, "DrillHoleAngle", 0, int.MaxValue),
                new CodeListColumn(Properties.Resources.RockSupportColumn_CorrosionProtectionSteelStraps, "CorrosionProtectionSteelStraps", structure.BaseCodeList.CorrosionProtectionType),
                new CodeListColumn(Properties.Resources.RockSupportColumn_CorrosionProtectionBolts, "CorrosionProtectionBolts", structure.BaseCodeList.CorrosionProtectionType)
            };
            // Plain columns are keyed by their property name; a repeated name would replace the
            // earlier entry.
            foreach (AbstractColumn column in otherColumns)
                result[column.PropertyName] = column;

            // columns with different properties to workaround lack of support for multiple properties for a single column with the same header
            result["InverseFromChainage"] = new DoubleColumn(Properties.Resources.RockSupportColumn_FromChainage, "ToChainage"); // opposite direction
            result["InverseToChainage"] = new DoubleColumn(Properties.Resources.RockSupportColumn_ToChainage, "FromChainage"); // opposite direction

            // Steel strap sector boundaries use their own localized headers, so they get separate
            // keys and their own inverse pair.
            result["SteelStrap_LeftSectorBoundary"] = new CodeListColumn(Properties.Resources.RockSupportColumn_SteelStrap_LeftSectorBoundary, "LeftSectorBoundary", structure.BaseCodeList.ProfileSectorBoundary);
            result["SteelStrap_RightSectorBoundary"] = new CodeListColumn(Properties.Resources.RockSupportColumn_SteelStrap_RightSectorBoundary, "RightSectorBoundary", structure.BaseCodeList.ProfileSectorBoundary);
            // invert column for SteelStrap handling, inverting index 1 in the codelist.
            // This inverted columns are need to be able to go from ascending to descending order once and for all.
            CodeListColumn invertedSteelStrapLeftColumn = new CodeListColumn(Properties.Resources.RockSupportColumn_SteelStrap_LeftSectorBoundary, "RightSectorBoundary", structure.BaseCodeList.InverseProfileSectorBoundary);
            invertedSteelStrapLeftColumn.InvertCodeListFromIndex(1);
            result["SteelStrap_InverseLeftSectorBoundary"] = invertedSteelStrapLeftColumn;

            CodeListColumn invertedSteelStrapRightColumn = new CodeListColumn(Properties.Resources.RockSupportColumn_SteelStrap_RightSectorBoundary, "LeftSectorBoundary", structure.BaseCodeList.InverseProfileSectorBoundary);
            invertedSteelStrapRightColumn.InvertCodeListFromIndex(1);
            result["SteelStrap_InverseRightSectorBoundary"] = invertedSteelStrapRightColumn;

            // Like the steel strap pair, the inverse sector boundary columns swap Left and Right:
            // the Left header is bound to RightSectorBoundary with the inverse profile code list.
            CodeListColumn invertedLSBColumn = new CodeListColumn(Properties.Resources.RockSupportColumn_LeftSectorBoundary, "RightSectorBoundary", structure.BaseCodeList.InverseProfileSectorBoundary);
            invertedLSBColumn.InvertCodeListFromIndex(1);
            result["InverseLeftSectorBoundary"] = invertedLSBColumn;

            CodeListColumn invertedRSBColumn = new CodeListColumn(Properties.Resources.RockSupportColumn_RightSectorBoundary, "LeftSectorBoundary", structure.BaseCodeList.InverseProfileSectorBoundary);
            invertedRSBColumn.InvertCodeListFromIndex(1);
            result["InverseRightSectorBoundary"] = invertedRSBColumn;
                        
            // These columns also trigger a row redraw; the two Process_ columns already carry
            // ProcessDataChanged, which was subscribed first and so runs first.
            result["Process_EnergyAbsorptionClass"].ValueChanged += new ColumnValueChangedHandler(InterdependentColumnsChanged);
            result["Process_HasFiberReinforcement"].ValueChanged += new ColumnValueChangedHandler(InterdependentColumnsChanged);
            result["FiberType"].ValueChanged += new ColumnValueChangedHandler(InterdependentColumnsChanged);
            result["FiberQuantity"].ValueChanged += new ColumnValueChangedHandler(InterdependentColumnsChanged);
            result["HasWaterproofMembrane"].ValueChanged += new ColumnValueChangedHandler(InterdependentColumnsChanged);
            result["WaterproofMembraneThickness"].ValueChanged += new ColumnValueChangedHandler(InterdependentColumnsChanged);
            result["StartDate"].ValueChanged += new ColumnValueChangedHandler(InterdependentColumnsChanged);
            result["StartTime"].ValueChanged += new ColumnValueChangedHandler(InterdependentColumnsChanged);


            return result;
        }

        /// <summary>
        /// Resolves ids to the shared column instances in the given order, which becomes the grid's
        /// column order; an unknown id throws KeyNotFoundException naming it, caught in
        /// InitializeColumns.
        /// </summary>
        private List<AbstractColumn> MakeColumnList(string[] columnIds)
        {
            List<AbstractColumn> result = new List<AbstractColumn>(columnIds.Length);
            for (int i = 0; i != columnIds.Length; ++i)
            {
                AbstractColumn column;
                if (m_Columns.TryGetValue(columnIds[i], out column))
                    result.Add(column);
                else
                    throw new KeyNotFoundException(string.Format("Could not find definition for column \"{0}\".", columnIds[i]));
            }
            return result;
        }

        /// <summary>
        /// Tab 0; same column list as bolts behind face, the two differing only in name, title and
        /// entry maker.
        /// </summary>
        private GridDataSource MakeBoltsAtFaceDataSource()
        {
            string[] columnIds = { "FromChainage", "ToChainage", "LeftSectorBoundary", "RightSectorBoundary", "Date", "ProcessCode", "NumberOfBolts",
                "Process_BoltType", "Process_BoltLength", "Process_BoltDiameter", "CorrosionProtection", "Plate", "Surveyor", "Comment" };
            List<AbstractColumn> columns = MakeColumnList(columnIds);
            return new GridDataSource("BoltsAtFace", Properties.Resources.RockSupportTitle_BoltsAtFace, columns, new BoltsAtFaceEntryMaker());
        }

        /// <summary>
        /// Tab 1, built like bolts at face but with its own entry maker.
        /// </summary>
        private GridDataSource MakeBoltsBehindFaceDataSource()
        {
            string[] columnIds = { "FromChainage", "ToChainage", "LeftSectorBoundary", "RightSectorBoundary", "Date", "ProcessCode", "NumberOfBolts", 
                "Process_BoltType", "Process_BoltLength", "Process_BoltDiameter", "CorrosionProtection", "Plate", "Surveyor", "Comment" };
            List<AbstractColumn> columns = MakeColumnList(columnIds);
            return new GridDataSource("BoltsBehindFace", Properties.Resources.RockSupportTitle_BoltsBehindFace, columns, new BoltsBehindFaceEntryMaker());
        }
        /// <summary>
        /// Tab 2; uses a single Chainage column instead of a from/to pair, so the chainage swap
        /// does not touch its chainage column, only its sector boundaries.
        /// </summary>
        private GridDataSource MakeSpilingBoltDataSource()
        {
            string[] columnIds = { "Chainage", "LeftSectorBoundary", "RightSectorBoundary", "DrillingDirection", "Date", "ProcessCode", "NumberOfBolts", 
                "Process_BoltType", "Process_BoltLength", "Process_BoltDiameter", "BoltAngle", "CenterDistanceCircumference", "CorrosionProtection", 
                "Surveyor", "Comment" };
            List<AbstractColumn> columns = MakeColumnList(columnIds);
            return new GridDataSource("SpilingBolts", Properties.Resources.RockSupportTitle_SpilingBolts, columns, new SpilingBoltEntryMaker());
        }

        /// <summary>
        /// Tab 3; includes the energy absorption, fiber and additive columns, several of which
        /// redraw the row when edited.
        /// </summary>
        private GridDataSource MakeShotCreteDataSource()
        {
            string[] columnIds = { "FromChainage", "ToChainage", "LeftSectorBoundary", "RightSectorBoundary", "Date", "ProcessCode", "Quantity",
                "Process_ConstructionLocation", "Process_ConcreteGrade", "Process_DurabilityClass", "Process_EnergyAbsorptionClass", 
                "Process_HasFiberReinforcement", "FiberType", "FiberQuantity", "AdditiveCompoundType", "AdditiveCompoundQuantity", "OrderedThickness", 
                "RoughnessFactor", "LostAdhesitivity", "Surveyor", "Comment" };
            List<AbstractColumn> columns = MakeColumnList(columnIds);
            return new GridDataSource("ShotCrete", Properties.Resources.RockSupportTitle_ShotCrete, columns, new ShotCreteEntryMaker());
        }

        /// <summary>
        /// Tab 5, although built after sprayed ribs in InitializeColumns' order; it uses the plain
        /// ConcreteGrade and DurabilityClass columns rather than the Process_ versions.
        /// </summary>
        private GridDataSource MakeCastedConcreteLiningDataSource()
        {
            string[] columnIds = { "FromChainage", "ToChainage", "LeftSectorBoundary", "RightSectorBoundary", "StartDate", "EndDate", "ProcessCode", "ConcreteThickness", 
                "Process_ConstructionLocation", "ConcreteGrade", "DurabilityClass", "ExposureClass", "SupervisionClass", "HasWaterproofMembrane", 
                "WaterproofMembraneThickness", "DrainageClothType", "ReinforcementSteelQuality", "ReinforcementDiameter", "ReinforcementCenterDistance", 
                "RockFaceRebarCover", "Surveyor", "Comment" };
            List<AbstractColumn> columns = MakeColumnList(columnIds);
            return new GridDataSource("CastedConcreteLining", Properties.Resources.RockSupportTitle_CastedConcreteLining, columns, new CastedConcreteLiningEntryMaker());
        }

        /// <summary>
        /// Tab 4; it has four process code columns (extra costs, reinforcement, bolts, concrete)
        /// and no sector boundaries, so only its chainage columns swap.
        /// </summary>
        private GridDataSource MakeSprayedRibsDataSource()
        {
            string[] columnIds = { "FromChainage", "ToChainage", "Date", "NumberOfSprayedRibs", "NumberOfRebarsLayer1", "NumberOfRebarsLayer2", 
                "RibWidth", "RibThickness", "ProcessCodeExtraCosts", "ExtraCosts", "Subprocess_ConstructionLocation", "ProcessCodeReinforcement", 
                "Reinforcement", "ProcessCodeBolts", "NumberOfBoltsPerRib", "Subprocess_BoltType", "Subprocess_BoltLength", "CorrosionProtection", 
                "ProcessCodeConcrete", "Quantity", "Surveyor", "Comment" };
            List<AbstractColumn> columns = MakeColumnList(columnIds);
            return new GridDataSource("SprayedRibs", Properties.Resources.RockSupportTitle_SprayedRibs, columns, new SprayedRibsEntryMaker());
        }

        /// <summary>
        /// Tab 6; the sector boundaries are interleaved with the chainages, so the left boundary
        /// sits at index 1, the column the active grid is sorted by after an order change.
        /// </summary>
        private GridDataSource MakeSteelStrapDataSource()
        {
            string[] columnIds = { "FromChainage", "SteelStrap_LeftSectorBoundary", "ToChainage", "SteelStrap_RightSectorBoundary", "Date", "ProcessCode", "TotalLength",
                "Process_ConstructionLocation", "NumberOfSteelStraps", "SteelStrapType", "CorrosionProtectionSteelStraps", "ProcessCodeBolts", "NumberOfBolts",
                "Subprocess_BoltType", "Subprocess_BoltLength", "CorrosionProtectionBolts", "ProcessCodeConcrete", "Quantity", "Surveyor", "Comment" };
            List<AbstractColumn> columns = MakeColumnList(columnIds);
            return new GridDataSource("SteelStrap", Properties.Resources.RockSupportTitle_SteelStrap, columns, new SteelStrapEntryMaker());
        }

        private GridDataSource MakeWireMeshDataSource()
        {
            string[] columnIds = { "FromChainage", "ToChainage", "LeftSectorBoundary", "RightSectorBoundary", "Date", "ProcessCode", "Area",
                "Process_ConstructionLocation", "RockSupportMaterialType", "CorrosionProtection", "WireDiameter", "MeshWidth", "Surveyor", "Comment" };
            List<AbstractColumn> columns = MakeColumnList(columnIds);
            return new GridDataSource("WireMesh", Properties.Resources.RockSupportTitle_WireMesh, columns, new WireMeshEntryMaker());
        }

        /// <summary>
        /// Tab 8; it has no Process_ or Subprocess_ columns, so ProcessDataChanged is never raised
        /// from this grid.
        /// </summary>
        private GridDataSource MakeInjectionDataSource()
        {
            string[] columnIds = { "Chainage", "DrillHoleDepth", "DrillingDirection", "ProcessCodeInjectionWork", "StartDate", "StartTime", 
                "EndDate", "EndTime", "ProcessCodeInjection", "InjectionType", "QuantityOfDryMass", "PlannedPressure", "PlannedWaterCement", "NumberOfDrillHoles", 
                "DrillHoleDiameter", "DrillHoleAngle", "Surveyor", "Comment" };
            List<AbstractColumn> columns = MakeColumnList(columnIds);
            return new GridDataSource("Injection", Properties.Resources.RockSupportTitle_Injection, columns, new InjectionEntryMaker());
        }
         
        private int m_LeftSectorBoundary;
        private int m_RightSectorBoundary;
        /// <summary>
        /// Index in this list equals the form's tab index, as relied on by
        /// Form_TabControlIndexChanged and SetTabPageTitles.
        /// </summary>
        private List<GridDataSource> m_DataSources = new List<GridDataSource>();
        /// <summary>
        /// Starts true, matching how the data sources are built with the normal, non-inverse
        /// chainage columns.
        /// </summary>
        private bool m_AscendingChainageOrder = true;

        private double m_drillHoleDepth;
        private bool m_drillingDirection;

        private bool m_IsSaveButtonPushed = false;

        /// <summary>
        /// Set by OpenWithMostRecentlyUsedProject; when true ShowForm leaves the form's read-only
        /// state alone.
        /// </summary>
        bool IsAutoCad = false;

        structure.Structure m_Structure;
        /// <summary>
        /// Null until the first ShowForm call; reused for later calls.
        /// </summary>
        RockSupportForm m_Form;
        /// <summary>
        /// Filled once by MakeColumns; the instances in it are shared by all data sources.
        /// </summary>
        Dictionary<string, AbstractColumn> m_Columns;

        TunnelCrossSection m_TunnelCrossSection;

    }
}
