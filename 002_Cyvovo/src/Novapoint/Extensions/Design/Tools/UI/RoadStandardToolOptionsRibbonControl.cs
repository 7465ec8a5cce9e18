/*
 * Ribbon controls let the user pick a design standard and a road classification and toggle
 * superelevation and widening, and keep them in step with a RoadToolOptions instance in both
 * directions. Activating the tool fills both combos from the options' lists of possible standards
 * and per-standard classifications. Choosing a standard rebuilds the classification list and
 * selects that standard's default classification, while Options_Changed refreshes the controls
 * through UpdateUI. Empty strings in the lists show as a shared blank label and map back to
 * string.Empty when written to the options. One m_Updating flag is shared by the two combo
 * handlers and UpdateUI, so changes made while one of them runs are not echoed back through the
 * others.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using Cyvovo.Core;
using Cyvovo.Core.Actions;
using Cyvovo.Core.Application;
using Cyvovo.Core.Tools;
using Cyvovo.Core.UI;
using Cyvovo.Novapoint.Extensions.Design.Properties;
using System.Windows.Forms;
using Cyvovo.Core.Collections;
using log4net;

namespace Cyvovo.Novapoint.Extensions.Design.Tools.UI
{
    /// <summary>
    /// The <see cref="RoadStandardToolOptionsRibbonControl"/> represents an option control
    /// for the <see cref="RoadStandardTool"/>.
    /// </summary>
    public class RoadStandardToolOptionsRibbonControl : RibbonToolOptionsControl
    {
        /// <summary>
        /// Re-entrancy guard, set while DesignStandardComboOnSelectedItemChanged,
        /// RoadClassificationComboChanged or UpdateUI runs, so selection or option changes they
        /// cause return at the guard instead of recursing into one another.
        /// </summary>
        private bool m_Updating = false;

        private UiRibbonComboBox m_DesignStandardCombo;
        private UiRibbonComboBox m_RoadClassificationCombo;
        private UiRibbonCheckbox m_crossfallCheckBox;
        private UiRibbonCheckbox m_widthExtCheckBox;
        private readonly IDictionary<string, UiRibbonGalleryButton> m_PlanTypeToItemMap = new Dictionary<string, UiRibbonGalleryButton>();
        private string m_oldStandard = null;
        /// <summary>
        /// Created lazily by the Log property and shared by all instances, like m_UserLog below.
        /// </summary>
        private static ILog m_Log;
        private static Cyvovo.Core.Log.IUserLog m_UserLog;


        /// <summary>
        /// Constructor
        /// </summary>
        public RoadStandardToolOptionsRibbonControl()
        {
            RibbonChunkItem = new UiRibbonChunk("");
            
            // Items are laid out left to right in the order added below (design standard combo,
            // road classification combo, superelevation checkbox, widening checkbox), with item
            // spacing 2.
            RibbonChunkItem = new UiStripLayout {LayoutDirection = UiLayoutDirection.Horizontal, ItemSpacing = 2, ItemJustification = UiItemJustification.Begin};
            m_crossfallCheckBox = new UiRibbonCheckbox(RibbonResources.RoadTool_RoadStandardChunkApplySuperelevationLabel,"crossfallCheckBox");
            m_crossfallCheckBox.Changed += crossfallCheckBox_Changed;
            // Editable is off, so the user picks from the listed items rather than typing. Both
            // combos show at the same size, but their drop-downs differ in height.
            m_DesignStandardCombo = new UiRibbonComboBox("DesignStandardCombo") { Editable = false, DisplaySize = new Size(100, 17), DropDownSize = new Size(200, 350), LayoutDirection = UiLayoutDirection.Vertical };
            m_RoadClassificationCombo = new UiRibbonComboBox("RoadClassificationCombo") { Editable = false, DisplaySize = new Size(100, 17), DropDownSize = new Size(200, 200), LayoutDirection = UiLayoutDirection.Vertical };
            m_widthExtCheckBox = new UiRibbonCheckbox(RibbonResources.RoadTool_RoadStandardChunkApplyWideningLabel,"widthExtCheckBox");
            m_widthExtCheckBox.Changed += widthExtCheckBox_Changed;

            m_DesignStandardCombo.Caption = RibbonResources.RoadTool_RoadStandardChunkDesignStandardLabel;
            m_RoadClassificationCombo.Caption = RibbonResources.RoadTool_RoadStandardChunkRoadClassificationLabel;
            
            RibbonChunkItem.RibbonChunkItems.Add(m_DesignStandardCombo);
            RibbonChunkItem.RibbonChunkItems.Add(m_RoadClassificationCombo);
            RibbonChunkItem.RibbonChunkItems.Add(m_crossfallCheckBox);
            RibbonChunkItem.RibbonChunkItems.Add(m_widthExtCheckBox);

            // Selection handlers are attached last, after the combos are built and placed.
            // PopulateUI and UpdateUI detach the design standard handler around their own
            // selections.
            m_DesignStandardCombo.SelectedItemChanged += DesignStandardComboOnSelectedItemChanged;
            m_RoadClassificationCombo.SelectedItemChanged += RoadClassificationComboOnSelectedItemChanged;       
        }

        /// <summary>
        /// When the option control is activated populate the category gallery
        /// </summary>
        public override void OnToolActivated()
        {
            // Rebuilds both combos and the checkboxes from the current Options each time the tool
            // becomes active.
            PopulateUI();
        }
        /// <summary>
        /// When the option control is deactivated clear the category gallery
        /// </summary>
        public override void OnToolDeactivated()
        {
            // Empties both combos and drops their selections, so the next activation rebuilds them
            // from scratch through PopulateUI.
            m_DesignStandardCombo.RibbonChunkItems.Clear();
            m_DesignStandardCombo.SelectedItem = null;
            m_RoadClassificationCombo.RibbonChunkItems.Clear();
            m_RoadClassificationCombo.SelectedItem = null;
        }

        /// <summary>
        /// Populates the controls with data
        /// </summary>
        private void PopulateUI()
        {
            // If the list on ribbons is not updated via the config file update, clear the ribbons 
            if (!Options.RoadDesignStandardsReadFromFile)
            {
                // The options' own lists are emptied as well, so the loops below add no items and
                // both combos end up empty.
                Options.PossibleDesignStandards.Clear();
                Options.PossibleRoadClassifications.Clear();
                
                m_DesignStandardCombo.RibbonChunkItems.Clear();
                m_DesignStandardCombo.SelectedItem = null;
                

                m_RoadClassificationCombo.RibbonChunkItems.Clear();
                m_RoadClassificationCombo.SelectedItem = null;            
            }

                        
            // Populate design standard ribbon
            m_DesignStandardCombo.SelectedItemChanged -= DesignStandardComboOnSelectedItemChanged;
            // The design standard handler stays detached from just above until after the
            // selection, so rebuilding and selecting here neither writes Options.DesignStandard
            // nor resets the classification list.
            m_DesignStandardCombo.RibbonChunkItems.Clear();
            foreach (string designStandard in Options.PossibleDesignStandards)
            {
                // Empty entries get the shared blank label, and each button gets a fresh GUID as
                // its identifier, so item identity does not survive a rebuild; matching below is
                // done by text.
                if(designStandard != string.Empty)
                    m_DesignStandardCombo.RibbonChunkItems.Add(new UiRibbonGalleryButton(designStandard, Guid.NewGuid().ToString()) { Stretch = true });
                else
                    m_DesignStandardCombo.RibbonChunkItems.Add(new UiRibbonGalleryButton(RibbonResources.RoadStandardBlank, Guid.NewGuid().ToString()) { Stretch = true });
            }
            UiRibbonChunkItem selectedDesignstd = null;
            // Matches Options.DesignStandard against item text, and an empty standard matches the
            // blank-label item. Example: with standards "A" and "" and DesignStandard "", the
            // second item is selected. With duplicate texts the last match wins; if nothing
            // matches, no item is selected here.
            foreach (UiRibbonChunkItem item in m_DesignStandardCombo.RibbonChunkItems)
            {
                if (item.Text == Options.DesignStandard)
                {
                    selectedDesignstd = item;
                    m_DesignStandardCombo.SelectedItem = item;
                }
                else if (item.Text == RibbonResources.RoadStandardBlank && Options.DesignStandard == string.Empty)
                {
                    selectedDesignstd = item;
                    m_DesignStandardCombo.SelectedItem = item;
                }
            }
            if (selectedDesignstd != null)
                m_DesignStandardCombo.SelectedItem = selectedDesignstd;
            m_DesignStandardCombo.SelectedItemChanged += DesignStandardComboOnSelectedItemChanged;

                        
            // Populate road classification ribbon
            m_RoadClassificationCombo.RibbonChunkItems.Clear();
            
            	// The list comes from the entry for Options.DesignStandard, else from the entry
            	// for Options.RoadDesignDefault, else stays empty. Example: DesignStandard "S9"
            	// has no entry and RoadDesignDefault "S1" maps to C1 and C2, so C1 and C2 are
            	// listed. The null checks keep a null standard from being used as a key.
            	List<string> currentPossibleRoadClassifications = new List<string>();
		UiRibbonChunkItem roadClassItem2select = null;

		if (null != Options.DesignStandard && Options.PossibleRoadClassifications.ContainsKey(Options.DesignStandard))
			currentPossibleRoadClassifications = Options.PossibleRoadClassifications[Options.DesignStandard];
		else if (null != Options.RoadDesignDefault && Options.PossibleRoadClassifications.ContainsKey(Options.RoadDesignDefault))
			currentPossibleRoadClassifications = Options.PossibleRoadClassifications[Options.RoadDesignDefault];

		foreach (string roadClassification in currentPossibleRoadClassifications)
            {
                if (roadClassification != string.Empty)
                    m_RoadClassificationCombo.RibbonChunkItems.Add(new UiRibbonGalleryButton(roadClassification, Guid.NewGuid().ToString()) { Stretch = true});
                else
                    m_RoadClassificationCombo.RibbonChunkItems.Add(new UiRibbonGalleryButton(RibbonResources.RoadStandardBlank, Guid.NewGuid().ToString()) { Stretch = true });
            }

        // Unlike the design combo, the classification handler stays attached here, so any change
        // event raised by these selections goes through RoadClassificationComboChanged and writes
        // Options.RoadClassification.
        foreach (UiRibbonChunkItem item in m_RoadClassificationCombo.RibbonChunkItems)
                     if (item.Text == Options.RoadClassification) m_RoadClassificationCombo.SelectedItem = item;

            foreach (UiRibbonChunkItem item in m_RoadClassificationCombo.RibbonChunkItems)
            {
                if (item.Text == Options.RoadClassification)
                {
                    roadClassItem2select = item;
                }
            }
            // Example: Options.RoadClassification is "C3" but the list holds only "C1" and "C2".
            // No item matches, so "C1" is selected. An empty list leaves nothing selected.
            if(roadClassItem2select == null && m_RoadClassificationCombo.RibbonChunkItems.Count > 0)
            {
                // Selected road classification that exists not currently in the possible road config list, default to first available road classification
                roadClassItem2select = m_RoadClassificationCombo.RibbonChunkItems[0];
            }
            if (roadClassItem2select != null)
                m_RoadClassificationCombo.SelectedItem = roadClassItem2select;
            
            

            // The checkboxes mirror the options directly. If setting Checked raises Changed, their
            // handlers write the same values back.
            m_crossfallCheckBox.Checked = Options.ApplySuperelevation;
            m_widthExtCheckBox.Checked = Options.ApplyWidening; ;
        }

        /// <summary>
        /// Replaces the classification items with the list stored under DesignStandard, showing
        /// empty entries with the blank label, and selects the first item. A standard with no entry
        /// leaves the combo empty with no selection. Both callers hold m_Updating, so that first
        /// selection does not reach the options through RoadClassificationComboChanged.
        /// </summary>
        private void UpdateRoadClassificationsList(string DesignStandard)
        {
            m_RoadClassificationCombo.RibbonChunkItems.Clear();
            m_RoadClassificationCombo.SelectedItem = null;

            if (Options.PossibleRoadClassifications.ContainsKey(DesignStandard))
            {
                List<string> classifications = Options.PossibleRoadClassifications[DesignStandard];
                foreach (string roadClassification in classifications)
                {
                    if (roadClassification != string.Empty)
                        m_RoadClassificationCombo.RibbonChunkItems.Add(new UiRibbonGalleryButton(roadClassification, Guid.NewGuid().ToString()) { Stretch = true });
                    else
                        m_RoadClassificationCombo.RibbonChunkItems.Add(new UiRibbonGalleryButton(RibbonResources.RoadStandardBlank, Guid.NewGuid().ToString()) { Stretch = true });
                }
            }
            if (m_RoadClassificationCombo.RibbonChunkItems.Count > 0) m_RoadClassificationCombo.SelectedItem = m_RoadClassificationCombo.RibbonChunkItems[0];

        }

        /// <summary>
        /// Path to plugin config file
        /// </summary>
        private string RoadConfigPath
        {
            get
            {
                // Rebuilt on every access from the folder the application started from, joined
                // with a fixed relative path.
                string configPath = Path.Combine(Application.StartupPath, "NP_Acad\\Road\\Config\\RoadDesignStandardPluginList.cfg");
                return configPath;
            }
        }

        /// <summary>
        /// Finds the index of a character in a string
        /// </summary>
        /// <param name="str">The string to work with</param>
        /// <param name="c">The character to search for</param>
        /// <param name="n">Which occurrence to get</param>
        /// <returns></returns>
        private static int IndexOfNth(string str, char c, int n)
        {
            // Each pass searches from one past the previous hit. Example: "a,b,c" with ',' and n =
            // 2 finds 1, then searches from 2 and finds 3, returning 3. Fewer than n occurrences,
            // or n of zero or less, give -1.
            int s = -1;

            for (int i = 0; i < n; i++)
            {
                s = str.IndexOf(c, s + 1);

                if (s == -1)
                {
                    break;
                }
            }


            return s;
        }

        private void DesignStandardComboOnSelectedItemChanged(object sender, EventArgs eventArgs)
        {
            // Returns at once while UpdateUI or another handler holds m_Updating, so selections
            // made during a rebuild do not change the options.
            if (m_Updating) return;
            // Keeps the design standard as it was before this selection is written to the options.
            m_oldStandard = Options.DesignStandard;
            m_Updating = true;
			try
			{
                // The blank label becomes string.Empty and no selection becomes null, so the
                // stored value never holds the label text.
                if (null != m_DesignStandardCombo.SelectedItem)
                {
                    if (m_DesignStandardCombo.SelectedItem.Text != RibbonResources.RoadStandardBlank)
                        Options.DesignStandard = m_DesignStandardCombo.SelectedItem.Text;
                    else
                        Options.DesignStandard = string.Empty;
                }
                else
                    Options.DesignStandard = null;

                // Because m_Updating is set, change events from the classification combo while it
                // is rebuilt and reselected return at their guard. That is why
                // Options.RoadClassification is written explicitly further down.
                if (null != m_DesignStandardCombo.SelectedItem)
                {
                    // Populate the road class possibilities for this design standard
                    if (m_DesignStandardCombo.SelectedItem.Text != RibbonResources.RoadStandardBlank)
                        UpdateRoadClassificationsList(m_DesignStandardCombo.SelectedItem.Text);
                    else
                        UpdateRoadClassificationsList(string.Empty);

                    if (m_RoadClassificationCombo.RibbonChunkItems.Count > 0)
                    {
                        // Select the default road classification for this standard
                        int planTypeIndex = 0; // Keeps track of what index in the list the current standard is at
                        bool stdFound = false; // Indicates if standard was already in list

                        // Linear search for the selected text's position in
                        // PossibleDesignStandards, whose order DefaultRoadClassifications is read
                        // against as a parallel list. If the text is not found, the index ends at
                        // the list's Count.
                        while (planTypeIndex < Options.PossibleDesignStandards.Count && !stdFound)
                        {
                            if (Options.PossibleDesignStandards[planTypeIndex] == m_DesignStandardCombo.SelectedItem.Text)
                                stdFound = true;
                            else
                            {
                                planTypeIndex++;
                            }
                        }

                        string defaultClassification = "";

                        // The bounds check leaves the default empty when the default list is too
                        // short for the index. Example: standards "S1" and "S2" with defaults "C1"
                        // and "C2": choosing "S2" gives index 1, and "C2" is selected if listed;
                        // otherwise the first item chosen by UpdateRoadClassificationsList stays.
                        if (Options.DefaultRoadClassifications.Count > planTypeIndex)
                            defaultClassification = Options.DefaultRoadClassifications[planTypeIndex];
                    
                        foreach (UiRibbonChunkItem item in m_RoadClassificationCombo.RibbonChunkItems)
                        {
                            if (item.Text == defaultClassification)
                                m_RoadClassificationCombo.SelectedItem = item;
                        }

                        if (null != m_RoadClassificationCombo.SelectedItem)
                        {
                            if (m_RoadClassificationCombo.SelectedItem.Text != RibbonResources.RoadStandardBlank)
                                Options.RoadClassification = m_RoadClassificationCombo.SelectedItem.Text;
                            else
                                Options.RoadClassification = string.Empty;
                        }
                        else
                            Options.RoadClassification = null;

                        RoadClassificationComboChanged();
                    }
                }
			}
			finally
			{
				// Cleared in finally, so an exception mid-update cannot leave the flag set and
				// silence every later handler and UpdateUI.
				m_Updating = false;
			}
        }

        /// <summary>
        /// Forwards user selections to RoadClassificationComboChanged, which does the guarded
        /// write.
        /// </summary>
        private void RoadClassificationComboOnSelectedItemChanged(object sender, EventArgs eventArgs)
        {
            RoadClassificationComboChanged();
        }

        private void RoadClassificationComboChanged()
        {
            // Skipped while another handler or UpdateUI is working, so programmatic reselection
            // does not overwrite the options.
            if (m_Updating)
                return;
            m_Updating = true;
            try
            {
                // The blank label maps to string.Empty and no selection to null, the same mapping
                // used for the design standard.
                if (null != m_RoadClassificationCombo.SelectedItem)
                {
                    if (m_RoadClassificationCombo.SelectedItem.Text != RibbonResources.RoadStandardBlank)
                        Options.RoadClassification = m_RoadClassificationCombo.SelectedItem.Text;
                    else
                        Options.RoadClassification = string.Empty;
                }
                else
                    Options.RoadClassification = null;
            }
            finally
            {
                m_Updating = false;
            }
        }
        
        
        
        /// <summary>
        /// Set the options
        /// </summary>
        /// <param name="options">The options</param>
        protected override void OnOptionsSet(ToolOptions options)
        {
            base.OnOptionsSet(options);
        }
        /// <summary>
        /// Called when the options has changed
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The parameters</param>
        protected override void Options_Changed(object sender, EventArgs e)
        {
            // After the base handling, the ribbon is refreshed from the new option values.
            // UpdateUI returns early when the change arrives while one of this control's handlers
            // holds m_Updating.
            base.Options_Changed(sender, e);
            UpdateUI();
        }
        /// <summary>
        /// Update the UI
        /// </summary>
        private void UpdateUI()
        {
            if (m_Updating)
                return;

            RoadToolOptions options = Options;
            // A null Options leaves the controls as they are. The flag is set only inside this
            // branch, and the finally below releases it.
            if (options != null)
            {
                m_Updating = true;
                try
                {
                    // Rebuilds the design standard items the same way as PopulateUI: blank label
                    // for empty entries and a fresh GUID per button.
                    m_DesignStandardCombo.RibbonChunkItems.Clear();
                    foreach (string designStandard in Options.PossibleDesignStandards)
                    {
                        if (designStandard != string.Empty)
                            m_DesignStandardCombo.RibbonChunkItems.Add(new UiRibbonGalleryButton(designStandard, Guid.NewGuid().ToString()) { Stretch = true });
                        else
                            m_DesignStandardCombo.RibbonChunkItems.Add(new UiRibbonGalleryButton(RibbonResources.RoadStandardBlank, Guid.NewGuid().ToString()) { Stretch = true });
                    }
            UiRibbonChunkItem selectedDesignstd = null;
            // Only a non-empty standard is looked up, with the handler detached around each
            // assignment. A null or empty standard clears both the selection and the combo text,
            // so the blank-label item is not selected here as it is in PopulateUI.
            if (!string.IsNullOrEmpty(Options.DesignStandard))
            {
                    foreach (UiRibbonChunkItem item in m_DesignStandardCombo.RibbonChunkItems)
                    {
                        if (item.Text == Options.DesignStandard)
                        {
                            m_DesignStandardCombo.SelectedItemChanged -= DesignStandardComboOnSelectedItemChanged;
                            selectedDesignstd = item;
                            m_DesignStandardCombo.SelectedItem = item;
                            m_DesignStandardCombo.SelectedItemChanged += DesignStandardComboOnSelectedItemChanged;
                        }
                    }
            }
            else
            {
                    m_DesignStandardCombo.SelectedItem = null;
                    m_DesignStandardCombo.Text = "";
            }
            // With a standard selected, the classification list is rebuilt and its first item
            // selected; m_Updating keeps that choice from reaching the options before the match
            // below.
            if (null != m_DesignStandardCombo.SelectedItem)
            {
                // Populate the road class possiblilities for this design standard
                if (m_DesignStandardCombo.SelectedItem.Text != RibbonResources.RoadStandardBlank)
                    UpdateRoadClassificationsList(m_DesignStandardCombo.SelectedItem.Text);
                else
                    UpdateRoadClassificationsList(string.Empty);
            }

            UiRibbonChunkItem selectedRoadClass = null;
                    // Selects the item whose text equals Options.RoadClassification, with the last
                    // match winning and the handler detached around the assignment. If none
                    // matches, the selection left by the rebuild stays. An empty or null
                    // classification clears selection and text.
                    if (!string.IsNullOrEmpty(Options.RoadClassification))
                    {
            foreach (var item in m_RoadClassificationCombo.RibbonChunkItems)
            {
                                if (item.Text == Options.RoadClassification)
                                {
                                    m_RoadClassificationCombo.SelectedItemChanged -= RoadClassificationComboOnSelectedItemChanged;
                                    selectedRoadClass = item;
                    m_RoadClassificationCombo.SelectedItem = item;
                                    m_RoadClassificationCombo.SelectedItemChanged += RoadClassificationComboOnSelectedItemChanged;
                                }
                            }
                    }
                    else
                    {
                        m_RoadClassificationCombo.SelectedItem = null;
                        m_RoadClassificationCombo.Text = "";
                    }

                    m_crossfallCheckBox.Checked = Options.ApplySuperelevation;
                    m_widthExtCheckBox.Checked = Options.ApplyWidening;


                }
                finally
                {
                    // Runs in finally, so enabled state and visibility are applied even if the
                    // rebuild throws. The edit-mode lines come after EnableControls, so they
                    // decide the final Enabled state of both combos. In edit mode the checkboxes
                    // are hidden rather than disabled.
                    EnableControls(Options.EnableControls);
                    m_crossfallCheckBox.Visible = !Options.IsEditMode;
                    m_widthExtCheckBox.Visible = !Options.IsEditMode;
                    m_DesignStandardCombo.Enabled = !Options.IsEditMode;
                    m_RoadClassificationCombo.Enabled = !Options.IsEditMode;
                    // Released only after every control change above, so events those changes
                    // raise still meet the guard.
                    m_Updating = false;
                }
            }
        }

        /// <summary>
        /// Gives all four controls the same enabled state. UpdateUI then sets the combos again for
        /// edit mode.
        /// </summary>
        private void EnableControls(bool enableControls)
        {
            m_DesignStandardCombo.Enabled = enableControls;
            m_RoadClassificationCombo.Enabled = enableControls;
            m_crossfallCheckBox.Enabled = enableControls;
            m_widthExtCheckBox.Enabled = enableControls;
        }


        /// <summary>
        /// Called when crossfallCheckBox check box has been changed
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The event args</param>
        private void crossfallCheckBox_Changed(object sender, ActionChangedEventArgs e)
        {
            // Writes straight to the options without the m_Updating guard, so programmatic changes
            // to Checked also reach the options if they raise Changed.
            Options.ApplySuperelevation = m_crossfallCheckBox.Checked;
        }

        /// <summary>
        /// Called when widthExtCheckBox check box has been changed
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The event args</param>
        private void widthExtCheckBox_Changed(object sender, ActionChangedEventArgs e)
        {
            Options.ApplyWidening = m_widthExtCheckBox.Checked;
        }

        

		/// <summary>
		/// The tool options type
		/// </summary>
		public override Type ToolOptionsType
		{
            // Reports the options class this control works with. The Options property below casts
            // base.Options to this type.
            get { return typeof(RoadToolOptions);  }
		}
		/// <summary>
		/// The options for the plugin
		/// </summary>
		public RoadToolOptions Options
		{
			// Explicit cast: a null base value gives null, and a base value of another type throws
			// InvalidCastException.
			get { return (RoadToolOptions) base.Options; }
			set { base.Options = value; }
		}
        
        #region Log and usrLog
        /// <summary>
        /// Log object
        /// </summary>
        private static ILog Log
        {
            // Created on first access and cached in the static field. Inside this getter,
            // MethodBase.GetCurrentMethod().DeclaringType resolves to this class, so the logger is
            // named after it.
            get { return m_Log ?? (m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType)); }
        }

        /// <summary>
        /// User log object
        /// </summary>
        private static Cyvovo.Core.Log.IUserLog UserLog
        {
            // Same lazy pattern as Log, obtained from ApplicationBase.GetUserLogger and shared by
            // every instance.
            get { return m_UserLog ?? (m_UserLog = ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType)); }
        }
        
        #endregion
    }
}
