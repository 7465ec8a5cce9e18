/*
 * Builds a horizontal ribbon strip of railway-track options and keeps it in step with a
 * RailwayToolOptions object in both directions. When the tool is activated, the track-type and
 * side lists are filled and the alignment list is gathered by walking the current model's task
 * tree; UpdateUI then copies the option values into the controls. Each control's change handler
 * writes the user's edit back into Options, and Options_Changed calls UpdateUI again so outside
 * changes show up. The shared m_Updating flag keeps programmatic control updates from being
 * written back as edits, and m_IsUpdated blocks UpdateUI until the lists exist.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Cyvovo.Core;
using Cyvovo.Core.UnitTransformation;
using Cyvovo.Core.CoordinateOperations;
using Cyvovo.Core.Collections;
using Cyvovo.Core.Selection;
using Cyvovo.Core.IO.Quadri.ConversionFileHandler;
using Cyvovo.Core.Tools;
using Cyvovo.Core.UI;
using Cyvovo.Core.UI.Configuration;
using System.IO.Compression;
using Ionic.Zip;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Tools;
using System.Drawing;
using Cyvovo.Novapoint.Core.UI;
using Cyvovo.Novapoint.Extensions.Design.Properties;
using Cyvovo.Beldalio.Extensions.Design.Tools;

namespace Cyvovo.Novapoint.Extensions.Design.Tools.UI
{
    public class RailwayTrackToolOptionsRibbonControl : RibbonToolOptionsControl
    {
        #region Nestad Type Declerations

        /// <summary>
        /// Chooses which group of controls EnableControls switches on; UpdateUI and the track-type
        /// handler map TracksValue 1, 2 and 3 to SingleTrack, DoubleTrackParallel and
        /// DoubleTrackAlignment, and All only enables everything.
        /// </summary>
        private enum TrackType
        {
            All,
            SingleTrack,
            DoubleTrackParallel,
            DoubleTrackAlignment
        }

        #endregion

        #region Variables
        /// <summary>
        /// Task type ID that marks a task as an alignment; InitAlignmentTaskList accepts it with
        /// either sign.
        /// </summary>
        private static int AlignmentTaskTypeId = 11375315;
        private UiRibbonLabel m_doubleTrackAlignmentCaption = null;
        private UiRibbonLabel m_sideCaption = null;
        private UiRibbonLabel m_offsetCaption = null;
        private UiRibbonComboBox m_selectionComboBox;
        private UiRibbonComboBox m_sideCombo;
        private UiRibbonComboBox m_offsetCombo;
        private readonly UiRibbonSearchableCombo m_SecondAlignmentsComboBox;
        private UiRibbonCheckbox m_verticalAlignRefTrackOnlyCheckBox;
        /// <summary>
        /// Alignment task definitions found in the model, sorted by name, rebuilt on each
        /// population; it is the lookup table for the GUID and ID conversions and stays null before
        /// the first population.
        /// </summary>
        private List<AlignmentElement> m_AlignmentElements;


        /// <summary>
        /// Re-entrancy guard: true while controls or options are written in code, so the change
        /// handlers ignore the events this raises instead of writing the same values back.
        /// </summary>
        private bool m_Updating = false;
        /// <summary>
        /// Set by PopulateUI and cleared on deactivation; UpdateUI indexes the combo item lists and
        /// so does nothing while this is false.
        /// </summary>
        private bool m_IsUpdated = false;
        /// <summary>
        /// Model captured at population time; its TaskRoot is the start of the alignment search.
        /// </summary>
        private Cyvovo.Novapoint.Core.QuadriModel m_Qm;

        #endregion

        #region Public Properties

        public RailwayTrackToolOptionsRibbonControl()
        {

            #region Initialization of Ribbon

            RibbonChunkItem = new UiRibbonChunk("");
            // The strip lays the controls out left to right with one unit of spacing and no
            // padding or margin.
            UiStripLayout cntrMaxLayout = new UiStripLayout();
            cntrMaxLayout.LayoutDirection = UiLayoutDirection.Horizontal;
            cntrMaxLayout.ItemSpacing = 1;
            cntrMaxLayout.Padding = System.Windows.Forms.Padding.Empty;
            cntrMaxLayout.Margin = System.Windows.Forms.Padding.Empty;
            cntrMaxLayout.ItemJustification = UiItemJustification.Near;
            UiStripLayout stripLayout = cntrMaxLayout;

            RibbonChunkItem = stripLayout;

            // Each control gets a fresh GUID string as its identifier.
            m_selectionComboBox = new UiRibbonComboBox(Guid.NewGuid().ToString())
            {
                DisplaySize = new Size(155, 17),
                DropDownSize = new Size(220, 75),
                TextSpace = 160,
                Padding = System.Windows.Forms.Padding.Empty
            };
            m_SecondAlignmentsComboBox = new UiRibbonSearchableCombo(Guid.NewGuid().ToString())
            {
                DisplaySize = new Size(171, 17),
                UseGrouping = true,
                TextSpace = 171,
                Padding = System.Windows.Forms.Padding.Empty,
            };
            m_sideCombo = new UiRibbonComboBox(Guid.NewGuid().ToString())
            {
                DisplaySize = new Size(90, 17),
                DropDownSize = new Size(80, 100)
            };
            // The offset box is editable and filters input to decimal numbers; its text is parsed
            // in offsetComboTextChanged.
            m_offsetCombo = new UiRibbonComboBox(Guid.NewGuid().ToString())
            {
                Editable = true,
                DisplaySize = new Size(60, 17),
                DropDownSize = new Size(80, 100),
                InputFilter = UiRibbonComboBox.InputFilterType.FlexibleDecimalNumber
            };
            m_verticalAlignRefTrackOnlyCheckBox = new UiRibbonCheckbox("")
            {
                LayoutDirection = UiLayoutDirection.Horizontal,
                Padding = System.Windows.Forms.Padding.Empty,
                Tooltip = RibbonResources.RailwayVerticalAlignmentReferenceTrackOnlyCheckBoxTooltip
            };

            #region Set Contents

            m_selectionComboBox.Caption = RibbonResources.RailwayTool_TracksChunkTracksLabel;

            m_SecondAlignmentsComboBox.Caption = RibbonResources.RailwayTool_TracksChunkAlignmentLabel;
            m_sideCombo.Caption = RibbonResources.RailwayTool_TracksChunkRefTrackLabel;
            m_offsetCombo.Caption = RibbonResources.RailwayTool_TracksChunkOffsetLabel;
            m_verticalAlignRefTrackOnlyCheckBox.Text = RibbonResources.RailwayTool_UseVerticalAlignmentOnly1 + " " + RibbonResources.RailwayTool_UseVerticalAlignmentOnly2;
            #endregion

            #region Register Controls

            // The order of these adds is the left-to-right order of the controls in the ribbon.
            RibbonChunkItem.RibbonChunkItems.Add(m_selectionComboBox);
            RibbonChunkItem.RibbonChunkItems.Add(m_SecondAlignmentsComboBox);
            RibbonChunkItem.RibbonChunkItems.Add(m_sideCombo);
            RibbonChunkItem.RibbonChunkItems.Add(m_offsetCombo);
            RibbonChunkItem.RibbonChunkItems.Add(m_verticalAlignRefTrackOnlyCheckBox);

            #endregion

            #endregion

            // Every handler wired here returns at once while m_Updating is set.
            m_selectionComboBox.SelectedItemChanged += new EventHandler(m_selectionComboBox_SelectedItemChanged);
            m_verticalAlignRefTrackOnlyCheckBox.Changed += new EventHandler<Cyvovo.Core.Actions.ActionChangedEventArgs>(m_verticalAlignRefTrackOnlyCheckBox_Changed);
            m_SecondAlignmentsComboBox.SelectedItemChanged += new EventHandler(m_SecondAlignmentsComboBox_SelectedItemChanged);
            m_sideCombo.SelectedItemChanged += new EventHandler(sideComboTextChanged);
            m_offsetCombo.TextChanged += new EventHandler(offsetComboTextChanged);
        }

        /// <summary>
        /// Populating must come first, since UpdateUI returns early until PopulateUI has set
        /// m_IsUpdated.
        /// </summary>
        public override void OnToolActivated()
        {
            PopulateUI();
            UpdateUI();
        }

        /// <summary>
        /// Clearing the item lists stops the next activation's PopulateUI from adding a second copy
        /// of each entry, and resetting m_IsUpdated makes UpdateUI ignore option changes while the
        /// tool is inactive.
        /// </summary>
        public override void OnToolDeactivated()
        {
            m_selectionComboBox.RibbonChunkItems.Clear();
            m_sideCombo.RibbonChunkItems.Clear();
            m_SecondAlignmentsComboBox.DropDownItems.Clear();
            m_verticalAlignRefTrackOnlyCheckBox.Enabled = false;
            m_IsUpdated = false;
        }

        private void PopulateUI()
        {
            m_Qm = Options.CurrentModel;

            // Item order is relied on by UpdateUI, which selects by index: 0 single track, 1
            // double parallel, 2 double with alignment.
            List<string> StringList = new List<string>();
            StringList.Add(RibbonResources.RailwayTrackType_Single);
            StringList.Add(RibbonResources.RailwaySideTrack_DoubleParallel);
            StringList.Add(RibbonResources.RailwaySideTrack_DoubleAlignment);
            foreach (string item in StringList)
            {
                m_selectionComboBox.RibbonChunkItems.Add(new UiRibbonGalleryButton(item, Guid.NewGuid().ToString()) { Stretch = true });
            }

            // Index 0 is left and index 1 is right; UpdateUI maps SideValue 1 to index 0 and 0 or
            // 2 to index 1.
            List<string> StringList1 = new List<string>();
            StringList1.Add(RibbonResources.RailwaySideTrack_Left);
            StringList1.Add(RibbonResources.RailwaySideTrack_Right);
            foreach (string item in StringList1)
            {
                m_sideCombo.RibbonChunkItems.Add(new UiRibbonGalleryButton(item, Guid.NewGuid().ToString()) {Stretch = true });
            }

            InitAlignmentComboBox();

            m_IsUpdated = true;
        }

        /// <summary>
        /// Collects the alignment tasks, sorts them by name with a culture-aware, case-insensitive
        /// compare, and adds one grouped combo item per task.
        /// </summary>
        private void InitAlignmentComboBox()
        {
            ArrayList AlignmentTaskList = new ArrayList();
            m_AlignmentElements = new List<AlignmentElement>();
            InitAlignmentTaskList(AlignmentTaskList, m_Qm.TaskRoot, "");
            m_AlignmentElements.Sort((x, y) => string.Compare(x.TaskTypeDef.Name, y.TaskTypeDef.Name, System.StringComparison.CurrentCultureIgnoreCase));

            foreach (AlignmentElement item in m_AlignmentElements)
            {
                m_SecondAlignmentsComboBox.DropDownItems.Add(new ComboItem(item.TaskTypeDef, item.Group));
            }
        }

        /// <summary>
        /// Walks the task tree depth first, adding each alignment task to m_AlignmentElements
        /// together with a group heading. An empty heading is replaced by the "all alignments"
        /// resource text. When a task carrying the import-process tag is met, its name becomes the
        /// group for every later sibling and for subfolders searched afterwards; for example, a
        /// folder holding import task A, alignment X and folder F containing alignment Y puts both
        /// X and Y under A, while alignments listed before A keep the inherited heading.
        /// </summary>
        private void InitAlignmentTaskList(ArrayList roadTaskList, Cyvovo.Novapoint.Core.ITaskFolder taskFolder, string heading)
        {
            string groupName;
            if (string.IsNullOrEmpty(heading))
                groupName = RibbonResources.DropDownHeadingAllAlignments;
            else
                groupName = heading;

            foreach (Cyvovo.Novapoint.Core.ITaskType taskType in taskFolder.SubTaskTypes)
            {
                Cyvovo.Novapoint.Core.QuadriTaskDefinition taskTypeDef = taskType as Cyvovo.Novapoint.Core.QuadriTaskDefinition;
                if (taskTypeDef != null)
                {
                    if (taskTypeDef.TaskTypeTag == ImportProcessTaskSerializer.TaskTypeTag)
                    {
                        groupName = taskTypeDef.Name;
                    }

                    // A task counts as an alignment when its ID equals AlignmentTaskTypeId or its
                    // negation, or when its tag is "AlignmentDesign".
                    if (taskTypeDef.TaskTypeID == AlignmentTaskTypeId || taskTypeDef.TaskTypeID == -AlignmentTaskTypeId
                        || taskTypeDef.TaskTypeTag == "AlignmentDesign")
                    {
                        roadTaskList.Add(new GeneralObjectItem(taskTypeDef.Name, taskTypeDef));
                        m_AlignmentElements.Add(new AlignmentElement(taskTypeDef, new Cyvovo.Core.UI.UiRibbonSearchableCombo.ComboItemGroup(groupName, 0)));
                    }
                }
                // A task type can also be a folder; it is searched after its own check, passing
                // down the current group name.
                Cyvovo.Novapoint.Core.ITaskFolder subFolder = taskType as Cyvovo.Novapoint.Core.ITaskFolder;
                if (subFolder != null)
                {
                    InitAlignmentTaskList(roadTaskList, subFolder, groupName);
                }
            }
        }

        /// <summary>
        /// Stores the chosen alignment as both an integer ID and a GUID; the combo item's Tag is
        /// treated as the task type ID.
        /// </summary>
        private void m_SecondAlignmentsComboBox_SelectedItemChanged(object sender, EventArgs e)
        {
            if (m_Updating) return;
            // Setting the guard here also means that if these writes raise Options_Changed,
            // UpdateUI only syncs the ID and returns without touching the controls.
            m_Updating = true;
            try
            {
                ComboItem selectedAlignment = (ComboItem)m_SecondAlignmentsComboBox.SelectedItem;
                if (selectedAlignment != null)
                {
                    RailwayToolOptions railwayToolOption = Options;
                    railwayToolOption.DoubleTrackTaskId = (int)selectedAlignment.Tag;
                    // When the ID is not in m_AlignmentElements, the GUID becomes Guid.Empty.
                    railwayToolOption.DoubleTrackTaskGuid = GetGuidFromId((int)selectedAlignment.Tag);
                }
            }
            finally
            {
                m_Updating = false;
            }
        }

        /// <summary>
        /// Linear search for the first element with the given ID; returns Guid.Empty when the list
        /// is null or nothing matches.
        /// </summary>
        private Guid GetGuidFromId(int Id)
        {
            if (m_AlignmentElements != null)
            {
                foreach (AlignmentElement item in m_AlignmentElements)
                {
                    if (item.TaskTypeDef.TaskTypeID == Id)
                        return item.TaskTypeDef.GUID;
                }
            }
            return System.Guid.Empty;
        }

        /// <summary>
        /// Reverse lookup of GetGuidFromId; returns 0 when the list is null or the GUID is not
        /// found.
        /// </summary>
        public int GetIdFromGuid(Guid Guid)
        {
            if (m_AlignmentElements != null)
            {
                foreach (AlignmentElement item in m_AlignmentElements)
                {
                    if (item.TaskTypeDef.GUID == Guid)
                        return item.TaskTypeDef.TaskTypeID;
                }
            }
            return 0;
        }

        /// <summary>
        /// Maps the selected item's text, compared with the resource strings, to TracksValue 1, 2
        /// or 3 and enables the matching controls; text matching none of them changes nothing.
        /// </summary>
        private void m_selectionComboBox_SelectedItemChanged(object sender, EventArgs e)
        {
            if (m_Updating)
                return;

            if (m_selectionComboBox.SelectedItem.Text == RibbonResources.RailwayTrackType_Single)
            {
                Options.TracksValue = 1;
                EnableControls(TrackType.SingleTrack);
            }
            else if (m_selectionComboBox.SelectedItem.Text == RibbonResources.RailwaySideTrack_DoubleParallel)
            {
                Options.TracksValue = 2;
                EnableControls(TrackType.DoubleTrackParallel);
            }
            else if (m_selectionComboBox.SelectedItem.Text == RibbonResources.RailwaySideTrack_DoubleAlignment)
            {
                Options.TracksValue = 3;
                EnableControls(TrackType.DoubleTrackAlignment);
            }
        }

        /// <summary>
        /// Left stores 1 and right stores 2; any other text leaves SideValue unchanged.
        /// </summary>
        private void sideComboTextChanged(object sender, EventArgs eventArgs)
        {
            if (m_Updating) return;
            if (m_sideCombo.Text == RibbonResources.RailwaySideTrack_Left)
                Options.SideValue = 1;
            else if (m_sideCombo.Text == RibbonResources.RailwaySideTrack_Right)
                Options.SideValue = 2;
        }

        private void offsetComboTextChanged(object sender, EventArgs eventArgs)
        {
            if (m_Updating) return;
            double outos=0;
            // Text that does not parse, including an empty box, stores 0; for example "1.5" stores
            // 1.5 and "abc" stores 0. Both calls parse with the current culture.
            double offset = double.TryParse(m_offsetCombo.Text, out outos) ? Convert.ToDouble(m_offsetCombo.Text) : 0;
            Options.Offset = offset;
        }

        private void m_verticalAlignRefTrackOnlyCheckBox_Changed(object sender, Cyvovo.Core.Actions.ActionChangedEventArgs e)
        {
            if (m_Updating) return;
            Options.VerticalAlignRefTrackOnly = m_verticalAlignRefTrackOnlyCheckBox.Checked;
        }

        /// <summary>
        /// Tells the base class which options type this control edits; the Options property casts
        /// to it.
        /// </summary>
        public override Type ToolOptionsType
        {
            get
            {
                return typeof(RailwayToolOptions);
            }
        }

        public RailwayToolOptions Options
        {
            get
            {
                return (RailwayToolOptions)base.Options;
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
        /// The base handling runs first, then the controls are refreshed from the changed options.
        /// </summary>
        protected override void Options_Changed(object sender, EventArgs e)
        {
            base.Options_Changed(sender, e);
            UpdateUI();
        }

        /// <summary>
        /// Copies the option values into the controls under the m_Updating guard, then enables the
        /// controls that match the track type. Any exception is logged at debug level and the guard
        /// is always cleared.
        /// </summary>
        private void UpdateUI()
        {
            if (!m_IsUpdated) return;

            RailwayToolOptions railwayToolOption = Options;
            // The stored GUID is the lasting identity of the second alignment; the integer ID is
            // re-derived from it against the current list and becomes 0 if the GUID is not found.
            // This step runs even while m_Updating is set.
            if (railwayToolOption.DoubleTrackTaskGuid != Guid.Empty)
                railwayToolOption.DoubleTrackTaskId = GetIdFromGuid(railwayToolOption.DoubleTrackTaskGuid);

            if (m_Updating) return;
            m_Updating = true;

            try
            {
                try
                {
                    // Everything is enabled before the values are set; the track-type branch below
                    // decides the final enabled state.
                    EnableControls(TrackType.All);

                    if (m_SecondAlignmentsComboBox.DropDownItems != null)
                    {
                        bool found = false;
                        int i = 0;
                        // The combo item whose Tag equals the ID derived from the stored GUID is
                        // selected.
                        int IdFromOption = GetIdFromGuid(railwayToolOption.DoubleTrackTaskGuid);
                        foreach (UiRibbonSearchableCombo.IComboItem comboItem in m_SecondAlignmentsComboBox.DropDownItems)
                        {
                            var id = (int)comboItem.Tag;
                            if (id == IdFromOption)
                            {
                                found = true;
                                m_SecondAlignmentsComboBox.SelectedItem = comboItem;
                                break;
                            }

                            i++;
                        }

                        // With no match, for example when the stored GUID is empty or unknown, the
                        // selection is cleared.
                        if (!found) m_SecondAlignmentsComboBox.SelectedItem = null;
                    }

                    m_verticalAlignRefTrackOnlyCheckBox.Checked = railwayToolOption.VerticalAlignRefTrackOnly;

                    // SideValue 0 counts as right, the same as 2; other values leave the current
                    // selection.
                    if (railwayToolOption.SideValue == 1)
                        m_sideCombo.SelectedItem = m_sideCombo.RibbonChunkItems[0];
                    else if (railwayToolOption.SideValue == 0 || railwayToolOption.SideValue == 2)
                        m_sideCombo.SelectedItem = m_sideCombo.RibbonChunkItems[1];
                    // Formats with three decimals, so 2.5 shows as "2.500"; the TextChanged this
                    // raises is ignored because of the guard.
                    m_offsetCombo.Text = string.Format("{0:0.000}", railwayToolOption.Offset);

                    // TracksValue outside 0 to 3 keeps the single-track state set here and leaves
                    // the track-type selection as it was.
                    EnableControls(TrackType.SingleTrack);
                    // TracksValue 0 is shown as a single track, the same as 1.
                    if (railwayToolOption.TracksValue == 0 || railwayToolOption.TracksValue == 1)
                    {
                        m_selectionComboBox.SelectedItem = m_selectionComboBox.RibbonChunkItems[0];
                        EnableControls(TrackType.SingleTrack);
                    }
                    else if (railwayToolOption.TracksValue == 2)
                    {
                        m_selectionComboBox.SelectedItem = m_selectionComboBox.RibbonChunkItems[1];
                        EnableControls(TrackType.DoubleTrackParallel);
                    }
                    else if (railwayToolOption.TracksValue == 3)
                    {
                        m_selectionComboBox.SelectedItem = m_selectionComboBox.RibbonChunkItems[2];
                        EnableControls(TrackType.DoubleTrackAlignment);
                    }
                }
                catch (Exception ex)
                {
                    log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType).DebugFormat("ComboBox not updated - " + ex.Message, m_Updating);
                }
            }

            finally
            {
                // Always cleared, so a failure inside the update cannot leave the handlers
                // ignoring edits.
                m_Updating = false;
            }
        }

        /// <summary>
        /// Sets the enabled state of the side, offset, alignment and vertical-alignment controls;
        /// caption labels are switched only when they are not null.
        /// </summary>
        private void EnableControls(TrackType trackType)
        {
            switch (trackType)
            {
                // All switches every control on.
                case TrackType.All:
                    if (m_sideCaption != null)
                        m_sideCaption.Enabled = true;
                    if (m_offsetCaption != null)
                        m_offsetCaption.Enabled = true;
                    m_sideCombo.Enabled = true;
                    m_offsetCombo.Enabled = true;
                    if (m_doubleTrackAlignmentCaption != null)
                        m_doubleTrackAlignmentCaption.Enabled = true;
                    m_SecondAlignmentsComboBox.Enabled = true;
                    m_verticalAlignRefTrackOnlyCheckBox.Enabled = true;
                    break;
                // Parallel double track uses side and offset but no second alignment, so the
                // alignment combo and the checkbox are off.
                case TrackType.DoubleTrackParallel:
                    if (m_sideCaption != null)
                        m_sideCaption.Enabled = true;
                    if (m_offsetCaption != null)
                        m_offsetCaption.Enabled = true;
                    m_sideCombo.Enabled = true;
                    m_offsetCombo.Enabled = true;
                    if (m_doubleTrackAlignmentCaption != null)
                        m_doubleTrackAlignmentCaption.Enabled = false;
                    m_SecondAlignmentsComboBox.Enabled = false;
                    m_verticalAlignRefTrackOnlyCheckBox.Enabled = false;
                    break;
                // Double track from an alignment uses side, the alignment combo and the checkbox;
                // offset is off.
                case TrackType.DoubleTrackAlignment:
                    if (m_sideCaption != null)
                        m_sideCaption.Enabled = true;
                    if (m_offsetCaption != null)
                        m_offsetCaption.Enabled = false;
                    m_sideCombo.Enabled = true;
                    m_offsetCombo.Enabled = false;
                    if (m_doubleTrackAlignmentCaption != null)
                        m_doubleTrackAlignmentCaption.Enabled = true;
                    m_SecondAlignmentsComboBox.Enabled = true;
                    m_verticalAlignRefTrackOnlyCheckBox.Enabled = true;
                    break;
                // SingleTrack has no case of its own and lands here, which switches every control
                // off.
                default:
                    if (m_sideCaption != null)
                        m_sideCaption.Enabled = false;
                    if (m_offsetCaption != null)
                        m_offsetCaption.Enabled = false;
                    m_sideCombo.Enabled = false;
                    m_offsetCombo.Enabled = false;
                    if (m_doubleTrackAlignmentCaption != null)
                        m_doubleTrackAlignmentCaption.Enabled = false;
                    m_SecondAlignmentsComboBox.Enabled = false;
                    m_verticalAlignRefTrackOnlyCheckBox.Enabled = false;
                    break;
            }

        }

        #endregion
    }
}
