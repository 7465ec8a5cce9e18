/*
 * Wizard page that fills a VolumeTaskInfo found through the wizard from the user's choices of
 * design task, volume definition file, surface method, grid size and segmentation. PageOpening
 * fetches that shared object first and then fills each combo box; selecting a combo's first entry
 * raises its SelectedIndexChanged handler, so the Update methods write defaults into the
 * VolumeTaskInfo while the page is still loading. Choosing a task derives the alignment, its start
 * and end chainage and, in interval-task mode, the segment list built by RoadQuantityHelper. The
 * radio buttons decide which segmentation controls are enabled and which SegmentationType is
 * stored.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Cyvovo.Core.Application;
using Cyvovo.Core.UI.Wizards.Controls;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO;
using Cyvovo.Novapoint.Core.Modeler.Quantity.Engine;
using Cyvovo.Novapoint.Extensions.Design.Misc;
using Cyvovo.Novapoint.Extensions.Design.Templates;
using Cyvovo.Novapoint.Extensions.Design.Tools;
using VolumeDefinitionFileInfo = Cyvovo.Novapoint.Core.IO.VolumeDefinitionFileUtil.VolumeDefinitionFileInfo;
using VolumeDefinitionFileCollection = Cyvovo.Novapoint.Core.IO.VolumeDefinitionFileUtil.VolumeDefinitionFiles;
using VolumeDefinitionFileScanner = Cyvovo.Novapoint.Core.IO.VolumeDefinitionFileUtil.VolumeDefinitionFileScanner;

namespace Cyvovo.Novapoint.Extensions.Design.Controls
{
    public partial class VolumeTaskWizardPage : WizardPageControl
    {
        /// <summary>
        /// Null when the active model is not a QuadriModel.
        /// </summary>
        private QuadriModel                         m_Model;
        private VolumeTaskInfo                      m_VolumeTaskInfo;
        private List<QuadriTaskDefinition>          m_DesignTasks;
        /// <summary>
        /// Kept in the same order as the volume definition combo's items, so a combo index selects
        /// the matching file here.
        /// </summary>
        private List<VolumeDefinitionFileInfo>      m_VDFFs;

        /// <summary>
        /// Chainage limits of the current alignment; they clamp the manual start and end, and they
        /// keep their last values (initially 0) when no horizontal segments are found.
        /// </summary>
        private double m_AlignmentStart;
        private double m_AlignmentEnd;

        /// <summary>
        /// Matched by IsCorrectTask against a task's TaskTypeID, where either the positive or the
        /// negated value counts as a match.
        /// </summary>
        private static int RoadTaskTypeId    = 11375319;
        private static int RailwayTaskTypeId = 11666069;

        #region Constructor and wizard event handlers

        public VolumeTaskWizardPage()
        {
            InitializeComponent();
            SummaryText = "Volume Task";
            m_Model = ApplicationBase.DataManager.CurrentModelSet.ActiveModel as QuadriModel;
        }

        public override void PageOpening()
        {
            base.PageOpening();

            // Must run before the Init calls, because their selection changes raise handlers that
            // write into m_VolumeTaskInfo, and InitVolumeDefinitionComboBox reads its TaskType.
            m_VolumeTaskInfo = (VolumeTaskInfo)FindObjectOfType(typeof(VolumeTaskInfo));

            InitTaskComboBox();
            InitVolumeDefinitionComboBox();
            // Selecting Grid here raises CalculationMethodChanged before the grid combo has items,
            // so UpdateGridSize leaves early on SelectedIndex -1; InitGridSizeComboBox then stores
            // the first size.
            InitCalculationMethodComboBox();
            InitGridSizeComboBox();
            InitStepComboBox();

            // Starts in full-length mode, which keeps the start, end and step controls and the
            // preview button disabled.
            radioButtonFullLength.Checked = true;
        }

        public override void PageClosing()
        {
            base.PageClosing();
        }

        #endregion

        #region Event handlers for checkboxs, comboboxes and textboxes

        private void SelectedTaskChanged(object sender, EventArgs e)
        {
            // Null when the combo has no selection, which the following Update calls then
            // dereference.
            m_VolumeTaskInfo.InputTaskDefinition = comboBoxTaskSelection.SelectedItem as QuadriTaskDefinition;
            UpdateAlignment();
            UpdateCalculationBasis();
            // Resets Start and End to the whole alignment on every task change, replacing any
            // manually entered range.
            RefreshStartEndChainage();
            // Rebuilds segments only when interval-task segmentation is already selected.
            UpdateIntervalTaskSegments();
        }

        private void CalculationMethodChanged(object sender, EventArgs e)
        {
            UpdateCalculationMethod();
            // Also re-enables or disables the grid size combo, since it only applies to the Grid
            // method.
            UpdateGridSize();
        }

        private void GridSizeChanged(object sender, EventArgs e)
        {
            UpdateGridSize();
        }

        /// <summary>
        /// Each radio button switch raises this for both the button that was unchecked and the one
        /// that was checked; every call re-reads all three buttons, so the second call gives the
        /// same result.
        /// </summary>
        private void SegmentCheckedChanged(object sender, EventArgs e)
        {
            UpdateIntervalManualStatus();
            UpdateSegmentPreviewStatus();
            UpdateSegmentType();
        }

        private void SegmentPreviewClicked(object sender, EventArgs e)
        {
            // Without an alignment there are no chainage limits or name to show.
            if (null == m_VolumeTaskInfo.Alignment)
                return;

            SegmentationEditor segEditor = new SegmentationEditor(m_VolumeTaskInfo.Segments,
                                                                        m_AlignmentStart,
                                                                            m_AlignmentEnd,
                                                                                m_VolumeTaskInfo.Alignment.Name);
            // Opened read-only, so it only displays the segments generated from the task.
            segEditor.ReadOnly(true);
            segEditor.ShowDialog();
        }

        private void StepChanged(object sender, EventArgs e)
        {
            UpdateStep();
        }

        private void VolumeDefinitionChanged(object sender, EventArgs e)
        {
            UpdateVolumeDefinition();
        }

        private void StartTextValidated(object sender, EventArgs e)
        {
            // Text that does not parse keeps the previous Start; only the lower bound is clamped,
            // e.g. with an alignment starting at 100 an entry of 50 becomes 100.000.
            double start;
            if (!Double.TryParse(textBoxStart.Text, out start))
                start = m_VolumeTaskInfo.Start;
            if (start < m_AlignmentStart)
                start = m_AlignmentStart;

            m_VolumeTaskInfo.Start = start;
            textBoxStart.Text = start.ToString("0.000");
        }

        private void EndTextValidated(object sender, EventArgs e)
        {
            // Mirrors StartTextValidated: unparsable text keeps the previous End, and values past
            // the alignment end are cut back to it, e.g. 2500 becomes 2000.000 on an alignment
            // ending at 2000.
            double end;
            if (!Double.TryParse(textBoxEnd.Text, out end))
                end = m_VolumeTaskInfo.End;
            if (end > m_AlignmentEnd)
                end = m_AlignmentEnd;

            m_VolumeTaskInfo.End = end;
            textBoxEnd.Text = end.ToString("0.000");
        }

        private void TextBoxKeyPress(Object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            // Setting Handled drops the key, so rejected characters never reach the text box.
            e.Handled = !IsDecimalTextBox(e.KeyChar, sender as TextBox);
        }

        #endregion

        #region Populate UI control

        private void InitTaskComboBox()
        {
            comboBoxTaskSelection.Items.Clear();

            m_DesignTasks = new List<QuadriTaskDefinition>();
            // Walks the whole task tree recursively, keeping only definitions whose type matches
            // m_VolumeTaskInfo.TaskType.
            QueryExistingTasks(ref m_DesignTasks, m_Model.TaskRoot);
            SortTasksByName(ref m_DesignTasks);

            foreach (QuadriTaskDefinition task in m_DesignTasks)
                comboBoxTaskSelection.Items.Add(task);

            // Selecting the first task raises SelectedTaskChanged, which derives the alignment and
            // chainage; with no matching tasks nothing is selected and those stay unset.
            if (0 < comboBoxTaskSelection.Items.Count)
                comboBoxTaskSelection.SelectedIndex = 0;
        }

        private void InitVolumeDefinitionComboBox()
        {
            comboBoxVolumeDefination.Items.Clear();

            VolumeDefinitionFileCollection VDFFCol = VolumeDefinitionFileScanner.ScanVolumeDefinitionFiles();

            m_VDFFs = new List<VolumeDefinitionFileInfo>();

            string taskType = m_VolumeTaskInfo.TaskType;
            // Task types without their own definition files use the Road entries.
            if (VDFFCol.VolumeDefinitionInfos.ContainsKey(taskType))
                m_VDFFs = VDFFCol.VolumeDefinitionInfos[taskType];
            else
                m_VDFFs = VDFFCol.VolumeDefinitionInfos[@"Road"];

            foreach (VolumeDefinitionFileInfo vdff in m_VDFFs)
                comboBoxVolumeDefination.Items.Add(vdff.ShortDescription + "( " + vdff.FileType.ToString() + ")");

            if (0 < comboBoxVolumeDefination.Items.Count)
                comboBoxVolumeDefination.SelectedIndex = 0;
        }

        private void InitCalculationMethodComboBox()
        {
            comboBoxCalMethod.Items.Clear();
            comboBoxCalMethod.Items.Add(SurfaceGeometryType.DTM.ToString());
            comboBoxCalMethod.Items.Add(SurfaceGeometryType.Grid.ToString());
            comboBoxCalMethod.SelectedIndex = 1;
        }

        private void InitGridSizeComboBox()
        {
            comboBoxGridSize.Items.Clear();

            // Builds 34 ascending sizes with coarser spacing as they grow: 10 to 45 by 5, 50 to 90
            // by 10, 100 to 250 by 50, 300 to 1400 by 100, then 1500, 2000, 2500, 5000 and 10000.
            for (int i = 10; i < 50; i += 5)
                comboBoxGridSize.Items.Add(i.ToString());

            for (int i = 50; i < 100; i += 10)
                comboBoxGridSize.Items.Add(i.ToString());

            for (int i = 100; i < 300; i += 50)
                comboBoxGridSize.Items.Add(i.ToString());

            for (int i = 300; i < 1500; i += 100)
                comboBoxGridSize.Items.Add(i.ToString());

            for (int i = 1500; i < 2500; i += 500)
                comboBoxGridSize.Items.Add(i.ToString());

            for (int i = 2500; i < 5000; i += 2500)
                comboBoxGridSize.Items.Add(i.ToString());

            for (int i = 5000; i <= 10000; i += 5000)
                comboBoxGridSize.Items.Add(i.ToString());

            comboBoxGridSize.SelectedIndex = 0;
        }

        private void InitStepComboBox()
        {
            comboBoxStep.Items.Clear();

            int[] steps = { 1, 2, 5, 10, 20, 25, 50 };
            foreach (int step in steps)
                comboBoxStep.Items.Add(step.ToString());

            // Index 3 selects a step of 10.
            comboBoxStep.SelectedIndex = 3;
        }

        #endregion

        #region Update controls

        private void RefreshStartEndChainage()
        {
            CollectStartAndEndChainage();
            m_VolumeTaskInfo.Start = m_AlignmentStart;
            m_VolumeTaskInfo.End = m_AlignmentEnd;

            textBoxStart.Text = m_VolumeTaskInfo.Start.ToString("0.000");
            textBoxEnd.Text = m_VolumeTaskInfo.End.ToString("0.000");
        }

        private void UpdateAlignment()
        {
            // Leaves the previous alignment and text in place when the task has no reference
            // alignment.
            QuadriFeatureItem alignItem = QueryAlignmentFeature(m_VolumeTaskInfo.InputTaskDefinition);
            if (null == alignItem)
                return;

            m_VolumeTaskInfo.Alignment = QueryAlignmentFeature(m_VolumeTaskInfo.InputTaskDefinition);
            // Stays -1 when no task definition is linked to the alignment's feature.
            m_VolumeTaskInfo.AlignmentTaskId = QueryTaskIdByFeatureItemId(m_VolumeTaskInfo.Alignment.FeatureId);
            textBoxAlignment.Text = m_VolumeTaskInfo.Alignment.Name;
        }

        private void UpdateCalculationBasis()
        {
            // Reads the CALCBASIS property of the task's most recent execution.
            QuadriTaskExecution taskExecution = m_VolumeTaskInfo.InputTaskDefinition.LastExecution;
            m_VolumeTaskInfo.CalculationBasis = taskExecution.Properties.EnsureSelection(@"CALCBASIS");
        }

        private void UpdateCalculationMethod()
        {
            // Compares display strings because the combo holds the enum names rather than enum
            // values.
            if (comboBoxCalMethod.SelectedItem.ToString() == SurfaceGeometryType.DTM.ToString())
                m_VolumeTaskInfo.CalculationMethod = SurfaceGeometryType.DTM;
            else
                m_VolumeTaskInfo.CalculationMethod = SurfaceGeometryType.Grid;
        }

        private void UpdateGridSize()
        {
            // The stored GridSize is still updated while disabled, so it keeps the last chosen
            // value under DTM.
            if (m_VolumeTaskInfo.CalculationMethod == SurfaceGeometryType.DTM)
                comboBoxGridSize.Enabled = false;
            else
                comboBoxGridSize.Enabled = true;

            if (-1 == comboBoxGridSize.SelectedIndex)
                return;

            // The items are whole numbers written with ToString, so parsing them back gives values
            // such as 10 or 250.
            m_VolumeTaskInfo.GridSize = Double.Parse(comboBoxGridSize.SelectedItem.ToString());
        }

        private void UpdateStep()
        {
            m_VolumeTaskInfo.Step = Double.Parse(comboBoxStep.SelectedItem.ToString());
        }

        private void UpdateSegmentType()
        {
            if (radioButtonFullLength.Checked)
                m_VolumeTaskInfo.SegmentType = SegmentationType.FullLength;
            else if (radioButtonIntervalTask.Checked)
            {
                m_VolumeTaskInfo.SegmentType = SegmentationType.Quantity;
                // Generates the segments at once so the preview has data when the button becomes
                // enabled.
                UpdateIntervalTaskSegments();
            }
            else
                m_VolumeTaskInfo.SegmentType = SegmentationType.Manual;
        }

        private void UpdateVolumeDefinition()
        {
            VolumeDefinitionFileInfo vdff = m_VDFFs[comboBoxVolumeDefination.SelectedIndex];

            m_VolumeTaskInfo.VolumeDefinition = vdff.FilePath;
            // The group name follows the task type, not the chosen file.
            m_VolumeTaskInfo.VolumeDefGroupName = VolumeTool.TranslatedGroupName(m_VolumeTaskInfo.TaskType);
        }

        private void UpdateSegmentPreviewStatus()
        {
            // True only when the interval-task button is checked, the one mode with generated
            // segments to preview.
            bool fEnable = !radioButtonFullLength.Checked && !radioButtonIntervalManual.Checked;

            buttonSegmentsPreview.Enabled = fEnable;
        }

        private void UpdateIntervalManualStatus()
        {
            // True only in manual mode, where the user sets the range and step.
            bool fEnable = !radioButtonFullLength.Checked && !radioButtonIntervalTask.Checked;

            textBoxStart.Enabled = fEnable;
            textBoxEnd.Enabled = fEnable;
            comboBoxStep.Enabled = fEnable;
        }

        private void UpdateIntervalTaskSegments()
        {
            // Other segmentation modes keep whatever list was built before.
            if (SegmentationType.Quantity != m_VolumeTaskInfo.SegmentType)
                return;

            // Clear previous segments
            if (null == m_VolumeTaskInfo.Segments)
                m_VolumeTaskInfo.Segments = new List<SegmentInfo>();
            // Cleared in place, so earlier segments are replaced rather than added to.
            m_VolumeTaskInfo.Segments.Clear();

            // Add current segments
            string               taskGUIDString = m_VolumeTaskInfo.InputTaskDefinition.GUID.ToString();

            RoadQuantityHelper   roadHelper     = new RoadQuantityHelper();
            // Segments come from the task's GUID and the model, using plan stations.
            List<Segment>        raw_segments   = roadHelper.GenerateSegments(taskGUIDString,
                                                                              m_Model,
                                                                              RoadQuantityHelper.StationType.Plan);

            int                  segment_count  = raw_segments.Count;
            for (int i = 0; i < segment_count; ++i)
            {
                // Each segment's station is stored as text alongside its from and to chainage.
                m_VolumeTaskInfo.Segments.Add(new SegmentInfo(raw_segments[i].from,
                                                              raw_segments[i].to,
                                                              raw_segments[i].station.ToString()));
            }
        }

        #endregion

        #region Query information of model

        private void QueryExistingTasks(ref List<QuadriTaskDefinition> tasks, ITaskFolder taskFolder)
        {
            // Ends recursion for entries that are neither task definitions nor folders, since the
            // cast below gives null for them.
            if (null == taskFolder)
                return;

            foreach (ITaskType taskType in taskFolder.SubTaskTypes)
            {
                bool                isCorrectTask     = false;
                QuadriTaskDefinition taskDefination   = taskType as QuadriTaskDefinition;
                if (null == taskDefination)
                {
                    ITaskFolder      subTaskFolder   = taskType as ITaskFolder;
                    QueryExistingTasks(ref tasks, subTaskFolder);
                    continue;
                }

                // An unrecognised task type leaves isCorrectTask false, so no task is listed.
                switch (m_VolumeTaskInfo.TaskType)
                {
                    case @"Road":
                        isCorrectTask = IsCorrectTask(taskDefination, RoadTaskTypeId, @"RoadDesign");
                        break;
                    case @"Railway":
                        isCorrectTask = IsCorrectTask(taskDefination, RailwayTaskTypeId, @"RailwayDesign");
                        break;
                    case @"WaterSewer":
                        isCorrectTask = IsCorrectTask(taskDefination, RoadTaskTypeId, @"WaterSewerDesign");
                        break;
                    default:
                        break;
                }

                if (isCorrectTask)
                    tasks.Add(taskDefination);
            }
        }

        private QuadriFeatureItem QueryAlignmentFeature(QuadriTaskDefinition task)
        {
            RoadQuantityHelper roadHelper = new RoadQuantityHelper();

            // Returns null when the task has no reference alignment, which UpdateAlignment checks.
            return roadHelper.GetReferenceAlignment(task.GUID.ToString(), m_Model);
        }

        private int QueryTaskIdByFeatureItemId(int featureId)
        {
            int TaskID = -1;
            // Only the first definition found for the feature decides the id.
            List<QuadriTaskDefinition> quadriTask = m_Model.TaskTree.GetTaskDefinitions(featureId);
            if (quadriTask.Count > 0)
                TaskID = quadriTask[0].TaskTypeID;
            return TaskID;
        }

        private void CollectStartAndEndChainage()
        {
            if (null == m_VolumeTaskInfo.Alignment)
                return;

            QuadriSpatialAttributeSet sas = m_VolumeTaskInfo.Alignment.SpatialAttributes;
            if (null == sas)
                return;

            // Only the first spatial attribute is examined; any guard that fails leaves the
            // previous chainage limits untouched.
            QuadriDesignCurve3DAttribute designCurve3DAttr = sas.GetAttributeAt(0) as QuadriDesignCurve3DAttribute;
            if (null == designCurve3DAttr)
                return;

            QuadriDesignCurveSegmentSet hSegments = designCurve3DAttr.DesignCurve.HorizontalSegments;
            if (null != hSegments && 0 < hSegments.Count)
            {
                // Start comes from the first horizontal segment and end from the last, passed
                // through Utilities.Raise and Utilities.Floor with 4.
                m_AlignmentStart = Utilities.Raise(hSegments.GetStartMeasureAt(0), 4);
                m_AlignmentEnd = Utilities.Floor(hSegments.GetEndMeasureAt(hSegments.Count - 1), 4);
            }
        }

        private void SortTasksByName(ref List<QuadriTaskDefinition> tasks)
        {
            // Case-insensitive, current-culture ordering, so the task combo lists tasks
            // alphabetically.
            tasks.Sort(delegate (QuadriTaskDefinition task1, QuadriTaskDefinition task2) { return string.Compare(task1.Name, task2.Name, StringComparison.CurrentCultureIgnoreCase); });
        }

        private bool IsCorrectTask(QuadriTaskDefinition task, int taskTypeID, string taskTypeTag)
        {
            // A tag match alone is enough, even when the type id differs.
            return ((taskTypeID == task.TaskTypeID || -taskTypeID == task.TaskTypeID) || taskTypeTag == task.TaskTypeTag);            
        }

        #endregion

        /// <summary>
        /// Accepts digits, control keys, one '.', and one leading '+' or '-'. Example: with text
        /// "-12" and the caret at 0, typing '5' or '.' is rejected so nothing lands before the
        /// sign, and a second '-' anywhere is rejected.
        /// </summary>
        private bool IsDecimalTextBox(char theCharacter, TextBox theTextBox)
        {
            //allows for control characters, decimal places, negative and positive signs
            if (!char.IsControl(theCharacter) && !char.IsDigit(theCharacter) &&
                    (theCharacter != '.') && (theCharacter != '-') && (theCharacter != '+'))
                return false;

            if ((theCharacter == '.') && (theTextBox.Text.IndexOf('.') > -1))
                return false;

            if ((theCharacter == '-') && (theTextBox.Text.IndexOf('-') > -1))
                return false;

            if ((theCharacter == '+') && (theTextBox.Text.IndexOf('+') > -1))
                return false;

            // Only one sign of either kind may exist, so "+" is refused once the text holds "-".
            if (((theCharacter == '-') || (theCharacter == '+')) &&
                    ((theTextBox.Text.IndexOf('-') > -1) || (theTextBox.Text.IndexOf('+') > -1)))
                return false;

            // A sign may only be typed with the caret at the very start.
            if (((theCharacter == '-') || (theCharacter == '+')) && (theTextBox.SelectionStart != 0))
                return false;

            //-, + is at the cursor postion as well as numbers and/or decimal places
            if ((char.IsDigit(theCharacter) || (theCharacter == '.')) && 
                    ((theTextBox.Text.IndexOf('-') > -1) || (theTextBox.Text.IndexOf('+') > -1)) &&
                        (theTextBox.SelectionStart == 0))
                return false;

            return true;
        }
    }
}
