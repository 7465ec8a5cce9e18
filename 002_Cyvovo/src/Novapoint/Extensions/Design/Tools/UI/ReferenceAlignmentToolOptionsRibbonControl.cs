/*
 * Shows a ribbon chunk for the road and railway design tools. It lets the user pick a reference
 * alignment task and a start and end chainage, or use the alignment's full extension. Activation
 * fills the alignment list by walking the model's task tree, then copies the current tool options
 * into the controls. Control events write back into the same options object, and an options change
 * refreshes the controls. A shared m_Updating flag stops the programmatic updates each handler
 * makes from firing the other handlers again. When km stationing is on, continuous values are
 * turned into km text by running an external program and reading its temp result file.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Resources;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using log4net;
using Cyvovo.Core.Actions;
using Cyvovo.Core.Application;
using Cyvovo.Core.Collections;
using Cyvovo.Core.Log;
using Cyvovo.Core.Model;
using Cyvovo.Core.UI;
using Cyvovo.Core.UI.Progress;
using Cyvovo.Core.Tools;
using Cyvovo.Core.UnitTransformation;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Extensions.Design.Properties;
using Cyvovo.Beldalio.Extensions.Design.Tools;

namespace Cyvovo.Novapoint.Extensions.Design.Tools.UI
{
    /// <summary>
    /// Provides the reference alignment options ribbon control used by the road and railway design tools.
    /// </summary>
    public class ReferenceAlignmentToolOptionsRibbonControl : Cyvovo.Core.UI.RibbonToolOptionsControl
    {
        private Cyvovo.Core.UI.UiRibbonComboBox m_distanceStartCombo;
        private Cyvovo.Core.UI.UiRibbonComboBox m_distanceEndCombo;
        private Cyvovo.Core.UI.UiRibbonCheckbox m_fullStretchCheckBox;

        /// <summary>
        /// Button bound to a vertical override action; the action is chosen by tool type each time
        /// the tool is activated.
        /// </summary>
        private Cyvovo.Core.UI.UiRibbonButton m_verticalOverrideButton;
        /// <summary>
        /// Re-entrancy guard shared by every handler and UpdateUI. Setting Text, Checked or
        /// SelectedItem in code raises that control's event, which then returns at once instead of
        /// acting on a half-finished update.
        /// </summary>
        private bool m_Updating = false;
        private readonly Cyvovo.Core.UI.UiRibbonSearchableCombo m_PossibleAlignmentsComboBox;

        /// <summary>
        /// Last start text entered by the user, after its decimal separator has been replaced by
        /// the current culture's one.
        /// </summary>
        private string m_distanceStartNew;
        private string m_distanceEndNew;
        /// <summary>
        /// Model captured in PopulateUI; InitAlignmentTaskList and ValidateAlignmentTask query it,
        /// so it must be set before the list is filled.
        /// </summary>
        Cyvovo.Novapoint.Core.QuadriModel m_qm;
        private static ILog m_Log;

        private static IUserLog m_UserLog;

        /// <summary>
        /// Builds the controls and adds them to the chunk in display order: alignment list,
        /// full-extension checkbox, override button, start combo, end combo. Handlers are attached
        /// last, so the initial property assignments raise no events.
        /// </summary>
        public ReferenceAlignmentToolOptionsRibbonControl()
        {
            RibbonChunkItem = new Cyvovo.Core.UI.UiRibbonChunk("");

            //--------------------------------------------------------------------
            // LAYOUT
            //--------------------------------------------------------------------
            var mainLayout = new UiStripLayout
            {
                LayoutDirection = UiLayoutDirection.Vertical,
                ItemSpacing = 0,
                Padding = Padding.Empty,
                Margin = Padding.Empty,
                ItemJustification = UiItemJustification.Left
            };

            var buttonsLayout = new UiStripLayout
            {
                LayoutDirection = UiLayoutDirection.Horizontal,
                ItemSpacing = 0,
                Padding = Padding.Empty,
                Margin = Padding.Empty,
                ItemJustification = UiItemJustification.Left
            };

            // The layout replaces the empty chunk assigned above, and all five controls below are
            // added to this vertical layout.
            RibbonChunkItem = mainLayout;

            // Grouping is on, so each alignment entry appears under the heading of the task folder
            // it was found in.
            m_PossibleAlignmentsComboBox = new UiRibbonSearchableCombo("PossibleAlignmentsComboBox")
            {
                DisplaySize = new Size(170, 20),
                UseGrouping = true,
                Padding = Padding.Empty
            };

            m_PossibleAlignmentsComboBox.SelectedItemChanged += m_ReferenceAlignmentComboBox_SelectedItemChanged;

            //--------------------------------------------------------------------
            // UiRibboncombobox.
            //--------------------------------------------------------------------
            m_distanceStartCombo = new UiRibbonComboBox("distanceStartCombo")
            {
                Editable = true,
                DisplaySize = new System.Drawing.Size(80, 17),
                DropDownSize = new System.Drawing.Size(80, 53),
                InputFilter = UiRibbonComboBox.InputFilterType.Float
            };

            m_distanceEndCombo = new UiRibbonComboBox("distanceEndCombo")
            {
                Editable = true,
                DisplaySize = new System.Drawing.Size(80, 17),
                DropDownSize = new System.Drawing.Size(80, 53),
                InputFilter = UiRibbonComboBox.InputFilterType.Float
            };

            m_verticalOverrideButton = new UiRibbonButton("VerticalOverrideButton")
            {
                ID = "VerticalOverrideButton",
                Text = RibbonResources.VerticalOverrideActionText,
                TextContentRelation = UiTextContentRelation.OverTextBelow,
                SvgImage = Core.ConfigurationResources.RoadVerticalOverride_svg,
                SvgDisabledImage = Core.ConfigurationResources.RoadVerticalOverride_inactive_svg,
            };

            m_verticalOverrideButton.Enabled = true;

            buttonsLayout = new UiStripLayout
            {
                LayoutDirection = UiLayoutDirection.Vertical,
                ItemSpacing = 0
            };

            m_fullStretchCheckBox = new UiRibbonCheckbox(RibbonResources.RoadTool_PrimaryLineChunkFullExtensionLabel, "fullStretchCheckBox");

            m_PossibleAlignmentsComboBox.Caption = RibbonResources.RoadTool_PrimaryLineChunkReferenceAlignmentLabel;
            m_distanceStartCombo.Caption = RibbonResources.RoadTool_PrimaryLineChunkStartChainageLabel;
            m_distanceEndCombo.Caption = RibbonResources.RoadTool_PrimaryLineChunkEndChainageLabel;

            RibbonChunkItem.RibbonChunkItems.Add(m_PossibleAlignmentsComboBox);
            RibbonChunkItem.RibbonChunkItems.Add(m_fullStretchCheckBox);
            RibbonChunkItem.RibbonChunkItems.Add(m_verticalOverrideButton);
            RibbonChunkItem.RibbonChunkItems.Add(m_distanceStartCombo);
            RibbonChunkItem.RibbonChunkItems.Add(m_distanceEndCombo);

            //--------------------------------------------------------------------
            // ADD Event handlers.
            //--------------------------------------------------------------------
            m_fullStretchCheckBox.Changed += (m_fullStretchCheckBox_Changed);

            m_distanceStartCombo.TextChanged += distanceStartComboTextChanged;
            m_distanceEndCombo.TextChanged += distanceEndComboTextChanged;
        }

        /// <summary>
        /// PopulateUI must run first, because UpdateUI selects the stored alignment by searching
        /// the dropdown items PopulateUI adds.
        /// </summary>
        public override void OnToolActivated()
        {
            PopulateUI();
            UpdateUI();
        }

        /// <summary>
        /// Clears the "(start - end)" range suffix that UpdateFullLengthControl may have added to
        /// the checkbox label.
        /// </summary>
        public override void OnToolDeactivated()
        {
            m_fullStretchCheckBox.Text = RibbonResources.RoadTool_PrimaryLineChunkFullExtensionLabel;
        }

        /// <summary>
        /// Loads the alignment list and the option values into the controls. It also sets Checked
        /// and Text on controls, which raise events, so UpdateUI and the handlers rely on
        /// m_Updating for guarding.
        /// </summary>
        private void PopulateUI()
        {
            ActionBase verticaloverride;

            // Railway options bind the railway tool's override action; every other options type
            // binds the road design tool's action.
            if (Options is RailwayToolOptions)
            {
                verticaloverride = ApplicationBase.Instance.ActionManager.Find("Cyvovo.Novapoint.Extensions.Design.Tools.RailwayTool:VerticalOverrideAction");
            }
            else
            {
                verticaloverride = ApplicationBase.Instance.ActionManager.Find("Cyvovo.Novapoint.Extensions.Design.Tools.RoadDesignTool:VerticalOverrideAction");
            }

            m_verticalOverrideButton.Action = verticaloverride;
            m_verticalOverrideButton.Text = RibbonResources.VerticalOverrideActionText;
            m_verticalOverrideButton.Enabled = true;

            // Populate the List.
            m_PossibleAlignmentsComboBox.DropDownItems.Clear();
            m_qm = Options.CurrentModel;

            // Populate the List.
            InitAlignmentComboBox();

            // Update controls - with start and stop text values.
            m_fullStretchCheckBox.Checked = Options.FullExtension;
            // Each chainage combo gets one dropdown entry holding the current value at three
            // decimals; a new GUID gives the entry a unique id.
            m_distanceStartCombo.RibbonChunkItems.Clear();
            var startText = string.Format("{0:0.000}", Options.StartChainage);
            m_distanceStartCombo.RibbonChunkItems.Add(new UiRibbonGalleryButton(startText, Guid.NewGuid().ToString()) { Stretch = true });
            m_distanceStartCombo.Text = startText;
            m_distanceEndCombo.RibbonChunkItems.Clear();
            var endText = string.Format("{0:0.000}", Options.EndChainage);
            m_distanceEndCombo.RibbonChunkItems.Add(new UiRibbonGalleryButton(endText, Guid.NewGuid().ToString()) { Stretch = true });
            m_distanceEndCombo.Text = endText;
        }

        private void InitAlignmentComboBox()
        {
            Log.Debug($"InitAlignmentComboBox [Options.ReferenceAlignmentTaskId:{Options?.ReferenceAlignmentTaskId}, Options.ReferenceAlignmentTaskGuid:{Options?.ReferenceAlignmentTaskGuid}]");

            // get the complete alignment task list [recursive function]

            InitAlignmentTaskList(m_qm.TaskRoot, Options?.ReferenceAlignmentTaskGuid ?? Guid.Empty);
        }

        /// <summary>
        /// Walks the task tree depth first and adds every qualifying alignment design task to the
        /// dropdown. Each one is grouped under the folder it sits in. A subtask is checked both as
        /// a task definition and as a folder, so an item that is both is listed and also searched.
        /// </summary>
        private void InitAlignmentTaskList(ITaskFolder taskFolder, Guid selectedAlignmentTaskGuid)
        {
            var subtasks = taskFolder.SubTaskTypes;
            var path = taskFolder.Path;
            // Example: a child folder with path "/Roads/North" gives group "Roads/North" at level
            // 1. The root, or a folder with a blank path, uses the process heading at level 0.
            var subGroup = taskFolder.ParentFolder != null && !string.IsNullOrWhiteSpace(path) ?
                new UiRibbonSearchableCombo.ComboItemGroup( path.TrimStart('/'), 1) :
                new UiRibbonSearchableCombo.ComboItemGroup(RibbonResources.DropDownHeadingProcess, 0);

            foreach (var subtask in subtasks)
            {
                var taskDefinition = subtask as QuadriTaskDefinition;

                if (taskDefinition != null)
                {
                    if (taskDefinition.TaskTypeTag == "AlignmentDesign")
                    {
                        // The stored selection skips validation, so it stays in the list and
                        // UpdateUI can still find it by GUID, even if it would now fail the check.
                        if (taskDefinition.GUID == selectedAlignmentTaskGuid || ValidateAlignmentTask(taskDefinition))
                        {
                            m_PossibleAlignmentsComboBox.DropDownItems.Add(new ComboItem(taskDefinition, subGroup));
                        }
                    }
                }

                var subTaskFolder = subtask as ITaskFolder;
                if (subTaskFolder != null)
                {
                    InitAlignmentTaskList(subTaskFolder, selectedAlignmentTaskGuid);
                }
            }
        }
        /// <summary>
        /// Accepts a task when its version state is not Invalid and at least one of its features
        /// matches the options' reference line condition. m_Log is already set here, because
        /// InitAlignmentComboBox writes through the Log getter before the tree walk starts.
        /// </summary>
        private bool ValidateAlignmentTask(QuadriTaskDefinition alignmentTask)
        {
            if (alignmentTask.GetTaskVersionState() == TaskVersionState.Invalid) return false;
            var referenceLineFeatureCondition = Options?.ReferenceLineFeatureCondition;
            if (referenceLineFeatureCondition == null)
            {
                m_Log.Debug($"Alignment Task {alignmentTask} failed validation due to missing condtion");
                return false;
            }

            // The selection covers all features, but only those of this one task type.
            var selection = new QuadriSelection(m_qm.ModelId);

            selection.FeatureQuery.SelectAll = true;
            selection.ChoosenTaskDefinitionIds.Add(alignmentTask.TaskTypeID);

            using (var rLine = m_qm.Project.GetFeaturesBySelection(selection, m_qm.TaskTree, true))
            {
                // Stops at the first matching feature; a task with no features, or none that
                // match, is rejected.
                for (int i = 0; i < rLine.Count; i++)
                {
                    var feat = rLine.GetItem(i);
                    if (referenceLineFeatureCondition.Match(feat))
                    {
                        m_Log.Debug($"Alignment Task {alignmentTask} validated ok. Feature '{feat}' met condition");
                        return true;
                    }
                }
            }

            m_Log.Debug($"Alignment Task {alignmentTask} failed validation. No Result feature met condition");
            return false;
        }

        /// <summary>
        /// Stores the chosen task in the options and resets the range to the alignment's full
        /// extent. If the chainage lookup fails, only the task id and GUID change.
        /// </summary>
        private void m_ReferenceAlignmentComboBox_SelectedItemChanged(object sender, EventArgs e)
        {
            if (m_Updating) return;
            m_Updating = true;

            try
            {
                ComboItem currentSelectedItem = (ComboItem)m_PossibleAlignmentsComboBox.SelectedItem;

                if (currentSelectedItem != null)
                {
                    var options = Options;
                    options.ReferenceAlignmentTaskId = currentSelectedItem.TaskItem.TaskTypeID;
                    options.ReferenceAlignmentTaskGuid = currentSelectedItem.TaskItem.GUID;

                    // Because m_Updating is set, the checkbox handler returns early here. It does
                    // not write FullExtension or disable the combos; UpdateUI or EnableControls do
                    // that later.
                    m_fullStretchCheckBox.Checked = true;

                    // The checkbox was just checked, so this branch runs for every non-null
                    // selection.
                    if (m_fullStretchCheckBox.Checked)
                    {
                        double startChainage = double.NaN;
                        double endChainage = double.NaN;
                        if (Cyvovo.Novapoint.Tools.AlignmentHelper.GetStartAndEndChainage(ref startChainage, ref endChainage, Options.CurrentModel, Options.ReferenceAlignmentTaskId))
                        {
                            Options.StartChainage = startChainage;
                            Options.EndChainage = endChainage;

                            m_distanceStartCombo.RibbonChunkItems.Clear();

                            string startText;
                            // In km mode the text comes from StationingContinous2Km, which runs
                            // the external program once for each value.
                            if (Options.IsKm)
                                startText = StationingContinous2Km(Options.StartChainage);
                            else
                                startText = string.Format("{0:0.000}", Options.StartChainage);

                            m_distanceStartCombo.RibbonChunkItems.Add(new UiRibbonGalleryButton(startText, Guid.NewGuid().ToString()) { Stretch = true });
                            m_distanceStartCombo.Text = startText;
                            m_distanceEndCombo.RibbonChunkItems.Clear();

                            string endText;
                            if (Options.IsKm)
                                endText = StationingContinous2Km(Options.EndChainage);
                            else
                                endText = string.Format("{0:0.000}", Options.EndChainage);

                            m_distanceEndCombo.RibbonChunkItems.Add(new UiRibbonGalleryButton(endText, Guid.NewGuid().ToString()) { Stretch = true });
                            m_distanceEndCombo.Text = endText;

                            // The label gets the range shown in the combos; in km mode
                            // UpdateFullLengthControl ignores it and disables the checkbox.
                            UpdateFullLengthControl(startText, endText);
                        }
                    }
                }
            }
            finally
            {
                m_Updating = false;
            }
        }

        /// <summary>
        /// In km mode the full-extension choice is disabled and cleared in the options. Otherwise
        /// the label shows the range, e.g. "(0.000 - 1250.000)".
        /// </summary>
        private void UpdateFullLengthControl(string start, string end)
        {
            if (Options.IsKm)
            {
                m_fullStretchCheckBox.Text = RibbonResources.RoadTool_PrimaryLineChunkFullExtensionLabel;
                m_fullStretchCheckBox.Enabled = false;
                Options.FullExtension = false;
            }
            else
            {
                m_fullStretchCheckBox.Text = RibbonResources.RoadTool_PrimaryLineChunkFullExtensionLabel + "    (" + start + " - " + end + ")";
                m_fullStretchCheckBox.Enabled = true;
            }
        }

        /// <summary>
        /// Checks the typed start value and writes it to the options, either as a number raised to
        /// the alignment's start or as km text.
        /// </summary>
        private void distanceStartComboTextChanged(object sender, EventArgs eventArgs)
        {
            if (m_Updating) return;
            m_Updating = true;

            try
            {
                // Behövlig konvertering.
                m_distanceStartNew = m_distanceStartCombo.Text;
                // Both ',' and '.' are mapped to the culture's separator, so with a ',' culture
                // "12.5" becomes "12,5" and then parses with the culture-aware TryParse below.
                var decimalSymbol = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator == "," ? ',' : '.';
                m_distanceStartNew = m_distanceStartNew.Replace(',', decimalSymbol);
                m_distanceStartNew = m_distanceStartNew.Replace('.', decimalSymbol);

                // And set the combo box to this localized output.

                m_distanceStartCombo.Text = m_distanceStartNew;

                var d = -1.0;

                double origStartChainage = double.NaN;
                double origEndChainage = double.NaN;

                // Without the alignment's extent no limit can be checked, so the options are left
                // unchanged.
                if (!Cyvovo.Novapoint.Tools.AlignmentHelper.GetStartAndEndChainage(ref origStartChainage, ref origEndChainage, Options.CurrentModel, Options.ReferenceAlignmentTaskId))
                {
                    LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType).DebugFormat("StartAndEndChainage == null");
                    return;
                }

                bool doubleParsed = false;
                if (Options.IsKm)
                {
                    // A string that IsLegalKmFormat accepts is not parsed; doubleParsed stays
                    // false and the text is stored as km text below.
                    if (RailwayTool.IsLegalKmFormat(m_distanceStartNew))
                    {
                    }
                    else
                        doubleParsed = double.TryParse(m_distanceStartNew, out d);  // Assumming a continogous stationing.
                }
                else
                    doubleParsed = double.TryParse(m_distanceStartNew, out d);      // Assumming a continogous stationing.

                // Normalize the value.
                if (doubleParsed)
                {
                    // Example: alignment start 100.0 and input 80 gives a warning, the value
                    // becomes 100.0, and the combo shows "100.000".
                    double minValue = origStartChainage;
                    if (d < minValue)
                    {
                        ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType).Warn(RoadToolBase.UserCodeMessage(Cyvovo.Novapoint.Extensions.Design.Properties.Resources.RoadDesignTool_StartValueLessThanMin, 14211));
                        d = origStartChainage;
                        m_distanceStartCombo.Text = string.Format("{0:0.000}", d);
                    }
                    Options.StartChainage = Utilities.Raise(d, 4);
                }
                else
                {
                    // Negative infinity marks the start as held only in textual form; the typed
                    // text goes into both textual fields.
                    Options.StartChainage = double.NegativeInfinity;
                    Options.StartChainageTextual = m_distanceStartCombo.Text;
                    Options.StartChainagePair = new StationingPair(double.NegativeInfinity, m_distanceStartCombo.Text);
                }
            }
            finally
            {
                m_Updating = false;
            }
        }

        /// <summary>
        /// Mirrors the start handler for the end value, with a check against the alignment's end
        /// instead.
        /// </summary>
        private void distanceEndComboTextChanged(object sender, EventArgs eventArgs)
        {
            if (m_Updating) return;
            m_Updating = true;

            try
            {
                // Behövlig konvertering.
                m_distanceEndNew = m_distanceEndCombo.Text;

                var decimalSymbol = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator == "," ? ',' : '.';
                m_distanceEndNew = m_distanceEndNew.Replace(',', decimalSymbol);
                m_distanceEndNew = m_distanceEndNew.Replace('.', decimalSymbol);

                m_distanceEndCombo.Text = m_distanceEndNew;
                var d = -1.0;

                double origStartChainage = double.NaN;
                double origEndChainage = double.NaN;
                if (!Cyvovo.Novapoint.Tools.AlignmentHelper.GetStartAndEndChainage(ref origStartChainage, ref origEndChainage, Options.CurrentModel, Options.ReferenceAlignmentTaskId))
                {
                    LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType).DebugFormat("StartAndEndChainage == null");
                    return;
                }

                bool doubleParsed = false;
                if (Options.IsKm)
                {
                    if (RailwayTool.IsLegalKmFormat(m_distanceEndNew))
                    {
                    }
                    else
                        doubleParsed = double.TryParse(m_distanceEndNew, out d);        // Assumming a continogous stationing.
                }
                else
                    doubleParsed = double.TryParse(m_distanceEndNew, out d);            // Assumming a continogous stationing.

                // Normalize the value.
                if (doubleParsed)
                {
                    // The limit is rounded to three decimals before comparing. With an end of
                    // 1234.56789 the limit is 1234.568, so typing the displayed "1234.568" does
                    // not warn.
                    var maxValue = string.Format("{0:0.000}", origEndChainage);
                    double.TryParse(maxValue, out double maxof3);
                    if (d > maxof3)
                    {
                        ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType).Warn(RoadToolBase.UserCodeMessage(Cyvovo.Novapoint.Extensions.Design.Properties.Resources.RoadDesignTool_EndValueLargerThanMax, 14211));
                        // An over-limit value is replaced by the unrounded end, while the combo
                        // shows it at three decimals.
                        d = origEndChainage;
                        m_distanceEndCombo.Text = string.Format("{0:0.000}", d);
                    }
                    Options.EndChainage = d;
                }
                else
                {
                    // Positive infinity marks the end as held only in textual form. The typed text
                    // is stored in EndChainageTextual and in the pair.
                    Options.EndChainage = double.PositiveInfinity;
                    Options.EndChainageTextual = m_distanceEndCombo.Text;
                    Options.EndChainagePair = new StationingPair(double.NegativeInfinity, m_distanceEndCombo.Text);
                }
            }
            finally
            {
                m_Updating = false;
            }
        }

        /// <summary>
        /// When checked, loads the alignment's full extent into the options and combos. The finally
        /// block always syncs FullExtension and the combos' enabled state with the checkbox, even
        /// when the chainage lookup fails.
        /// </summary>
        private void m_fullStretchCheckBox_Changed(object sender, ActionChangedEventArgs e)
        {
            if (m_Updating) return;
            m_Updating = true;

            try
            {
                if (m_fullStretchCheckBox.Checked)
                {
                    double startChainage = double.NaN;
                    double endChainage = double.NaN;
                    if (Cyvovo.Novapoint.Tools.AlignmentHelper.GetStartAndEndChainage(ref startChainage, ref endChainage, Options.CurrentModel, Options.ReferenceAlignmentTaskId))
                    {
                        Options.StartChainage = startChainage;
                        Options.EndChainage = endChainage;

                        // These placeholder texts are always overwritten by one of the two
                        // branches below.
                        m_distanceStartCombo.Text = "2.71";
                        m_distanceEndCombo.Text = "3.14";

                        if (Options.IsKm)
                        {
                            m_distanceStartCombo.Text = StationingContinous2Km(Options.StartChainage);
                            m_distanceEndCombo.Text = StationingContinous2Km(Options.EndChainage);
                        }
                        else
                        {
                            m_distanceStartCombo.Text = string.Format("{0:0.000}", Options.StartChainage);
                            m_distanceEndCombo.Text = string.Format("{0:0.000}", Options.EndChainage);
                        }
                    }
                }
            }
            finally
            {
                Options.FullExtension = m_fullStretchCheckBox.Checked;
                m_distanceStartCombo.Enabled = !m_fullStretchCheckBox.Checked;
                m_distanceEndCombo.Enabled = !m_fullStretchCheckBox.Checked;

                m_Updating = false;
            }
        }

        /// <summary>
        /// Runs the options' design model program with the km format arguments plus "-param" and
        /// the input. It waits behind a blocking progress item and sets IsKm to whether the exit
        /// code is 1. ConvertStationing then reads the program's output from the temp file.
        /// </summary>
        private void StartAppSync_Railway_KM_Format(string input)
        {

            try
            {
                string parameter = string.Format("{0} -param {1}", Options.KmFormatArguments, input);

                string progressItemText = Properties.Resources.RailwayKmConversionProgressText;
                Process process = new Process()
                {
                    EnableRaisingEvents = true,
                    StartInfo =
                    {
                        FileName = Options.DesignModelExeFile,
                        WorkingDirectory = RoadToolBase.GetWorkingDirectory(),
                        Arguments = parameter
                    }
                };

                Log.DebugFormat("Starting design module '{0} {1}'", RoadToolBase.GetWorkingDirectory(), parameter);
                ApplicationBase.Instance.ProgressManager.StartProgress(
                    ProgressFlags.Blocking, (progressItem) =>
                    {
                        progressItem.SetMessage(progressItemText);

                        process.Start();
                        process.WaitForExit();
                        m_Log.DebugFormat("DesignModelStartup.exe has exited from StartAppSync_Railway_KM_Format()");

                        // This changes the shared options' km mode as a side effect of every
                        // conversion.
                        Options.IsKm = process.ExitCode == 1;

                        return true;
                    });
            }
            catch (Exception ex)
            {
                // Exceptions thrown while setting up or starting progress are only logged; the
                // caller then reads whatever temp file exists.
                Log.Error("RoadDesignTool: " + ex.Message);
            }
        }

        /// <summary>
        /// Formats the value to three decimals and asks the external program for its km form; it
        /// returns an empty string when the conversion fails.
        /// </summary>
        public string StationingContinous2Km(double contValue)
        {
            return ConvertStationing(RailwayTool.StationingConversionMode.Continous2KM, string.Format("{0:0.000}", contValue));
        }

        /// <summary>
        /// Sends the input to the external program, then parses the result file. Each line holds a
        /// marker and a value after the first '/'. Only the marker line that matches the requested
        /// mode is returned.
        /// </summary>
        private string ConvertStationing(RailwayTool.StationingConversionMode conversionMode, string input)
        {
            // Convert "," to "." always.
            string checkedInput = input.Replace(',', '.');

            // Call the exe.
            StartAppSync_Railway_KM_Format(checkedInput);

            // Read the result file. It should contain the complete reply. All info. per row.
            string filename = Path.GetTempPath() + @"\Railway_KM_Station.tmp";

            // A missing file gives an empty result, which UpdateUI treats as "no km value".
            if (!File.Exists(filename))
            {
                Log.Error("Could not read KM stationing from task - Temp file could not be found");
                return string.Empty;
            }

            string line;

            // Extract the results.
            string resultKM = string.Empty;
            string resultContinous = string.Empty;

            using (StreamReader file = new StreamReader(filename, Encoding.Default, true))
            {
                while ((line = file.ReadLine()) != null)
                {
                    // The echoed input must equal what was sent; a mismatch means the file belongs
                    // to another request and the result is discarded. If a line has no '/',
                    // IndexOf gives -1 and the whole line is taken.
                    if (line.Contains("KMValueInput"))
                    {
                        // Test that the input is the same as what we gave.
                        int index = line.IndexOf('/');
                        string resultString = line.Substring(index + 1);
                        if (checkedInput != resultString)
                        {
                            Log.Error("ConvertStationing failed");
                            return string.Empty;
                        }
                    }
                    else if (line.Contains("KMValueResult"))
                    {
                        int index = line.IndexOf('/');
                        resultKM = line.Substring(index + 1);
                    }
                    else if (line.Contains("KMValueContinous"))
                    {
                        int index = line.IndexOf('/');
                        resultContinous = line.Substring(index + 1);
                    }
                }
            }

            // Return the resulting string.
            if (conversionMode == RailwayTool.StationingConversionMode.Continous2KM)
                return resultKM;
            else
                return resultContinous;
        }

        /// <summary>
        /// Tells the base class which options type this control edits; the Options property below
        /// casts to the same type.
        /// </summary>
        public override System.Type ToolOptionsType
        {
            get
            {
                return typeof(RoadToolOptionsBase);
            }
        }

        public RoadToolOptionsBase Options
        {
            get
            {
                return (RoadToolOptionsBase)base.Options;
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
        /// Any change in the shared options is pushed back into the controls.
        /// </summary>
        protected override void Options_Changed(object sender, EventArgs e)
        {
            base.Options_Changed(sender, e);
            UpdateUI();
        }

        /// <summary>
        /// Copies the options into the controls without letting the resulting control events write
        /// back. EnableControls runs in finally, so the enabled state is set even if the combo
        /// update throws.
        /// </summary>
        private void UpdateUI()
        {
            var options = Options;
            if (m_Updating) return;
            m_Updating = true;

            try
            {
                // Note: Do not trigger new update due to combobox updating.
                try
                {
                    // The stored GUID picks the entry; if it is not in the list, the selection is
                    // cleared to null.
                    var selected =
                        m_PossibleAlignmentsComboBox.DropDownItems.Cast<ComboItem>().FirstOrDefault(
                            ci => ci.TaskItem.GUID == options.ReferenceAlignmentTaskGuid);

                    m_PossibleAlignmentsComboBox.SelectedItem = selected;
                    Log.Debug($"Selected alignment set to {selected?.ToString() ?? "<null>"}, [ReferenceAlignmentTaskGuid:{options.ReferenceAlignmentTaskGuid}]");

                    m_fullStretchCheckBox.Checked = Options.FullExtension;

                    // Show the km format values when available, otherwise the continous stationing values.
                    if (Options.IsKm && Options.StartChainagePair.KmValue != string.Empty && Options.EndChainagePair.KmValue != string.Empty)
                    {
                        m_distanceStartCombo.Text = Options.StartChainagePair.KmValue;
                        m_distanceEndCombo.Text = Options.EndChainagePair.KmValue;
                        // The filter is removed so km text, which is not a plain number, can be
                        // shown and typed.
                        m_distanceStartCombo.InputFilter = UiRibbonComboBox.InputFilterType.None;
                        m_distanceEndCombo.InputFilter = UiRibbonComboBox.InputFilterType.None;
                    }
                    else
                    {
                        m_distanceStartCombo.Text = string.Format("{0:0.000}", Options.StartChainage);
                        m_distanceEndCombo.Text = string.Format("{0:0.000}", Options.EndChainage);
                        m_distanceStartCombo.InputFilter = UiRibbonComboBox.InputFilterType.Float;
                        m_distanceEndCombo.InputFilter = UiRibbonComboBox.InputFilterType.Float;
                    }

                    m_distanceStartCombo.Enabled = !m_fullStretchCheckBox.Checked;
                    m_distanceEndCombo.Enabled = !m_fullStretchCheckBox.Checked;
                }
                catch (Exception ex)
                {
                    LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType).DebugFormat("ComboBox not updated - " + ex.Message, m_Updating);
                }
            }
            finally
            {
                EnableControls(Options.EnableControls);
                m_Updating = false;
            }
        }

        /// <summary>
        /// Applies the global enable flag to all controls, then lets the checkbox disable the
        /// chainage combos. It also refreshes the checkbox label with the current alignment's full
        /// range.
        /// </summary>
        private void EnableControls(bool enableControls)
        {
            //--------------------------------------------------------------------
            // a) General handling.
            //--------------------------------------------------------------------
            m_PossibleAlignmentsComboBox.Enabled = enableControls;
            m_distanceStartCombo.Enabled = enableControls;
            m_distanceEndCombo.Enabled = enableControls;

            //--------------------------------------------------------------------
            // b) CheckBox handling.
            //--------------------------------------------------------------------
            if (enableControls)
            {
                // When controls are enabled, a checked full extension still keeps the manual
                // chainage inputs disabled.
                m_distanceStartCombo.Enabled = !m_fullStretchCheckBox.Checked;
                m_distanceEndCombo.Enabled = !m_fullStretchCheckBox.Checked;
            }
            // Update the check box length.
            if (Options.IsKm)
            {
                m_fullStretchCheckBox.Text = RibbonResources.RoadTool_PrimaryLineChunkFullExtensionLabel;
                m_fullStretchCheckBox.Enabled = false;
                Options.FullExtension = false;
            }
            else
            {
                double origStartChainage = double.NaN;
                double origEndChainage = double.NaN;
                // If the extent lookup fails, the label keeps its previous text, but the enabled
                // state is still set below.
                if (Cyvovo.Novapoint.Tools.AlignmentHelper.GetStartAndEndChainage(ref origStartChainage, ref origEndChainage, Options.CurrentModel, Options.ReferenceAlignmentTaskId))
                {
                    string start = string.Format("{0:0.000}", origStartChainage);
                    string end = string.Format("{0:0.000}", origEndChainage);
                    UpdateFullLengthControl(start, end);
                }

                m_fullStretchCheckBox.Enabled = enableControls;
            }
        }

        /// <summary>
        /// Both loggers are created on first access and cached in static fields shared by all
        /// instances.
        /// </summary>
        private static ILog Log => m_Log ?? (m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType));
        private static IUserLog UserLog => m_UserLog ?? (m_UserLog = ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType));
    }
}
