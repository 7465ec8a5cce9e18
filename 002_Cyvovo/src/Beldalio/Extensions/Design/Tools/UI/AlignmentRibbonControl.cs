/*
 * Builds a two-row ribbon panel: an alignment picker above a row showing the chosen alignment's
 * start and end chainage, both bound to a QuantityTakeoffBaseOptions instance. When the tool is
 * activated, PopulateUI takes the model from the options, walks its task folder tree for alignment
 * tasks, and fills the grouped combo box. UpdateUI then selects the item whose tag matches the
 * options' AlignmentTaskId. Picking an item writes that id back to the options, asks the options
 * for the chainage range, and shows it. The m_Updating flag is shared between these paths so a
 * selection made in code does not re-enter the handler.
 */
namespace Cyvovo.Beldalio.Extensions.Design.Tools.UI
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Reflection;
    using System.Windows.Forms;
    using System.Windows.Forms.VisualStyles;

    using log4net;
    using Cyvovo.Core.Log;
    using Cyvovo.Core.Selection;
    using Cyvovo.Core.Tools;
    using Cyvovo.Core.UI;
    using Cyvovo.Core.UnitTransformation;
    using Cyvovo.Beldalio.Core;
    using Cyvovo.Beldalio.Extensions.Design.Properties;
    using RibbonResources = Cyvovo.Novapoint.Extensions.Design.Properties.RibbonResources;

    using Application = Cyvovo.Core.Application.ApplicationBase;
    using Cyvovo.Core.Actions;
    using Cyvovo.Core.Configuration;
    using System.Drawing;
    using Cyvovo.Novapoint.Core.IO.TaskSerializers;
    using Cyvovo.Novapoint.Extensions.Design.Tools.UI;
    using Cyvovo.Novapoint.Core;
    using Cyvovo.Novapoint.Extensions.Design.Tools;

    /// <summary>
    /// A ribbon control for selecting the alignment and showing its chainage range for tools.
    /// </summary>
    public class AlignmentRibbonControl : RibbonToolOptionsControl
    {
        #region Private Fields

        /// <summary>Task type id of alignment tasks</summary>
        private static int AlignmentTaskTypeId = 11375315;

        /// <summary>List of all possible alignments for the combo box</summary>
        private List<AlignmentElement> m_AlignmentElements;

        /// <summary>The combo box for selecting the alignment</summary>
        private UiRibbonSearchableCombo m_PossibleAlignmentsComboBox;

        /// <summary>
        /// >Flag to protect against recursions
        /// <p/>
        /// This allows for disabling updating
        /// </summary>
        private bool m_Updating = false;

        /// <summary>
        /// Shows the start chainage; its text is overwritten with the formatted value once a range
        /// is available.
        /// </summary>
        private UiRibbonLabel m_distanceStartLabel;

        /// <summary>
        /// Shows the end chainage; like the start label, it gets its value text from the selection
        /// handler.
        /// </summary>
        private UiRibbonLabel m_distanceEndLabel;

        /// <summary>The current model opened in Beldalio</summary>
        private QuadriModel m_qm;

        /// <summary>
        /// Backing field for the lazily created Log property.
        /// </summary>
        private static ILog m_Log;

        /// <summary>
        /// Backing field for the lazily created UserLog property.
        /// </summary>
        private static IUserLog m_UserLog;

        #endregion
        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="AlignmentRibbonControl"/> class.
        /// </summary>
        public AlignmentRibbonControl()
        {
            // The root item is a vertical strip, so the alignment row added first sits above the
            // chainage row added second.
            this.RibbonChunkItem = new UiStripLayout
            {
                LayoutDirection = UiLayoutDirection.Vertical,
                ItemSpacing = 1,
                Padding = Padding.Empty,
                Margin = Padding.Empty,
                ItemJustification = UiItemJustification.Near
            };

            // The order of these two calls sets the order of the rows, because each call appends
            // its row to the root strip.
            this.InitializeAlignmentUI();
            this.InitializeDistanceUI();
        }

        /// <summary>
        /// Initializes the ui's children.
        /// </summary>
        private void InitializeAlignmentUI()
        {
            // The inner vertical strip stacks the caption above the combo box.
            var overarchingUiStripLayout = new UiStripLayout
            {
                LayoutDirection = UiLayoutDirection.Vertical,
                ItemSpacing = 2,
                ItemJustification = UiItemJustification.Near
            };


            var alignmentLabel = new UiRibbonLabel(RibbonResources.VolumeAlignmentLabel)
            {
                TextSpace = 45,
                SuperToolTip = new SuperToolTip(RibbonResources.VolumeSegmantationRibbonControl_AlignmentTooltip, RibbonResources.VolumeSegmantationRibbonControl_AlignmentDescription)
            };

            // A fresh Guid string is used as the combo's id, so each control instance gets its own
            // id.
            this.m_PossibleAlignmentsComboBox = new UiRibbonSearchableCombo(Guid.NewGuid().ToString())
            {
                DisplaySize = new Size(220, 20),
                UseGrouping = true,
                Padding = Padding.Empty,
            };

            // Only this event links the combo back to the options; all other selection changes go
            // through UpdateUI.
            m_PossibleAlignmentsComboBox.SelectedItemChanged += ReferenceAlignmentComboBox_SelectedItemChanged;
            overarchingUiStripLayout.RibbonChunkItems.Add(alignmentLabel);
            overarchingUiStripLayout.RibbonChunkItems.Add(m_PossibleAlignmentsComboBox);

            ((UiStripLayout)this.RibbonChunkItem).RibbonChunkItems.Add(overarchingUiStripLayout);
        }

        /// <summary>
        /// Initializes the ui's children.
        /// </summary>
        private void InitializeDistanceUI()
        {
            // The chainage row is horizontal and alternates a title label with a value label:
            // start title, start value, end title, end value.
            var overarchingUiStripLayout = new UiStripLayout
            {
                LayoutDirection = UiLayoutDirection.Horizontal,
                ItemSpacing = 3
            };

            var distanceStartTitleLabel = new UiRibbonLabel(RibbonResources.RoadTool_PrimaryLineChunkStartChainageLabel)
            {
                TextSpace = 11,
                SuperToolTip = new SuperToolTip(RibbonResources.VolumeSegmantationRibbonControl_StartChainageTooltip, RibbonResources.VolumeSegmantationRibbonControl_StartChainageDescription)

            };

            this.m_distanceStartLabel = new UiRibbonLabel(RibbonResources.RoadTool_PrimaryLineChunkStartChainageLabel)
            {
                TextSpace = 11,
                SuperToolTip = new SuperToolTip(RibbonResources.VolumeSegmantationRibbonControl_StartChainageTooltip, RibbonResources.VolumeSegmantationRibbonControl_StartChainageDescription)

            };

            var distanceEndTitleLabel = new UiRibbonLabel(RibbonResources.RoadTool_PrimaryLineChunkEndChainageLabel)
            {
                TextSpace = 11,
                SuperToolTip = new SuperToolTip(RibbonResources.VolumeSegmantationRibbonControl_EndChainageTooltip, RibbonResources.VolumeSegmantationRibbonControl_EndChainageDescription)
            };

            this.m_distanceEndLabel = new UiRibbonLabel(RibbonResources.RoadTool_PrimaryLineChunkStartChainageLabel)
            {
                TextSpace = 11,
                SuperToolTip = new SuperToolTip(RibbonResources.VolumeSegmantationRibbonControl_StartChainageTooltip, RibbonResources.VolumeSegmantationRibbonControl_StartChainageDescription)

            };

            overarchingUiStripLayout.RibbonChunkItems.Add(distanceStartTitleLabel);
            overarchingUiStripLayout.RibbonChunkItems.Add(m_distanceStartLabel);
            overarchingUiStripLayout.RibbonChunkItems.Add(distanceEndTitleLabel);
            overarchingUiStripLayout.RibbonChunkItems.Add(m_distanceEndLabel);
            ((UiStripLayout)this.RibbonChunkItem).RibbonChunkItems.Add(overarchingUiStripLayout);
        }

        #endregion
        #region Properties

        /// <summary>
        /// Gets the <see cref="Type"/> of the <see cref="ToolOptions"/> expected by the <see cref="RibbonToolOptionsControl"/>.
        /// </summary>
        public override Type ToolOptionsType
        {
            // Declares which options type this control expects, and the Options property below
            // casts to that same type.
            get { return typeof(QuantityTakeoffBaseOptions); }
        }

        /// <summary>
        /// Gets or sets the options.
        /// </summary>
        /// <value>The options.</value>
        public new QuantityTakeoffBaseOptions Options
        {
            get
            {
                // The cast assumes that the options assigned to the base class are a
                // QuantityTakeoffBaseOptions, as ToolOptionsType declares.
                return (QuantityTakeoffBaseOptions)base.Options;
            }

            set
            {
                base.Options = value;
            }
        }

        /// <summary>
        /// Gets a static instance of the logger.
        /// </summary>
        private static ILog Log
        {
            // Created on first use; GetCurrentMethod inside the getter resolves to this class, so
            // the logger is named after AlignmentRibbonControl.
            get { return m_Log ?? (m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType)); }
        }

        /// <summary>
        /// Gets a static instance of the user log.
        /// </summary>
        private static IUserLog UserLog
        {
            // Same lazy pattern as Log, but it uses the application's user logger for this class.
            get { return m_UserLog ?? (m_UserLog = Application.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType)); }
        }
        #endregion
        #region Protected Methods

        // Called when a tool is activated to set the control to reflect how it is configured.
        /// <summary>
        /// Called when [tool activated].
        /// </summary>
        public override void OnToolActivated()
        {
            // Populating must come before UpdateUI, which only selects among items that already
            // exist in the combo.
            PopulateUI();
            UpdateUI();
        }

        /// <summary>
        /// Called when [tool deactivated].
        /// </summary>
        public override void OnToolDeactivated()
        {
            // Clears the combo's children and its selection. If this raises SelectedItemChanged,
            // the handler returns early on a null selection.
            this.m_PossibleAlignmentsComboBox.RibbonChunkItems.Clear();
            this.m_PossibleAlignmentsComboBox.SelectedItem = null;
        }

        /// <summary>
        /// Populates the list of alignments and the selected alignment
        /// </summary>
        private void PopulateUI()
        {
            // The model is cached here and read by InitAlignmentComboBox, so Options.CurrentModel
            // must be set before activation.
            m_qm = this.Options.CurrentModel;
            InitAlignmentComboBox();
        }

        /// <summary>
        /// Initializes the alignment combo box.
        /// </summary>
        private void InitAlignmentComboBox()
        {
            // Clearing first keeps repeated activations from stacking duplicate entries.
            this.m_PossibleAlignmentsComboBox.DropDownItems.Clear();
            var defaultGroup = new UiRibbonSearchableCombo.ComboItemGroup("", 0);
            ArrayList availableLinesList = new ArrayList();

            this.m_AlignmentElements = new List<AlignmentElement>();
            // Starts the recursive search at the model's task root with an empty heading, which
            // makes the root level use the "all alignments" heading.
            this.InitAlignmentTaskList(availableLinesList, this.m_qm.TaskRoot, "");

            // Sorts by task name, culture-aware and case-insensitive, so "bypass" and "Bypass"
            // sort side by side whatever folder they came from.
            this.m_AlignmentElements.Sort((x, y) => string.Compare(x.TaskTypeDef.Name, y.TaskTypeDef.Name, StringComparison.CurrentCultureIgnoreCase));

            foreach (var aE in m_AlignmentElements)
            {
                // Each element becomes one combo item under its folder heading group.
                this.m_PossibleAlignmentsComboBox.DropDownItems.Add(new ComboItem(aE.TaskTypeDef, aE.Group));
            }

            // With no stored id (0), the first sorted alignment is selected, and the handler then
            // writes its id to the options. With a stored id, the matching item is selected
            // instead. An empty list selects nothing.
            if (this.m_PossibleAlignmentsComboBox.DropDownItems.Count > 0 && this.Options.AlignmentTaskId == 0)
                this.m_PossibleAlignmentsComboBox.SelectedItem = this.m_PossibleAlignmentsComboBox.DropDownItems[0];
            else if (this.m_PossibleAlignmentsComboBox.DropDownItems.Count > 0 && this.Options.AlignmentTaskId != 0)
                this.SetTheSelectedAligmentComboBoxItem();
        }

        /// <summary>
        /// Sets the selected alignment in the combobox
        /// </summary>
        private void SetTheSelectedAligmentComboBoxItem()
        {
            // Each item's Tag is read as the int task id. The loop does not break, so if ids
            // repeat the last match wins. If nothing matches, the current selection is left as it
            // is.
            foreach (var item in this.m_PossibleAlignmentsComboBox.DropDownItems)
                if ((int)item.Tag == this.Options.AlignmentTaskId)
                    this.m_PossibleAlignmentsComboBox.SelectedItem = item;
        }

        /// <summary>
        /// IInit the list of alignments
        /// </summary>
        /// <param name="roadTaskList">The empty road task list.</param>
        /// <param name="taskFolder">The current task folder.</param>
        /// <param name="heading">The heading title of subfolder name</param>
        private void InitAlignmentTaskList(ArrayList roadTaskList, ITaskFolder taskFolder, string heading)
        {
            // The folder's own name is always replaced on the next lines: by the "all alignments"
            // resource for an empty heading, otherwise by the inherited heading.
            string thisHeading = taskFolder.ToString();
            if (string.IsNullOrEmpty(heading)) thisHeading = Cyvovo.Novapoint.Extensions.Design.Properties.RibbonResources.DropDownHeadingAllAlignments;
            else thisHeading = heading;

            // Each sub task type is checked both as a task definition and as a folder, so one
            // object can be listed and also searched into.
            foreach (ITaskType taskType in taskFolder.SubTaskTypes)
            {
                // Only QuadriTaskDefinition entries can become alignments.
                if (taskType is QuadriTaskDefinition taskTypeDef)
                {
                    // A definition inside a QuadriTaskFolder takes its heading from that folder's
                    // path. The new heading stays in effect for later siblings and for sub-folders
                    // searched later in this loop.
                    if (taskTypeDef.ParentFolder is QuadriTaskFolder parent)
                    {
                        thisHeading = parent.Path;
                        // An empty path, or one starting with a backslash, falls back to the
                        // shared "all alignments" heading.
                        if (thisHeading.Length == 0 || thisHeading[0] == '\\')
                            thisHeading = Cyvovo.Novapoint.Extensions.Design.Properties.RibbonResources.DropDownHeadingAllAlignments;
                        else if (thisHeading.Length > 1)
                        {
                            // Otherwise the first character is dropped, for example "/Main"
                            // becomes "Main". A one-character path is kept unchanged.
                            thisHeading = thisHeading.Substring(1);
                        }
                    }
                    // A definition counts as an alignment when its type id equals the constant
                    // with either sign, or when its tag is "AlignmentDesign".
                    if ((taskTypeDef.TaskTypeID == AlignmentTaskTypeId || taskTypeDef.TaskTypeID == -AlignmentTaskTypeId) || taskTypeDef.TaskTypeTag == "AlignmentDesign")
                    {
                        // Fills the caller's list in step with m_AlignmentElements. Only
                        // m_AlignmentElements is used to build the combo.
                        roadTaskList.Add(new GeneralObjectItem(taskTypeDef.Name, taskTypeDef));
                        this.m_AlignmentElements.Add(new AlignmentElement(taskTypeDef, new UiRibbonSearchableCombo.ComboItemGroup(thisHeading, 0)));
                    }
                }

                // Recurses with the current heading, so a sub-folder without task definitions of
                // its own inherits its parent's group.
                if (taskType is ITaskFolder childTaskFolder)
                {
                    this.InitAlignmentTaskList(roadTaskList, childTaskFolder, thisHeading);
                }
            }
        }

        /// <summary>
        /// Called when the <see cref="ToolOptions"/> associated with the <see cref="RibbonToolOptionsControl"/> are set.
        /// </summary>
        protected override void OnOptionsSet(ToolOptions options)
        {
            // The base call runs first so that UpdateUI reads the newly assigned options.
            base.OnOptionsSet(options);
            this.UpdateUI();
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Handles when the selected alignment has changed.
        /// </summary>
        private void ReferenceAlignmentComboBox_SelectedItemChanged(object sender, EventArgs e)
        {
            // Selections set from UpdateUI or from initialisation can raise this event again while
            // the body is still running, and the flag makes those nested calls do nothing.
            if (this.m_Updating)
            {
                return;
            }

            // The finally block always resets the flag, including on the early return for a null
            // selection.
            this.m_Updating = true;
            try
            {
                QuantityTakeoffBaseOptions options = this.Options;
                var selectedItem = this.m_PossibleAlignmentsComboBox.SelectedItem;
                // A cleared selection leaves the options unchanged.
                if (selectedItem == null) return;
                if (selectedItem is ComboItem item)
                {
                    // The item tag is taken as the alignment task id, the same value UpdateUI
                    // compares against.
                    options.AlignmentTaskId = (int)item.Tag;
                }
                // The range is used only when exactly two values come back, start then end.
                // Otherwise the options and labels keep their previous chainage.
                var distanceRange = this.Options.GetStartAndEndChainage();
                if (distanceRange != null && distanceRange.Count == 2)
                {
                    this.Options.StartChainage = distanceRange[0];
                    this.Options.EndChainage = distanceRange[1];
                    // The value from Utilities.Raise is formatted with three decimals, so a result
                    // of 12.3456 shows as "12.346".
                    this.m_distanceStartLabel.Text = $"{Utilities.Raise(this.Options.StartChainage, 4):0.000}";
                    this.m_distanceEndLabel.Text = $"{Utilities.Raise(this.Options.EndChainage, 4):0.000}";
                }
            }
            finally
            {
                this.m_Updating = false;
            }
        }

        /// <summary>
        /// Called when values within the options change
        /// </summary>
        protected override void Options_Changed(object sender, EventArgs e)
        {
            // The base handler runs first, then the combo is refreshed from the new option values.
            base.Options_Changed(sender, e);

            var refId = Options.AlignmentTaskId;

            // The combo is rebuilt only when a model is cached and the combo is empty, for example
            // after deactivation. A filled combo is kept, and only its selection is synced.
            if (m_qm != null && m_PossibleAlignmentsComboBox.DropDownItems != null && this.m_PossibleAlignmentsComboBox.DropDownItems.Count == 0) //Avoid reinit if options are same
                PopulateUI();
            // Runs even without a rebuild, so a changed AlignmentTaskId moves the combo selection.
            UpdateUI();
        }

        /// <summary>
        /// Selects the alignment in the combo box that corresponds to the alignment in the options.
        /// </summary>
        private void UpdateUI()
        {
            //Update the ref model combobox
            if (this.m_PossibleAlignmentsComboBox.DropDownItems != null && this.m_PossibleAlignmentsComboBox.DropDownItems.Count > 0)
            {
                // Unlike SetTheSelectedAligmentComboBoxItem, this stops at the first match and
                // clears the selection when nothing matches.
                bool foundItem = false;
                // An id of 0 usually matches no item, which leaves the combo with no selection.
                int thisRefId = Options.AlignmentTaskId;
                foreach (var item in this.m_PossibleAlignmentsComboBox.DropDownItems)
                {
                    // Items without a tag are skipped instead of being cast.
                    if(item.Tag != null && (int)item.Tag == thisRefId)
                    {
                        foundItem = true;
                        m_PossibleAlignmentsComboBox.SelectedItem = item;
                        break;
                    }
                }
                // Clearing the selection raises no options change, because the handler returns
                // early on null.
                if (!foundItem) m_PossibleAlignmentsComboBox.SelectedItem = null;
            }
        }
        #endregion
    }
}
