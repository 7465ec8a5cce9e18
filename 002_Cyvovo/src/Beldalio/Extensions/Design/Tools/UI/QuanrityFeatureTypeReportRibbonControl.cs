/*
 * Builds a ribbon panel with three rows, Count, Length and Area, and keeps each row's chosen item
 * in the matching feature type id list of QuantityTakeoffBaseOptions. The constructor lays out the
 * rows once and stores each row's checkbox and searchable combo in a dictionary keyed by report
 * name, which every handler looks up. Each time the tool is activated, PopulateUI fills every
 * combo with the file names in the options' TemplatePath and unchecks every checkbox. A checkbox
 * turns its combo on or off and empties its id list when unchecked. Picking a combo item replaces
 * that list with the item's Tag. A shared m_Updating flag makes a handler return at once while
 * another handler is still running.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Cyvovo.Core.Actions;
using Cyvovo.Core.Log;
using Cyvovo.Core.Tools;
using Cyvovo.Core.UI;
using Cyvovo.Beldalio.Core;
using log4net;
using Cyvovo.Beldalio.Extensions.Design.Properties;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Extensions.Design.Tools;
using ConfigurationResources = Cyvovo.Novapoint.Core.ConfigurationResources;


namespace Cyvovo.Beldalio.Extensions.Design.Tools.UI
{
    /// <summary>
    /// Ribbon options control for the Count, Length and Area reports of QuantityTakeoffBaseOptions
    /// </summary>
    public class QuanrityFeatureTypeReportRibbonControl : RibbonToolOptionsControl
    {
        /// <summary>
        /// Set from the options' current model on each PopulateUI call.
        /// </summary>
        private QuadriModel m_qm;
        /// <summary>
        /// Guard shared by all six change handlers; each sets it on entry and clears it in a
        /// finally block, so an exception cannot leave it stuck at true and silence later events.
        /// </summary>
        private bool m_Updating = false;
        private static ILog m_Log;
        private static IUserLog m_UserLog;
        /// <summary>
        /// Pairs one report's checkbox with its combo. Because this is a struct, copies taken from
        /// the dictionary point to the same control objects, so changing a control through a copy
        /// changes the one on screen.
        /// </summary>
        private struct UiFeatureTypeReport
        {
            public UiRibbonCheckbox EnableSelectFeatureTypeCheckbox { get; set; }
            public UiRibbonSearchableCombo FeatureTypesComboBox { get; set; }
        }

        /// <summary>
        /// Keyed by the report name strings below; the handlers find their row only through these
        /// keys.
        /// </summary>
        private Dictionary<string, UiFeatureTypeReport> m_UiFeatureTypeReports = new Dictionary<string, UiFeatureTypeReport>();

        //ReportNames
        private string m_CountReportName = "Count";
        private string m_LengthReportName = "Length";
        private string m_AreaReportName = "Area";

        public QuanrityFeatureTypeReportRibbonControl() : base()
        {

            this.RibbonChunkItem = new UiRibbonChunk("");
            UiStripLayout mainStrip = new UiStripLayout
            {
                LayoutDirection = UiLayoutDirection.Vertical,
                ItemSpacing = 1,
                Padding = Padding.Empty,
                Margin = Padding.Empty,
                ItemJustification = UiItemJustification.Default
            };
            // Rows are stacked top to bottom in this vertical strip; CreateReportRibbons adds one
            // horizontal strip per report.
            this.RibbonChunkItem = mainStrip;

            CreateReportRibbons(mainStrip);
        }

        private void CreateReportRibbons(UiStripLayout mainStrip)
        {
            // Left padding, in pixels, applied to each checkbox so the three rows line up.
            const int headerWidth = 45;

            // The call order sets the row order on screen: Count first, then Length, then Area.
            UiFeatureTypeReport uiCountFeatureTypeReport = CreateUiFeatureTypeReport(m_CountReportName, headerWidth, ref mainStrip);
            UiFeatureTypeReport uiLengthFeatureTypeReport = CreateUiFeatureTypeReport(m_LengthReportName, headerWidth, ref mainStrip);
            UiFeatureTypeReport uiAreaFeatureTypeReport = CreateUiFeatureTypeReport(m_AreaReportName, headerWidth, ref mainStrip);

            // Add throws on a duplicate key, so each report name must differ from the other two.
            m_UiFeatureTypeReports.Add(m_CountReportName, uiCountFeatureTypeReport);
            m_UiFeatureTypeReports.Add(m_LengthReportName, uiLengthFeatureTypeReport);
            m_UiFeatureTypeReports.Add(m_AreaReportName, uiAreaFeatureTypeReport);

            // Each row gets its own pair of handlers; they differ only in the report name they
            // look up and the option list they write.
            uiCountFeatureTypeReport.EnableSelectFeatureTypeCheckbox.Changed += CountFeatureTypeCheckboxChanged;
            uiCountFeatureTypeReport.FeatureTypesComboBox.SelectedItemChanged += CountFeatureTypeItemChanged;

            uiLengthFeatureTypeReport.EnableSelectFeatureTypeCheckbox.Changed += LengthFeatureTypeCheckboxChanged;
            uiLengthFeatureTypeReport.FeatureTypesComboBox.SelectedItemChanged += LengthFeatureTypeItemChanged;

            uiAreaFeatureTypeReport.EnableSelectFeatureTypeCheckbox.Changed += AreaFeatureTypeCheckboxChanged;
            uiAreaFeatureTypeReport.FeatureTypesComboBox.SelectedItemChanged += AreaFeatureTypeItemChanged;
        }

        /// <summary>
        /// Returns a struct whose checkbox and combo are both created here and whose strip has
        /// already been appended to mainStrip.
        /// </summary>
        private UiFeatureTypeReport CreateUiFeatureTypeReport(string reportName, int captionWidth, ref UiStripLayout mainStrip)
        {
            UiFeatureTypeReport uiFeatureTypeReport = new UiFeatureTypeReport();

            // The struct's members are properties, which C# cannot pass by ref, so they are copied
            // into locals, filled by the callee, then written back.
            var checkbox = uiFeatureTypeReport.EnableSelectFeatureTypeCheckbox;
            var comboBox = uiFeatureTypeReport.FeatureTypesComboBox;

            // The checkbox and combo are null at this point, so the callee creates both.
            var selectFeatureTypeStrip = CreateSelectFeatureTypeStrip(reportName, ref checkbox, ref comboBox, captionWidth);
            mainStrip.RibbonChunkItems.Add(selectFeatureTypeStrip);

            uiFeatureTypeReport.EnableSelectFeatureTypeCheckbox = checkbox;
            uiFeatureTypeReport.FeatureTypesComboBox = comboBox;

            return uiFeatureTypeReport;
        }

        /// <summary>
        /// Creates one horizontal row: a checkbox captioned with the report name, followed by a 220
        /// by 18 searchable combo. Both controls are handed back through the ref parameters.
        /// </summary>
        private UiStripLayout CreateSelectFeatureTypeStrip(string groupdName, ref UiRibbonCheckbox checkbox, ref UiRibbonSearchableCombo featureTypesComboBox, int captionWidth)
        {
            UiStripLayout selectFeatureTypeStrip = new UiStripLayout { LayoutDirection = UiLayoutDirection.Horizontal, ItemSpacing = 1 };

            // Replaces whatever checkbox was passed in; the tooltip is the same for every row.
            checkbox = new UiRibbonCheckbox(groupdName)
            {
                Padding = new Padding(captionWidth, 0, 0, 0),
                SuperToolTip = new SuperToolTip("Select FeatureType", "")
            };

            selectFeatureTypeStrip.RibbonChunkItems.Add(checkbox);

            // A combo passed in is reused and only restyled. From CreateUiFeatureTypeReport it is
            // always null, so a new combo is created under a new GUID name.
            if (featureTypesComboBox == null)
                featureTypesComboBox = new UiRibbonSearchableCombo(Guid.NewGuid().ToString());

            featureTypesComboBox.DisplaySize = new Size(220, 18);
            featureTypesComboBox.UseGrouping = true;
            featureTypesComboBox.Padding = Padding.Empty;
            // The combo starts enabled only if the new checkbox starts checked; after that the
            // checkbox handlers keep the two in step.
            featureTypesComboBox.Enabled = checkbox.Checked;

            selectFeatureTypeStrip.RibbonChunkItems.Add(featureTypesComboBox);
            return selectFeatureTypeStrip;
        }


        /// <summary>
        /// Copies the project's feature types into a new list and sorts it by name, ignoring case
        /// under the current culture, so "bridge" sorts before "Road".
        /// </summary>
        private List<QuadriFeatureTypeItem> GetFeatureTypeItems(QuadriModel model)
        {
            List<QuadriFeatureTypeItem> ftList = model.Project.FeatureTypes.Values.ToList();
            // An empty list is returned unsorted and unchanged.
            if (ftList.Count > 0)
                ftList.Sort((x, y) => string.Compare(x.Name, y.Name, StringComparison.CurrentCultureIgnoreCase));
            return ftList;
        }

        /// <summary>
        /// Refills the combo from ftList. A null combo is skipped before the list is read.
        /// </summary>
        private void SetupFeatureTypeComboBox(UiRibbonSearchableCombo combobox, List<QuadriFeatureTypeItem> ftList)
        {
            if (combobox == null) return;
            combobox.DropDownItems.Clear();
            const int maxGroupItems = 5;
            // Above five feature types the list is grouped. Each type is added once per group it
            // belongs to, so with six types, one of them in groups A and B, that type appears
            // under both headings.
            if (ftList.Count > maxGroupItems)
            {
                Dictionary<QuadriFeatureTypeGroup, List<QuadriFeatureTypeItem>> ftGroups =
                    new Dictionary<QuadriFeatureTypeGroup, List<QuadriFeatureTypeItem>>();
                foreach (QuadriFeatureTypeItem ft in ftList)
                {
                    // A type with no groups adds nothing to the dictionary, so it does not appear
                    // in the grouped list.
                    foreach (QuadriFeatureTypeGroup ftGroup in ft.Groups)
                    {
                        List<QuadriFeatureTypeItem> ftGroupItems;
                        if (ftGroups.TryGetValue(ftGroup, out ftGroupItems))
                        {
                            ftGroupItems.Add(ft);
                        }
                        else
                        {
                            ftGroups[ftGroup] = new List<QuadriFeatureTypeItem> { ft };
                        }
                    }
                }
                foreach (KeyValuePair<QuadriFeatureTypeGroup, List<QuadriFeatureTypeItem>> ftGroup in ftGroups)
                {
                    foreach (QuadriFeatureTypeItem ft in ftGroup.Value)
                    {
                        combobox.DropDownItems.Add(new ComboItem(ft, new UiRibbonSearchableCombo.ComboItemGroup(ftGroup.Key.Name, 0)));
                    }
                }
                combobox.UseGrouping = true;
            }
            else
            {
                // Five or fewer types all share one group, and grouping is switched off.
                UiRibbonSearchableCombo.ComboItemGroup allFt = new UiRibbonSearchableCombo.ComboItemGroup("AllFeatureTypes", 0);

                foreach (QuadriFeatureTypeItem ft in ftList)
                {
                    combobox.DropDownItems.Add(new ComboItem(ft, allFt));
                }
                combobox.UseGrouping = false;
            }
        }

        /// <summary>
        /// The UI is refilled on every activation, so template files added since the last
        /// activation show up, and all checkboxes start unchecked.
        /// </summary>
        public override void OnToolActivated()
        {
            base.OnToolActivated();
            PopulateUI();
        }

        public override void OnToolDeactivated()
        {
            base.OnToolDeactivated();
        }

        /// <summary>
        /// Reads the current model and its sorted feature types, then refills every combo with
        /// template file names.
        /// </summary>
        private void PopulateUI()
        {
            m_qm = this.Options.CurrentModel;
            List<QuadriFeatureTypeItem> ftList = GetFeatureTypeItems(m_qm);

            foreach (KeyValuePair<string, UiFeatureTypeReport> ft in m_UiFeatureTypeReports)
            {
                // Every row's combo gets the same template file list.
                SetupTemplateFileNameComboBox(ft.Value.FeatureTypesComboBox);
            }

            foreach (KeyValuePair<string, UiFeatureTypeReport> ft in m_UiFeatureTypeReports)
            {
                // Runs after the combos are filled, so each row ends up unchecked.
                ft.Value.EnableSelectFeatureTypeCheckbox.Checked = false;
            }
        }


        /// <summary>
        /// The options type this control handles; the Options property below casts to the same
        /// type.
        /// </summary>
        public override Type ToolOptionsType
        {
            get
            {
                return typeof(QuantityTakeoffBaseOptions);
            }
        }

        /// <summary>
        /// Hides the base property with a typed view. The getter's cast throws InvalidCastException
        /// if the base options are of another type.
        /// </summary>
        public new QuantityTakeoffBaseOptions Options
        {
            get
            {
                return (QuantityTakeoffBaseOptions)base.Options;
            }
            set
            {
                base.Options = value;
            }
        }

        protected override void OnOptionsSet(ToolOptions options)
        {
            base.OnOptionsSet(options);
        }

        /// <summary>
        /// Handles a new selection in the Count combo by writing the selected item's Tag into
        /// ReportCountFeatureTypeIds.
        /// </summary>
        private void CountFeatureTypeItemChanged(object sender, EventArgs e)
        {
            // Ignores the event while another handler holds the guard.
            if (m_Updating)
                return;

            m_Updating = true;

            try
            {
                QuantityTakeoffBaseOptions options = this.Options;
                if (m_UiFeatureTypeReports.ContainsKey(m_CountReportName))
                {
                    UiFeatureTypeReport uiFeatureTypeReport = m_UiFeatureTypeReports[m_CountReportName];
                    // The Tag is unboxed straight to int, so the selected item's Tag must be a
                    // boxed int, and a selection must exist.
                    int tag = (int)uiFeatureTypeReport.FeatureTypesComboBox.SelectedItem.Tag;

                    // Clearing first means the list always ends up holding exactly one id, the
                    // latest pick.
                    options.ReportCountFeatureTypeIds.Clear();
                    options.ReportCountFeatureTypeIds.Add(tag);
                }
            }
            finally
            {
                m_Updating = false;
            }
        }

        /// <summary>
        /// Same steps as the Count handler, writing to ReportLengthFeatureTypeIds.
        /// </summary>
        private void LengthFeatureTypeItemChanged(object sender, EventArgs e)
        {
           if (m_Updating)
                return;

            m_Updating = true;

            try
            {
                QuantityTakeoffBaseOptions options = this.Options;

                if (m_UiFeatureTypeReports.ContainsKey(m_LengthReportName))
                {
                    UiFeatureTypeReport uiFeatureTypeReport = m_UiFeatureTypeReports[m_LengthReportName];
                    int tag = (int)uiFeatureTypeReport.FeatureTypesComboBox.SelectedItem.Tag;

                    options.ReportLengthFeatureTypeIds.Clear();
                    options.ReportLengthFeatureTypeIds.Add(tag);
                }
            }
            finally
            {
                m_Updating = false;
            }
        }

        /// <summary>
        /// Same steps as the Count handler, writing to ReportAreaFeatureTypeIds.
        /// </summary>
        private void AreaFeatureTypeItemChanged(object sender, EventArgs e)
        {
            if (m_Updating)
                return;

            m_Updating = true;

            try
            {
                QuantityTakeoffBaseOptions options = this.Options;

                if (m_UiFeatureTypeReports.ContainsKey(m_AreaReportName))
                {
                    UiFeatureTypeReport uiFeatureTypeReport = m_UiFeatureTypeReports[m_AreaReportName];
                    int tag = (int)uiFeatureTypeReport.FeatureTypesComboBox.SelectedItem.Tag;

                    options.ReportAreaFeatureTypeIds.Clear();
                    options.ReportAreaFeatureTypeIds.Add(tag);
                }
            }
            finally
            {
                m_Updating = false;
            }
        }

        /// <summary>
        /// Keeps the Count combo's enabled state equal to its checkbox.
        /// </summary>
        private void CountFeatureTypeCheckboxChanged(object sender, ActionChangedEventArgs e)
        {
            if (m_Updating)
                return;

            m_Updating = true;

            try
            {
                if (m_UiFeatureTypeReports.ContainsKey(m_CountReportName))
                {
                    var uiFeatureTypeReport = m_UiFeatureTypeReports[m_CountReportName];
                    // The checkbox state is read after the change, so the combo follows the new
                    // value.
                    uiFeatureTypeReport.FeatureTypesComboBox.Enabled = uiFeatureTypeReport.EnableSelectFeatureTypeCheckbox.Checked;

                    // Unchecking empties the id list, so a previous pick is dropped; checking
                    // leaves the list as it is until an item is chosen.
                    if (!uiFeatureTypeReport.EnableSelectFeatureTypeCheckbox.Checked)
                        this.Options.ReportCountFeatureTypeIds.Clear();
                }
            }
            finally
            {
                m_Updating = false;
            }
        }

        /// <summary>
        /// Same steps as the Count handler, for the Length row and ReportLengthFeatureTypeIds.
        /// </summary>
        private void LengthFeatureTypeCheckboxChanged(object sender, ActionChangedEventArgs e)
        {
            if (m_Updating)
                return;

            m_Updating = true;

            try
            {
                if (m_UiFeatureTypeReports.ContainsKey(m_LengthReportName))
                {
                    var uiFeatureTypeReport = m_UiFeatureTypeReports[m_LengthReportName];
                    uiFeatureTypeReport.FeatureTypesComboBox.Enabled = uiFeatureTypeReport.EnableSelectFeatureTypeCheckbox.Checked;

                    if (!uiFeatureTypeReport.EnableSelectFeatureTypeCheckbox.Checked)
                        this.Options.ReportLengthFeatureTypeIds.Clear();
                }
            }
            finally
            {
                m_Updating = false;
            }
        }

        /// <summary>
        /// Same steps as the Count handler, for the Area row and ReportAreaFeatureTypeIds.
        /// </summary>
        private void AreaFeatureTypeCheckboxChanged(object sender, ActionChangedEventArgs e)
        {
            if (m_Updating)
                return;

            m_Updating = true;

            try
            {
                if (m_UiFeatureTypeReports.ContainsKey(m_AreaReportName))
                {
                    var uiFeatureTypeReport = m_UiFeatureTypeReports[m_AreaReportName];
                    uiFeatureTypeReport.FeatureTypesComboBox.Enabled = uiFeatureTypeReport.EnableSelectFeatureTypeCheckbox.Checked;

                    if (!uiFeatureTypeReport.EnableSelectFeatureTypeCheckbox.Checked)
                        this.Options.ReportAreaFeatureTypeIds.Clear();
                }
            }
            finally
            {
                m_Updating = false;
            }
        }

        protected override void Options_Changed(object sender, EventArgs e)
        {
            base.Options_Changed(sender, e);
        }

        /// <summary>
        /// Combo entry for one feature type. Its Tag is the boxed int FeatureTypeId, and its text
        /// is the feature type's name.
        /// </summary>
        private class ComboItem : UiRibbonSearchableCombo.IComboItem
        {
            private readonly QuadriFeatureTypeItem m_FeatureTypeItem;
            private readonly UiRibbonSearchableCombo.ComboItemGroup m_Group;

            public ComboItem(QuadriFeatureTypeItem ftItem, UiRibbonSearchableCombo.ComboItemGroup group)
            {
                if (ftItem == null) throw new ArgumentNullException("ftItem");
                m_FeatureTypeItem = ftItem;
                m_Group = group;
            }

            public Image Icon
            {
                get { return ConfigurationResources.feature_group_16; }
            }

            public string Text
            {
                get { return m_FeatureTypeItem.Name; }
            }

            public string ToolTip
            {
                get
                {
                    string desc = m_FeatureTypeItem.Description;
                    // With a description, the tooltip is the name, a blank line, then the
                    // description; with a null or blank description, it is just the name.
                    return string.IsNullOrWhiteSpace(desc) ? m_FeatureTypeItem.Name : string.Format("{0}{1}{1}{2}", m_FeatureTypeItem.Name, Environment.NewLine, m_FeatureTypeItem.Description);
                }
            }

            public UiRibbonSearchableCombo.ComboItemGroup Group
            {
                get
                {
                    // Without an explicit group, the item falls back to the feature type's first
                    // group, or to null when it has none.
                    return m_Group ?? DefaultGroup;
                }
            }

            public object Tag
            {
                get
                {
                    return m_FeatureTypeItem.FeatureTypeId;
                }
            }

            /// <summary>
            /// Matches when filterText occurs anywhere in the item text or group text, ignoring
            /// case; for example, "road" matches "Main Road".
            /// </summary>
            public bool MatchFilter(string filterText)
            {
                // A null, empty or whitespace filter matches every item.
                if (string.IsNullOrWhiteSpace(filterText))
                    return true;

                bool result = (Text ?? string.Empty).IndexOf(filterText, StringComparison.InvariantCultureIgnoreCase) >= 0;
                if (!result)
                {
                    UiRibbonSearchableCombo.ComboItemGroup group = this.Group;
                    // The group text is checked only when the item text does not match.
                    if (group != null) result = group.GroupText.IndexOf(filterText, StringComparison.InvariantCultureIgnoreCase) >= 0;
                }

                return result;
            }

            public int FeatureTypeId
            {
                get { return m_FeatureTypeItem.FeatureTypeId; }
            }

            private UiRibbonSearchableCombo.ComboItemGroup DefaultGroup
            {
                get
                {
                    QuadriFeatureTypeGroup ftGroup = m_FeatureTypeItem.Groups.FirstOrDefault();
                    // The fallback group gets level 1, while explicit groups from
                    // SetupFeatureTypeComboBox use 0.
                    return ftGroup != null ? new UiRibbonSearchableCombo.ComboItemGroup(ftGroup.Name, 1) : null;
                }
            }
        }

        /// <summary>
        /// Combo entry for a single string, which serves as its Tag, text and tooltip, with no
        /// group.
        /// </summary>
        private class TextComboItem : UiRibbonSearchableCombo.IComboItem
        {
            string _text = "";
            public TextComboItem(string text)
            {
                _text = text;
            }

            public UiRibbonSearchableCombo.ComboItemGroup Group
            {
                get { return null; }
            }

            public Image Icon
            {
                get { return ConfigurationResources.feature_group_16; }
            }

            public object Tag
            {
                get { return _text; }
            }

            public string Text
            {
                get { return _text; }
            }

            public string ToolTip
            {
                get { return _text; }
            }

            public bool MatchFilter(string filterText)
            {
                // Matches only when the filter equals the whole text, case included; "a" does not
                // match "a.xlsx".
                return _text == filterText;
            }
        }

        /// <summary>
        /// Just add logging
        /// </summary>
#region Just add logging
        private static ILog Log
        {
            get
            {
                // Created on first access and cached in the static field. GetCurrentMethod inside
                // this getter returns a method declared on this class, so the logger is named
                // after it.
                return m_Log ?? (m_Log = LogManager.GetLogger((MethodBase.GetCurrentMethod().DeclaringType)));
            }
        }

        private static IUserLog UserLog
        {
            get
            {
                return m_UserLog ?? (m_UserLog = Cyvovo.Core.Application.ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType));
            }
        }
        #endregion

        /// <summary>
        /// Fills the combo with the bare names of the files directly in TemplatePath, for example
        /// "Quantities.xlsx" instead of its full path.
        /// </summary>
        private void SetupTemplateFileNameComboBox(UiRibbonSearchableCombo combobox)
        {
            // With a null combo or a missing folder, the combo keeps its current items.
            if (combobox == null || !Directory.Exists(this.Options.TemplatePath)) return;

            // Lists the files, not subfolders, of TemplatePath.
            string[] resultFileNames = Directory.GetFiles(this.Options.TemplatePath);

            // Old items are removed only after the folder is known to exist.
            combobox.DropDownItems.Clear();
            foreach (string FileName in resultFileNames)
            {
                combobox.DropDownItems.Add(new TextComboItem(System.IO.Path.GetFileName(FileName)));
                // This runs inside the loop, so an empty folder leaves the combo empty with its
                // previous UseGrouping value unchanged.
                combobox.UseGrouping = false;
            }
        }
    }
}
