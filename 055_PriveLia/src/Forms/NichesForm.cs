/*
 * Dialog for editing one group of niches on a structure's reference line, each niche with a
 * chainage, a niche type and a location. InitNichesForm must run before CreateNewElement or
 * EditElement, because those call FillNicheTypeList, which reads the niche type collection that
 * only InitNichesForm sets. The grid is virtual: QueryRowCount, QueryCellInfo and SaveCellInfo
 * read and write the copy niche group directly, and a blank last row is used to add niches. All
 * edits go to the copy group on the copy reference line. ExpediteChanges, reached through OK or
 * Apply after ValidateInnerProfile passes, then adds the copy to the original reference line or
 * merges it into the original group there.
 */
namespace PriveLia.Forms
{
    using System;
    using System.Collections;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Drawing;
    using System.Globalization;
    using System.Text;
    using System.Windows.Forms;
    using Novapoint.Environment.Wrapper;
    using PriveLiaClassLibrary.Forms;
    using PriveLiaClassLibrary.Interfaces;
    using PriveLiaClassLibrary.Properties;
    using structure;
    using NicheLocations = structure.NicheLocations;
    using Syncfusion.Windows.Forms.Grid;

    /// <summary>
    /// The implementation of the niche form.
    /// </summary>
    public class NichesForm : CGeometricElementBaseForm
    {
        /// <summary>
        /// Niche types of the structure, set in InitNichesForm; it supplies the type choice list
        /// and the default type for a new niche.
        /// </summary>
        private NicheTypeCollection m_NicheTypeCollection;
        private Structure m_Structure;
        /// <summary>
        /// Group on OriginalRefLine. It stays null for a new element until the first successful
        /// commit clones the copy group into it.
        /// </summary>
        private NicheGroup m_OriginalNicheGroup;
        /// <summary>
        /// Group on CopyRefLine that every grid edit, insertion and deletion works on.
        /// </summary>
        private NicheGroup m_CopyNicheGroup;
        /// <summary>
        /// Layout constants for the bottom button row, where each button starts ButtonWid +
        /// ButtonGap right of the previous one: OK at x 12, Apply at 110, Close at 208 and Help at
        /// 306.
        /// </summary>
        private const int ButtonWid = 92;
        private const int ButtonHgt = 23;
        private const int ButtonGap = 6;
        private NicheGroup MyOriginalNicheGroup
        {
            get { return m_OriginalNicheGroup; }
            set { m_OriginalNicheGroup = value; }
        }

        private NicheGroup MyCopyNicheGroup
        {
            get { return m_CopyNicheGroup; }
            set { m_CopyNicheGroup = value; }
        }

        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button applyButton;
        private System.Windows.Forms.Button closeButton;
        private System.Windows.Forms.Button helpButton;
        private System.Windows.Forms.Button deleteButton;
        private GridControl nichesGridControl;
        private System.Windows.Forms.TextBox TxtName;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox TxtID;
        /// <summary>
        /// Keeps the header setup in InitNichesForm to the first call, so the sort header cell
        /// model is registered only once.
        /// </summary>
        private bool m_IsInitialised = false;
        /// <summary>
        /// Direction shared by all columns. It starts Descending, so the first header click
        /// switches to Ascending.
        /// </summary>
        private ListSortDirection m_SortOrder = ListSortDirection.Descending;
        /// <summary>
        /// Packed column and direction, cast to NicheSortSequence_e for every indexed niche access:
        /// column c gives 2c-1 ascending and 2c descending, so chainage descending is 2 and
        /// location ascending is 5.
        /// </summary>
        private int m_SortColumnAndOrder = 0;        // Ascending by chainage
        /// <summary>
        /// Makes Dispose run its body at most once.
        /// </summary>
        private bool m_bAlreadyDisposed = false;
        /// <summary>
        /// Choice list for the niche type combo column, rebuilt by FillNicheTypeList.
        /// </summary>
        private StringCollection m_NicheTypeList = new StringCollection();
        /// <summary>
        /// Choice list for the location combo column, rebuilt by FillLocations.
        /// </summary>
        private StringCollection m_Locations = new StringCollection();
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// The constructor
        /// </summary>
        public NichesForm()
        {
            // Check if NovaPoint has set a specific culture, and set that culture if it has.
            string culture = NpEnviro.GetUICultureName();
            // An empty name means no culture was set. An invalid name is swallowed by the empty
            // catch and the current UI culture is kept. This runs before InitializeComponent so
            // that ApplyResources picks localized resources for the chosen culture.
            if (culture != "")
            {
                try
                {
                    System.Threading.Thread.CurrentThread.CurrentUICulture = new CultureInfo(culture);
                }
                catch (Exception) { }
            }
            
            InitializeComponent();

            // Hooks the grid's cell query event, which is not wired in InitializeComponent.
            InitGridEvents();
            m_grpboxSection.Visible = false;  // Niches are not connected to a certain section. Hide the group box.
        }

