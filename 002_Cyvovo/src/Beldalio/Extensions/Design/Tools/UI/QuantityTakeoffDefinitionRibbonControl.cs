/*
 * Lets the user pick a quantity definition source from one searchable combo box, which lists the
 * files in the options' template folder and the classification tasks found in the current model's
 * task tree. Each activation of the tool clears the combo and refills it, template files first and
 * then a recursive walk of the task folders. Choosing a template item writes its full path to
 * Options.DefinitionFile, and choosing a classification item sets it to an empty string. Nested
 * item classes give each entry its group, text, tooltip and tag, and share one filter rule.
 * Options must be set before activation because the refill reads TemplatePath and CurrentModel.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Cyvovo.Core.Actions;
using Cyvovo.Core.Tools;
using Cyvovo.Core.UI;
using Cyvovo.Beldalio.Core;
using Cyvovo.Beldalio.Core.Modeler;
using Cyvovo.Novapoint.Core.Tools;
using Beldalio;
using Cyvovo.Beldalio.Extensions.Design.Properties;
using RibbonResources = Cyvovo.Novapoint.Extensions.Design.Properties.RibbonResources;
using ConfigurationResources = Cyvovo.Novapoint.Core.ConfigurationResources;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Extensions.Design.Tools;

namespace Cyvovo.Beldalio.Extensions.Design.Tools.UI
{
    /// <summary>
    /// Summary description for QuantityTakeoffDefinitionRibbonControl.
    /// </summary>
    public class QuantityTakeoffDefinitionRibbonControl : RibbonToolOptionsControl
    {
        #region Member Variables

        /// <summary>
        /// The one combo that holds both kinds of item; the fill helpers take it by ref and add to
        /// its DropDownItems.
        /// </summary>
        private UiRibbonSearchableCombo _QDFCombo;

        #endregion

        #region Constructors
        public QuantityTakeoffDefinitionRibbonControl()
        {
            RibbonChunkItem = new UiRibbonChunk("");

            // The outer horizontal strip becomes the control's ribbon chunk, and the label and
            // combo sit stacked inside the vertical strip nested in it.
            var chunk = new UiStripLayout()
            {
                LayoutDirection = UiLayoutDirection.Horizontal,
                ItemSpacing = 2,
                ItemJustification = UiItemJustification.Left,
            };

            RibbonChunkItem = chunk;

            var stripLayout2 = new UiStripLayout()
            {
                LayoutDirection = UiLayoutDirection.Vertical,
                ItemSpacing = 2,
                ItemJustification = UiItemJustification.Left,
            };

            var lblDefinitionFile = new UiRibbonLabel(RibbonResources.QuantityDefinitionFile + ":")
            {
                TextSpace = 40,

                SuperToolTip = new SuperToolTip(RibbonResources.VolumeDefinitionFileTooltip, RibbonResources.VolumeDefinitionFileDescription)
            };
            stripLayout2.RibbonChunkItems.Add(lblDefinitionFile);
            // The combo's name is a new GUID string for each instance, so no two controls share a
            // name.
            _QDFCombo = new UiRibbonSearchableCombo(Guid.NewGuid().ToString())
            {
                DisplaySize = new Size(220, 18),
                Padding = Padding.Empty,
                Enabled = true,
                ShowText = true,
                UseGrouping = true,
            };
            // The handler turns every selection into a value for Options.DefinitionFile.
            _QDFCombo.SelectedItemChanged += new EventHandler(QDFCombo_SelectedItemChanged);
            stripLayout2.RibbonChunkItems.Add(_QDFCombo);
            chunk.RibbonChunkItems.Add(stripLayout2);
        }

        /// <summary>
        /// Clearing first means the list never holds entries from an earlier activation. Templates
        /// are added before classification tasks, so the template group comes first.
        /// </summary>
        private void RefreshCombobox()
        {
            _QDFCombo.DropDownItems.Clear();

            FillTemplateFileNameToCombobox(ref _QDFCombo);
            FillClassificationTaskToCombobox(this.Options.CurrentModel.TaskRoot, ref _QDFCombo);
        }

        /// <summary>
        /// Depth-first walk in which each subtask is tested both as a task definition and as a
        /// folder, so one object can be added and also descended into. The type name is compared
        /// after ToUpper, so "Classification" matches. Tasks whose tag has no registered definition
        /// are skipped.
        /// </summary>
        private void FillClassificationTaskToCombobox(ITaskFolder taskFolder, ref UiRibbonSearchableCombo combobox)
        {
            foreach (var sub in taskFolder.SubTaskTypes)
            {
                var currentForm = sub as QuadriTaskDefinition;
                if (null != currentForm)
                {
                    var taskTypeDefinition = Cyvovo.Novapoint.Novapoint.TaskPerformerRegistry.FindTaskTypeDefinition(currentForm.TaskTypeTag);

                    if (null != taskTypeDefinition && taskTypeDefinition.Name.ToUpper() == "CLASSIFICATION")
                    {
                        combobox.DropDownItems.Add(new ClassificationComboItem(currentForm));
                    }
                }

                var folder = sub as ITaskFolder;
                if (null != folder)
                    FillClassificationTaskToCombobox(folder, ref combobox);
            }
        }

        /// <summary>
        /// With no template folder nothing is added and nothing is selected here.
        /// </summary>
        private void FillTemplateFileNameToCombobox(ref UiRibbonSearchableCombo combobox)
        {
            //: When ribbon tool is activated it will throw a Argument Null exception - Added check to see if null. Quick and dirty fix but works
            //  It might not be the cleanest but it is safer.
            if (combobox == null || !Directory.Exists(Options.TemplatePath))
            {
                return;
            }

            // Every file in the template folder is listed, whatever its extension.
            var templateFiles = Directory.GetFiles(Options.TemplatePath);
            // Full paths are stored in the items, but only the file name is shown. The order is
            // whatever Directory.GetFiles returns.
            foreach (var fileName in templateFiles)
            {
                combobox.DropDownItems.Add(new TemplateComboItem(fileName));
            }

            // Select first element
            if (combobox.DropDownItems.Count > 0)
                combobox.SelectedItem = combobox.DropDownItems[0];
        }

        /// <summary>
        /// Only the two item types touch the option; a null or other selection leaves
        /// DefinitionFile unchanged. For a template item the Tag is the full path taken from the
        /// folder listing.
        /// </summary>
        private void QDFCombo_SelectedItemChanged(object sender, EventArgs e)
        {
            var text = _QDFCombo.SelectedItem as TemplateComboItem;
            if (null != text)
            {
                Options.DefinitionFile = _QDFCombo.SelectedItem.Tag.ToString();
            }
            else
            {
                var candidate = _QDFCombo.SelectedItem as ClassificationComboItem;
                if (null != candidate)
                {
                    // A classification choice clears the path; this handler does not store the
                    // chosen task itself.
                    Options.DefinitionFile = string.Empty;
                }
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Rebuilding on every activation picks up files or tasks that were added since the last
        /// activation.
        /// </summary>
        public override void OnToolActivated()
        {
            PopulateUI();
            UpdateUI();
        }

        public override void OnToolDeactivated()
        {
        }

        private void PopulateUI()
        {
            RefreshCombobox();
        }

        private void UpdateUI()
        {
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the options type for the control.
        /// </summary>
        public override Type ToolOptionsType
        {
            get
            {
                return typeof(QuantityTakeoffToolOptions);
            }
        }
        /// <summary>
        /// Gets or sets the options for the QuantityTakeoffDefinitionRibbonControl.
        /// </summary>
        public new QuantityTakeoffToolOptions Options
        {
            get
            {
                // Uses "as", so the result is null when the base options are of another type.
                return base.Options as QuantityTakeoffToolOptions;
            }
            set
            {
                base.Options = value;
            }
        }
        /// <summary>
        /// This method is called when the control options properties are set.
        /// </summary>
        /// <param name="options">The options</param>
        protected override void OnOptionsSet(ToolOptions options)
        {
            base.OnOptionsSet(options);

            UpdateUI();
        }

        /// <summary>
        /// Called when the setting has been changed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void Options_Changed(object sender, EventArgs e)
        {
            base.Options_Changed(sender, e);

            UpdateUI();
        }

        #endregion

        /// <summary>
        /// Base for the combo entries. The group is fixed when the item is built, and every item
        /// shows the same icon.
        /// </summary>
        private abstract class BaseComboItem : UiRibbonSearchableCombo.IComboItem
        {

            private readonly UiRibbonSearchableCombo.ComboItemGroup _group;

            public UiRibbonSearchableCombo.ComboItemGroup Group { get { return _group; } }

            public Image Icon { get { return ConfigurationResources.feature_group_16; } }

            public abstract object Tag { get; }

            public abstract string Text { get; }

            public abstract string ToolTip { get; }

            /// <summary>
            /// An empty or whitespace filter matches everything. Otherwise the filter is a
            /// case-insensitive substring test on Text, with null treated as empty, and then on the
            /// group text. For example, "book" matches every classification item through the group
            /// "Quantity Classification Books".
            /// </summary>
            public bool MatchFilter(string filterText)
            {
                if (string.IsNullOrWhiteSpace(filterText))
                    return true;

                bool match = (Text ?? string.Empty).IndexOf(filterText, StringComparison.InvariantCultureIgnoreCase) >= 0;
                if (!match)
                {
                    var group = Group;
                    if (null != group)
                        match = group.GroupText.IndexOf(filterText, StringComparison.InvariantCultureIgnoreCase) >= 0;
                }
                return match;
            }

            protected BaseComboItem(UiRibbonSearchableCombo.ComboItemGroup group)
            {
                _group = group;
            }
        }

        private sealed class TemplateComboItem : BaseComboItem
        {
            private readonly string _text;
            private readonly object _tag;

            public override string Text { get { return _text; } }

            public override string ToolTip { get { return _tag.ToString(); } }

            public override object Tag { get { return _tag; } }

            /// <summary>
            /// A path ending in "roads.qdf" is shown as "roads.qdf", while the tooltip and Tag keep
            /// the full path.
            /// </summary>
            public TemplateComboItem(string templatePath)
                : base(new UiRibbonSearchableCombo.ComboItemGroup("Quantity Template Files", 0))
            {
                _text = Path.GetFileName(templatePath);
                _tag = templatePath;
            }
        }

        private sealed class ClassificationComboItem : BaseComboItem
        {
            private readonly QuadriTaskDefinition _classificationTask;

            public override string Text { get { return _classificationTask.Name; } }

            public override string ToolTip { get { return _classificationTask.Description; } }

            /// <summary>
            /// The Tag is the task type ID rather than a path, so the selection handler does not
            /// read it for these items.
            /// </summary>
            public override object Tag { get { return _classificationTask.TaskTypeID; } }

            public ClassificationComboItem(QuadriTaskDefinition classificationTask)
                : base(new UiRibbonSearchableCombo.ComboItemGroup("Quantity Classification Books", 0))
            {
                // A null task is rejected here because Text, ToolTip and Tag all dereference it.
                if (null == classificationTask) throw new ArgumentNullException("classificationTask");
                _classificationTask = classificationTask;
            }
        }
    }
}
