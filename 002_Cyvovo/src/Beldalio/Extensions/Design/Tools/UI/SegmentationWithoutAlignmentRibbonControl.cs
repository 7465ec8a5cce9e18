/*
 * Builds a ribbon options panel for segmenting a quantity takeoff: a segmentation-type combo,
 * start and end chainage combos, a step combo and a button that opens a user-segment editor. Edits
 * in the controls are written into the QuantityTakeoffBaseOptions. Option changes flow back
 * through Options_Changed and OnOptionsSet, which call PopulateUI and UpdateUI to rebuild the step
 * list and task names and to reselect values. The three text handlers share the m_Updating flag,
 * so a handler that rewrites a combo's text does not re-enter itself. The type combo is indexed by
 * casting SegmentationType to int, so its item order must match the enum's integer values.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

using log4net;

using Cyvovo.Core.Actions;
using Cyvovo.Core.Application;
using Cyvovo.Core.Collections;
using Cyvovo.Core.Log;
using Cyvovo.Core.Tools;
using Cyvovo.Core.UI;
using Cyvovo.Beldalio.Core;
using Cyvovo.Beldalio.Core.IO;
using Cyvovo.Beldalio.Extensions.Design.Controls;
using Cyvovo.Beldalio.Extensions.Design.Properties;
using Cyvovo.Novapoint.Extensions.Design.Controls;
using Cyvovo.Novapoint.Core.IO;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Extensions.Design.Tools;
using Resources = Cyvovo.Novapoint.Extensions.Design.Properties.Resources;
using RibbonResources = Cyvovo.Novapoint.Extensions.Design.Properties.RibbonResources;

namespace Cyvovo.Beldalio.Extensions.Design.Tools.UI
{
    /// <summary>
    /// Show options relevant for segmentation
    /// </summary>
    public class SegmentationWithoutAlignmentRibbonControl : RibbonToolOptionsControl
    {
        /// <summary>
        /// Constructor
        /// </summary>

        public SegmentationWithoutAlignmentRibbonControl()
        {
            RibbonChunkItem = new UiRibbonChunk("");
            // This vertical layout becomes the root item of the control, and each horizontal row
            // added to it stacks below the previous one.
            UiStripLayout ribbonChunkLayout = new UiStripLayout();
            ribbonChunkLayout.LayoutDirection = UiLayoutDirection.Vertical;
            ribbonChunkLayout.ItemSpacing = 1;
            ribbonChunkLayout.Padding = Padding.Empty;
            ribbonChunkLayout.Margin = Padding.Empty;
            ribbonChunkLayout.ItemJustification = UiItemJustification.Left;
            RibbonChunkItem = ribbonChunkLayout;

            // Segemnet type

            // Horizontal ribbon chunk layout
            UiStripLayout Child1 = new UiStripLayout();

            // The first row holds the type label, the type combo and the custom segments button.
            Child1.LayoutDirection = UiLayoutDirection.Horizontal;
            Child1.ItemSpacing = 3;

            // Segment label
            UiRibbonLabel segmentTypeLabel = new UiRibbonLabel(RibbonResources.VolumeSegmantationRibbonControl_SegmentationType);
            segmentTypeLabel.TextSpace = 11; // For some reason the controls are aligned to the right
            segmentTypeLabel.SuperToolTip = new SuperToolTip(RibbonResources.VolumeSegmantationRibbonControl_SegmentationType,
            RibbonResources.VolumeSegmantationRibbonControl_SegmentationType);

            m_segmentTypeCombo = new UiRibbonComboBox(Guid.NewGuid().ToString())
            {
                Editable = true,
                DisplaySize = new Size(70, 17),
                DropDownSize = new Size(70, 80),
                InputFilter = UiRibbonComboBox.InputFilterType.Integer
            };


            string segmentTypeA = RibbonResources.VolumeSegmantationRibbonControl_DoNoUseSegmentation;
            string segmentTypeB = RibbonResources.VolumeSegmantationRibbonControl_IntervalSegmentMethod;
            string segmentTypeC = RibbonResources.VolumeSegmantationRibbonControl_CustomSegmentMethod;
            // Setting Editable to false here overrides the true from the initializer, so the user
            // can only pick one of the three fixed entries.
            m_segmentTypeCombo.Editable = false;

            // Each gallery button's Tag holds its SegmentationType, which SegmentTypeCombo_Change
            // reads back. OnToolActivated and UpdateUI instead index by the enum cast to int, so
            // positions 0, 1 and 2 must equal UseAll, UseSegment and UseUserSegment.
            m_segmentTypeCombo.RibbonChunkItems.Add(new UiRibbonGalleryButton(segmentTypeA, Guid.NewGuid().ToString()));
            m_segmentTypeCombo.RibbonChunkItems[0].Tag = SegmentationType.UseAll;

            m_segmentTypeCombo.RibbonChunkItems.Add(new UiRibbonGalleryButton(segmentTypeB, Guid.NewGuid().ToString()));
            m_segmentTypeCombo.RibbonChunkItems[1].Tag = SegmentationType.UseSegment;

            m_segmentTypeCombo.RibbonChunkItems.Add(new UiRibbonGalleryButton(segmentTypeC, Guid.NewGuid().ToString()));
            m_segmentTypeCombo.RibbonChunkItems[2].Tag = SegmentationType.UseUserSegment;

            m_segmentTypeCombo.SelectedItemChanged += new EventHandler(SegmentTypeCombo_Change);

            // This button opens SegmentationEditor. SegmentTypeCombo_Change leaves it enabled only
            // for UseUserSegment.
            m_customSegmentationButton = new UiRibbonButton(RibbonResources.VolumeSegmantationRibbonControl_CustomSegmentButtonText)
            {
                Style = UiRibbonButton.ButtonStyle.ImageAboveText
            };

            m_customSegmentationButton.Clicked += new EventHandler(m_customSegmentationButton_Click);

            Child1.RibbonChunkItems.Add(segmentTypeLabel);
            Child1.RibbonChunkItems.Add(m_segmentTypeCombo);
            Child1.RibbonChunkItems.Add(m_customSegmentationButton);

            ribbonChunkLayout.RibbonChunkItems.Add(Child1);

            // Horizontal ribbon chunk layout
            UiStripLayout Child2 = new UiStripLayout();

            // The second row holds the start and end chainage combos. Both are editable with an
            // integer input filter, and their text is checked against limits by the TextChanged
            // handlers.
            Child2.LayoutDirection = UiLayoutDirection.Horizontal;
            Child2.ItemSpacing = 3;

            // Segment label
            UiRibbonLabel primaryLineDistanceStartLabel = new UiRibbonLabel(RibbonResources.RoadTool_PrimaryLineChunkStartChainageLabel);
            primaryLineDistanceStartLabel.TextSpace = 11; // For some reason the controls are aligned to the right
            primaryLineDistanceStartLabel.SuperToolTip = new SuperToolTip(RibbonResources.VolumeSegmantationRibbonControl_StartChainageTooltip,
                                                                          RibbonResources.VolumeSegmantationRibbonControl_StartChainageDescription);

            m_distanceStartCombo = new UiRibbonComboBox(Guid.NewGuid().ToString())
            {
                Editable = true,
                DisplaySize = new Size(70, 17),
                DropDownSize = new Size(70, 23),
                InputFilter = UiRibbonComboBox.InputFilterType.Integer
            };

            UiRibbonLabel primaryLineDistanceEndLabel = new UiRibbonLabel(RibbonResources.RoadTool_PrimaryLineChunkEndChainageLabel);
            primaryLineDistanceEndLabel.TextSpace = 11; // For some reason the controls are aligned to the right
            primaryLineDistanceEndLabel.SuperToolTip = new SuperToolTip(RibbonResources.VolumeSegmantationRibbonControl_EndChainageTooltip,
                                                                          RibbonResources.VolumeSegmantationRibbonControl_EndChainageDescription);
            m_distanceEndCombo = new UiRibbonComboBox(Guid.NewGuid().ToString())
            {
                Editable = true,
                DisplaySize = new Size(70, 17),
                DropDownSize = new Size(70, 23),
                InputFilter = UiRibbonComboBox.InputFilterType.Integer
            };

            Child2.RibbonChunkItems.Add(primaryLineDistanceStartLabel);
            Child2.RibbonChunkItems.Add(m_distanceStartCombo);
            Child2.RibbonChunkItems.Add(primaryLineDistanceEndLabel);
            Child2.RibbonChunkItems.Add(m_distanceEndCombo);

            ribbonChunkLayout.RibbonChunkItems.Add(Child2);

            // Step
            // Horizontal ribbon chunk layout
            UiStripLayout Child3 = new UiStripLayout();

            Child3.LayoutDirection = UiLayoutDirection.Horizontal;
            Child3.ItemSpacing = 3;

            // Step label
            UiRibbonLabel stepLabel = new UiRibbonLabel(RibbonResources.VolumeSegmantationRibbonControl_StepLabel);
            stepLabel.TextSpace = 45;// For some reason the controls are aligned to the right
            stepLabel.SuperToolTip = new SuperToolTip(RibbonResources.VolumeSegmantationRibbonControl_StepTooltip,
                                                      RibbonResources.VolumeSegmantationRibbonControl_StepDescription);

            // The step combo is pick-only and has no items yet; PopulateStepBomboBox fills it once
            // a model is available.
            m_StepCombo = new UiRibbonComboBox(Guid.NewGuid().ToString())
            {
                Editable = false,
                DisplaySize = new Size(70, 17),
                DropDownSize = new Size(70, 175),
                InputFilter = UiRibbonComboBox.InputFilterType.Integer
            };

            Child3.RibbonChunkItems.Add(stepLabel);
            Child3.RibbonChunkItems.Add(m_StepCombo);

            Child2.RibbonChunkItems.Add(Child3);
            ribbonChunkLayout.RibbonChunkItems.Add(Child3);

            // All three text handlers below check and set m_Updating before writing to Options.
            m_StepCombo.TextChanged += new EventHandler(StepComboTextChanged);

            m_distanceStartCombo.TextChanged += new EventHandler(distanceStartComboTextChanged);
            m_distanceEndCombo.TextChanged += new EventHandler(distanceEndComboTextChanged);

            // Every input starts disabled. The default type UseAll keeps them that way until the
            // user picks another type.
            EnableControls(false);
        }


        /// <summary>
        /// The selected segmentation type has changed; store it and enable the relevant controls.
        /// </summary>
        public void SegmentTypeCombo_Change(object sender, EventArgs eventArgs)
        {
            // The selected item's Tag is cast back to SegmentationType. A null SelectedItem would
            // throw here.
            SegmentationType segmentType = (SegmentationType)((UiItem)m_segmentTypeCombo.SelectedItem).Tag;
            // The option is written only when it differs, so reselecting the current type, as
            // UpdateUI does, does not assign the same value again.
            if (segmentType != this.Options.MethodSegmentationType)
                this.Options.MethodSegmentationType = segmentType;

            // Interval mode enables start, end and step. EnableControls also enables the custom
            // button, so the button is switched off again right after.
            if (segmentType == SegmentationType.UseSegment)
            {
                EnableControls(true);
                m_customSegmentationButton.Enabled = false;
            }
            else if (segmentType == SegmentationType.UseUserSegment)
            {
                // User-defined mode disables the chainage and step inputs and enables only the
                // button that opens the editor.
                EnableControls(false);
                m_customSegmentationButton.Enabled = true;
            }
            else
            {
                // UseAll, or any other value, disables every input including the button.
                EnableControls(false);
                m_customSegmentationButton.Enabled = false;
            }
        }

        /// <summary>
        /// The tool has been activated
        /// </summary>
        public override void OnToolActivated()
        {
            // Empty text means no type has been shown yet, so the UseAll entry is selected and its
            // text copied into the combo.
            if (string.IsNullOrEmpty(m_segmentTypeCombo.Text))
            {
                m_segmentTypeCombo.SelectedItem = m_segmentTypeCombo.RibbonChunkItems[(int)SegmentationType.UseAll];
                m_segmentTypeCombo.Text = m_segmentTypeCombo.RibbonChunkItems[(int)SegmentationType.UseAll].Text;
            }
            // PopulateUI runs first so the step combo has items for UpdateUI to match against
            // SegmentationStep.
            PopulateUI();
            UpdateUI();
        }

        /// <summary>
        /// The tool has been deactivated
        /// </summary>
        public override void OnToolDeactivated()
        {
        }

        private void PopulateUI()
        {
            // With no current model nothing is rebuilt. The step items and m_tasks keep their
            // previous contents, and m_tasks stays null if it was never built.
            if (this.Options.CurrentModel == null) return;

            m_qm = this.Options.CurrentModel;
            // Dictionary.Add throws on a duplicate key, so the map is rebuilt from scratch on
            // every call. A task id that appears twice in the tree would still throw.
            m_tasks = new Dictionary<int, string>();
            InitTaskList(m_qm.TaskRoot);
            PopulateStepBomboBox();
        }

        private void PopulateStepBomboBox()
        {
            m_StepCombo.RibbonChunkItems.Clear();
            // These are the fixed step choices. Each item's text is Convert.ToString(i), for
            // example "5", which UpdateUI compares with SegmentationStep.ToString(). A step of 5.0
            // prints as "5" and matches, but 2.5 matches no item.
            int[] array = new[] { 1, 2, 5, 10, 20, 25, 50 };
            foreach (int i in array)
            {
                UiRibbonGalleryButton button = new UiRibbonGalleryButton(Convert.ToString(i), Guid.NewGuid().ToString());
                button.Stretch = true;
                m_StepCombo.RibbonChunkItems.Add(button);
            }
        }
        /// <summary>
        /// This toggles all four inputs, including the custom button. Callers that need the button
        /// in a different state set it after this call.
        /// </summary>
        private void EnableControls(bool enableControls)
        {
            m_distanceStartCombo.Enabled = enableControls;
            m_distanceEndCombo.Enabled = enableControls;
            m_StepCombo.Enabled = enableControls;
            m_customSegmentationButton.Enabled = enableControls;
        }

        /// <summary>
        /// The options type
        /// </summary>
        public override Type ToolOptionsType
        {
            // Reports QuantityTakeoffBaseOptions as the options type, which is the type the
            // Options property casts base.Options to.
            get { return typeof(QuantityTakeoffBaseOptions); }
        }

        /// <summary>
        /// Access to the options
        /// </summary>
        public QuantityTakeoffBaseOptions Options
        {
            // This is an explicit cast, so base.Options of any other type throws
            // InvalidCastException.
            get { return (QuantityTakeoffBaseOptions)base.Options; }
            set { base.Options = value; }
        }

        /// <summary>
        /// After options have been set, update the UI
        /// </summary>
        /// <param name="options">Tool options</param>
        protected override void OnOptionsSet(ToolOptions options)
        {
            // Only UpdateUI runs here, not PopulateUI, so selecting a step relies on items already
            // built by an earlier PopulateUI.
            base.OnOptionsSet(options);
            UpdateUI();
        }

        private void m_customSegmentationButton_Click(object sender, EventArgs eventArgs)
        {
            double startChainage = 0;
            double endChainage = 0;
            // Fills the two locals by ref with the chainage range of the alignment task in the
            // current model.
            Cyvovo.Novapoint.Tools.AlignmentHelper.GetStartAndEndChainage(ref startChainage, ref endChainage, this.Options.CurrentModel, this.Options.AlignmentTaskId);

            // The task name is looked up by AlignmentTaskId. The indexer throws if InitTaskList
            // did not collect that id, for example when PopulateUI returned early with no model.
            SegmentationEditor segmentationEditor = new SegmentationEditor(this.Options.UserDefinedSegments, this.Options.StartChainage, this.Options.EndChainage, m_tasks[this.Options.AlignmentTaskId]);
            segmentationEditor.ReadOnly(false);

            // Only OK copies the edited segments back into the options; Cancel leaves
            // UserDefinedSegments unchanged.
            if (DialogResult.OK == segmentationEditor.ShowDialog())
                this.Options.UserDefinedSegments = segmentationEditor.SegmentInfos;
        }
        /// <summary>
        /// Walks the task tree depth first. Both checks run for each sub type, so a type that is
        /// both a definition and a folder is recorded and also descended into.
        /// </summary>
        private void InitTaskList(ITaskFolder taskFolder)
        {
            foreach (ITaskType taskType in taskFolder.SubTaskTypes)
            {
                if (taskType is QuadriTaskDefinition)
                {
                    // Records the task type id mapped to its display name for the editor's title
                    // lookup.
                    m_tasks.Add(((QuadriTaskType)taskType).TaskTypeID, ((QuadriTaskType)taskType).Name);
                }
                if (taskType is ITaskFolder)
                {
                    InitTaskList((ITaskFolder)taskType);
                }
            }
        }
        private void distanceStartComboTextChanged(object sender, EventArgs eventArgs)
        {
            // Writing m_distanceStartCombo.Text below can raise TextChanged again. The flag makes
            // that nested call, and the other two handlers, return at once.
            if (m_Updating) return;
            m_Updating = true;

            try
            {
                double chainage = -1;
                bool ok = double.TryParse(m_distanceStartCombo.Text, out chainage);
                // TryParse sets the out value to 0 on failure, so text such as "abc" first stores
                // a StartChainage of 0.
                this.Options.StartChainage = chainage;
                m_distanceStartNew = m_distanceStartCombo.Text;

                double chainageNew = -1;

                // The returned array holds the start limit at index 0 and the end limit at index
                // 1. When it is null, the raw parsed value stays in the options unchecked.
                var startAndEndChainage = this.Options.GetStartAndEndChainage();
                if (startAndEndChainage == null)
                {
                    LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType).DebugFormat("StartAndEndChainage == null");
                }
                else
                {
                    bool success = false;

                    success = double.TryParse(m_distanceStartNew, out chainageNew);
                    if (success)
                    {
                        // The value and the limit both pass through Utilities.Raise with 3, so
                        // they are compared on the same footing.
                        chainageNew = Utilities.Raise(chainageNew, 3);
                        double startChainLimit = Utilities.Raise(startAndEndChainage[0], 3);
                        // Example: with a start limit of 100, typing 50 logs the warning, resets
                        // the text to "100.000" and stores 100. Typing 150 is kept, because this
                        // handler does no check against the end limit.
                        if (chainageNew < startChainLimit)
                        {
                            ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType).Warn(RoadToolBase.UserCodeMessage(Resources.RoadDesignTool_StartValueLessThanMin, 14211, null));
                            // On clamping, the stored value is the limit itself, not the Raise
                            // result used in the comparison.
                            chainageNew = startAndEndChainage[0];
                            m_distanceStartCombo.Text = string.Format("{0:0.000}", chainageNew);
                        }

                        this.Options.StartChainage = chainageNew;
                    }
                }
            }
            finally
            {
                // Resetting in finally means an exception cannot leave all three handlers blocked.
                m_Updating = false;
            }
        }

        private void distanceEndComboTextChanged(object sender, EventArgs eventArgs)
        {
            // This mirrors the start handler but clamps only above the end limit. Example: with an
            // end limit of 800, typing 950 warns, shows "800.000" and stores 800.
            if (m_Updating) return;

            m_Updating = true;

            try
            {
                double chainage = -1;
                bool ok = double.TryParse(m_distanceEndCombo.Text, out chainage);
                // A failed parse stores 0 here as well, before the limit check runs.
                this.Options.EndChainage = chainage;
                m_distanceEndNew = m_distanceEndCombo.Text;

                double chainageNew = -1;

                var startAndEndChainage = this.Options.GetStartAndEndChainage();
                if (startAndEndChainage == null)
                {
                    LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType).DebugFormat("StartAndEndChainage == null");
                }
                else
                {
                    bool success = false;

                    success = double.TryParse(m_distanceEndNew, out chainageNew);
                    if (success)
                    {
                        chainageNew = Utilities.Raise(chainageNew, 3);

                        double endChainLimit = Utilities.Raise(startAndEndChainage[1], 3);
                        if (chainageNew > endChainLimit)
                        {
                            ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType).Warn(RoadToolBase.UserCodeMessage(Resources.RoadDesignTool_EndValueLargerThanMax, 14211, null));
                            chainageNew = startAndEndChainage[1];
                            m_distanceEndCombo.Text = string.Format("{0:0.000}", chainageNew);
                        }

                        this.Options.EndChainage = chainageNew;
                    }
                }
            }
            finally
            {
                m_Updating = false;
            }
        }

        private void StepComboTextChanged(object sender, EventArgs eventArgs)
        {
            if (m_Updating) return;
            m_Updating = true;
            try
            {
                double chainage = -1;
                // A non-numeric step stores 0. No range check is made; any number the parse
                // accepts is written to SegmentationStep.
                bool ok = double.TryParse(m_StepCombo.Text, out chainage);
                this.Options.SegmentationStep = chainage;
            }
            finally
            {
                m_Updating = false;
            }
        }

        /// <summary>
        /// Something changed on the options
        /// </summary>
        /// <param name="sender">Sender of the event</param>
        /// <param name="e">Empty event argument</param>
        protected override void Options_Changed(object sender, EventArgs e)
        {
            base.Options_Changed(sender, e);
            // Every option change rebuilds the task map and step list and then refreshes every
            // control from the options.
            PopulateUI();
            UpdateUI();
        }

        private void UpdateUI()
        {
            // The chainages use default double formatting, unlike the "0.000" format the handlers
            // use when clamping. m_Updating is false here, so any TextChanged this raises runs the
            // handlers normally.
            m_distanceStartCombo.Text = this.Options.StartChainage.ToString();
            m_distanceEndCombo.Text = this.Options.EndChainage.ToString();


            // The loop has no break, so the last item with matching text wins. If no item matches,
            // the previous selection stays.
            foreach (UiRibbonChunkItem chunk in m_StepCombo.RibbonChunkItems)
            {
                if (chunk.Text == this.Options.SegmentationStep.ToString())
                {
                    m_StepCombo.SelectedItem = chunk;
                }
            }

            int segmentType = (int)this.Options.MethodSegmentationType;
            // The enum's int value is used as the item index, which relies on the order the
            // constructor added the items.
            m_segmentTypeCombo.SelectedItem = m_segmentTypeCombo.RibbonChunkItems[segmentType];
        }

        #region Variables
        private UiRibbonComboBox m_segmentTypeCombo;
        private UiRibbonComboBox m_distanceStartCombo;
        private UiRibbonComboBox m_distanceEndCombo;
        private UiRibbonComboBox m_StepCombo;
        private UiRibbonButton m_customSegmentationButton;
        /// <summary>
        /// This flag is shared by the three TextChanged handlers to suppress nested and
        /// cross-handler updates.
        /// </summary>
        private bool m_Updating = false;

        /// <summary>
        /// These hold the last raw text typed into the start and end combos, which is parsed again
        /// for the limit check.
        /// </summary>
        private String m_distanceStartNew;
        private String m_distanceEndNew;

        /// <summary>
        /// Reference to the the quadri model that gets the path from
        /// </summary>
        private QuadriModel m_qm;

        /// <summary>
        /// A list of all the different tasks in the task tree and their ID's
        /// </summary>
        private Dictionary<int, string> m_tasks;

        private static ILog m_Log;

        /// <summary>
        /// Log for user messages.
        /// </summary>	
        private static IUserLog m_UserLog;

        /// <summary>
        /// Log
        /// </summary>
        private static ILog Log
        {
            get
            {
                // The logger is created on first use and cached. GetCurrentMethod inside the
                // getter has this class as its DeclaringType.
                return m_Log ?? (m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType));
            }
        }

        private static IUserLog UserLog
        {
            get
            {
                // The user logger is created lazily the same way and cached in m_UserLog.
                return m_UserLog ?? (m_UserLog = ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType));
            }
        }

        #endregion
    }
}