        private void InitGridEvents()
        {
            // Every cell value and style in the grid comes from m_GridControl_QueryCellInfo.
            this.nichesGridControl.QueryCellInfo += new GridQueryCellInfoEventHandler(m_GridControl_QueryCellInfo);
            // Moving past the last column continues on the next row.
            this.nichesGridControl.Model.Options.WrapCellBehavior = GridWrapCellBehavior.WrapRow;
        }
        /// <summary>
        /// Initiate the niches form with start values
        /// </summary>
        /// <param name="iStructure">The structure</param>
        public void InitNichesForm(Structure iStructure)
        {
            this.m_Structure = iStructure;
            // The cast to structure.Structure reaches the niche type collection, which is cached
            // for the whole life of the form.
            this.m_NicheTypeCollection = ((structure.Structure)this.m_Structure).GetNicheTypeCollection();
            bool isRailRoad = ((structure.Structure)this.m_Structure).GetRefLinePtr(1).IsRailRoad;

            // Header cells and the sort header model are set up only on the first call. The choice
            // lists below are rebuilt on every call.
            if (!this.m_IsInitialised)
            {
                // Use the sortheader
                this.nichesGridControl.CellModels.Add("SortHeader", new GridSortColumnHeaderCellModel(this.nichesGridControl.Model));

                //  Hide the row header column
                this.nichesGridControl.Cols.Hidden[0] = true;

                // Chainage starts as the sorted column, and its Tag tells the sort header which
                // arrow to draw.
                this.nichesGridControl[0, 1].CellType = "SortHeader";
                this.nichesGridControl[0, 1].Tag = this.m_SortOrder;
                this.nichesGridControl[0, 1].Text = global::PriveLia.Properties.Resources.strChainage;

                this.nichesGridControl[0, 2].CellType = "Header";
                this.nichesGridControl[0, 2].Text = global::PriveLia.Properties.Resources.strNicheType;

                this.nichesGridControl[0, 3].CellType = "Header";
                this.nichesGridControl[0, 3].Text = global::PriveLia.Properties.Resources.strLocation;

                this.InitGridEvents();
            }
                
            this.m_IsInitialised = true;

            // Both lists must exist before the grid asks for combo cells.
            this.FillNicheTypeList();
            this.FillLocations();


            // Focus the niche name for a smooth data entrance..
            TxtName.Focus();
        }

        /// <summary>
        /// This method is used to find a niche group that is connected to a reference line.
        /// The niche group is found by comparing names because there are no other ways to compare niche groups
        /// </summary>
        /// <param name="refLine">The reference line to find the niche group in</param>
        /// <param name="elem">The element at the reference line.</param>
        /// <returns>Found niche group. Null if no niche group is found.</returns>
        private NicheGroup GetNicheGroupFromRefLine(RefLine refLine, CManagedStructuredElement elem)
        {
            // Gets the groups at the element's FromChainage and returns the first whose name
            // equals the element name. With duplicate names the first one listed wins.
            ArrayList aNicheGroups = new ArrayList();
            refLine.GetNicheGroups(this.GeometricElement.FromChainage, aNicheGroups);
            foreach (NicheGroup aGroup in aNicheGroups)
            {
                string tName = aGroup.GetName();
                string eName = this.GeometricElement.Name;
                if(tName == eName)
                {
                    return aGroup; 
                }
            }
            return null;
        }

