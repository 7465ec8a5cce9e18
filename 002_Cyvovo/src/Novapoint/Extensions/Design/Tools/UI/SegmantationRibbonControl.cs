/*
 * Provides a ribbon panel of tool options for segmentation: the user picks a reference alignment,
 * a start and end chainage and a step, and the panel reads and writes these on a
 * QuantityTakeoffBaseOptions object. On activation, PopulateUI fills the alignment list by walking
 * the model's task folders and fills the fixed step values; only then does UpdateUI copy the
 * option values into the controls, because selection depends on those lists. User edits flow the
 * other way: each handler reads its control and writes to Options, and start and end are clamped
 * to the chainage range the options report. All handlers share the m_Updating flag, so text they
 * set while handling an event does not re-enter another handler.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Cyvovo.Core.Actions;
using Cyvovo.Core.Application;
using Cyvovo.Core.Collections;
using Cyvovo.Core.Log;
using Cyvovo.Core.Tools;
using Cyvovo.Core.UI;
using Cyvovo.Novapoint.Core;
using log4net;
using Cyvovo.Novapoint.Extensions.Design.Properties;
using Cyvovo.Beldalio.Extensions.Design.Tools;

namespace Cyvovo.Novapoint.Extensions.Design.Tools.UI
{
    public class SegmantationRibbonControl : RibbonToolOptionsControl
    {
        /// <summary>
        /// A task definition counts as an alignment when its TaskTypeID equals this value or its
        /// negation. Definitions whose TaskTypeTag is "AlignmentDesign" also count.
        /// </summary>
        private static int AlignmentTaskTypeId = 11375315;
        /// <summary>
        /// Holds the alignment definitions found in the model, each paired with its drop-down
        /// group. It is rebuilt on every InitAlignmentComboBox call and sorted before the combo box
        /// is filled.
        /// </summary>
        private List<AlignmentElement> m_AlignmentElements;
        private readonly UiRibbonSearchableCombo m_PossibleAlignmentsComboBox;
        private UiRibbonComboBox m_distanceStartCombo;
        private UiRibbonComboBox m_distanceEndCombo;
        private UiRibbonCheckbox m_fullStretchCheckBox;
        private UiRibbonComboBox m_StepCombo;
        /// <summary>
        /// Raw text last typed into the start combo. The handler parses this text a second time for
        /// the range check.
        /// </summary>
        private string m_distanceStartNew;
        private string m_distanceEndNew;
        /// <summary>
        /// The model captured in PopulateUI; its TaskRoot is where the alignment search starts.
        /// </summary>
        private QuadriModel m_qm;
        /// <summary>
        /// Re-entrancy guard shared by all four handlers. A handler that changes a control's text
        /// while the flag is set makes the matching handler return at once. UpdateUI never sets the
        /// flag.
        /// </summary>
        private bool m_Updating = false;

        public SegmantationRibbonControl()
        {
            RibbonChunkItem = new UiRibbonChunk("");

            // Three horizontal rows are stacked vertically in this panel: the alignment picker,
            // the start and end chainage, and the step with the full-length checkbox.
            UiStripLayout layoutRibbonPanel = new UiStripLayout
            {
                LayoutDirection = UiLayoutDirection.Vertical,
                ItemSpacing = 1,
                Padding = Padding.Empty,
                Margin = Padding.Empty,
                ItemJustification = UiItemJustification.Left,
            };
            RibbonChunkItem = (UiRibbonChunkItem)layoutRibbonPanel;

            UiStripLayout layoutReferenceElementPanel = new UiStripLayout { LayoutDirection = UiLayoutDirection.Horizontal, ItemSpacing = 3 };
            UiRibbonLabel labelReferenceElementPanel = new UiRibbonLabel(RibbonResources.RoadTool_PrimaryLineChunkReferenceAlignmentLabel)
                { TextSpace = 45, SuperToolTip = new SuperToolTip(RibbonResources.VolumeSegmantationRibbonControl_AlignmentTooltip, RibbonResources.VolumeSegmantationRibbonControl_AlignmentDescription) };
            // Each combo gets a fresh GUID string as its identifier, so every instance of this
            // control has distinct ids.
            m_PossibleAlignmentsComboBox = new UiRibbonSearchableCombo(Guid.NewGuid().ToString())
                { DisplaySize = new Size(220, 20), UseGrouping = true, Padding = Padding.Empty };
            m_PossibleAlignmentsComboBox.SelectedItemChanged += m_ReferenceAlignmentComboBox_SelectedItemChanged;

            layoutReferenceElementPanel.RibbonChunkItems.Add(labelReferenceElementPanel);
            layoutReferenceElementPanel.RibbonChunkItems.Add(m_PossibleAlignmentsComboBox);

            layoutRibbonPanel.RibbonChunkItems.Add(layoutReferenceElementPanel);

            UiStripLayout layoutPrimaryAlignmentPanel = new UiStripLayout { LayoutDirection = UiLayoutDirection.Horizontal, ItemSpacing = 3 };
            var label = new UiRibbonLabel(RibbonResources.RoadTool_PrimaryLineChunkStartChainageLabel)
                { TextSpace = 11, SuperToolTip = new SuperToolTip(RibbonResources.VolumeSegmantationRibbonControl_StartChainageTooltip, RibbonResources.VolumeSegmantationRibbonControl_StartChainageDescription) };
            m_distanceStartCombo = new UiRibbonComboBox(Guid.NewGuid().ToString())
            {
                Editable = true,
                DisplaySize = new Size(70, 17),
                DropDownSize = new Size(70, 23),
                InputFilter = UiRibbonComboBox.InputFilterType.Decimal
            };

            var label2 = new UiRibbonLabel(RibbonResources.RoadTool_PrimaryLineChunkEndChainageLabel)
                { TextSpace = 11, SuperToolTip = new SuperToolTip(RibbonResources.VolumeSegmantationRibbonControl_EndChainageTooltip, RibbonResources.VolumeSegmantationRibbonControl_EndChainageDescription) };
            m_distanceEndCombo = new UiRibbonComboBox(Guid.NewGuid().ToString())
            {
                Editable = true,
                DisplaySize = new Size(70, 17),
                DropDownSize = new Size(70, 23),
                InputFilter = UiRibbonComboBox.InputFilterType.Decimal
            };

            layoutPrimaryAlignmentPanel.RibbonChunkItems.Add(label);
            layoutPrimaryAlignmentPanel.RibbonChunkItems.Add(m_distanceStartCombo);
            layoutPrimaryAlignmentPanel.RibbonChunkItems.Add(label2);
            layoutPrimaryAlignmentPanel.RibbonChunkItems.Add(m_distanceEndCombo);

            layoutRibbonPanel.RibbonChunkItems.Add(layoutPrimaryAlignmentPanel);

            UiStripLayout layoutStepDrapePanel = new UiStripLayout { LayoutDirection = UiLayoutDirection.Horizontal, ItemSpacing = 3 };
            
            UiRibbonLabel labelRasterPanel = new UiRibbonLabel(RibbonResources.VolumeSegmantationRibbonControl_StepLabel)
                { TextSpace = 45, SuperToolTip = new SuperToolTip(RibbonResources.VolumeSegmantationRibbonControl_StepTooltip, RibbonResources.VolumeSegmantationRibbonControl_StepDescription) };
            // The step combo is not editable, so a step can only come from the list that
            // PopulateStepBomboBox fills.
            m_StepCombo = new UiRibbonComboBox(Guid.NewGuid().ToString())
            {
                Editable = false,
                DisplaySize = new Size(70, 17), 
                DropDownSize = new Size(70, 175), 
                InputFilter = UiRibbonComboBox.InputFilterType.Decimal
            };

            layoutStepDrapePanel.RibbonChunkItems.Add(labelRasterPanel);
            layoutStepDrapePanel.RibbonChunkItems.Add(m_StepCombo);

            m_fullStretchCheckBox = new UiRibbonCheckbox(RibbonResources.RoadTool_PrimaryLineChunkFullExtensionLabel)
            {
                Padding = new Padding(45, 0, 0, 0), SuperToolTip = new SuperToolTip(RibbonResources.RoadTool_PrimaryLineChunkFullExtensionLabel, RibbonResources.VolumeSegmantationRibbonControl_FullLengthDescription)
            };
            layoutStepDrapePanel.RibbonChunkItems.Add(m_fullStretchCheckBox);


            layoutRibbonPanel.RibbonChunkItems.Add(layoutStepDrapePanel);

            // Handlers are attached only after every control exists, because they read each
            // other's controls and Options.
            m_StepCombo.TextChanged += StepComboTextChanged;
            m_fullStretchCheckBox.Changed += m_fullStretchCheckBox_Changed;

            m_distanceStartCombo.TextChanged += distanceStartComboTextChanged;
            m_distanceEndCombo.TextChanged += distanceEndComboTextChanged;
        }

        public override void OnToolActivated()
        {
            // PopulateUI must run first: UpdateUI selects items by searching the drop-down lists
            // that PopulateUI fills.
            PopulateUI();
            UpdateUI();
        }

        public override void OnToolDeactivated()
        {
        }

        private void PopulateUI()
        {
            m_qm = Options.CurrentModel;

            InitAlignmentComboBox();

            PopulateStepBomboBox();

            // EnableControls(true) on the next line sets the checkbox's Enabled again, along with
            // the other three input controls.
            m_fullStretchCheckBox.Enabled = Options.FullLength;
            EnableControls(true);
        }

        

        private void InitAlignmentComboBox()
        {
            m_PossibleAlignmentsComboBox.DropDownItems.Clear();
            // The group and the ArrayList built below are passed around, but the combo box is
            // filled only from m_AlignmentElements.
            var dropDownHeading = new UiRibbonSearchableCombo.ComboItemGroup("", 0);

            ArrayList groupItems = new ArrayList();

            m_AlignmentElements = new List<AlignmentElement>();

            InitAlignmentTaskList(groupItems, m_qm.TaskRoot, "");

            // Sorts case-insensitively in the current culture by definition name. List.Sort is not
            // stable, so entries with equal names may appear in any order.
            m_AlignmentElements.Sort(delegate(AlignmentElement x, AlignmentElement y)
            {
                return string.Compare(x.TaskTypeDef.Name, y.TaskTypeDef.Name, StringComparison.CurrentCultureIgnoreCase);
            });

            foreach (var alignmentElement in m_AlignmentElements)
            {
                m_PossibleAlignmentsComboBox.DropDownItems.Add(new ComboItem(alignmentElement.TaskTypeDef, alignmentElement.Group));
            }
        }

        /// <summary>
        /// Walks the folder tree depth first. Each matching definition is added to roadTaskList
        /// and, with a drop-down group named from its parent folder's path, to m_AlignmentElements.
        /// </summary>
        private void InitAlignmentTaskList(ArrayList roadTaskList, ITaskFolder taskFolder, string heading)
        {
            var headingName = taskFolder.ToString();
            // An empty heading from the caller falls back to the "all alignments" resource text.
            if (string.IsNullOrEmpty(heading))
                heading = RibbonResources.DropDownHeadingAllAlignments;
            else
                heading = heading;

            foreach (ITaskType subTaskType in taskFolder.SubTaskTypes)
            {
                QuadriTaskDefinition td = subTaskType as QuadriTaskDefinition;

                if (td != null)
                {
                    QuadriTaskFolder f = subTaskType.ParentFolder as QuadriTaskFolder;
                    if (f != null)
                    {
                        // The heading is taken from the parent folder's Path. An empty path, or
                        // one starting with a backslash, uses the "all alignments" text. A longer
                        // path loses its first character, and a one-character path stays as it is.
                        // The new value also carries into later siblings and into subfolders.
                        heading = ((QuadriTaskType)f).Path;
                        if (heading.Length == 0 || heading[0] == '\\')
                            heading = RibbonResources.DropDownHeadingAllAlignments;
                        else if (heading.Length > 1)
                        {
                            heading = heading.Substring(1);
                        }
                    }

                    // Predefined alignment, Alignment and Runlines must be in list
                    if (td.TaskTypeID == AlignmentTaskTypeId || td.TaskTypeID == -AlignmentTaskTypeId ||
                        td.TaskTypeTag == "AlignmentDesign")
                    {
                        roadTaskList.Add(new GeneralObjectItem(td.Name, td));
                        m_AlignmentElements.Add(new AlignmentElement(td,
                            new UiRibbonSearchableCombo.ComboItemGroup(heading, 0)));
                    }
                }

                // A task type may be both a definition and a folder. Both checks are made, so a
                // matching folder is listed and its children are still searched.
                ITaskFolder childFolder = subTaskType as ITaskFolder;
                if (childFolder != null)
                {
                    InitAlignmentTaskList(roadTaskList, childFolder, heading);
                }
            }
        }

        private void PopulateStepBomboBox()
        {
            m_StepCombo.RibbonChunkItems.Clear();
            // These fixed values are offered as step choices. UpdateUI selects one by comparing
            // its text with SegmentationStep.ToString(); for example, a step of 5.0 prints as "5"
            // and selects the "5" button, while 2.5 matches nothing and leaves the selection
            // unchanged.
            int[] defaultDrapeDistance = { 1, 2, 5, 10, 20, 25, 50 };

            foreach (int i in defaultDrapeDistance)
            {
                m_StepCombo.RibbonChunkItems.Add(new UiRibbonGalleryButton(i.ToString(), Guid.NewGuid().ToString()) { Stretch = true});
            }
        }

        /// <summary>
        /// Only the four input controls are switched; the alignment picker stays enabled so the
        /// user can re-enable segmentation.
        /// </summary>
        private void EnableControls(bool enableControls)
        {
            m_distanceStartCombo.Enabled = enableControls;
            m_distanceEndCombo.Enabled = enableControls;
            m_StepCombo.Enabled = enableControls;
            m_fullStretchCheckBox.Enabled = enableControls;
        }

        public override Type ToolOptionsType
        {
            get { return typeof(QuantityTakeoffBaseOptions); }
        }

        public QuantityTakeoffBaseOptions Options
        {
            // The cast throws InvalidCastException if the base options are of another type;
            // ToolOptionsType declares the expected type.
            get { return (QuantityTakeoffBaseOptions)base.Options; }
            set { base.Options = value; }
        }

        protected override void OnOptionsSet(ToolOptions options)
        {
            base.OnOptionsSet(options);

            // Re-syncs the controls with newly assigned options. If this runs before population,
            // the alignment list is still empty and that part of UpdateUI is skipped.
            UpdateUI();
        }

        private void m_ReferenceAlignmentComboBox_SelectedItemChanged(object sender, EventArgs e)
        {
            if (m_Updating)
                return;
            m_Updating = true;

            try
            {
                QuantityTakeoffBaseOptions option = Options;
                
                var selectedItem = m_PossibleAlignmentsComboBox.SelectedItem;
                // Returning here still runs the finally block, so the guard is cleared.
                if (selectedItem == null) return;
                // An item of the combo's default type turns segmentation off and disables the
                // range and step inputs. Any other item turns segmentation on and stores its Tag
                // as the alignment task id.
                if (selectedItem.GetType() == typeof(UiRibbonSearchableCombo.DefaultComboItem))
                {
                    option.SegmentationDoUse = false;
                    EnableControls(false);
                }
                else
                {
                    selectedItem = selectedItem as ComboItem;
                    option.SegmentationDoUse = true;
                    EnableControls(true);
                    // The Tag is unboxed as an int; UpdateUI relies on the same int Tag to find
                    // this item again.
                    option.AlignmentTaskId = (int) selectedItem.Tag;
                    
                    // In full-length mode, the start and end chainage are refreshed from the newly
                    // chosen alignment. Each combo's list is reduced to that single value, and its
                    // text is set, formatted to three decimals.
                    if (Options.FullLength)
                    {
                        List<double> startAndEndChainage = Options.GetStartAndEndChainage();
                        if (startAndEndChainage != null && startAndEndChainage.Count == 2)
                        {
                            Options.StartChainage = startAndEndChainage[0];
                            Options.EndChainage = startAndEndChainage[1];

                            m_distanceStartCombo.RibbonChunkItems.Clear();
                            string s0 = string.Format("{0:0.000}", Utilities.Raise(Options.StartChainage, 4));
                            m_distanceStartCombo.RibbonChunkItems.Add(new UiRibbonGalleryButton(s0, Guid.NewGuid().ToString()) { Stretch = true });
                            m_distanceStartCombo.Text = s0;

                            m_distanceEndCombo.RibbonChunkItems.Clear();
                            string s1 = string.Format("{0:0.000}", Utilities.Floor(Options.EndChainage, 4));
                            m_distanceEndCombo.RibbonChunkItems.Add(new UiRibbonGalleryButton(s1, Guid.NewGuid().ToString()) { Stretch = true });
                            m_distanceEndCombo.Text = s1;
                        }
                    }
                }
            }
            finally
            {
                m_Updating = false;
            }
        }

        private void distanceStartComboTextChanged(object sender, EventArgs eventArgs)
        {
            if (m_Updating)
                return;
            m_Updating = true;
            try
            {
                double value = -1;
                // TryParse writes 0 to value when the text does not parse, so StartChainage holds
                // 0 until a parsable value is entered.
                bool isParsedOK = double.TryParse(m_distanceStartCombo.Text, out value);

                Options.StartChainage = value;

                m_distanceStartNew = m_distanceStartCombo.Text;
                double newDistance = -1;
                List<double> currentModelStartAndEndChainage = Options.GetStartAndEndChainage();

                // Without a model range the value stored just above stays in place, and no
                // clamping is done.
                if (currentModelStartAndEndChainage == null)
                {
                    ILog log = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
                    log.DebugFormat("StartAndEndChainage == null");
                    return;
                }
                bool parseOK = false;

                parseOK = double.TryParse(m_distanceStartNew, out newDistance);

                // The typed value and the model start both pass through Raise with 3. If the typed
                // value falls below the model start, the unrounded model start replaces it. For
                // example, a model start of 12.3456 is stored as is and shown as "12.346". The
                // text change happens while the guard is set, so this handler does not run again.
                if (parseOK)
                {
                    newDistance = Utilities.Raise(newDistance, 3);
                    double s = Utilities.Raise(currentModelStartAndEndChainage[0], 3);
                    if (newDistance <
                        Utilities.Raise(currentModelStartAndEndChainage[0],3))
                    {
                        ApplicationBase.GetUserLogger(MethodInfo.GetCurrentMethod().DeclaringType).Warn(RoadToolBase.UserCodeMessage(Resources.RoadDesignTool_StartValueLessThanMin, 14211));
                        newDistance = currentModelStartAndEndChainage[0];
                        m_distanceStartCombo.Text = String.Format("{0:0.000}", newDistance);
                    }

                    // When the value is in range, the value stored is the one returned by Raise,
                    // not the raw parsed value.
                    Options.StartChainage = newDistance;
                }
            }
            finally
            {
                m_Updating = false;
            }
        }

        private void distanceEndComboTextChanged(object sender, EventArgs eventArgs)
        {
            if (m_Updating)
                return;
            m_Updating = true;
            try
            {
                double value = -1;
                // Mirrors the start handler: on failure TryParse gives 0, and that value is stored
                // first.
                bool isParsedOK = double.TryParse(m_distanceEndCombo.Text, out value);

                Options.EndChainage = value;

                m_distanceEndNew = m_distanceEndCombo.Text;
                double newDistance = -1;
                List<double> currentModelStartAndEndChainage = Options.GetStartAndEndChainage();
                if (currentModelStartAndEndChainage == null)
                {
                    ILog log = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
                    log.DebugFormat("StartAndEndChainage == null");
                    return;
                }
                bool parseOK = false;

                parseOK = double.TryParse(m_distanceEndNew, out newDistance);
                // Only the upper bound is checked here: a value whose Raise result exceeds the
                // model end's Raise result is replaced by the unrounded model end. Its text is
                // rewritten with three decimals while the guard is set.
                if (parseOK)
                {
                    newDistance = Utilities.Raise(newDistance, 3);
                    if (newDistance > Utilities.Raise(currentModelStartAndEndChainage[1], 3))
                    {
                        ApplicationBase.GetUserLogger(MethodInfo.GetCurrentMethod().DeclaringType).Warn(RoadToolBase.UserCodeMessage(Resources.RoadDesignTool_EndValueLargerThanMax, 14211));
                        newDistance = currentModelStartAndEndChainage[1];
                        m_distanceEndCombo.Text = String.Format("{0:0.000}", newDistance);
                    }

                    Options.EndChainage = newDistance;
                }
            }
            finally
            {
                m_Updating = false;
            }
        }

        private void m_fullStretchCheckBox_Changed(object sender, ActionChangedEventArgs e)
        {
            if (m_Updating)
                return;
            m_Updating = true;
            try
            {
                // Only checking the box pulls the range from the options. Unchecking leaves
                // StartChainage and EndChainage as they were.
                if (m_fullStretchCheckBox.Checked)
                {
                    List<double> startAndEndChainage = Options.GetStartAndEndChainage();
                    if (startAndEndChainage != null && startAndEndChainage.Count == 2)
                    {
                        Options.StartChainage = startAndEndChainage[0];
                        Options.EndChainage = startAndEndChainage[1];

                        //First to reset the text or it doesnt update the first time
                        m_distanceStartCombo.Text = "2.711";
                        m_distanceEndCombo.Text = "3.141";
                        // The start passes through Raise with 4 and the end through Floor with 4
                        // before three-decimal formatting. The stored options keep the unrounded
                        // values.
                        m_distanceStartCombo.Text = string.Format("{0:0.000}", Utilities.Raise(Options.StartChainage, 4));
                        m_distanceEndCombo.Text = string.Format("{0:0.000}", Utilities.Floor(Options.EndChainage, 4));
                    }
                }
            }
            finally
            {
                // This runs even when the range lookup fails or the box is unchecked. FullLength
                // always follows the checkbox, and the start and end combos are editable only
                // while full length is off.
                Options.FullLength = m_fullStretchCheckBox.Checked;
                m_distanceStartCombo.Enabled = !m_fullStretchCheckBox.Checked;
                m_distanceEndCombo.Enabled = !m_fullStretchCheckBox.Checked;
                m_Updating = false;
            }
        }

        private void StepComboTextChanged(object sender, EventArgs eventArgs)
        {
            if (m_Updating)
                return;

            m_Updating = true;
            try
            {
                double value = -1;
                // A text that does not parse stores a step of 0, because TryParse sets value to 0
                // on failure.
                bool isParsedOK = double.TryParse(m_StepCombo.Text, out value);
                Options.SegmentationStep = value;
            }
            finally
            {
                m_Updating = false;
            }
        }

        protected override void Options_Changed(object sender, EventArgs e)
        {
            base.Options_Changed(sender, e);

            // Any change to the options refreshes the whole panel. This includes changes made by
            // this control's own handlers, if the base raises the event for them.
            UpdateUI();
        }

        private void UpdateUI()
        {
            // Alignment selection is attempted only once the list has items. When segmentation is
            // off, the first item is selected. Otherwise, the item whose int Tag equals
            // AlignmentTaskId is selected, and if none matches, the selection is cleared.
            if (m_PossibleAlignmentsComboBox.DropDownItems != null && m_PossibleAlignmentsComboBox.DropDownItems.Count > 0)
            {
                if (!Options.SegmentationDoUse)
                    m_PossibleAlignmentsComboBox.SelectedItem = m_PossibleAlignmentsComboBox.DropDownItems[0];
                else
                {
                    bool itemUpdated = false;
                    int optionTaskTypeId = Options.AlignmentTaskId;
                    foreach (var item in m_PossibleAlignmentsComboBox.DropDownItems)
                    {
                        if (item.Tag != null)
                        {
                            int taskTypeId = (int) item.Tag;
                            if (taskTypeId == optionTaskTypeId)
                            {
                                itemUpdated = true;
                                m_PossibleAlignmentsComboBox.SelectedItem = item;
                                break;
                            }
                        }
                    }

                    if (!itemUpdated)
                        m_PossibleAlignmentsComboBox.SelectedItem = null;
                }
            }

            // These assignments run without the m_Updating guard. Any TextChanged or Changed
            // events they raise reach the handlers, which write the parsed values back to Options.
            m_distanceStartCombo.Text = Options.StartChainage.ToString();
            m_distanceEndCombo.Text = Options.EndChainage.ToString();
            m_fullStretchCheckBox.Checked = Options.FullLength;

            // No break follows a match, so if several buttons had the same text, the last one
            // would be selected.
            foreach (var item in m_StepCombo.RibbonChunkItems)
            {
                if (item.Text == Options.SegmentationStep.ToString())
                {
                    m_StepCombo.SelectedItem = item;
                }
            }
        }

        /// <summary>
        /// Creates the logger for the declaring class on first use and then caches it in m_Log.
        /// </summary>
        private static ILog Log
        {
            get
            {
                return m_Log
                       ??
                       (m_Log = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType));
            }
        }

        /// <summary>
        /// Like Log, this creates the user-facing logger once and caches it in m_UserLog.
        /// </summary>
        private static IUserLog UserLog
        {
            get
            {
                return m_UserLog
                       ??
                       (m_UserLog = ApplicationBase.GetUserLogger(
                           MethodInfo.GetCurrentMethod().DeclaringType));
            }
        }

        private static Cyvovo.Core.Log.IUserLog m_UserLog;
        private static ILog m_Log;
    }
}
