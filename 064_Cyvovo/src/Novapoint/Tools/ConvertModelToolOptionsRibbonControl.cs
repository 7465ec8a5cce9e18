/*
 * Drives the ribbon chunk for the import and export model conversion tools, where the user picks
 * and views the conversion rule files that the tool's options will use. MakeChunk builds a
 * horizontal layout holding a rule gallery and a select-files button. Tool activation, option
 * changes and the modeless ConversionFilesForm all feed the options' SelectedConversionFiles list.
 * BuildConversionRuleGallery then turns that list into numbered labels. The form is tied to this
 * control as its creator so that deactivation or an adapter change can close it, and
 * HandleSelectedRules writes the form's choice back and decides whether the model must be reread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Cyvovo.Core.Actions;
using Cyvovo.Core.Application;
using Cyvovo.Core.UI;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO;
using Cyvovo.Novapoint.Properties;
using log4net;
using RibbonResources = Cyvovo.Beldalio.Properties.RibbonResources;
using Action = System.Action;

namespace Cyvovo.Novapoint.Tools
{
    public class ConvertModelToolOptionsRibbonControl : RibbonToolOptionsControl
    {
        /// <summary>
        /// True only while UpdateUI runs, so that BuildConversionRuleGallery leaves enablement
        /// alone and UpdateUI can set it once at the end.
        /// </summary>
        bool m_Updating;
        protected UiRibbonButton m_ConvertButton;
        protected UiRibbonButton m_EditorButton;
        protected UiRibbonGallery m_ConversionRuleGallery;        
        protected UiRibbonLabel m_ConversionRuleGalleryButton;
        protected UiStripLayout m_horizStripLayout;
        protected UiRibbonButton m_SelectConversionFilesButton;        
        /// <summary>
        /// Rule infos shown in the gallery; BuildConversionRuleGallery rebuilds it from the
        /// options' SelectedConversionFiles each time it runs.
        /// </summary>
        protected List<ConversionFileInfo> m_SelectedConversionRules;
        protected List<ConversionFileInfo> m_AvailableConversionRules;
        /// <summary>
        /// Snapshot of the selected rule paths taken on activation or when the select UI opens;
        /// HandleSelectedRules compares it against the files on disk.
        /// </summary>
        List<string> m_OriginalSelectedConversionRules;
        /// <summary>
        /// Format name of the adapter at the time the select UI was opened; Options_Changed closes
        /// the form if the adapter's format name differs from it.
        /// </summary>
        string m_OriginalAdapter;
        public ConvertModelToolOptionsRibbonControl()
        {
            MakeChunk(RibbonResources.ConvertImportModel_ChunkText);
        }
        protected void MakeChunk(string chunkLabel)
        {            
            // The layout becomes the chunk's root item, so later enabling or disabling
            // RibbonChunkItem covers the gallery and the button together.
            var ribbonLayout = new UiStripLayout { LayoutDirection = UiLayoutDirection.Horizontal };
            RibbonChunkItem = ribbonLayout;

            // Starts disabled; BuildConversionRuleGallery or UpdateUI enable it from
            // options.EnableConversion.
            m_ConversionRuleGallery = new UiRibbonGallery(RibbonResources.ConversionRulesChunkText) { LayoutDirection = UiLayoutDirection.Vertical, Enabled = false };
            m_ConversionRuleGallery.SuperToolTip = new SuperToolTip(RibbonResources.ConversionRuleListTooltip, RibbonResources.ConversionRuleListTooltipDescription);
            ribbonLayout.RibbonChunkItems.Add(m_ConversionRuleGallery);

            m_horizStripLayout = ribbonLayout;

            m_SelectConversionFilesButton = new UiRibbonButton(RibbonResources.SelectConversionRuleGalleryButton, "SelectConversionFilesButton")
            {
                SvgImage = ConfigurationResources.ImportSelectRules_svg,
                SvgDisabledImage = ConfigurationResources.ImportSelectRules_inactive_svg,
                TextContentRelation = UiTextContentRelation.BelowText,
                Enabled = false
            };
            // A click opens the modeless rule selection form directly, while gallery label clicks
            // go through BeginInvoke.
            m_SelectConversionFilesButton.Clicked += m_SelectConversionFilesButton_Click;
            m_SelectConversionFilesButton.SuperToolTip = new SuperToolTip(RibbonResources.SelectConversionRuleTooltip, RibbonResources.SelectConversionRuleTooltipDescription);

            ribbonLayout.RibbonChunkItems.Add(m_SelectConversionFilesButton);

            m_EditorButton = new UiRibbonButton(RibbonResources.ConvertModel_EditorButton, "EditorButton")
            {
                Image = Properties.Resources.ConversionFileEditor_32,
                TextContentRelation = UiTextContentRelation.BelowText
            };



        }

        /// <summary>
        /// The type checks are exact, so only these two concrete tool types pass. Any other tool,
        /// subclasses included, leaves convertTool null and SetUpRibbon does nothing.
        /// </summary>
        public override void OnToolActivated()
        {            
            ConvertModelTool convertTool = null;
            if (Tool.GetType() == typeof(ConvertImportModelTool))
            {
                convertTool = Tool as ConvertImportModelTool;
            }
            else if (Tool.GetType() == typeof(ConvertExportModelTool))
            {
                convertTool = Tool as ConvertExportModelTool;
            }
            SetUpRibbon(convertTool);
        }

        /// <summary>
        /// The options' selected files take precedence. When the options hold none but this control
        /// still has rules from before, those rules are written back into the options, so a
        /// previous selection survives a new options instance. In both cases the same paths go into
        /// the original snapshot.
        /// </summary>
        void SetUpRibbon(ConvertModelTool convertTool)
        {
            if (convertTool != null)
            {
                // Fills the options' available files first, which may also rebuild the gallery
                // before the selection is restored below.
                BuildConversionFilesList();
                if (Options is ConvertModelToolOptions options)
                {
                    m_OriginalSelectedConversionRules = new List<string>();
                    if (options.SelectedConversionFiles.Count > 0)
                    {
                        List<string> filelist = new List<string>();
                        foreach (var file in options.SelectedConversionFiles)
                        {
                            filelist.Add(file);
                            m_OriginalSelectedConversionRules.Add(file);
                        }
                        m_SelectedConversionRules = ConversionFileInfo.GetConversionFileInfo(filelist);
                    }
                    else if (m_SelectedConversionRules != null)
                    {
                        foreach (var rule in m_SelectedConversionRules)
                        {
                            if (!options.SelectedConversionFiles.Contains(rule.FullFilename))
                            {
                                options.SelectedConversionFiles.Add(rule.FullFilename);
                                m_OriginalSelectedConversionRules.Add(rule.FullFilename);
                            }
                        }
                    }
                }
                // Rebuilds the labels from the options list as it now stands, after any rules were
                // restored into it.
                BuildConversionRuleGallery();
            }
        }

        /// <summary>
        /// For the import tool, the tool's temporary model is cleaned up and the selection is
        /// dropped from the options. The export tool keeps its option selection, but both clear
        /// this control's list and labels and close any form they opened.
        /// </summary>
        public override void OnToolDeactivated()
        {
            if (Tool is ConvertImportModelTool convertTool)
            {
                if (Options is ConvertModelToolOptions options)
                {
                    convertTool.CleanupModel(options.Model);
                    if (options.SelectedConversionFiles.Count > 0)
                    {
                        options.SelectedConversionFiles.Clear();
                    }
                }
            }
            if (m_SelectedConversionRules != null)
            {         
                m_SelectedConversionRules.Clear();
            }
            ClearConversionRuleGallery();
             
            ConversionFilesForm.CloseFormCreatedBy((RibbonToolOptionsControl)this);
        }

        public override Type ToolOptionsType { get { return typeof(ConvertModelToolOptions); } }

        /// <summary>
        /// BeginInvoke defers opening the UI until the label's click handling has returned to the
        /// main form's message loop.
        /// </summary>
        void ConversionRuleGalleryClicked(object sender, EventArgs e)
        {
            ApplicationBase.Instance.UI.MainForm.BeginInvoke(new Action(ShowSelectConversionRuleUI));
        }

        private void m_SelectConversionFilesButton_Click(object sender, EventArgs e)
        {
            ShowSelectConversionRuleUI();
        }

        /// <summary>
        /// An import tool needs input files or an existing selection, and an export tool needs an
        /// adapter, before anything is shown. The adapter name and current selection are then
        /// snapshotted for later comparison.
        /// </summary>
        void ShowSelectConversionRuleUI()
        {          
            ConvertModelTool convertTool = null;
            if (Tool.GetType() == typeof(ConvertImportModelTool))
            {
                convertTool = Tool as ConvertImportModelTool;
                if (convertTool == null)
                    return;
                if (!convertTool.Options.HasInputFiles && !convertTool.Options.SelectedConversionFiles.Any())
                    return;
            }
            else if (Tool.GetType() == typeof(ConvertExportModelTool))
            {
                convertTool = Tool as ConvertExportModelTool;
                if (convertTool == null)
                    return;
                if (convertTool.Options.Adapter == null)
                    return;
            }
            m_OriginalAdapter = convertTool?.Options?.Adapter?.SupportedFormatName;

            m_OriginalSelectedConversionRules = new List<string>();
            if (convertTool.Options?.SelectedConversionFiles != null && convertTool.Options.SelectedConversionFiles.Any())
            {
                m_OriginalSelectedConversionRules.AddRange(convertTool.Options.SelectedConversionFiles);
            }
            ShowSelectConversionRuleUIAsModeless();

            
        }
        /// <summary>
        /// Copies the form's chosen rules into the options and makes the first one
        /// SelectedConversionFile, or "" when none are chosen. It then sets RulesChangedForReRead
        /// by comparing the previous list with the new one. With no previous selection the flag is
        /// left untouched.
        /// </summary>
        void HandleSelectedRules(ConversionFilesForm form, ConvertModelTool convertTool)
        {
            ConvertModelToolOptions ConvertModelToolOptions = convertTool.Options;
            ConvertModelToolOptions.RulesChanged = form.RulesChanged;
            // Copied before the options list is cleared, since it is the only record of the
            // previous selection.
            List<string> prevSelected = ConvertModelToolOptions.SelectedConversionFiles.ToList();
            m_SelectedConversionRules = form.SelectedConversionRules;
            ConvertModelToolOptions.SelectedConversionFiles.Clear();
            foreach (var ruleItem in form.SelectedConversionRules)
            {
                ConvertModelToolOptions.SelectedConversionFiles.Add(ruleItem.FullFilename);
            }
            if (m_SelectedConversionRules.Count > 0)
            {
                ConvertModelToolOptions.SelectedConversionFile = ConvertModelToolOptions.SelectedConversionFiles[0];
            }
            else
            {
                convertTool.Options.SelectedConversionFile = "";
            }

            BuildConversionRuleGallery();
            // compare with earlier, and see if they were different.
            // if so, force a reread after conversion
            if (prevSelected.Count == 0)
            {
                return;
            }
            // Fewer rules than before always counts as a change. Example: previous [a, b] and new
            // [a] sets the flag without comparing paths.
            if (prevSelected.Count > ConvertModelToolOptions.SelectedConversionFiles.Count)
            {
                ConvertModelToolOptions.RulesChangedForReRead = true;
                return;
            }
            // Compares position by position over the shorter length, so order matters. Previous
            // [a, b] and new [b, a] sets the flag at index 0, while new [a, b, c] keeps a matching
            // prefix and sets nothing here.
            for (int i = 0; i < prevSelected.Count && i < ConvertModelToolOptions.SelectedConversionFiles.Count; i++)
            {
                if (prevSelected[i] != ConvertModelToolOptions.SelectedConversionFiles[i])
                {
                    ConvertModelToolOptions.RulesChangedForReRead = true;
                    break;
                }
            }
            if (m_OriginalSelectedConversionRules == null)
            {
                return;
            }
            // When the previous list matches the snapshot in length, each pair of files is checked
            // on disk by full path, size and last write time. A missing file on either side counts
            // as changed.
            if (prevSelected.Count == m_OriginalSelectedConversionRules.Count)
            {
                for (var i = 0; i < prevSelected.Count; i++)
                {
                    var selected = new System.IO.FileInfo(prevSelected[i]);
                    var original = new System.IO.FileInfo(m_OriginalSelectedConversionRules[i]);
                    if (selected.Exists && original.Exists)
                    {
                        if (selected.FullName != original.FullName || selected.Length != original.Length || selected.LastWriteTime != original.LastWriteTime)
                        {
                            ConvertModelToolOptions.RulesChangedForReRead = true;
                        }
                        else
                        {
                            // Each pair assigns the flag, so after the loop it holds the outcome
                            // of the last pair and replaces any value set earlier in this method.
                            ConvertModelToolOptions.RulesChangedForReRead = false;
                            // continue check the next one                            
                        }
                    }
                    else
                    {
                        ConvertModelToolOptions.RulesChangedForReRead = true;
                    }
                }
            }
        }
        void ShowSelectConversionRuleUIAsModeless()
        {
            ConvertModelTool convertTool = null;
            if (Tool.GetType() == typeof(ConvertImportModelTool))
            {
                convertTool = Tool as ConvertImportModelTool;
                if (convertTool == null)
                    return;
                if (!convertTool.Options.HasInputFiles && !convertTool.Options.SelectedConversionFiles.Any())
                    return;
            }
            else if (Tool.GetType() == typeof(ConvertExportModelTool))
            {
                convertTool = Tool as ConvertExportModelTool;
                if (convertTool == null)
                    return;
                if (convertTool.Options.Adapter == null)
                    return;
            }
            // At most one form per creator. If one is already open, it is restored from minimized
            // and brought forward instead of a second one being made.
            var  form = ConversionFilesForm.GetCurrentShowingForm(this);
            if (form != null)
            {
                if(form.WindowState == FormWindowState.Minimized)
                {
                    form.WindowState = FormWindowState.Normal;
                }
                form.Activate();
                return;
            }           
            ConvertModelToolOptions ConvertModelToolOptions = convertTool.Options;                  
            List<string> selectedConversionFiles = ConvertModelToolOptions.SelectedConversionFiles.ToList();            
            // Starts the form from the options' current selection rather than from whatever this
            // control held before.
            m_SelectedConversionRules = ConversionFileInfo.GetConversionFileInfo(selectedConversionFiles);
            ConversionFilesForm selectConversionFilesForm = new ConversionFilesForm(ConvertModelToolOptions, m_SelectedConversionRules);
            // CloseFormCreatedBy and GetCurrentShowingForm find the form through this creator.
            selectConversionFilesForm.SetCreator(this); // set the creator so that it can be closed when the tool is done.            
            selectConversionFilesForm.ModelessMode = true;
            // A programmatic close, such as from deactivation or an adapter change, applies
            // nothing. OK with no change applies nothing either. OK with a change applies the
            // form's rules.
            selectConversionFilesForm.FormClosed += (sender, e) => {
                if (selectConversionFilesForm.IsClosingProgammly)
                {
                    return;
                }
                if (selectConversionFilesForm.IsOKButtonClicked)
                {
                    if (!selectConversionFilesForm.RulesChanged)
                    {
                        return;
                    }
                    HandleSelectedRules(selectConversionFilesForm, convertTool); // OK button pressed and something changed
                }
                else
                {
                    // form was closed without selecting anything. Restore original                    
                    selectConversionFilesForm.SelectedConversionRules = m_SelectedConversionRules;
                    // Sets the form's list to m_SelectedConversionRules before applying it. That
                    // list was last rebuilt from the options by BuildConversionRuleGallery, so
                    // cancelling reapplies the selection already in the options.
                    HandleSelectedRules(selectConversionFilesForm, convertTool);
                }
            };
            // Changes made while the form is open are applied at once, each one going through
            // HandleSelectedRules and rebuilding the gallery.
            selectConversionFilesForm.OnRulesChanged += (sender, e) => {
                HandleSelectedRules(selectConversionFilesForm, convertTool);
            };

            selectConversionFilesForm.Show(ApplicationBase.Instance.MainForm);
        }
      
        /// <summary>
        /// Rebuilds the gallery labels from the options' selected files. An empty selection yields
        /// one clickable placeholder label. Otherwise each rule gets a numbered, width-trimmed
        /// label whose tooltip holds the full name and RuleDescription. Every label opens the
        /// select UI.
        /// </summary>
        void BuildConversionRuleGallery()
        {
            ConvertModelTool convertTool = null;
            if (Tool.GetType() == typeof(ConvertImportModelTool))
            {
                convertTool = Tool as ConvertImportModelTool;
            }
            else if (Tool.GetType() == typeof(ConvertExportModelTool))
            {
                convertTool = Tool as ConvertExportModelTool;
            }
            if (convertTool != null)
            {                
                if (Options is ConvertModelToolOptions options)
                {
                    List<string> selectedConversionFiles = new List<string>();
                    foreach (var ruleFile in options.SelectedConversionFiles)
                    {
                        selectedConversionFiles.Add(ruleFile);
                    }
                    m_SelectedConversionRules = ConversionFileInfo.GetConversionFileInfo(selectedConversionFiles);
                    // A null result from GetConversionFileInfo is treated the same as an empty
                    // selection.
                    int availableConversionRules = 0;
                    if (m_SelectedConversionRules != null)
                        availableConversionRules = m_SelectedConversionRules.Count;
                    if (m_ConversionRuleGallery != null)
                    {
                        ClearConversionRuleGallery();
                        if (availableConversionRules == 0)
                        {
                            m_ConversionRuleGalleryButton = new UiRibbonLabel(RibbonResources.ConversionRuleGallery_NoRuleSelected, Guid.NewGuid().ToString())
                            {
                                ShowText = true,
                                Enabled = true,
                                Stretch = true,
                                SuperToolTip = new SuperToolTip(RibbonResources.ConversionRuleListTooltip, RibbonResources.ConversionRuleListTooltipDescription)
                            };
                            m_ConversionRuleGalleryButton.Clicked += ConversionRuleGalleryClicked;
                            m_ConversionRuleGallery.RibbonChunkItems.Add(m_ConversionRuleGalleryButton);
                        }
                        else
                        {
                            // add as many items as we have selected conversion files
                            int count = 1;
                            foreach (var ruleItem in m_SelectedConversionRules)
                            {
                                string longName = ruleItem.Name;
                                // Numbering starts at 1 and is part of the text that gets trimmed,
                                // so "1: " counts toward the width limit.
                                string shortName = stripRuleName(count++ + ": " + longName);

                                var uiLabel = new UiRibbonLabel(shortName, Guid.NewGuid().ToString())
                                {
                                    ShowText = true,                                    
                                    Stretch = true,
                                    SuperToolTip = new SuperToolTip(longName, RuleDescription(ruleItem))
                                };
                                uiLabel.Clicked += ConversionRuleGalleryClicked;
                                m_ConversionRuleGallery.RibbonChunkItems.Add(uiLabel);
                            }                            
                        }

                        // Skipped during UpdateUI, which sets the same enablement itself once it
                        // has finished.
                        if (!m_Updating)
                        {
                            if (m_ConversionRuleGalleryButton != null)
                            {
                                m_ConversionRuleGalleryButton.Enabled = options.EnableConversion;
                            }
                            m_ConversionRuleGallery.Enabled = options.EnableConversion;
                            RibbonChunkItem.Enabled = options.EnableConversion;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Copies the labels to a list first, because removing items while enumerating
        /// RibbonChunkItems would modify the collection being iterated. Items of other types stay
        /// in place.
        /// </summary>
        void ClearConversionRuleGallery()
        {
            if (m_ConversionRuleGallery == null)
                return;
            List<UiRibbonLabel> ribbonLabels = m_ConversionRuleGallery.RibbonChunkItems.OfType<UiRibbonLabel>().ToList();
            foreach (var item in ribbonLabels)
            {
                m_ConversionRuleGallery.RibbonChunkItems.Remove(item);
            }
        }

        /// <summary>
        /// Allows one character per 10 pixels of gallery viewport width. Example: width 200 gives
        /// 20, so a 25-character name becomes its first 20 characters plus "...". A name of exactly
        /// 20 keeps all 20 characters and still gets "...", and a width under 10 yields just "...".
        /// </summary>
        string stripRuleName(string longRuleName)
        {
            string shortRuleName;
            int width = m_ConversionRuleGallery.ViewportSize.Width;
            int num = width / 10;
            if (longRuleName.Length < num)
            {
                return longRuleName;
            }
            shortRuleName = longRuleName.Substring(0, num) + "...";
            return shortRuleName;
        }

        /// <summary>
        /// Builds the multi-line tooltip body: source type and feature catalogue, destination type
        /// and feature catalogue, the rule file path, then the rule's own description.
        /// </summary>
        string RuleDescription(ConversionFileInfo rule)
        {
            string description = Resources.ConversionRuleDescriptionText_Source + ":\n";
            description += "  " + Resources.ConversionRuleDescriptionText_Type + ":   " + rule.SourceFormat + "\n";
            description += "  " + Resources.ConversionRuleDescriptionText_FeatureCatalogue + ":   " + rule.SourceFeatureCatalog + "\n";
            description += Resources.ConversionRuleDescriptionText_Destination + ":\n";
            description += "  " + Resources.ConversionRuleDescriptionText_Type + ":   " + rule.DestinationFormat + "\n";
            description += "  " + Resources.ConversionRuleDescriptionText_FeatureCatalogue + ":   " + rule.DestinationFeatureCatalog + "\n\n";
            description += Resources.ConversionRuleDescriptionText_ConversionFile + ": \n";
            description += "  " + rule.FullFilename + "\n\n";
            description += rule.Description;
            return description;
        }

        /// <summary>
        /// Asks the tool for rule files only when the options have none yet, have input files and
        /// have a non-empty source format. The list is therefore filled once and kept until
        /// something empties it.
        /// </summary>
        void BuildConversionFilesList()
        {
            ConvertModelTool convertTool = null;
            if (Tool.GetType() == typeof(ConvertImportModelTool))
            {
                convertTool = Tool as ConvertImportModelTool;
            }
            else if (Tool.GetType() == typeof(ConvertExportModelTool))
            {
                convertTool = Tool as ConvertExportModelTool;
            }
            if (convertTool != null)
            {
                if (Options is ConvertModelToolOptions options && options.AvailableConversionFiles.Count == 0 && options.HasInputFiles && !string.IsNullOrEmpty(options.SourceFormat))
                {
                    var rulefiles = convertTool.GetAvailableConversionFiles();
                    options.AvailableConversionFiles.Clear();
                    foreach (string rule in rulefiles)
                    {
                        options.AvailableConversionFiles.Add(rule);
                    }
                    BuildConversionRuleGallery();
                }

            }
        }

        protected override void Options_Changed(object sender, EventArgs e)
        {
            base.Options_Changed(sender, e);
            var options = Options as ConvertModelToolOptions;
            // A null snapshot means the select UI has not been opened yet, or the adapter had no
            // format name when it was opened, so there is no form to close.
            if (m_OriginalAdapter != null)
            {
                if(m_OriginalAdapter != options.Adapter?.SupportedFormatName)
                {
                    ConversionFilesForm.CloseFormCreatedBy((RibbonToolOptionsControl)this);
                }
            }
            UpdateUI(options);
        }

        /// <summary>
        /// Sets the button's enablement from EnableConversion and rebuilds the rule list and
        /// gallery where needed. A present adapter that reports no conversion required disables the
        /// whole chunk regardless of EnableConversion.
        /// </summary>
        private void UpdateUI(ConvertModelToolOptions options)
        {
            m_Updating = true;

            m_SelectConversionFilesButton.Enabled = options.EnableConversion;


           
            if (m_SelectConversionFilesButton.Enabled)
            {
                BuildConversionFilesList();
                // Export always rebuilds the gallery. Import rebuilds it here only when rules are
                // selected but there are no input files; with input files, a rebuild happens only
                // through BuildConversionFilesList filling the available list.
                if (options.Mode == ConvertModelToolOptions.ConversionMode.Export)
                {
                    BuildConversionRuleGallery();
                }
                else if(options.SelectedConversionFiles.Count> 0 && !options.HasInputFiles)
                {
                    BuildConversionRuleGallery();
                }
                
            }
            else if(m_ConversionRuleGalleryButton != null)
            {
                // With conversion disabled, the placeholder label is reset to the no-rule text.
                m_ConversionRuleGalleryButton.Text = RibbonResources.ConversionRuleGallery_NoRuleSelected;
            }
    
            if (options.Adapter != null && !options.Adapter.IsConversionRequired())
            {
                m_SelectConversionFilesButton.Enabled = false;
                if (m_ConversionRuleGalleryButton != null)
                {
                    m_ConversionRuleGalleryButton.Enabled = false;
                }           
                m_ConversionRuleGallery.Enabled = false;             
                RibbonChunkItem.Enabled = false;
            }
            else {

                if (m_ConversionRuleGalleryButton != null)
                {
                    m_ConversionRuleGalleryButton.Enabled = options.EnableConversion;
                }               
                m_ConversionRuleGallery.Enabled = options.EnableConversion;              
                RibbonChunkItem.Enabled = options.EnableConversion;
                m_SelectConversionFilesButton.Enabled = options.EnableConversion;
            }
            m_Updating = false;
        }

        static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    }
}
