/*
 * Lets the user pick a TGL coordinate reference system either from a recently used list of encoded
 * CRS packages or from a file on disk, then shows its projection, vertical system and coordinate
 * units. Initialize must be called first: it sets the shared CrsData object that every later
 * selection copies into with SetEqual. A counter-based update guard makes the event handlers
 * ignore changes the code itself makes to the radio buttons and combo boxes. Each accepted
 * selection or unit change raises SelectedCrsDataChanged with that same CrsData object, and
 * Closing writes the final choice back to the recently used lists.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using log4net;
using Cyvovo.Core.CoordinateOperations;
using Cyvovo.Core.UI;
using Cyvovo.Novapoint.Core.Toolkits;
using Cyvovo.Novapoint.Forms;
using Cyvovo.Novapoint.Properties;
using Cyvovo.Novapoint.Toolkits;
using Cyvovo.Core.Application;

namespace Cyvovo.Novapoint.Forms.SelectTglCrsForm
{
    public class CrsTglUserControl : UserControl
    {
        #region Nested types

        /// <summary>
        /// Combo box entry for the predefined list; its display name is worked out once in the
        /// constructor and does not follow later changes to CrsData.
        /// </summary>
        private class CrsComboBoxItem
        {
            public CrsComboBoxItem(ICrsData crsData)
            {
                CrsData = crsData;
                Name = MakeName(crsData);
            }

            public override string ToString()
            {
                return Name;
            }

            /// <summary>
            /// Builds "group/name; vertical", leaving out whichever parts are empty. For example,
            /// group "A", name "B" and vertical "V" give "A/B; V", while only vertical "V" gives
            /// "V". A null crsData gives an empty string, and null info falls back to
            /// crsData.ToString().
            /// </summary>
            static string MakeName(ICrsData crsData)
            {
                if (crsData == null)
                    return string.Empty;

                var info = crsData.GetInfo();
                if (info == null)
                    return crsData.ToString();

                var projection = info.Projection;
                string horizontalName = null;
                if (!string.IsNullOrEmpty(projection.GroupName) && !string.IsNullOrEmpty(projection.Name))
                    horizontalName = projection.GroupName + "/" + projection.Name;
                else if (!string.IsNullOrEmpty(projection.GroupName))
                    horizontalName = projection.GroupName;
                else if (!string.IsNullOrEmpty(projection.Name))
                    horizontalName = projection.Name;

                var verticalName = info.Vertical?.Name;
                if (!string.IsNullOrEmpty(horizontalName) && !string.IsNullOrEmpty(verticalName))
                    return horizontalName + "; " + verticalName;

                if (!string.IsNullOrEmpty(horizontalName))
                    return horizontalName;

                if (!string.IsNullOrEmpty(verticalName))
                    return verticalName;

                return string.Empty;
            }

            public ICrsData CrsData { get; }

            string Name { get; }
        }

        /// <summary>
        /// Pairs a horizontal and a vertical unit so the unit combo box can show and compare them.
        /// The single-unit constructor sets both units to the same value.
        /// </summary>
        private class UnitWrapper
        {
            public UnitWrapper(Unit unit)
            {
                HorizontalUnit = VerticalUnit = unit;
            }

            public UnitWrapper(Unit horizontal, Unit vertical)
            {
                HorizontalUnit = horizontal;
                VerticalUnit = vertical;
            }

            public override string ToString()
            {
                // Shows one unit name when both units match and "horizontal/vertical" otherwise.
                if (HorizontalUnit == VerticalUnit)
                    return HorizontalUnit.Translated();

                return HorizontalUnit.Translated() + "/" + VerticalUnit.Translated();
            }

            /// <summary>
            /// Value equality on both units, which lets Items.IndexOf in UpdateCrsData find a
            /// freshly built wrapper among the listed ones.
            /// </summary>
            public override bool Equals(object obj)
            {
                var wrapper = obj as UnitWrapper;
                return wrapper != null && wrapper.HorizontalUnit == HorizontalUnit && wrapper.VerticalUnit == VerticalUnit;
            }

            public override int GetHashCode()
            {
                // Shifts the horizontal value left by 3 bits and adds the vertical value, so equal
                // wrappers hash alike; enum values 2 and 1 would give 17.
                return ((int)HorizontalUnit << 3) + ((int)VerticalUnit);
            }

            public Unit HorizontalUnit { get; }

            public Unit VerticalUnit { get; }

            /// <summary>
            /// False for the Unknown placeholder that UpdateCrsData appends, which keeps
            /// HasValidCrsData false until the user picks a real unit.
            /// </summary>
            public bool IsValid => HorizontalUnit != Unit.Unknown && VerticalUnit != Unit.Unknown;
        }

        public class SelectedCrsDataArgs
        {
            public SelectedCrsDataArgs(ICrsData crsData)
            {
                CrsData = crsData;
            }

            public ICrsData CrsData { get; }
        }

        public delegate void SelectedCrsDataChangedHandler(object sender, SelectedCrsDataArgs args);

        #endregion

        public CrsTglUserControl()
        {
            InitializeComponent();

            InitializeForm();

            // Manual override of paint method for table layout

            tableLayoutPanel1.CellPaint += new TableLayoutCellPaintEventHandler(tableLayoutPanel1_CellPaint);

            // The file warning label and its button stay hidden until UpdateRemoveFileButtonStatus
            // finds a selected file that is missing or gives no usable CRS.
            m_RemoveFileLabel.Visible = false;
            m_RemoveFileButton.Visible = false;

            m_RemoveFileLabel.Text = Resources.RemoveFile;
            m_RemoveFileButton.Text = Resources.RemoveFileButtonText;
        }

        /// <summary>
        /// Created on the first Browse click and reused for later clicks.
        /// </summary>
        private SelectTglCrsForm m_SelectTglCrsForm;

        private readonly ToolTip m_ComboBoxToolTip = new ToolTip();

        public event SelectedCrsDataChangedHandler SelectedCrsDataChanged;

        /// <summary>
        /// Shared working CRS. Initialize assigns it, UpdateCrsData and the unit handler overwrite
        /// its contents with SetEqual, and the event passes it out.
        /// </summary>
        private ICrsData CrsData { get; set; }

        public ICrsData SelectedCrs => CrsData; // For CRSSelectionTool

        public string SelectedFile
        {
            // For CRSSelectionTool
            get
            {
                // Empty unless file mode is active and the chosen path exists on disk.
                if (m_SelectFileRadioButton.Checked && !string.IsNullOrEmpty(m_FileComboBox.Text) && File.Exists(m_FileComboBox.Text))
                    return m_FileComboBox.Text;

                return string.Empty;
            }
        }

        public string SelectedPredefinedCrs
        {
            // For CRSSelectionTool
            get
            {
                // Encodes CrsData rather than the combo item. The two match because selecting an
                // item copies it into CrsData, and unit changes are copied back into the item.
                if (m_SelectPredefinedCrsRadioButton.Checked && m_PredefinedCrsComboBox.SelectedItem != null)
                    return CrsPackage.EncodeAsString(CrsData.CrsPackages);

                return string.Empty;
            }
        }


        // For CRSSelectionTool
        public bool HasValidCrsData
        {
            get
            {
                // A CRS is only usable once a real unit is selected, so the Unknown placeholder
                // entry makes this false.
                if (CrsData == null || CrsData.IsUndefined)
                    return false;

                var unitWrapper = m_UnitComboBox.SelectedItem as UnitWrapper;
                return unitWrapper != null && unitWrapper.IsValid;
            }
        }

        // For CRSSelectionTool
        public void Initialize(ICrsData crsData)
        {
            CrsData = crsData;

            // Adds the incoming CRS to the recently used TGL list before
            // InitializePredefinedCrsList reads that list.
            RecentlyUsed.TglCoordinateSystem(CrsPackage.EncodeAsString(CrsData.CrsPackages));

            // Keeps the SelectedIndex and CheckedChanged events raised while the lists refill and
            // the radio buttons are set from reaching their handlers.
            BeginUpdate();

            InitializePredefinedCrsList();
            InitializeFileList();

            // File mode starts only when files exist and no predefined entries exist. Two files
            // and zero predefined entries give false here, so the file button is checked; zero
            // files gives true.
            bool checkPredefinedCrsRadioButton = m_FileComboBox.Items.Count == 0 || m_PredefinedCrsComboBox.Items.Count != 0;

            SetSelectPredefinedCrsRadioButtonChecked(checkPredefinedCrsRadioButton);
            SetSelectFileRadioButtonChecked(!checkPredefinedCrsRadioButton);

            EndUpdate();
        }

        // For CRSSelectionTool
        public void Closing()
        {
            // Nothing is recorded when Initialize was never called.
            if (CrsData == null)
                return;

            // File mode wins: an existing file path is stored and the predefined CRS is not
            // recorded.
            if (m_SelectFileRadioButton.Checked && !string.IsNullOrEmpty(m_FileComboBox.Text) && File.Exists(m_FileComboBox.Text))
            {
                RecentlyUsed.CustomCrsLocation(m_FileComboBox.Text);
                return;
            }

            if (m_SelectPredefinedCrsRadioButton.Checked && m_PredefinedCrsComboBox.SelectedItem != null)
                RecentlyUsed.TglCoordinateSystem(CrsPackage.EncodeAsString(CrsData.CrsPackages));
        }

        void InitializeForm()
        {
            // Set texts
            Text                       = Resources.SelectTglCrsForm_WindowTitle;
            m_CrsLabel.Text            = Resources.CrsSettingTglForm_Crs;
            m_CrsPropertiesLabel.Text  = Resources.CrsSettingTglForm_CrsProperties;
            m_SelectFileRadioButton.Text           = Resources.CrsSettingTglForm_SelectFile;

            m_RemoveFileLabel.Text     = Resources.CrsSettingTglForm_FileNotFound;
            m_RemoveFileButton.Text    = Resources.CrsSettingTglForm_Remove;

            m_SelectPredefinedCrsRadioButton.Text  = Resources.CrsSettingTglForm_SelectPublished;
            m_BrowsePredefinedCrsButton.Text       = Resources.CrsSettingTglForm_Browse;
            m_BrowseFileButton.Text                = Resources.CrsSettingTglForm_Browse;

            m_ProjectionLabel.Text     = Resources.CrsSettingTglForm_Projection;
            m_VerticalLabel.Text       = Resources.Vertical;
            m_UnitsLabel.Text          = Resources.CrsSettingTglForm_Units;

            // When TGL is unavailable a modal notice is shown over the main form, and construction
            // then carries on.
            if (!CoordinateOperationsManager.IsTglAvailable())
            {
                MissingCoordinateSystemDatabaseForm missingCoordinateSystemDatabaseForm = new MissingCoordinateSystemDatabaseForm();
                missingCoordinateSystemDatabaseForm.ShowDialog(ApplicationBase.Instance.MainForm);
            }
            // Manual override of paint method for table layout
            tableLayoutPanel1.CellPaint += new TableLayoutCellPaintEventHandler( tableLayoutPanel1_CellPaint );

            m_RemoveFileLabel.Visible = false;
            m_RemoveFileButton.Visible = false;

            m_RemoveFileLabel.Text = Resources.RemoveFile;
            m_RemoveFileButton.Text = Resources.RemoveFileButtonText;

            // Showing an item's tooltip if its text is cut off is a known problem.
            // The built-in support of combo box does not work in all scenarios.
            // So separate tooltip object is created to work around the issue.
            m_ComboBoxToolTip.AutomaticDelay = 400;
            // Registered with the text present at construction; the MouseHover handlers show the
            // current text explicitly.
            m_ComboBoxToolTip.SetToolTip(m_FileComboBox, m_FileComboBox.Text);

            // Coordinate information is read from a ready made dll object. Users are not supposed to write any info in the text fields, so we set them to read only
            m_HorCoordSysTextBox.ReadOnly = true;
            m_VerCoordSysTextBox.ReadOnly = true;
        }

        /// <summary>
        /// Turns each encoded string into a TGL CrsData. A string that throws while decoding is
        /// logged and skipped, so the result can be shorter than the input but keeps the input
        /// order.
        /// </summary>
        static List<ICrsData> DecodeEncodedCrsPackages(List<string> strings)
        {
            var crsDatas = new List<ICrsData>();
            foreach (string codedString in strings)
            {
                try
                {
                    var crsData = new Cyvovo.Novapoint.Core.CrsData
                                  {
                                      Library = "TGL",
                                      CrsPackages = CrsPackage.DecodeString(codedString),
                                  };
                    crsDatas.Add(crsData);
                }
                catch (Exception exception)
                {
                    #region Logging
                    var logger = LogManager.GetLogger(typeof(CrsTglUserControl));
                    logger.Error(exception);
                    #endregion
                }
            }

            return crsDatas;
        }

        public void InitializePredefinedCrsList()
        {
            BeginUpdate();

            m_PredefinedCrsComboBox.BeginUpdate();
            m_PredefinedCrsComboBox.Items.Clear();

            // Copies the recently used collection before decoding it.
            var result = new List<string>(RecentlyUsed.TglCoordinateSystems);
            var crsDatas = DecodeEncodedCrsPackages(result);
            foreach (var entry in crsDatas)
            {
                try
                {
                    // Building the item calls GetInfo. An entry that throws here is logged and
                    // left out of the list.
                    m_PredefinedCrsComboBox.Items.Add(new CrsComboBoxItem(entry));
                }
                catch (Exception exception)
                {
                    #region Logging
                    var logger = LogManager.GetLogger(GetType());
                    logger.Error(exception);
                    #endregion
                }
            }

            // Selects the first entry while the guard is active, so CrsData is not updated here;
            // Initialize does that through SetSelectPredefinedCrsRadioButtonChecked.
            if (m_PredefinedCrsComboBox.Items.Count > 0)
                m_PredefinedCrsComboBox.SelectedIndex = 0;
            m_PredefinedCrsComboBox.EndUpdate();

            EndUpdate();
        }

        public void InitializeFileList()
        {
            BeginUpdate();

            m_FileComboBox.BeginUpdate();
            m_FileComboBox.Items.Clear();
            // Paths are listed without checking that they exist. Missing files are reported later
            // by UpdateRemoveFileButtonStatus.
            foreach (string fileLocation in RecentlyUsed.CustomCrsLocations)
                m_FileComboBox.Items.Add(fileLocation);

            if (m_FileComboBox.Items.Count > 0)
                m_FileComboBox.SelectedIndex = 0;
            m_FileComboBox.EndUpdate();

            EndUpdate();
        }

        ICrsData GetSelectedPredefinedCrs()
        {
            var comboBoxItem = m_PredefinedCrsComboBox.SelectedItem as CrsComboBoxItem;
            return comboBoxItem?.CrsData;
        }

        ICrsData GetSelectedFileCrs()
        {
            // Returns null when nothing is selected, the path is blank, or the file is missing.
            // UpdateCrsData treats null as "no CRS".
            if (!(m_FileComboBox.SelectedItem is string fileName) || string.IsNullOrWhiteSpace(fileName) || !File.Exists(fileName))
                return null;

            // Wraps the whole file content as a single TGL package, with its blob type taken from
            // the path.
            return new Cyvovo.Novapoint.Core.CrsData
                   {
                       Library = "TGL",
                       CrsPackages = new List<CrsPackage>
                                     {
                                         new CrsPackage
                                         {
                                             Blob = File.ReadAllBytes(m_FileComboBox.Text),
                                             TypeOfBlob = CRSHelper.GetTypeOfBlob(m_FileComboBox.Text),
                                         }
                                     },
                   };
        }

        /// <summary>
        /// Sets the predefined side on or off. Only when it is turned on does it push the selected
        /// entry into CrsData, and the guard stops the Checked change from re-entering the radio
        /// button handlers.
        /// </summary>
        void SetSelectPredefinedCrsRadioButtonChecked(bool check)
        {
            BeginUpdate();

            m_SelectPredefinedCrsRadioButton.Checked = check;
            m_PredefinedCrsComboBox.Enabled = check;
            m_BrowsePredefinedCrsButton.Enabled = check;

            if (check)
                UpdateCrsData(GetSelectedPredefinedCrs());

            EndUpdate();
        }

        void SetSelectFileRadioButtonChecked(bool check)
        {
            BeginUpdate();

            m_SelectFileRadioButton.Checked = check;
            m_FileComboBox.Enabled = check;
            m_BrowseFileButton.Enabled = check;

            // Loads the chosen file's CRS. UpdateRemoveFileButtonStatus then runs afterwards
            // because its decision depends on the CrsData this produces.
            if (check)
                UpdateCrsData(GetSelectedFileCrs());

            UpdateRemoveFileButtonStatus();

            EndUpdate();
        }

        void UpdateRemoveFileButtonStatus()
        {
            // The warning appears only in file mode with a path selected and CrsData null or
            // undefined, meaning the file gave no usable CRS.
            if (!m_SelectFileRadioButton.Checked || string.IsNullOrEmpty(m_FileComboBox.SelectedItem as string) || (CrsData != null && !CrsData.IsUndefined))
            {
                m_RemoveFileLabel.Visible = false;
                m_RemoveFileButton.Visible = false;

                return;
            }

            m_RemoveFileLabel.Visible = true;
            m_RemoveFileButton.Visible = true;
            // Tells a missing file apart from one that exists but could not be used.
            m_RemoveFileLabel.Text = !File.Exists(m_FileComboBox.SelectedItem as string) ? "Can not find the file." : "The file is invalid.";
        }

        /// <summary>
        /// Fills the information fields and unit list from crsData and copies it into the shared
        /// CrsData. Any exception is logged and EndUpdate still runs after the catch, so the guard
        /// counter stays balanced.
        /// </summary>
        void UpdateCrsData(ICrsData crsData)
        {
            BeginUpdate();

            try
            {
                // Update information field
                var info = crsData?.GetInfo();

                // A null crsData or null info clears the fields, disables the units and empties
                // the shared packages. This branch raises no event.
                if (info == null)
                {
                    // Set texts
                    m_HorCoordSysTextBox.Text = string.Empty;
                    m_VerCoordSysTextBox.Text = string.Empty;
                    m_UnitComboBox.Items.Clear();
                    m_UnitComboBox.Enabled = false;

                    // Set data
                    CrsData.CrsPackages = new List<CrsPackage>();
                }
                else
                {
                    // Set texts
                    var horizontal = info.Projection;
                    m_HorCoordSysTextBox.Text = horizontal?.ToString() ?? string.Empty;
                    var vertical = info.Vertical;
                    m_VerCoordSysTextBox.Text = vertical?.ToString() ?? string.Empty;

                    // Set unit combo box items
                    m_UnitComboBox.BeginUpdate();
                    m_UnitComboBox.Enabled = true;
                    m_UnitComboBox.Items.Clear();
                    // The list is rebuilt with the same three units each time; each wrapper
                    // carries one unit for both axes.
                    m_UnitComboBox.Items.Add(new UnitWrapper(Unit.Metre));
                    m_UnitComboBox.Items.Add(new UnitWrapper(Unit.USFoot));
                    m_UnitComboBox.Items.Add(new UnitWrapper(Unit.UKFoot));

                    // Set actual unit combo box value
                    var unitWrapper = new UnitWrapper(horizontal?.Unit ?? vertical?.Unit ?? Unit.Unknown);
                    var index = m_UnitComboBox.Items.IndexOf(unitWrapper);
                    if (index != -1)
                    {
                        m_UnitComboBox.SelectedIndex = index;
                        m_ErrorProvider.SetError(m_UnitComboBox, string.Empty);
                    }
                    else
                    {
                        // An unmatched unit appends an Unknown placeholder at index 3, selects it
                        // and shows the unit error, so the user has to pick a unit.
                        index = m_UnitComboBox.Items.Add(new UnitWrapper(Unit.Unknown));
                        m_UnitComboBox.SelectedIndex = index;
                        m_ErrorProvider.SetError(m_UnitComboBox, Resources.SelectUnitMessage);
                    }

                    m_UnitComboBox.EndUpdate();

                    // Set data
                    CrsData.SetEqual(crsData);

                    SelectedCrsDataChanged?.Invoke(this, new SelectedCrsDataArgs(CrsData));
                }
            }
            catch (Exception exception)
            {
                #region Logging
                var logger = LogManager.GetLogger(this.GetType());
                logger.Error(exception);
                #endregion
            }

            EndUpdate();
        }

        void tableLayoutPanel1_CellPaint(object sender, TableLayoutCellPaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Rectangle r = e.CellBounds;

            // Rows 0 and 6 hold the two bold section headings, and these get a light tinted
            // background.
            if (e.Row == 0 || e.Row == 6)
            {
                var color = Color.FromArgb(244, 247, 252);
                var brush = new SolidBrush(color);
                g.FillRectangle(brush, r);
            }
        }

        #region Update guard

        /// <summary>
        /// A counter rather than a flag, so nested BeginUpdate/EndUpdate pairs (Initialize calling
        /// the list and radio methods) release the guard only when the outermost pair ends. Each
        /// BeginUpdate needs a matching EndUpdate.
        /// </summary>
        int m_UpdateCounter;

        void BeginUpdate()
        {
            ++m_UpdateCounter;
        }

        void EndUpdate()
        {
            --m_UpdateCounter;
        }

        bool IsUpdating => m_UpdateCounter != 0;

        #endregion

        private void m_SelectFileRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            if (IsUpdating)
                return;

            // Both radio buttons raise this kind of event. Setting both sides from this button's
            // new state gives the same end result whichever handler runs, and the guard inside the
            // setters stops recursion.
            var check = m_SelectFileRadioButton.Checked;
            SetSelectFileRadioButtonChecked(check);
            SetSelectPredefinedCrsRadioButtonChecked(!check);
        }

        private void m_FileComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (IsUpdating)
                return;

            // The CRS is loaded first because the warning status depends on it.
            UpdateCrsData(GetSelectedFileCrs());
            UpdateRemoveFileButtonStatus();
        }

        private void m_FileComboBox_MouseHover(object sender, EventArgs e)
        {
            // Shows the full path for two seconds, since long paths are cut off in the box.
            m_ComboBoxToolTip.Show(m_FileComboBox.Text, m_FileComboBox, 2000);
        }

        private void m_BrowseFileButton_Click(object sender, EventArgs e)
        {
            var policies = new FileHandlingPolicies(Cyvovo.Core.ServiceManager.Instance);
            var fileFilter = Resources.CustomCrs;
            var dialog = policies.CreateAndConfigureOpenDialogForFilesOnly(fileFilter, false);

            dialog.Title = Resources.SelectCustomCrsFile;
            if (m_FileComboBox.Items.Count > 0)
                dialog.InitialDirectory = Path.GetDirectoryName((string)m_FileComboBox.SelectedItem);

            if (dialog.ShowDialog(ApplicationBase.Instance.MainForm) != DialogResult.OK)
                return;

            // An existing copy of the path is removed so it is not listed twice. The path then
            // goes to the end and is selected, which fires SelectedIndexChanged and loads the
            // file.
            if (m_FileComboBox.Items.Contains(dialog.FileName))
                m_FileComboBox.Items.Remove(dialog.FileName);

            m_FileComboBox.SelectedIndex = m_FileComboBox.Items.Add(dialog.FileName);
        }

        private void m_RemoveFileButton_Click(object sender, EventArgs e)
        {
            // Removes the path from the persisted recently used list, then calls
            // UpdateCustomCrsLocation.
            RecentlyUsed.CustomCrsLocations.Remove(m_FileComboBox.Text);
            RecentlyUsed.UpdateCustomCrsLocation();

            var selectedIndex = m_FileComboBox.SelectedIndex;
            m_FileComboBox.Items.RemoveAt(selectedIndex);

            // With the list now empty nothing gets selected, so the warning is refreshed here;
            // with no selected item it hides.
            if (m_FileComboBox.Items.Count == 0)
            {
                UpdateRemoveFileButtonStatus();

                return;
            }

            // Keeps the same position or moves to the new last item. Removing index 2 of three
            // items leaves two, and Math.Min(2, 1) selects index 1; the selection change then
            // reloads the CRS.
            m_FileComboBox.SelectedIndex = Math.Min(selectedIndex, m_FileComboBox.Items.Count - 1);
        }

        private void m_SelectPredefinedCrsRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            if (IsUpdating)
                return;

            var check = m_SelectPredefinedCrsRadioButton.Checked;
            SetSelectPredefinedCrsRadioButtonChecked(check);
            SetSelectFileRadioButtonChecked(!check);
        }

        private void m_PredefinedCrsComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (IsUpdating)
                return;

            UpdateCrsData(GetSelectedPredefinedCrs());
        }

        private void m_PredefinedCrsComboBox_MouseHover(object sender, EventArgs e)
        {
            m_ComboBoxToolTip.Show(m_PredefinedCrsComboBox.Text, m_PredefinedCrsComboBox, 5000);
        }

        private void m_BrowsePredefinedCrsButton_Click(object sender, EventArgs e)
        {
            if (m_SelectTglCrsForm == null)
                m_SelectTglCrsForm = new SelectTglCrsForm();

            // Cancelling the dialog leaves the list and CrsData unchanged.
            if (m_SelectTglCrsForm.ShowDialog(TopLevelControl) != DialogResult.OK)
                return;

            // Check if an existing item is used
            for (var i = 0; i < m_PredefinedCrsComboBox.Items.Count; ++i)
            {
                var crsComboBoxItem = m_PredefinedCrsComboBox.Items[i] as CrsComboBoxItem;

                // An entry equal to the dialog's choice is reselected instead of being added
                // again. Setting SelectedIndex fires the handler that loads it.
                if (crsComboBoxItem != null && crsComboBoxItem.CrsData.IsEqual(m_SelectTglCrsForm.SelectedCrs))
                {
                    m_PredefinedCrsComboBox.SelectedIndex = i;

                    return;
                }
            }

            // If not we add the new one at the end of the list
            var index = m_PredefinedCrsComboBox.Items.Add(new CrsComboBoxItem(m_SelectTglCrsForm.SelectedCrs));
            m_PredefinedCrsComboBox.SelectedIndex = index;
        }

        private void m_UnitComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Ignored while updating and while there is no defined CRS to convert.
            if (IsUpdating || CrsData == null || CrsData.IsUndefined)
                return;

            var unitWrapper = (UnitWrapper)m_UnitComboBox.SelectedItem;
            // Choosing the Unknown placeholder only keeps the error shown.
            if (!unitWrapper.IsValid)
            {
                m_ErrorProvider.SetError(m_UnitComboBox, Resources.SelectUnitMessage);
                return;
            }

            m_ErrorProvider.SetError(m_UnitComboBox, string.Empty);

            // Once a real unit is chosen, the trailing Unknown placeholder is removed so it cannot
            // be picked again.
            var lastItem = (UnitWrapper)m_UnitComboBox.Items[m_UnitComboBox.Items.Count - 1];
            if (!lastItem.IsValid)
                m_UnitComboBox.Items.RemoveAt(m_UnitComboBox.Items.Count - 1);

            // ChangeUnits gives the converted data, which is copied into the shared CrsData.
            CrsData.SetEqual(CrsData.ChangeUnits(unitWrapper.HorizontalUnit, unitWrapper.VerticalUnit));
            if (m_SelectPredefinedCrsRadioButton.Checked)
            {
                // In predefined mode the converted data is also copied into the selected combo
                // item, so reselecting that item keeps the new units.
                var crsComboBoxItem = (CrsComboBoxItem)m_PredefinedCrsComboBox.SelectedItem;
                crsComboBoxItem.CrsData.SetEqual(CrsData);
            }

            SelectedCrsDataChanged?.Invoke(this, new SelectedCrsDataArgs(CrsData));
        }

        #region Component Designer generated code

        /// <summary>
        /// Owns the ErrorProvider created in InitializeComponent and is disposed in Dispose.
        /// </summary>
        private IContainer components;
        private TableLayoutPanel tableLayoutPanel1;
        private ComboBox m_FileComboBox;
        private Button m_BrowseFileButton;
        private Label m_RemoveFileLabel;
        private Button m_RemoveFileButton;
        private Label m_CrsLabel;
        private RadioButton m_SelectPredefinedCrsRadioButton;
        private RadioButton m_SelectFileRadioButton;
        private ComboBox m_PredefinedCrsComboBox;
        private Button m_BrowsePredefinedCrsButton;
        private Label m_UnitsLabel;
        private Label m_CrsPropertiesLabel;
        private Label m_ProjectionLabel;
        private TextBox m_HorCoordSysTextBox;
        private TextBox m_VerCoordSysTextBox;
        private ComboBox m_UnitComboBox;
        private Label m_VerticalLabel;
        private ErrorProvider m_ErrorProvider;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a five-column, eleven-row table. The predefined controls sit in rows 1 and 2, the
        /// file controls in rows 3 to 5, and the property fields in rows 7 to 9; the CellPaint
        /// handler tints rows 0 and 6.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.m_UnitsLabel = new Label();
            this.m_CrsLabel = new Label();
            this.m_SelectPredefinedCrsRadioButton = new RadioButton();
            this.m_FileComboBox = new ComboBox();
            this.m_SelectFileRadioButton = new RadioButton();
            this.m_PredefinedCrsComboBox = new ComboBox();
            this.m_RemoveFileLabel = new Label();
            this.m_BrowsePredefinedCrsButton = new Button();
            this.m_BrowseFileButton = new Button();
            this.m_RemoveFileButton = new Button();
            this.m_CrsPropertiesLabel = new Label();
            this.m_ProjectionLabel = new Label();
            this.m_HorCoordSysTextBox = new TextBox();
            this.m_VerCoordSysTextBox = new TextBox();
            this.m_UnitComboBox = new ComboBox();
            this.m_VerticalLabel = new Label();
            this.m_ErrorProvider = new ErrorProvider(this.components);
            this.tableLayoutPanel1.SuspendLayout();
            ((ISupportInitialize)this.m_ErrorProvider).BeginInit();
            this.SuspendLayout();
            //
            // tableLayoutPanel1
            //
            this.tableLayoutPanel1.BackColor = SystemColors.ControlLightLight;
            this.tableLayoutPanel1.ColumnCount = 5;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 32F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 80F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 80F));
            this.tableLayoutPanel1.Controls.Add(this.m_UnitsLabel, 1, 9);
            this.tableLayoutPanel1.Controls.Add(this.m_CrsLabel, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.m_SelectPredefinedCrsRadioButton, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.m_FileComboBox, 1, 4);
            this.tableLayoutPanel1.Controls.Add(this.m_SelectFileRadioButton, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.m_PredefinedCrsComboBox, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.m_RemoveFileLabel, 1, 5);
            this.tableLayoutPanel1.Controls.Add(this.m_BrowsePredefinedCrsButton, 4, 2);
            this.tableLayoutPanel1.Controls.Add(this.m_BrowseFileButton, 4, 4);
            this.tableLayoutPanel1.Controls.Add(this.m_RemoveFileButton, 3, 5);
            this.tableLayoutPanel1.Controls.Add(this.m_CrsPropertiesLabel, 0, 6);
            this.tableLayoutPanel1.Controls.Add(this.m_ProjectionLabel, 1, 7);
            this.tableLayoutPanel1.Controls.Add(this.m_HorCoordSysTextBox, 2, 7);
            this.tableLayoutPanel1.Controls.Add(this.m_VerCoordSysTextBox, 2, 8);
            this.tableLayoutPanel1.Controls.Add(this.m_UnitComboBox, 2, 9);
            this.tableLayoutPanel1.Controls.Add(this.m_VerticalLabel, 1, 8);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Location = new Point(0, 0);
            this.tableLayoutPanel1.Margin = new Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.Padding = new Padding(6);
            this.tableLayoutPanel1.RowCount = 11;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 32F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 29F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 27F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 27F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 24F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 33F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 27F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 27F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 27F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 27F));
            this.tableLayoutPanel1.Size = new Size(542, 323);
            this.tableLayoutPanel1.TabIndex = 3;
            //
            // m_UnitsLabel
            //
            this.m_UnitsLabel.AutoSize = true;
            this.m_UnitsLabel.Location = new Point(41, 267);
            this.m_UnitsLabel.Margin = new Padding(3, 5, 3, 0);
            this.m_UnitsLabel.Name = "m_UnitsLabel";
            this.m_UnitsLabel.Size = new Size(86, 13);
            this.m_UnitsLabel.TabIndex = 15;
            this.m_UnitsLabel.Text = "Coordinate units:";
            //
            // m_CrsLabel
            //
            this.m_CrsLabel.AutoSize = true;
            this.m_CrsLabel.BackColor = Color.Transparent;
            this.tableLayoutPanel1.SetColumnSpan(this.m_CrsLabel, 3);
            this.m_CrsLabel.Font = new Font("Segoe UI", 8.25F, FontStyle.Bold);
            this.m_CrsLabel.Location = new Point(10, 10);
            this.m_CrsLabel.Margin = new Padding(4, 4, 4, 7);
            this.m_CrsLabel.Name = "m_CrsLabel";
            this.m_CrsLabel.Size = new Size(159, 13);
            this.m_CrsLabel.TabIndex = 2;
            this.m_CrsLabel.Text = "Coordinate Reference System";
            //
            // m_SelectPredefinedCrsRadioButton
            //
            this.m_SelectPredefinedCrsRadioButton.AutoSize = true;
            this.tableLayoutPanel1.SetColumnSpan(this.m_SelectPredefinedCrsRadioButton, 5);
            this.m_SelectPredefinedCrsRadioButton.Location = new Point(9, 41);
            this.m_SelectPredefinedCrsRadioButton.Name = "m_SelectPredefinedCrsRadioButton";
            this.m_SelectPredefinedCrsRadioButton.Size = new Size(248, 17);
            this.m_SelectPredefinedCrsRadioButton.TabIndex = 9;
            this.m_SelectPredefinedCrsRadioButton.TabStop = true;
            this.m_SelectPredefinedCrsRadioButton.Text = "Select a published coordinate reference system";
            this.m_SelectPredefinedCrsRadioButton.UseVisualStyleBackColor = true;
            this.m_SelectPredefinedCrsRadioButton.CheckedChanged += new EventHandler(this.m_SelectPredefinedCrsRadioButton_CheckedChanged);
            //
            // m_FileComboBox
            //
            this.m_FileComboBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.tableLayoutPanel1.SetColumnSpan(this.m_FileComboBox, 3);
            this.m_FileComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.m_FileComboBox.Font = new Font("Courier New", 8F);
            this.m_FileComboBox.FormattingEnabled = true;
            this.m_FileComboBox.Location = new Point(41, 127);
            this.m_FileComboBox.MinimumSize = new Size(161, 0);
            this.m_FileComboBox.Name = "m_FileComboBox";
            this.m_FileComboBox.Size = new Size(412, 22);
            this.m_FileComboBox.TabIndex = 5;
            this.m_FileComboBox.SelectedIndexChanged += new EventHandler(this.m_FileComboBox_SelectedIndexChanged);
            this.m_FileComboBox.MouseHover += new EventHandler(this.m_FileComboBox_MouseHover);
            //
            // m_SelectFileRadioButton
            //
            this.m_SelectFileRadioButton.AutoSize = true;
            this.tableLayoutPanel1.SetColumnSpan(this.m_SelectFileRadioButton, 5);
            this.m_SelectFileRadioButton.Location = new Point(9, 97);
            this.m_SelectFileRadioButton.Name = "m_SelectFileRadioButton";
            this.m_SelectFileRadioButton.Size = new Size(265, 17);
            this.m_SelectFileRadioButton.TabIndex = 10;
            this.m_SelectFileRadioButton.TabStop = true;
            this.m_SelectFileRadioButton.Text = "Select a file defining a coordinate reference system";
            this.m_SelectFileRadioButton.UseVisualStyleBackColor = true;
            this.m_SelectFileRadioButton.CheckedChanged += new EventHandler(this.m_SelectFileRadioButton_CheckedChanged);
            //
            // m_PredefinedCrsComboBox
            //
            this.m_PredefinedCrsComboBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.tableLayoutPanel1.SetColumnSpan(this.m_PredefinedCrsComboBox, 3);
            this.m_PredefinedCrsComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.m_PredefinedCrsComboBox.Font = new Font("Courier New", 8F);
            this.m_PredefinedCrsComboBox.FormattingEnabled = true;
            this.m_PredefinedCrsComboBox.Location = new Point(41, 70);
            this.m_PredefinedCrsComboBox.MinimumSize = new Size(161, 0);
            this.m_PredefinedCrsComboBox.Name = "m_PredefinedCrsComboBox";
            this.m_PredefinedCrsComboBox.Size = new Size(412, 22);
            this.m_PredefinedCrsComboBox.TabIndex = 11;
            this.m_PredefinedCrsComboBox.SelectedIndexChanged += new EventHandler(this.m_PredefinedCrsComboBox_SelectedIndexChanged);
            this.m_PredefinedCrsComboBox.MouseHover += new EventHandler(this.m_PredefinedCrsComboBox_MouseHover);
            //
            // m_RemoveFileLabel
            //
            this.m_RemoveFileLabel.AutoSize = true;
            this.tableLayoutPanel1.SetColumnSpan(this.m_RemoveFileLabel, 2);
            this.m_RemoveFileLabel.Font = new Font("Segoe UI", 8.25F);
            this.m_RemoveFileLabel.ForeColor = Color.FromArgb(192, 0, 0);
            this.m_RemoveFileLabel.Location = new Point(40, 155);
            this.m_RemoveFileLabel.Margin = new Padding(2, 4, 2, 0);
            this.m_RemoveFileLabel.Name = "m_RemoveFileLabel";
            this.m_RemoveFileLabel.Size = new Size(38, 13);
            this.m_RemoveFileLabel.TabIndex = 7;
            this.m_RemoveFileLabel.Text = "label2";
            this.m_RemoveFileLabel.TextAlign = ContentAlignment.MiddleLeft;
            //
            // m_BrowsePredefinedCrsButton
            //
            this.m_BrowsePredefinedCrsButton.BackColor = SystemColors.ControlLight;
            this.m_BrowsePredefinedCrsButton.Font = new Font("Segoe UI", 8.25F);
            this.m_BrowsePredefinedCrsButton.Location = new Point(458, 69);
            this.m_BrowsePredefinedCrsButton.Margin = new Padding(2, 2, 2, 0);
            this.m_BrowsePredefinedCrsButton.Name = "m_BrowsePredefinedCrsButton";
            this.m_BrowsePredefinedCrsButton.Size = new Size(76, 24);
            this.m_BrowsePredefinedCrsButton.TabIndex = 12;
            this.m_BrowsePredefinedCrsButton.Text = "Browse";
            this.m_BrowsePredefinedCrsButton.UseVisualStyleBackColor = false;
            this.m_BrowsePredefinedCrsButton.Click += new EventHandler(this.m_BrowsePredefinedCrsButton_Click);
            //
            // m_BrowseFileButton
            //
            this.m_BrowseFileButton.BackColor = SystemColors.ControlLight;
            this.m_BrowseFileButton.Font = new Font("Segoe UI", 8.25F);
            this.m_BrowseFileButton.Location = new Point(458, 126);
            this.m_BrowseFileButton.Margin = new Padding(2, 2, 2, 0);
            this.m_BrowseFileButton.Name = "m_BrowseFileButton";
            this.m_BrowseFileButton.Size = new Size(76, 24);
            this.m_BrowseFileButton.TabIndex = 6;
            this.m_BrowseFileButton.Text = "Browse";
            this.m_BrowseFileButton.UseVisualStyleBackColor = false;
            this.m_BrowseFileButton.Click += new EventHandler(this.m_BrowseFileButton_Click);
            //
            // m_RemoveFileButton
            //
            this.m_RemoveFileButton.AutoSize = true;
            this.m_RemoveFileButton.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.m_RemoveFileButton.Font = new Font("Segoe UI", 8.25F);
            this.m_RemoveFileButton.Location = new Point(378, 152);
            this.m_RemoveFileButton.Margin = new Padding(2, 1, 2, 0);
            this.m_RemoveFileButton.Name = "m_RemoveFileButton";
            this.m_RemoveFileButton.Size = new Size(76, 23);
            this.m_RemoveFileButton.TabIndex = 8;
            this.m_RemoveFileButton.Text = "Remove Text";
            this.m_RemoveFileButton.UseVisualStyleBackColor = true;
            this.m_RemoveFileButton.Click += new EventHandler(this.m_RemoveFileButton_Click);
            //
            // m_CrsPropertiesLabel
            //
            this.m_CrsPropertiesLabel.AutoSize = true;
            this.m_CrsPropertiesLabel.BackColor = Color.Transparent;
            this.tableLayoutPanel1.SetColumnSpan(this.m_CrsPropertiesLabel, 3);
            this.m_CrsPropertiesLabel.Font = new Font("Segoe UI", 8.25F, FontStyle.Bold);
            this.m_CrsPropertiesLabel.Location = new Point(10, 185);
            this.m_CrsPropertiesLabel.Margin = new Padding(4, 10, 4, 7);
            this.m_CrsPropertiesLabel.Name = "m_CrsPropertiesLabel";
            this.m_CrsPropertiesLabel.Size = new Size(83, 13);
            this.m_CrsPropertiesLabel.TabIndex = 13;
            this.m_CrsPropertiesLabel.Text = "CRS Properties";
            //
            // m_ProjectionLabel
            //
            this.m_ProjectionLabel.AutoSize = true;
            this.m_ProjectionLabel.Location = new Point(41, 213);
            this.m_ProjectionLabel.Margin = new Padding(3, 5, 3, 0);
            this.m_ProjectionLabel.Name = "m_ProjectionLabel";
            this.m_ProjectionLabel.Size = new Size(57, 13);
            this.m_ProjectionLabel.TabIndex = 14;
            this.m_ProjectionLabel.Text = "Projection:";
            //
            // m_HorCoordSysTextBox
            //
            this.tableLayoutPanel1.SetColumnSpan(this.m_HorCoordSysTextBox, 2);
            this.m_HorCoordSysTextBox.Dock = DockStyle.Fill;
            this.m_HorCoordSysTextBox.Location = new Point(141, 211);
            this.m_HorCoordSysTextBox.Name = "m_HorCoordSysTextBox";
            this.m_HorCoordSysTextBox.Size = new Size(312, 20);
            this.m_HorCoordSysTextBox.TabIndex = 15;
            //
            // m_VerCoordSysTextBox
            //
            this.tableLayoutPanel1.SetColumnSpan(this.m_VerCoordSysTextBox, 2);
            this.m_VerCoordSysTextBox.Dock = DockStyle.Fill;
            this.m_VerCoordSysTextBox.Location = new Point(141, 238);
            this.m_VerCoordSysTextBox.Name = "m_VerCoordSysTextBox";
            this.m_VerCoordSysTextBox.Size = new Size(312, 20);
            this.m_VerCoordSysTextBox.TabIndex = 16;
            //
            // m_UnitComboBox
            //
            this.tableLayoutPanel1.SetColumnSpan(this.m_UnitComboBox, 2);
            this.m_UnitComboBox.Dock = DockStyle.Fill;
            this.m_UnitComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.m_UnitComboBox.Font = new Font("Courier New", 8F);
            this.m_UnitComboBox.FormattingEnabled = true;
            this.m_UnitComboBox.Location = new Point(141, 265);
            this.m_UnitComboBox.MinimumSize = new Size(161, 0);
            this.m_UnitComboBox.Name = "m_UnitComboBox";
            this.m_UnitComboBox.Size = new Size(312, 22);
            this.m_UnitComboBox.TabIndex = 17;
            this.m_UnitComboBox.SelectedIndexChanged += new EventHandler(this.m_UnitComboBox_SelectedIndexChanged);
            //
            // m_VerticalLabel
            //
            this.m_VerticalLabel.AutoSize = true;
            this.m_VerticalLabel.Location = new Point(41, 240);
            this.m_VerticalLabel.Margin = new Padding(3, 5, 3, 0);
            this.m_VerticalLabel.Name = "m_VerticalLabel";
            this.m_VerticalLabel.Size = new Size(45, 13);
            this.m_VerticalLabel.TabIndex = 18;
            this.m_VerticalLabel.Text = "Vertical:";
            //
            // m_ErrorProvider
            //
            this.m_ErrorProvider.ContainerControl = this;
            //
            // CrsTglUserControl
            //
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Margin = new Padding(4);
            this.Name = "CrsTglUserControl";
            this.Size = new Size(542, 323);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((ISupportInitialize)this.m_ErrorProvider).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
