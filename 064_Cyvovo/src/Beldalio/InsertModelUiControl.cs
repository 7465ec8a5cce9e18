/*
 * Shows the conversion-rule dialog and writes the user's choice into conversion options.
 * SelectConversionRule edits caller-supplied options and reports whether any rule ends up
 * selected. SelectDefaultConversionRule first builds default import options for the active model
 * through InsertModelHelper.GetDefaultConversionArgs, then runs the same dialog flow. In both, the
 * options change only when the dialog returns OK and reports that the rules changed.
 */
using System.Collections.Generic;
using Cyvovo.Core.Application;
using Cyvovo.Beldalio.Core;
using Cyvovo.Beldalio.Core.IO;
using Cyvovo.Novapoint.Core.IO;
using Cyvovo.Beldalio.Tools;
using System.Linq;
using System.Windows.Forms;

namespace Cyvovo.Beldalio
{
    public class InsertModelUiControl
    {
        /// <summary>
        /// Returns true when at least one rule is selected afterwards. If the dialog is cancelled
        /// or the rules are unchanged, the result reflects the files the options already held.
        /// </summary>
        public static bool SelectConversionRule(ref ConvertModelToolOptions convertOptions)
        {
            var selectedConversionFiles = convertOptions.SelectedConversionFiles.ToList<string>();
            List<ConversionFileInfo> selectedConversionRules = ConversionFileInfo.GetConversionFileInfo(selectedConversionFiles);
            var conversionRuleSelector = new ConversionFilesForm(convertOptions, selectedConversionRules);
            // Passing the main form as owner makes the dialog modal over the application window.
            if (conversionRuleSelector.ShowDialog(ApplicationBase.Instance.MainForm) == System.Windows.Forms.DialogResult.OK)
            {
                if (!conversionRuleSelector.RulesChanged)
                {
                    return selectedConversionRules.Any();
                }
                convertOptions.RulesChanged = conversionRuleSelector.RulesChanged;
                selectedConversionRules = conversionRuleSelector.SelectedConversionRules;
                // Clearing first means the dialog's selection replaces the earlier file list
                // instead of merging with it.
                convertOptions.SelectedConversionFiles.Clear();
                foreach (var item in conversionRuleSelector.SelectedConversionRules)
                {
                    convertOptions.SelectedConversionFiles.Add(item.FullFilename);
                }
                // The first selected file becomes SelectedConversionFile, so rules [a, b] give
                // "a". With no rules it is reset to an empty string.
                convertOptions.SelectedConversionFile = selectedConversionRules.Count > 0 ? convertOptions.SelectedConversionFiles[0] : string.Empty;
                return selectedConversionRules.Any();
            }
            return selectedConversionRules.Any();
        }
        
        /// <summary>
        /// Select conversion rule for the active model
        /// </summary>
        public void SelectDefaultConversionRule()
        {
            QuadriModel quadriModel = ApplicationBase.DataManager.ActiveModel as QuadriModel;
            // These options take their adapter, import mode and destination feature catalogue from
            // the model's project.
            ConvertModelToolOptions convertOptions = InsertModelHelper.GetDefaultConversionArgs(quadriModel);
            var selectedConversionFiles = convertOptions.SelectedConversionFiles.ToList<string>();
            List<ConversionFileInfo> selectedConversionRules = ConversionFileInfo.GetConversionFileInfo(selectedConversionFiles);
            var conversionRuleSelector = new ConversionFilesForm(convertOptions, selectedConversionRules);
            if (conversionRuleSelector.ShowDialog(ApplicationBase.Instance.MainForm) == System.Windows.Forms.DialogResult.OK)
            {
                // Unchanged rules leave the options as GetDefaultConversionArgs built them.
                if (!conversionRuleSelector.RulesChanged)
                {
                    return;
                }
                convertOptions.RulesChanged = conversionRuleSelector.RulesChanged;
                selectedConversionRules = conversionRuleSelector.SelectedConversionRules;
                convertOptions.SelectedConversionFiles.Clear();
                foreach (var item in conversionRuleSelector.SelectedConversionRules)
                {
                    convertOptions.SelectedConversionFiles.Add(item.FullFilename);
                }
                convertOptions.SelectedConversionFile = selectedConversionRules.Count > 0 ? convertOptions.SelectedConversionFiles[0] : string.Empty;
            }
        }
    }
}