        /// <summary>
        /// Setup for editing an existing group. It finds the group being edited on both reference
        /// lines, then fills the name and ID boxes from the copy.
        /// </summary>
        private bool init()
        {
            try
            {
                // Marks the form as loading while controls are filled. Every early false return
                // leaves this set.
                this.m_bInitializing = true;
                Niche aNiche;
                int i;
                // Both lines are needed: grid edits go to the copy line and commits go to the
                // original line.
                if (this.CopyRefLine == null || this.OriginalRefLine == null)
                {
                    string strMsg = global::PriveLia.Properties.Resources.strRefLineCanNotBeNull;
                    MessageBox.Show(this, strMsg, global::PriveLia.Properties.Resources.strDesignedDialogError, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return false;
                }
                if (!this.NewElement)
                {
                    // The same group is found on both lines by name. If either line lacks it,
                    // editing stops.
                    MyCopyNicheGroup = GetNicheGroupFromRefLine(CopyRefLine, GeometricElement);
                    MyOriginalNicheGroup = GetNicheGroupFromRefLine(OriginalRefLine, GeometricElement);
                    if(MyCopyNicheGroup == null || MyOriginalNicheGroup == null)
                    {
                        string strMsg = global::PriveLia.Properties.Resources.strNicheGroupNotFound;
                        MessageBox.Show(this, strMsg, global::PriveLia.Properties.Resources.strNicheGroupDialogError, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        return false;
                    }

                    TxtName.Text = this.MyCopyNicheGroup.GetName();
                    TxtID.Text = this.MyCopyNicheGroup.GetID().ToString();                    
                    int nNiches = this.MyCopyNicheGroup.GetNNiches();
                    for (i = 0; i < nNiches; i++)
                    {
                        aNiche = this.MyCopyNicheGroup.GetNicheAt(i, NicheSortSequence_e.eAscending);
                    }
                    // Redraws the grid so it queries the copy group's niches.
                    this.nichesGridControl.Refresh();
                }
                this.SetStructureElementData();
                this.m_bInitializing = false;
                this.MySectionCtrl.Invalidate();
                this.MySectionCtrl.Height = 77; // Hide common part of the form, since Niches only are connected to the whole element.
                this.Invalidate();
                return true;
            }
            catch (structure.IStructureExceptionWrapper ex)
            {
                // Errors from the structure layer are shown in a dialog and make EditElement
                // return false.
                ExceptionForm aExceptionForm = new ExceptionForm();
                aExceptionForm.SetException(ex);
                aExceptionForm.ShowDialog();
                return false;
            }
        }
        /// <summary>
        /// Creates a niche group
        /// </summary>
        /// <param name="structureElement ">The structured element interface that has all the geometrical data for this niche group</param>
        /// <param name="structure">The structure the element belongs to</param>
        /// <param name="createInfo">The creation info as specified in the dll interface CreateStructureElement</param>
        /// <returns>True if successful</returns>
        public override bool CreateNewElement(CManagedStructuredElement structureElement, Structure structure, string createInfo)
        {
            // A new niche group can only be created from a whole reference line element.
            if (!structureElement.ImplementationName.Equals("CBaseRefLine"))
            {
                return false;
            }
            m_bInitializing = true;
            // The base call sets up CopyRefLine and OriginalRefLine used below, and a null copy
            // line ends creation.
            base.CreateNewElement(structureElement, structure, createInfo);
            if (this.CopyRefLine == null)
                return false;

            // Niches should have a name new that is the name searched for when niche managing is made.
            // Begin preparing some base stuff                

            this.MyOriginalNicheGroup = null;
            // The new group belongs to the copy line and starts with an empty name, which
            // ExpediteChanges will refuse until the user types one.
            this.MyCopyNicheGroup = new NicheGroup(CopyRefLine);
            this.MyCopyNicheGroup.SetName("");
            // The new element spans the whole chainage range of the copy reference line.
            GeometricElement = new CManagedStructuredElement(CopyRefLine, MyCopyNicheGroup.GetName(), "CNicheGroup", CopyRefLine.GetFromChainage(), CopyRefLine.GetToChainage(),
                      structureElement.RefLineNo, structureElement.Interval, structureElement.ElementFlags, createInfo, structureElement.ElementDescription, 0);
            
            // NewElement makes ExpediteChanges add a clone to the original line instead of
            // updating an existing group.
            NewElement = true;
            OriginalGeometricElement = new CManagedStructuredElement(GeometricElement);
            // Clears CNicheGroup elements from the copy line before the new group is added, so
            // later name lookups on that line only meet this group.
            CopyRefLine.RemoveAllElementsOfType("CNicheGroup",false);
            AddNichesToRefLine(CopyRefLine, MyCopyNicheGroup);
            // Here ends the basic of this niche business

            if (!Init()) return false;
            this.FillNicheTypeList();
            this.Invalidate();
            // The name and ID boxes start empty for a new group.
            this.TxtName.Text = "";
            this.TxtID.Text = "";
            this.nichesGridControl.Refresh();
            this.m_bInitializing = false;
            return true;
        }

        /// <summary>
        /// This method is called by the dialog manager when the element is to be edited.
        /// </summary>
        /// <param name="structureElement">The geometrical data of the element</param>
        /// <param name="structure">The structure the element belongs to</param>
        /// <param name="createInfo">The as specified in the dll interface. The value will be of createtype</param>
        /// <returns></returns>
        public override bool EditElement(CManagedStructuredElement structureElement, Structure structure, string createInfo)
        {
            m_bInitializing = true;
            // Only existing niche group elements are editable here.
            if (!structureElement.ImplementationName.Equals("CNicheGroup"))
            {
                return false;
            }
            base.EditElement(structureElement, structure, createInfo);
            if (this.CopyRefLine == null)
            {
                this.m_bInitializing = false;
                return false;  // It should not be null. ERROR!
            }
            this.FillNicheTypeList();
           
            // Set before init, because init only looks up and loads the existing groups when
            // NewElement is false.
            this.NewElement = false;
            if (!init()) return false;
            this.m_bInitializing = false;
            return true;
        }

        /// <summary>
        /// Adding a niche group to a reference line.
        /// </summary>
        /// <param name="addToRefline">A reference to the refline that we should add this niche group to.</param>
        /// <param name="NicheGroupToAdd">A reference to the niche group we are considering to add. The niche group is regarded to be 
        /// complete and ok</param>
        /// <returns>True if successful.</returns>
        private bool AddNichesToRefLine(RefLine addToRefline, NicheGroup NicheGroupToAdd)
        {
            // Returns whatever the reference line reports for the addition.
            return addToRefline.AddNicheGroup(NicheGroupToAdd);
        }

        /// <summary>
        /// Initialisation step for a new element. Always succeeds.
        /// </summary>
        /// <returns></returns>
        private bool Init()
        {
            return true;
        }

        /// <summary>
        /// Validates inner profile. Since the user might add new niches with chainages that doesnt exists for an inner profile, this must be tested.
        /// </summary>
        /// <returns></returns>
        private bool ValidateInnerProfile()
        {
            Niche niche;
            int i;
            RefLine refline = m_Structure.GetRefLinePtr(1);
            // Stops at the first failing niche in ascending order and shows one message for it. An
            // empty group passes.
            int nNiches = this.MyCopyNicheGroup.GetNNiches();
            for (i = 0; i < nNiches; i++)
            {
                niche = this.MyCopyNicheGroup.GetNicheAt(i, NicheSortSequence_e.eAscending);
                // A niche needs an inner tunnel profile at its own chainage.
                if (refline.GetInnerTunnelProfilePtr(niche.GetChainage()) == null)
                {
                    MessageBox.Show(global::PriveLia.Properties.Resources.strNoInnerProfileInChainage_ + niche.GetChainage(),
                        global::PriveLia.Properties.Resources.strMissingInnerProfile, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return false;
                }
                else if (niche.LocationAsEnum == NicheLocations.NicheLocation_e.eUndefined)
                {
                    MessageBox.Show(global::PriveLia.Properties.Resources.strLocationIsSetToUndefinedForOneOrMoreNiches,
                        global::PriveLia.Properties.Resources.strUndefinedLocation, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }

            }
            return true;
        }


        /// <summary>
        /// Updates And Expedite all the changes to the Niches objects based on the grids values.
        /// </summary>
        /// <returns></returns>
        private bool ExpediteChanges()
        {
            // Receives any text UpdateNicheGroup writes back; it is not read afterwards.
            string strTheCopyNicheGrouIDIsNotUniqueOtherNicheGroupHas = "";
            char[] separators = { ' ' };
            double fromChainage, toChainage;
            StringBuilder sbResult = new StringBuilder();            

            // The range of the copy reference line, quoted in the out-of-range message.
            fromChainage = CopyRefLine.GetFromChainage();
            toChainage = CopyRefLine.GetToChainage();
            // Errors are collected in sbResult so the user sees every problem in one message box.
            if (TxtName.Text.Trim() == "")
                sbResult.Append(global::PriveLia.Properties.Resources.strTheNicheCollectionMustHaveAName);
            
            // The group's smallest chainage is compared with the start of the reference line.
            if (MyCopyNicheGroup.FromChainage < fromChainage)
            {
                sbResult.Append(global::PriveLia.Properties.Resources.strOneOrMoreOfTheNichesIsOutsideTheReferenceLineChainageNumber + fromChainage.ToString() + ", " + toChainage.ToString() + "]\r\n");
                sbResult.Append(global::PriveLia.Properties.Resources.strNoteThatTheSpecifiedChainageNumberRefersToTheCenterOfTheNiche);
            }
            // Nothing is committed if any error was collected.
            if (sbResult.ToString().Length > 0)
            {
                
                MessageBox.Show(sbResult.ToString(), global::PriveLia.Properties.Resources.strErrorInNicheData, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }
            else
            {
                MyCopyNicheGroup.SetName(TxtName.Text);
                // A new group is cloned onto the original line and reparented there. An existing
                // one is merged from the copy into the original group.
                if (NewElement)
                {
                    this.MyOriginalNicheGroup = MyCopyNicheGroup.CloneElement();
                    MyOriginalNicheGroup.SetParent(OriginalRefLine);
                    OriginalRefLine.AddNicheGroup(MyOriginalNicheGroup);
                }
                else
                    OriginalRefLine.UpdateNicheGroup(MyOriginalNicheGroup, MyCopyNicheGroup, ref strTheCopyNicheGrouIDIsNotUniqueOtherNicheGroupHas);
                // After the first commit, a later Apply on the same form updates the original
                // group instead of adding another one.
                NewElement = false;
                // Carries deletion placeholders recorded on the copy line over to the original
                // line.
                OriginalRefLine.TransferDeletionPlaceHolders(CopyRefLine);
                // The section control and element take their range, name and description from the
                // committed original group, not from the copy.
                MySectionCtrl.FromChainage = MyOriginalNicheGroup.FromChainage;
                MySectionCtrl.ToChainage = MyOriginalNicheGroup.ToChainage;
                this.MySectionCtrl.Name = MyOriginalNicheGroup.GetName();
                GeometricElement.FromChainage = MyOriginalNicheGroup.FromChainage;
                GeometricElement.ToChainage = MyOriginalNicheGroup.ToChainage;
                GeometricElement.Name = MyOriginalNicheGroup.GetName();
                GeometricElement.ElementDescription = MyOriginalNicheGroup.GetElementDescription();
                this.SetStructureElementData();
                ApplyElementChanges();
                return true;           
            }
            
        }
        
        private void closeButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void deleteButton_Click(object sender, EventArgs e)
        {
            // Uses whole selected rows. Without a row selection, only the current cell's row is
            // deleted.
            GridRangeInfoList rangesInfo = nichesGridControl.Selections.GetSelectedRows(false, true);
            if (rangesInfo.Count == 0)
                rangesInfo.Add(GridRangeInfo.Row(nichesGridControl.CurrentCell.RowIndex));
        
            // Ranges and rows are walked bottom-up so that removing a niche does not shift the
            // indices still to be removed.
            for (int i = rangesInfo.Count - 1; i >= 0; --i)
            {
                // Clamping skips header row 0 and the blank entry row: with 3 niches RowCount is
                // 4, so a selection of rows 2 to 4 removes grid rows 3 and 2, which are niche
                // indices 2 and 1.
                int from = Math.Max(1, rangesInfo[i].Top);
                int to = Math.Min(rangesInfo[i].Bottom, nichesGridControl.RowCount - 1);
                for (int j = to; j >= from; --j)
                    MyCopyNicheGroup.RemoveNiche(j - 1, (NicheSortSequence_e)m_SortColumnAndOrder);
                nichesGridControl.Refresh();
                nichesGridControl.Selections.Clear();
            }
        
        }

        private void insertButton_Click(object sender, EventArgs e)
        {
            // Add a new empty niche record to the grid.
            Niche aNiche = new Niche();
            nichesGridControl[this.nichesGridControl.RowCount + 1, 1].Text = "";
        }

        /// <summary>
        /// OK button clicked, implementing changes to both reflines.....
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void okButton_Click(object sender, EventArgs e)
        {
            // The dialog closes only when validation and commit both succeed.
            if (ValidateInnerProfile())
            {
                if (!ExpediteChanges())
                    return;
                this.Close();
            }
        }

        private void helpButton_Click(object sender, EventArgs e)
        {
            NpEnviro.WikiHelp(150132);
        }

        /// <summary>
        /// Clicks on a header cell of a data column change the sort.
        /// </summary>
        private void nichesGridControl_CellClick(object sender, GridCellClickEventArgs e)
        {
            if (e.RowIndex == 0 && e.ColIndex > 0)
            {
                // Every header goes back to plain so that only the clicked column shows the sort
                // arrow.
                this.nichesGridControl[0, 1].CellType = "Header";
                this.nichesGridControl[0, 2].CellType = "Header";
                this.nichesGridControl[0, 3].CellType = "Header";

                this.nichesGridControl[0, e.ColIndex].CellType = "SortHeader";

                // Toggles the one shared direction, so clicking a different column also flips the
                // direction.
                if (this.m_SortOrder == ListSortDirection.Ascending)
                {
                    this.nichesGridControl[0, e.ColIndex].Tag = ListSortDirection.Descending;
                    this.m_SortOrder = ListSortDirection.Descending;

                    // Clicking column 3 while ascending gives 6, location descending.
                    this.m_SortColumnAndOrder = e.ColIndex * 2; // Descending order;

                }
                else
                {
                    this.nichesGridControl[0, e.ColIndex].Tag = ListSortDirection.Ascending;
                    this.m_SortOrder = ListSortDirection.Ascending;

                    this.m_SortColumnAndOrder = (e.ColIndex * 2) - 1; // Ascending order;
                }
                // The grid requeries every cell, and rows come back in the new sequence.
                this.nichesGridControl.Refresh();
            }
        }

        private void FillNicheTypeList()
        {
            this.m_NicheTypeList = new StringCollection();
            // Takes every type in collection order; zero types gives an empty choice list.
            for (int i = 0; i <= this.m_NicheTypeCollection.GetNicheTypeCount() - 1; i++)
            {
                // SaveCellInfo parses the chosen entry as an integer, a space and a name, so the
                // list entries must have that form.
                m_NicheTypeList.Add(this.m_NicheTypeCollection.GetNicheTypeAt(i).NicheTypeString);
            }
        }

        private void FillLocations()
        {
            ArrayList locations = new ArrayList();
            // Only Left and Right are offered as choices; the first entry is also the default
            // location for new niches.
            this.m_Locations = new StringCollection();
            this.m_Locations.Add(global::PriveLia.Properties.Resources.strLeft);
            this.m_Locations.Add(global::PriveLia.Properties.Resources.strRight);

            // The four labels are handed to NicheType.LocaliseLocations.
            locations.Add(global::PriveLia.Properties.Resources.strLeft);
            locations.Add(global::PriveLia.Properties.Resources.strRight);
            locations.Add(global::PriveLia.Properties.Resources.strTop);
            locations.Add(global::PriveLia.Properties.Resources.strUndefinedLocation);

            structure.NicheType.LocaliseLocations(locations);
        }

        /// <summary>
        /// Serves every cell from the copy group. Row r above 0 shows niche r-1 in the current sort
        /// sequence, and row count+1 is the blank entry row.
        /// </summary>
        private void m_GridControl_QueryCellInfo(object sender, GridQueryCellInfoEventArgs e)
        {
            if (e.RowIndex > 0 && e.ColIndex > 0) // The main cells
            {
                if (e.RowIndex != 0)  // The topmost row is the header
                {
                    // colorize the cells to organize them visually...
                    if ((e.RowIndex - 1) % 2 == 0)
                        e.Style.BackColor = Color.White;
                    else
                        e.Style.BackColor = Color.FromArgb(245, 245, 255);
                }

                // With 3 niches this is row 4, the blank row used to add a niche.
                if (e.RowIndex == this.MyCopyNicheGroup.GetNNiches() + 1)
                {
                    e.Style.CellValue = string.Empty;
                }
                else if ((e.RowIndex - 1) < this.MyCopyNicheGroup.GetNNiches())
                {
                    try
                    {
                        // Any exception while building a cell is ignored, and the cell keeps
                        // whatever style it had got by then.
                        Niche aNiche = this.MyCopyNicheGroup.GetNicheAt(e.RowIndex - 1, (NicheSortSequence_e)this.m_SortColumnAndOrder);
                        if (e.ColIndex == 1)
                        {
                            e.Style.CellType = Syncfusion.Windows.Forms.Grid.GridCellTypeName.TextBox;
                            e.Style.HorizontalAlignment = GridHorizontalAlignment.Right;
                            // Chainage is shown with the current culture's number format, right
                            // aligned.
                            e.Style.CellValue = this.GetColValue(e.Style, aNiche, e.ColIndex);
                        }

                        if (e.ColIndex == 2)
                        {
                            // Exclusive drop-downs limit the cell to entries in the choice list.
                            e.Style.CellType = Syncfusion.Windows.Forms.Grid.GridCellTypeName.ComboBox;
                            e.Style.ChoiceList = this.m_NicheTypeList;
                            e.Style.CellValueType = typeof(string);
                            e.Style.ShowButtons = GridShowButtons.Show;
                            e.Style.DropDownStyle = GridDropDownStyle.Exclusive;
                            // Shows NicheTypeString so that the value matches an entry in
                            // m_NicheTypeList.
                            e.Style.CellValue = aNiche.GetNicheType().NicheTypeString;
                        }

                        if (e.ColIndex == 3)
                        {
                            e.Style.CellType = Syncfusion.Windows.Forms.Grid.GridCellTypeName.ComboBox;
                            e.Style.ChoiceList = this.m_Locations;
                            e.Style.CellValueType = typeof(string);
                            e.Style.ShowButtons = GridShowButtons.Show;
                            e.Style.DropDownStyle = GridDropDownStyle.Exclusive;
                            e.Style.CellValue = this.GetColValue(e.Style, aNiche, e.ColIndex);
                        }
                    }
                    catch (System.Exception) //Not check for errors
                    {
                    }

                    // The grid does not look up anything else for niche rows.
                    e.Handled = true; // Dont bother about anything else
                }
            }
        }

        /// <summary>
        /// Returns the display text for column 1 (chainage) or 3 (location). Column 2 gives the
        /// type name, or empty text without a type. Any other column gives an empty string.
        /// </summary>
        private string GetColValue(GridStyleInfo gridStyleInfo, Niche niche, int column)
        {
            string temp = string.Empty;

            if (column == 1)
            {
                temp = niche.GetChainage().ToString();
            }
            else if (column == 2)
            {
                NicheType t = niche.GetNicheType();
                if(t == null)
                    temp = "";
                else
                    temp = t.GetName();
            }
            else if (column == 3)
            {
                temp = niche.GetLocation();
            }

            return temp;
        }

        private void nichesGridControl_QueryRowCount(object sender, GridRowColCountEventArgs e)
        {
            // One row per niche plus the blank entry row; header row 0 is not part of the count.
            e.Count = this.MyCopyNicheGroup.GetNNiches() + 1;
            e.Handled = true;
        }

        private void nichesGridControl_SaveCellInfo(object sender, GridSaveCellInfoEventArgs e)
        {
            // Writes an edited cell back to the copy group. On the entry row, the one edited cell
            // creates a niche whose other fields take defaults.
            int type = 0;

            try
            {
                if (e.RowIndex > 0)
                {
                    NicheType typeObj;
                    double chainage = (m_Structure.GetRefLinePtr(1)).GetFromChainage(); // Default chainage for a new niche
                    String location = m_Locations[0];
                    typeObj = m_NicheTypeCollection.GetNicheTypeAt(0);
                    // Rows past the last niche are the entry row, so the edit becomes an AddNiche
                    // call.
                    if (e.RowIndex > this.MyCopyNicheGroup.GetNNiches())
                    {
                        e.Handled = true;
                        if (e.ColIndex == 1)
                        {
                            // A null cell value throws here and ends in the catch's message box.
                            string value = ((object)e.Style.CellValue).ToString();
                            // Empty text leaves the entry row unchanged.
                            if (value == null || value.Length < 1) return;
                            // Both '.' and ',' become the culture's decimal separator before
                            // parsing; with a comma culture, "12.5" becomes "12,5". Text that
                            // still fails to parse adds nothing.
                            value = ((object)e.Style.CellValue).ToString().Replace(".", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
                            e.Style.CellValue = CFormManager.RemoveThousandsSeparator( value.Replace(",", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator));
                            if(!double.TryParse(e.Style.CellValue.ToString(), out chainage)) return;
                        }
                        else if (e.ColIndex == 2)
                        {
                            // Splits at the first space only, so a type number followed by a name
                            // with spaces keeps the whole name in the second part. Text without a
                            // space or a leading integer adds nothing.
                            String[] typeName = ((object)e.Style.CellValue).ToString().Split(new char[] { ' ' }, 2);
                            if (typeName.Length < 2 || !int.TryParse(typeName[0], out type)) return;
                            typeObj = m_NicheTypeCollection.GetNicheType(type, typeName[1]);
                        }
                        else if (e.ColIndex == 3)
                            location = ((object)e.Style.CellValue).ToString();

                        // A niche is added only with a non-empty location.
                        if (location == null || location.Length < 1) return;
                        MyCopyNicheGroup.AddNiche(chainage, location, typeObj);
                        // The new niche fills the former entry row, and a fresh blank row appears
                        // below it.
                        nichesGridControl.Refresh();
                    }
                    else
                    {
                        if (e.ColIndex == 1)
                        {
                            // Same separator handling as for new niches; text that doesn't parse
                            // leaves the chainage unchanged.
                            string value = ((object)e.Style.CellValue).ToString().Replace(".", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
                            e.Style.CellValue = CFormManager.RemoveThousandsSeparator(value.Replace(",", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator));
                            if (double.TryParse(e.Style.CellValue.ToString(), out chainage))
                                MyCopyNicheGroup.SetChainage(chainage, e.RowIndex - 1, (NicheSortSequence_e)this.m_SortColumnAndOrder);
                        }

                        else if (e.ColIndex == 2)
                        {
                            // Unlike the entry row, malformed type text throws here and ends in
                            // the catch's message box.
                            String[] typeName = ((object)e.Style.CellValue).ToString().Split(new char[] { ' ' }, 2);
                            MyCopyNicheGroup.SetNicheType(
                                this.m_NicheTypeCollection.GetNicheType(int.Parse(typeName[0]), typeName[1]),
                                e.RowIndex - 1, (NicheSortSequence_e)this.m_SortColumnAndOrder);
                        }

                        else if (e.ColIndex == 3)
                            MyCopyNicheGroup.SetLocation(((object)e.Style.CellValue).ToString(), e.RowIndex - 1, (NicheSortSequence_e)this.m_SortColumnAndOrder);

                    }

                    // The value stays in the niche group and is not stored by the grid.
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                // Shows the exception text with the rejected cell text so the user can see which
                // input failed.
                MessageBox.Show(this, String.Format("{0}\nValue: \"{1}\"", ex.Message, e.Style.Text), global::PriveLia.Properties.Resources.strErrorInNicheData, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
        private void applyButton_Click(object sender, EventArgs e)
        {
            // Same validation and commit as OK, but the form stays open whether or not the commit
            // succeeds.
            if (ValidateInnerProfile())
            {
                ExpediteChanges();
            }
        }
        /// <summary>
        /// Searches for another niche group with the same id on the supplied reference line
        /// </summary>
        /// <param name="refLine">The refline to search</param>
        /// <param name="originalNicheGroupId">The original niche group identifier</param>
        /// <param name="nicheGroupId">The niche group id.</param>
        /// <returns></returns>
        private bool NicheGroupIdAlreadyExists(RefLine refLine, int originalNicheGroupId, int nicheGroupId)
        {
            // True only when another group on the line already has the ID. Finding the group's own
            // unchanged ID returns false.
            NicheGroup aNicheGroup = refLine.GetNicheGroupByID(nicheGroupId);
            if (aNicheGroup != null && nicheGroupId != originalNicheGroupId)
                return true;
            else
                return false;
        }
        protected override void Dispose(bool disposing)
        {
            // Repeated calls return at once, so components and base disposal run a single time.
            if (m_bAlreadyDisposed)
                return;
            
            if (disposing)
            {
                // Designer components are released only on explicit disposal, not on finalization.
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
            
            // Set after the base call, so the flag is only set once base disposal has returned.
            m_bAlreadyDisposed = true;            
        }
        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NichesForm));
            Syncfusion.Windows.Forms.Grid.GridBaseStyle gridBaseStyle1 = new Syncfusion.Windows.Forms.Grid.GridBaseStyle();
            Syncfusion.Windows.Forms.Grid.GridBaseStyle gridBaseStyle2 = new Syncfusion.Windows.Forms.Grid.GridBaseStyle();
            Syncfusion.Windows.Forms.Grid.GridBaseStyle gridBaseStyle3 = new Syncfusion.Windows.Forms.Grid.GridBaseStyle();
            Syncfusion.Windows.Forms.Grid.GridBaseStyle gridBaseStyle4 = new Syncfusion.Windows.Forms.Grid.GridBaseStyle();
            this.okButton = new System.Windows.Forms.Button();
            this.applyButton = new System.Windows.Forms.Button();
            this.closeButton = new System.Windows.Forms.Button();
            this.helpButton = new System.Windows.Forms.Button();
            this.deleteButton = new System.Windows.Forms.Button();
            this.nichesGridControl = new Syncfusion.Windows.Forms.Grid.GridControl();
            this.TxtName = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.TxtID = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.nichesGridControl)).BeginInit();
            this.SuspendLayout();
            // 
            // okButton
            // 
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.okButton.Location = new System.Drawing.Point(12, 272);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(ButtonWid, ButtonHgt);
            this.okButton.TabIndex = 1;
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // applyButton
            // 
            resources.ApplyResources(this.applyButton, "applyButton");
            this.applyButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.applyButton.Location = new System.Drawing.Point(okButton.Left + ButtonWid + ButtonGap, okButton.Top);
            this.applyButton.Name = "applyButton";
            this.applyButton.Size = new System.Drawing.Size(ButtonWid, ButtonHgt);
            this.applyButton.TabIndex = 2;
            this.applyButton.UseVisualStyleBackColor = true;
            this.applyButton.Click += new System.EventHandler(this.applyButton_Click);
            // 
            // closeButton
            // 
            resources.ApplyResources(this.closeButton, "closeButton");
            this.closeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.closeButton.Location = new System.Drawing.Point(applyButton.Left + ButtonWid + ButtonGap, okButton.Top);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new System.Drawing.Size(ButtonWid, ButtonHgt);
            this.closeButton.TabIndex = 3;
            this.closeButton.UseVisualStyleBackColor = true;
            this.closeButton.Click += new System.EventHandler(this.closeButton_Click);
            // 
            // helpButton
            // 
            resources.ApplyResources(this.helpButton, "helpButton");
            this.helpButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.helpButton.Location = new System.Drawing.Point(closeButton.Left + ButtonWid + ButtonGap, okButton.Top);
            this.helpButton.Name = "helpButton";
            this.helpButton.Size = new System.Drawing.Size(ButtonWid, ButtonHgt);
            this.helpButton.TabIndex = 4;
            this.helpButton.UseVisualStyleBackColor = true;
            this.helpButton.Click += new System.EventHandler(this.helpButton_Click);
            // 
            // deleteButton
            // 
            resources.ApplyResources(this.deleteButton, "deleteButton");
            this.deleteButton.Location = new System.Drawing.Point(322, 210);
            this.deleteButton.Name = "deleteButton";
            this.deleteButton.Size = new System.Drawing.Size(75, ButtonHgt);
            this.deleteButton.TabIndex = 5;
            this.deleteButton.UseVisualStyleBackColor = true;
            this.deleteButton.Click += new System.EventHandler(this.deleteButton_Click);
            // 
            // nichesGridControl
            // 
            gridBaseStyle1.Name = "Row Header";
            gridBaseStyle1.StyleInfo.BaseStyle = "Header";
            gridBaseStyle1.StyleInfo.HorizontalAlignment = Syncfusion.Windows.Forms.Grid.GridHorizontalAlignment.Left;
            gridBaseStyle1.StyleInfo.Interior = new Syncfusion.Drawing.BrushInfo(Syncfusion.Drawing.GradientStyle.Horizontal, System.Drawing.Color.FromArgb(((int)(((byte)(203)))), ((int)(((byte)(199)))), ((int)(((byte)(184))))), System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(234)))), ((int)(((byte)(216))))));
            gridBaseStyle2.Name = "Column Header";
            gridBaseStyle2.StyleInfo.BaseStyle = "Header";
            gridBaseStyle2.StyleInfo.Description = "Jane";
            gridBaseStyle2.StyleInfo.HorizontalAlignment = Syncfusion.Windows.Forms.Grid.GridHorizontalAlignment.Center;
            gridBaseStyle3.Name = "Standard";
            gridBaseStyle3.StyleInfo.Font.Facename = "Tahoma";
            gridBaseStyle3.StyleInfo.Interior = new Syncfusion.Drawing.BrushInfo(System.Drawing.SystemColors.Window);
            gridBaseStyle4.Name = "Header";
            gridBaseStyle4.StyleInfo.Borders.Bottom = new Syncfusion.Windows.Forms.Grid.GridBorder(Syncfusion.Windows.Forms.Grid.GridBorderStyle.Solid);
            gridBaseStyle4.StyleInfo.Borders.Left = new Syncfusion.Windows.Forms.Grid.GridBorder(Syncfusion.Windows.Forms.Grid.GridBorderStyle.Solid);
            gridBaseStyle4.StyleInfo.Borders.Right = new Syncfusion.Windows.Forms.Grid.GridBorder(Syncfusion.Windows.Forms.Grid.GridBorderStyle.Solid);
            gridBaseStyle4.StyleInfo.Borders.Top = new Syncfusion.Windows.Forms.Grid.GridBorder(Syncfusion.Windows.Forms.Grid.GridBorderStyle.Solid);
            gridBaseStyle4.StyleInfo.CellType = "Header";
            gridBaseStyle4.StyleInfo.Font.Bold = true;
            gridBaseStyle4.StyleInfo.Interior = new Syncfusion.Drawing.BrushInfo(Syncfusion.Drawing.GradientStyle.Vertical, System.Drawing.Color.FromArgb(((int)(((byte)(203)))), ((int)(((byte)(199)))), ((int)(((byte)(184))))), System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(234)))), ((int)(((byte)(216))))));
            gridBaseStyle4.StyleInfo.VerticalAlignment = Syncfusion.Windows.Forms.Grid.GridVerticalAlignment.Middle;
            this.nichesGridControl.BaseStylesMap.AddRange(new Syncfusion.Windows.Forms.Grid.GridBaseStyle[] {
            gridBaseStyle1,
            gridBaseStyle2,
            gridBaseStyle3,
            gridBaseStyle4});
            this.nichesGridControl.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.nichesGridControl.ColCount = 3;
            this.nichesGridControl.DefaultColWidth = 100;
            this.nichesGridControl.DefaultRowHeight = 19;
            this.nichesGridControl.DragSelectedCellsMouseButtonsMask = System.Windows.Forms.MouseButtons.None;
            this.nichesGridControl.Location = new System.Drawing.Point(12, 46);
            this.nichesGridControl.Name = "nichesGridControl";
            this.nichesGridControl.NumberedColHeaders = false;
            this.nichesGridControl.NumberedRowHeaders = false;
            this.nichesGridControl.RowCount = 1;
            this.nichesGridControl.SerializeCellsBehavior = Syncfusion.Windows.Forms.Grid.GridSerializeCellsBehavior.IncludeSelectedCells;
            this.nichesGridControl.Size = new System.Drawing.Size(304, 216);
            this.nichesGridControl.SmartSizeBox = false;
            this.nichesGridControl.TabIndex = 7;
            this.nichesGridControl.UseRightToLeftCompatibleTextBox = true;
            this.nichesGridControl.SaveCellInfo += new Syncfusion.Windows.Forms.Grid.GridSaveCellInfoEventHandler(this.nichesGridControl_SaveCellInfo);
            this.nichesGridControl.CellClick += new Syncfusion.Windows.Forms.Grid.GridCellClickEventHandler(this.nichesGridControl_CellClick);
            this.nichesGridControl.QueryRowCount += new Syncfusion.Windows.Forms.Grid.GridRowColCountEventHandler(this.nichesGridControl_QueryRowCount);
            // 
            // TxtName
            // 
            resources.ApplyResources(this.TxtName, "TxtName");
            this.TxtName.Location = new System.Drawing.Point(57, 10);
            this.TxtName.Name = "TxtName";
            this.TxtName.Size = new System.Drawing.Size(192, 20);
            this.TxtName.TabIndex = 8;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(13, 13);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(38, 13);
            this.label1.TabIndex = 9;
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(265, 13);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(21, 13);
            this.label2.TabIndex = 10;
            this.label2.Visible = false;
            // 
            // m_btnOK
            // 
            resources.ApplyResources(this.m_btnOK, "m_btnOK");
            // 
            // TxtID
            // 
            this.TxtID.Location = new System.Drawing.Point(291, 10);
            this.TxtID.Name = "TxtID";
            this.TxtID.Size = new System.Drawing.Size(39, 20);
            this.TxtID.TabIndex = 11;
            this.TxtID.Visible = false;
            // 
            // NichesForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(406, 307);
            this.Controls.Add(this.TxtID);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.TxtName);
            this.Controls.Add(this.nichesGridControl);
            this.Controls.Add(this.deleteButton);
            this.Controls.Add(this.helpButton);
            this.Controls.Add(this.closeButton);
            this.Controls.Add(this.applyButton);
            this.Controls.Add(this.okButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NichesForm";
            ((System.ComponentModel.ISupportInitialize)(this.nichesGridControl)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
