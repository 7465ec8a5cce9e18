/*
 * Builds a ribbon panel with an alignment picker, start and end chainage boxes and a full-length
 * checkbox, and keeps them in step with LocationToolOptions. On activation, PopulateUI walks the
 * model's task folder tree to collect alignment design tasks, sorts them by name and fills the
 * grouped searchable combo. UpdateUI then reselects the stored alignment by mapping its Guid back
 * to a task id. User edits arrive through the event handlers, which check chainages against the
 * alignment's range before writing them into the options. A shared m_Updating flag makes each
 * handler and UpdateUI ignore events raised while another of them is already running.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Reflection;
using Cyvovo.Core.Actions;
using Cyvovo.Core.Tools;
using Cyvovo.Core.UI;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO;
using System.Linq;
using Cyvovo.Novapoint.Tools;
using RibbonResources = Cyvovo.Beldalio.Properties.RibbonResources;

namespace Cyvovo.Novapoint.Tools
{
    /// <summary>
    /// Ribbon options for the location toolbar
    /// </summary>
    public class LocationRibbonToolOptionsControl : RibbonToolOptionsControl
    {
        /// <summary>
        /// Pairs an alignment task definition with the combo group heading it is listed under. The
        /// list of these is what GetGuidFromId and GetIdFromGuid search.
        /// </summary>
        public class AlignmentElement
        {
            public AlignmentElement(QuadriTaskDefinition taskTypeDef, UiRibbonSearchableCombo.ComboItemGroup itemGroup)
            {
                TaskTypeDef = taskTypeDef;
                Group = itemGroup;
            }
            public QuadriTaskDefinition TaskTypeDef { get; set; }
            public UiRibbonSearchableCombo.ComboItemGroup Group { get; set; }
        }

        /// <summary>
        /// Holds a display name together with the object it names. InitAlignmentTaskList adds one
        /// for each accepted alignment to the list it is given.
        /// </summary>
        public class GeneralElement
        {
            public string Name;
            public object Obj;

            public GeneralElement(string name, object obj)
            {
                Name = name;
                Obj = obj;
            }
        }

        public override Type ToolOptionsType => typeof(LocationToolOptions);

        /// <summary>
        /// Raw text last read from the start combo by DistanceStartComboTextChanged, before
        /// parsing.
        /// </summary>
        private string m_distanceStartNew;
        private string m_distanceEndNew;

        private UiRibbonComboBox m_distanceStartCombo;
        private UiRibbonComboBox m_distanceEndCombo;

        private UiRibbonCheckbox m_fullStretchCheckBox;

        /// <summary>
        /// Re-entrancy guard shared by the selection, text, checkbox and UpdateUI paths. While one
        /// of them is writing Text, Checked or SelectedItem on the controls, any nested handler
        /// call returns at once instead of reprocessing the change.
        /// </summary>
        private bool m_Updating = false;

        /// <summary>
        /// Rebuilt by InitAlignmentComboBox on every activation. It stays null until then, which
        /// both lookup methods check before searching.
        /// </summary>
        private List<AlignmentElement> m_AlignmentElements;

        private readonly UiRibbonSearchableCombo m_PossibleAlignmentsComboBox;

        /// <summary>
        /// Model captured from the options when the UI is populated; its TaskRoot is the starting
        /// point of the alignment search.
        /// </summary>
        private QuadriModel m_qm;

        private static log4net.ILog m_Log;
        private static Cyvovo.Core.Log.IUserLog m_UserLog;

        /// <summary>
        /// Lazily created logger. GetCurrentMethod inside this getter has this class as its
        /// DeclaringType, so the logger is named after the control.
        /// </summary>
        private static log4net.ILog Log
        {
            get
            {
                return m_Log ?? (m_Log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType));
            }
        }

        private static Cyvovo.Core.Log.IUserLog UserLog
        {
            get
            {
                return m_UserLog ?? (m_UserLog = Cyvovo.Core.Application.ApplicationBase.GetUserLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType));
            }
        }

        /// <summary>
        /// Narrows the base options to LocationToolOptions. The cast throws if the base holds
        /// another options type.
        /// </summary>
        public LocationToolOptions Options
        {
            get
            {
                return (LocationToolOptions)base.Options;
            }
            set
            {
                base.Options = value;
            }
        }

        public LocationRibbonToolOptionsControl()
        {
            RibbonChunkItem = new UiRibbonChunk(RibbonResources.LocationChunk);

            // The vertical strip stacks three rows: the alignment picker, the start/end chainage
            // pair and the full-length checkbox.
            var miscStrip = new UiStripLayout();
            miscStrip.LayoutDirection = UiLayoutDirection.Vertical;
            miscStrip.ItemSpacing = 1;
            miscStrip.Padding = System.Windows.Forms.Padding.Empty;
            miscStrip.Margin = System.Windows.Forms.Padding.Empty;
            miscStrip.ItemJustification = UiItemJustification.Near;
            RibbonChunkItem = miscStrip;

            var selectAlignmentLayout = new UiStripLayout();
            selectAlignmentLayout.LayoutDirection = UiLayoutDirection.Horizontal;
            selectAlignmentLayout.ItemSpacing = 3;
            var selectAlignmentLabelLayout = new UiRibbonLabel(RibbonResources.SelectAlignmentLabel);
            selectAlignmentLabelLayout.TextSpace = 45;
            // Each control gets a fresh Guid string as its identifier, so every instance of this
            // panel has distinct ids.
            m_PossibleAlignmentsComboBox = new UiRibbonSearchableCombo(Guid.NewGuid().ToString())
            {
                DisplaySize = new System.Drawing.Size(220, 20),
                UseGrouping = true,
                Padding = System.Windows.Forms.Padding.Empty
            };
            m_PossibleAlignmentsComboBox.SelectedItemChanged += AlignmentComboBox_SelectedItemChanged;
            selectAlignmentLayout.RibbonChunkItems.Add(selectAlignmentLabelLayout);
            selectAlignmentLayout.RibbonChunkItems.Add(m_PossibleAlignmentsComboBox);
            miscStrip.RibbonChunkItems.Add(selectAlignmentLayout);

            var chainageLayout = new UiStripLayout();
            chainageLayout.LayoutDirection = UiLayoutDirection.Horizontal;
            chainageLayout.ItemSpacing = 3;
            var startChainage = new UiRibbonLabel(RibbonResources.StartChainageLabel) { TextSpace = 11 };
            // Editable with a float input filter so the user can type a chainage. Typed text is
            // handled by DistanceStartComboTextChanged, and the end box by its own handler.
            m_distanceStartCombo = new UiRibbonComboBox(Guid.NewGuid().ToString()) { Editable = true, DisplaySize = new System.Drawing.Size(70, 17), DropDownSize = new System.Drawing.Size(70, 23), InputFilter = UiRibbonComboBox.InputFilterType.Float };
            var endChainage = new UiRibbonLabel(RibbonResources.EndChainageLabel) { TextSpace = 11 };
            m_distanceEndCombo = new UiRibbonComboBox(Guid.NewGuid().ToString()) { Editable = true, DisplaySize = new System.Drawing.Size(70, 17), DropDownSize = new System.Drawing.Size(70, 23), InputFilter = UiRibbonComboBox.InputFilterType.Float };
            chainageLayout.RibbonChunkItems.Add(startChainage);
            chainageLayout.RibbonChunkItems.Add(m_distanceStartCombo);
            chainageLayout.RibbonChunkItems.Add(endChainage);
            chainageLayout.RibbonChunkItems.Add(m_distanceEndCombo);
            miscStrip.RibbonChunkItems.Add(chainageLayout);

            var fulllength = new UiStripLayout();
            fulllength.LayoutDirection = UiLayoutDirection.Horizontal;
            fulllength.ItemSpacing = 3;
            m_fullStretchCheckBox = new UiRibbonCheckbox(RibbonResources.FullLengthLabel);
            fulllength.RibbonChunkItems.Add(m_fullStretchCheckBox);
            miscStrip.RibbonChunkItems.Add(fulllength);

            // Handlers are attached only after all controls are built and placed.
            m_fullStretchCheckBox.Changed += FullStretchCheckBox_Changed;
            m_distanceStartCombo.TextChanged += DistanceStartComboTextChanged;
            m_distanceEndCombo.TextChanged += DistanceEndComboTextChanged;
        }

        /// <summary>
        /// Activate the options. Text and shema is loaded into the UI controls
        /// </summary>
        public override void OnToolActivated()
        {
            // Populating first fills the alignment combo, so UpdateUI has items to choose the
            // stored alignment from.
            this.PopulateUI();
            this.UpdateUI();
        }

        /// <summary>
        /// Deactivate the options. Default values are loaded into the UI controls
        /// </summary>
        public override void OnToolDeactivated()
        {
            // Restores the plain checkbox label, dropping the range suffix that
            // UpdateFullLengthControl appends.
            m_fullStretchCheckBox.Text = RibbonResources.FullLengthLabel;
        }

        private void PopulateUI()
        {
            // Clears the drop-down before rebuilding, so repeated activations do not stack
            // duplicate entries.
            m_PossibleAlignmentsComboBox.DropDownItems.Clear();
            m_qm = Options.CurrentModel;
            InitAlignmentComboBox();

            #region Stretch UI
            m_fullStretchCheckBox.Checked = Options.IsFullLength;
            #endregion

            #region Distance UI
            // Each chainage box gets a single drop-down entry holding the current option value to
            // two decimals, for example 12.3456 becomes "12.35".
            m_distanceStartCombo.RibbonChunkItems.Clear();
            var startChainageText = string.Format("{0:0.00}", Options.StartChainage);
            m_distanceStartCombo.RibbonChunkItems.Add(new UiRibbonGalleryButton(startChainageText, Guid.NewGuid().ToString()) { Stretch = true });
            m_distanceStartCombo.Text = startChainageText;

            m_distanceEndCombo.RibbonChunkItems.Clear();
            var endChainageText = string.Format("{0:0.00}", Options.EndChainage);
            m_distanceEndCombo.RibbonChunkItems.Add(new UiRibbonGalleryButton(endChainageText, Guid.NewGuid().ToString()) { Stretch = true });
            m_distanceEndCombo.Text = endChainageText;
            #endregion
        }

        /// <summary>
		/// Gets layout and alignment strings 
		/// </summary>
		private void InitAlignmentComboBox()
        {
            // Add alignment names
            ArrayList aList = new ArrayList();
            // A new list on each call, so only alignments found in the current model remain.
            m_AlignmentElements = new List<AlignmentElement>();
            // An empty heading makes top-level tasks start under the AllAlignments group.
            InitAlignmentTaskList(aList, m_qm.TaskRoot, "");
            // Sort on taskname.
            m_AlignmentElements.Sort(delegate (AlignmentElement x, AlignmentElement y)
            {
                // Sorts only by task name, case-insensitive in the current culture. Group headings
                // do not take part in the order.
                return string.Compare(x.TaskTypeDef.Name, y.TaskTypeDef.Name, System.StringComparison.CurrentCultureIgnoreCase);
            });

            // Add sorted.
            foreach (AlignmentElement pair in m_AlignmentElements)
            {
                // One combo item per alignment. The rest of the class reads each item's Tag as an
                // int task id.
                m_PossibleAlignmentsComboBox.DropDownItems.Add(new CompositeTaskComboItem(pair.TaskTypeDef, pair.Group));
            }
        }

        /// <summary>
        /// Recursively initializes the list of roadtasks
        /// </summary>
        /// <param name="roadTaskList"></param>
        /// <param name="taskFolder"></param>
        /// <param name="heading"></param>
        private void InitAlignmentTaskList(System.Collections.ArrayList roadTaskList, ITaskFolder taskFolder, string heading)
        {
            // A null folder ends this branch of the recursion silently.
            if (taskFolder == null)
            {
                return;
            }

            // Heading inherited from the caller, or AllAlignments at the top level.
            var header = string.IsNullOrEmpty(heading)
                ? Properties.Resources.AllAlignments
                : heading;

            foreach (ITaskType taskType in taskFolder.SubTaskTypes)
            {
                if (taskType is QuadriTaskDefinition taskTypeDef)
                {
                    // The parent folder path replaces the heading. An empty path, or one starting
                    // with a backslash, maps to AllAlignments; a longer path loses its first
                    // character. The reassigned header stays in effect for later siblings and is
                    // passed down to sub-folders.
                    if (taskTypeDef.ParentFolder is QuadriTaskFolder tf)
                    {
                        header = tf.Path;
                        if (header.Length == 0 || header[0] == '\\')
                        {
                            header = Properties.Resources.AllAlignments;
                        }
                        else if (header.Length > 1)
                        {
                            // Remove one '\'
                            header = header.Substring(1);
                        }
                    }

                    // Only tasks tagged AlignmentDesign are considered, and of those only ones
                    // whose serializer reports the AlignmentHelper alignment feature type are
                    // listed. Other design tasks are skipped.
                    if (taskTypeDef.TaskTypeTag == "AlignmentDesign")
                    {
                        AlignmentTaskSerializer serializer = new AlignmentTaskSerializer();
                        serializer.Initialize(taskTypeDef);
                        if (serializer.OutputFeatureTypeId == AlignmentHelper.AlignmentTypeId)
                        {
                            roadTaskList.Add(new GeneralElement(taskTypeDef.Name, taskTypeDef));
                            m_AlignmentElements.Add(new AlignmentElement(taskTypeDef, new UiRibbonSearchableCombo.ComboItemGroup(header, 0)));
                        }
                    }
                }

                // This test is separate from the definition test, so any sub-folder is descended
                // into with the current header whether or not it is also a task definition.
                if (taskType is ITaskFolder subFolder)
                {
                    InitAlignmentTaskList(roadTaskList, subFolder, header);
                }
            }
        }

        /// <summary>
        /// Alignment selected in ComboBox, and the Task will be updated
        /// </summary>
        private void AlignmentComboBox_SelectedItemChanged(object sender, EventArgs e)
        {
            // Ignores selection changes caused by UpdateUI setting SelectedItem.
            if (m_Updating) { return; }

            m_Updating = true;
            try
            {
                // The cast throws for any other item type. A null selection leaves the options
                // untouched.
                CompositeTaskComboItem selItem = (CompositeTaskComboItem)m_PossibleAlignmentsComboBox.SelectedItem;
                if (selItem != null)
                {
                    // Retrieve task Guid from task Id
                    // Save values in options also
                    LocationToolOptions options = Options;
                    // Both the id and the Guid are stored; the Guid is looked up in
                    // m_AlignmentElements, and UpdateUI later maps it back to an id.
                    options.AlignmentTaskId = (int)selItem.Tag;
                    options.AlignmentTaskGuid = GetGuidFromId((int)selItem.Tag);

                    // NaN defaults are only used when the range lookup below reports success.
                    double startChainagePosition = double.NaN;
                    double endChainagePosition = double.NaN;

                    // When the alignment's range is found, choosing an alignment forces full
                    // length. The checkbox is ticked, both boxes are disabled and filled with the
                    // range, and the options take the whole range. Because m_Updating is set, the
                    // checkbox handler returns early here. If the lookup fails, the id and Guid
                    // are kept but no location change is announced.
                    if (AlignmentHelper.GetStartAndEndChainage(ref startChainagePosition, ref endChainagePosition, options.CurrentModel, options.AlignmentTaskId))
                    {
                        m_fullStretchCheckBox.Checked = true;
                        m_distanceStartCombo.Enabled = !m_fullStretchCheckBox.Checked;
                        m_distanceEndCombo.Enabled = !m_fullStretchCheckBox.Checked;

                        m_distanceStartCombo.RibbonChunkItems.Clear();
                        var startChainageText = string.Format("{0:0.00}", startChainagePosition);
                        m_distanceStartCombo.RibbonChunkItems.Add(new UiRibbonGalleryButton(startChainageText, Guid.NewGuid().ToString()) { Stretch = true });
                        m_distanceStartCombo.Text = startChainageText;

                        m_distanceEndCombo.RibbonChunkItems.Clear();
                        var endChainageText = string.Format("{0:0.00}", endChainagePosition);
                        m_distanceEndCombo.RibbonChunkItems.Add(new UiRibbonGalleryButton(endChainageText, Guid.NewGuid().ToString()) { Stretch = true });
                        m_distanceEndCombo.Text = endChainageText;

                        // Puts the range into the checkbox label and ticks it again.
                        UpdateFullLengthControl(startChainageText, endChainageText);

                        Options.StartChainage = startChainagePosition;
                        Options.EndChainage = endChainagePosition;

                        // Raised only on the success path, after both chainages are stored.
                        options.NotifyLocationChanged();
                    }
                }
            }
            finally
            {
                m_Updating = false;
            }
        }

        private void UpdateFullLengthControl(string start, string end)
        {
            // For example, start "0.00" and end "1250.50" give the label text followed by "
            // (0.00 - 1250.50)".
            m_fullStretchCheckBox.Text = RibbonResources.FullLengthLabel + "    (" + start + " - " + end + ")";
            m_fullStretchCheckBox.Checked = true;
        }

        /// <summary>
        /// Get the corresponding Guid of a Alignment
        /// </summary>
        /// <param name="Id">The Id of the selected Alignment</param>
        /// <returns></returns>
        private System.Guid GetGuidFromId(int Id)
        {
            // Linear search returning the first match. Guid.Empty comes back when the list is null
            // or the id is not listed.
            if (m_AlignmentElements != null)
            {

                foreach (AlignmentElement pair in m_AlignmentElements)
                {
                    if (pair.TaskTypeDef.TaskTypeID == Id)
                    {
                        return pair.TaskTypeDef.GUID;
                    }
                }
            }
            return Guid.Empty;
        }

        /// <summary>
        /// Get the corresponding Id of a Alignment
        /// </summary>
        /// <param name="Guid">The Guid of the selected Alignment</param>
        /// <returns></returns>
        private int GetIdFromGuid(System.Guid Guid)
        {
            // Inverse of GetGuidFromId. It returns 0 when not found, and UpdateUI then selects
            // nothing unless some item's Tag is 0.
            if (m_AlignmentElements != null)
            {
                foreach (AlignmentElement pair in m_AlignmentElements)
                {
                    if (pair.TaskTypeDef.GUID == Guid)
                    {
                        return pair.TaskTypeDef.TaskTypeID;
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// Distance&from has been changed in control
        /// </summary>
        private void DistanceStartComboTextChanged(object sender, EventArgs eventArgs)
        {
            // Ignores text written by the other handlers or UpdateUI.
            if (m_Updating) { return; }

            m_Updating = true;
            try
            {
                m_distanceStartNew = m_distanceStartCombo.Text;
                double myDistance = -1;
                double startChainagePosition = double.NaN;
                double endChainagePosition = double.NaN;

                // Needs the selected alignment's range. On failure it logs and returns, but the
                // finally block still raises NotifyLocationChanged.
                if (!AlignmentHelper.GetStartAndEndChainage(ref startChainagePosition, ref endChainagePosition, Options.CurrentModel, Options.AlignmentTaskId))
                {
                    log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType).DebugFormat("StartAndEndChainage == null");
                    return;
                }

                bool success = false;
                // Parsing follows the current culture, which matches the culture used when
                // formatting the box text.
                success = double.TryParse(m_distanceStartNew, out myDistance);
                if (success)
                {
                    // A value below the alignment start is raised to the start. For example, with
                    // start 100 a typed 95 becomes 100.00.
                    if (myDistance < startChainagePosition) { myDistance = startChainagePosition; m_distanceStartCombo.Text = string.Format("{0:0.00}", myDistance); }
                    // The value goes through AlignmentHelper.Raise with 4 before it is stored, and
                    // the box then shows the stored value to two decimals.
                    Options.StartChainage = AlignmentHelper.Raise(myDistance, 4);
                    m_distanceStartCombo.Text = string.Format("{0:0.00}", Options.StartChainage);
                }
                else
                {
                    // Unparsable text, for example an empty box, stores negative infinity as the
                    // start.
                    Options.StartChainage = Double.NegativeInfinity;
                }
            }
            finally
            {
                Options.NotifyLocationChanged();
                m_Updating = false;
            }
        }

        private void DistanceEndComboTextChanged(object sender, EventArgs eventArgs)
        {
            if (m_Updating) { return; }

            m_Updating = true;
            try
            {
                m_distanceEndNew = m_distanceEndCombo.Text;
                double myDistance = -1;
                double startChainagePosition = double.NaN;
                double endChainagePosition = double.NaN;

                if (!AlignmentHelper.GetStartAndEndChainage(ref startChainagePosition, ref endChainagePosition, Options.CurrentModel, Options.AlignmentTaskId))
                {
                    log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType).DebugFormat("StartAndEndChainage == null");
                    return;
                }

                if (double.TryParse(m_distanceEndNew, out myDistance))
                {
                    // The end is rounded to two decimals by formatting and reparsing, so the
                    // comparison matches what the user sees. For example, with end 1250.504, a
                    // typed 1250.50 is kept, while 1250.51 is replaced by the exact 1250.504.
                    var end = string.Format("{0:0.00}", endChainagePosition);
                    double parsed;
                    double.TryParse(end, out parsed);
                    if (myDistance > parsed) { myDistance = endChainagePosition; m_distanceEndCombo.Text = string.Format("{0:0.00}", myDistance); }
                    // The accepted value goes through AlignmentHelper.Floor before it is stored
                    // and shown.
                    Options.EndChainage = AlignmentHelper.Floor(myDistance);
                    m_distanceEndCombo.Text = string.Format("{0:0.00}", Options.EndChainage);
                }
                else
                {
                    // Unparsable text stores positive infinity as the end.
                    Options.EndChainage = double.PositiveInfinity;
                }
            }
            finally
            {
                Options.NotifyLocationChanged();
                m_Updating = false;
            }
        }

        /// <summary>
        /// Full stretch change handle
        /// </summary>
        private void FullStretchCheckBox_Changed(object sender, ActionChangedEventArgs e)
        {
            if (m_Updating) { return; }

            m_Updating = true;
            try
            {
                // The flag is stored whether the box was ticked or unticked.
                Options.IsFullLength = m_fullStretchCheckBox.Checked;

                // Ticking resets both chainages to the alignment's full range. Unticking keeps the
                // current values and only re-enables the boxes.
                if (m_fullStretchCheckBox.Checked)
                {
                    double startChainage = double.NaN;
                    double endChainage = double.NaN;
                    if (AlignmentHelper.GetStartAndEndChainage(ref startChainage, ref endChainage, Options.CurrentModel, Options.AlignmentTaskId))
                    {
                        Options.StartChainage = startChainage;
                        Options.EndChainage = endChainage;
                        m_distanceStartCombo.Text = string.Format("{0:0.00}", Options.StartChainage);
                        m_distanceEndCombo.Text = string.Format("{0:0.00}", Options.EndChainage);
                    }
                }

            }
            finally
            {
                // Done in finally, so the boxes follow the checkbox even when the range lookup
                // fails.
                m_distanceStartCombo.Enabled = !m_fullStretchCheckBox.Checked;
                m_distanceEndCombo.Enabled = !m_fullStretchCheckBox.Checked;
                m_Updating = false;
            }
        }

        #region Overridden Members
        /// <summary>
        /// Only forwards to the base.
        /// </summary>
        protected override void OnOptionsSet(ToolOptions options)
        {
            base.OnOptionsSet(options);
        }

        protected override void Options_Changed(object sender, EventArgs e)
        {
            base.Options_Changed(sender, e);
            // Any options change refreshes the controls from the options.
            UpdateUI();
        }

        private void UpdateUI()
        {
            LocationToolOptions options = Options;

            // Runs before the guard, so even a nested call refreshes the id from the stored Guid.
            // An empty Guid leaves the id as it was.
            if (options.AlignmentTaskGuid != System.Guid.Empty)
            {
                options.AlignmentTaskId = this.GetIdFromGuid(options.AlignmentTaskGuid);
            }

            if (m_Updating) { return; }
            m_Updating = true;

            try
            {
                // Selects the combo item whose Tag equals the id resolved from the Guid, or clears
                // the selection when none matches.
                if (m_PossibleAlignmentsComboBox.DropDownItems != null)
                {
                    bool found = false;
                    int myId = this.GetIdFromGuid(options.AlignmentTaskGuid);
                    // Select the alignment that has the same id as guid
                    foreach (UiRibbonSearchableCombo.IComboItem pair in m_PossibleAlignmentsComboBox.DropDownItems)
                    {
                        int pairId = (int)pair.Tag;
                        if (pairId == myId)
                        {
                            found = true;
                            m_PossibleAlignmentsComboBox.SelectedItem = pair;
                            break;
                        }
                    }
                    if (!found)
                    {
                        m_PossibleAlignmentsComboBox.SelectedItem = null;
                    }
                }

                // Chainage boxes are rewritten from the options to two decimals, and the float
                // filter is set again.
                m_distanceStartCombo.Text = string.Format("{0:0.00}", Options.StartChainage);
                m_distanceEndCombo.Text = string.Format("{0:0.00}", Options.EndChainage);
                m_distanceStartCombo.InputFilter = UiRibbonComboBox.InputFilterType.Float;
                m_distanceEndCombo.InputFilter = UiRibbonComboBox.InputFilterType.Float;

                // Manual chainage entry is possible only while full length is off.
                m_distanceStartCombo.Enabled = !m_fullStretchCheckBox.Checked;
                m_distanceEndCombo.Enabled = !m_fullStretchCheckBox.Checked;
            }
            catch (Exception e)
            {
                // Failures are logged at debug level and swallowed, so the finally block still
                // runs.
                log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType).DebugFormat("ComboBox not updated - " + e.Message, m_Updating);
            }
            finally
            {
                // Applied last, so Options.EnableControls overrides the enabled states set above.
                EnableControls(Options.EnableControls);
                m_Updating = false;
            }
        }

        /// <summary>
        /// When disabled, all four controls are turned off. When enabled, the chainage boxes follow
        /// the inverse of the checkbox.
        /// </summary>
        private void EnableControls(bool enableControls)
        {
            m_PossibleAlignmentsComboBox.Enabled = enableControls;
            m_distanceStartCombo.Enabled = enableControls;
            m_distanceEndCombo.Enabled = enableControls;
            if (enableControls)
            {
                m_distanceStartCombo.Enabled = !m_fullStretchCheckBox.Checked;
                m_distanceEndCombo.Enabled = !m_fullStretchCheckBox.Checked;
            }
            m_fullStretchCheckBox.Enabled = enableControls;
        }
        #endregion
    }
}
