/*
 * Lets a user pick alignment tasks from a source list, stage them in a pending list with an
 * upgrade target, and then upgrade the staged tasks under a progress dialog. The constructor
 * builds a TaskMigrationManager from the model of the first task definition and has it generate
 * migration data. The Load handler then fills both combo boxes and the source list from that
 * manager. The same migration item objects move between m_SourceTasks and m_AllUpgradingTasks
 * through Select and Remove, and each move rebuilds both list views. Upgrade sends each staged
 * item in Archive state to one of two manager calls, chosen by whether a target feature type was
 * stored on it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Imaging;
using System.Linq;
using System.Windows.Forms;
using Cyvovo.Core;
using Cyvovo.Core.Application;
using Cyvovo.Core.Collections;
using Cyvovo.Core.Model;
using Cyvovo.Core.Templates;
using static Cyvovo.Core.Templates.TemplateManager;
using Cyvovo.Core.UI;
using Cyvovo.Core.UI.Progress;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO;
using Cyvovo.Novapoint.Tasks;
using Cyvovo.Novapoint.Toolkits;
using Cyvovo.Beldalio.Forms;

namespace Cyvovo.Novapoint.Forms
{
    /// <summary>
    /// Show two ListViewControl: all alignments and results, two combo.
    /// The source target task is alignment task which is non-reference to design file.
    /// In this case,
    /// 1, when tasks own there network element, and there is one and only one network element match to tasks, upgrade tasks to reference alignment.
    /// 2, when tasks could be converted to line, upgrade tasks to non-reference alignment.
    /// In other cases, do nothing.
    /// </summary>
    public class AlignmentsUpgradingControl : UserControl
    {
        /// <summary>
        /// Created only when the constructor receives at least one definition. It supplies the
        /// source items and performs every upgrade, so Load and the upgrade path both depend on it
        /// being set.
        /// </summary>
        private TaskMigrationManager m_TaskMigrationManager;
        /// <summary>
        /// Model of whichever definition First returns from the set passed in, since a HashSet has
        /// no defined order. Used for feature type, template and converter lookups.
        /// </summary>
        private QuadriModel m_Model;
        /// <summary>
        /// Template whose SourceFile equals the file of the first non-alignment template info. Its
        /// Name becomes the Type of items staged on the non-reference path. It stays null when no
        /// template matches.
        /// </summary>
        private Template m_NonReferenceTemplate;
        /// <summary>
        /// Items still offered in the left list. It starts as a copy of the manager's presentation
        /// list, so adding and removing here leaves the manager's list as it was.
        /// </summary>
        private List<ITaskMigrationItem> m_SourceTasks;
        /// <summary>
        /// Items staged in the right list. Each carries the Type and TargetFeatureType that were
        /// chosen when it was selected.
        /// </summary>
        private List<ITaskMigrationItem> m_AllUpgradingTasks;

        /// <summary>
        /// One sorter per list view, holding that list's current sort column and direction.
        /// ToggleSorting changes them in place on each header click.
        /// </summary>
        private ListViewColumnSorter lvwColumnSorterSourceAlignments;
        private ListViewColumnSorter lvwColumnSorterUpgradingAlignments;


        #region Constructor
        /// <summary>
        /// The nonAlignment flag is passed straight through to GenerateMigrationData together with
        /// true. With an empty set, neither the model nor the manager is created.
        /// </summary>
        public AlignmentsUpgradingControl(HashSet<QuadriTaskDefinition> taskDefinitions, bool nonAlignment)
        {
            this.InitializeComponent();

            if (taskDefinitions.Count > 0)
            {
                m_Model = taskDefinitions.First().Model;
                m_TaskMigrationManager = new TaskMigrationManager(m_Model);
                m_TaskMigrationManager.GenerateMigrationData(taskDefinitions, true, nonAlignment);
            }
        }
        #endregion

        #region Event
        private void AlignmentsUpgradingControl_Load(object sender, EventArgs e)
        {
            // The sorters are attached before any items are added, so later Sort calls on either
            // list use the column and order they hold.
            lvwColumnSorterSourceAlignments = new ListViewColumnSorter();
            lvwColumnSorterUpgradingAlignments = new ListViewColumnSorter();
            this.listViewSourceAlignments.ListViewItemSorter = lvwColumnSorterSourceAlignments;
            this.listViewUpgradingAlignments.ListViewItemSorter = lvwColumnSorterUpgradingAlignments;

            // Reset on every Load, so staged items never carry over into a new load of the
            // control.
            this.m_AllUpgradingTasks = new List<ITaskMigrationItem>();

            this.m_NonReferenceTemplate = null;

            // All three buttons start disabled. EnableButtonSelect, the selection handlers and
            // UpdateListViewUpgradingAlignments re-enable them from the current selection and the
            // staged items.
            this.buttonUpgrade.Enabled = false;
            this.buttonRemove.Enabled = false;
            this.buttonSelect.Enabled = false;

            // Replaces the designer's toolbar images at runtime with images from the shared core
            // resources.
            this.toolStripButtonSelectAll.Image = Cyvovo.Core.Properties.Resources.TreeSelectAllSelected;
            this.toolStripButtonUnSelectAll.Image = Cyvovo.Core.Properties.Resources.TreeUnSelectAllSelected;
            this.toolStripButtonInvert.Image = Cyvovo.Core.Properties.Resources.TreeSelectInvert;

            // 1 Upgrade to non-reference alignment task(non-AlignmentType).
            ReadOnlyDictionary<int, QuadriFeatureTypeItem> featureTypes = m_Model.Project.FeatureTypes;
            // Only convertible ids that also exist in the project's FeatureTypes dictionary reach
            // the combo. Ids missing from the dictionary are skipped without any message.
            List<int> featureTypeIds = NonAlignmentConverter.GetConvertibleFeatureTypeIds(m_Model);
            foreach (int featureTypeId in featureTypeIds)
            {
                if (featureTypes.ContainsKey(featureTypeId))
                {
                    QuadriFeatureTypeItem featureTypeItem = featureTypes[featureTypeId];
                    this.comboBoxNonAlignmentFeatureTypes.Items.Add(featureTypeItem);
                }
            }

            // 1-1 Get non-reference template.
            var nonReferenceTemplateInfo = NonAlignmentConverter.GetNonAlignmentTaskTemplateInfo();
            // When no template info is returned, nonReferenceDefaultFile ends up null through the
            // ?. operator. In that case no template with a non-null SourceFile is taken as the
            // non-reference one.
            TemplateItemInfoBase firstInfoBase = null;
            if (nonReferenceTemplateInfo != null)
            {
                firstInfoBase = nonReferenceTemplateInfo.First();
            }
            string nonReferenceDefaultFile = firstInfoBase?.File.FullName;
            // Only the template categories are used here. The two out templates are discarded.
            GetDefaultTaskTemplate(this.m_Model, "AlignmentDesign", out Template themplate, out Template defautlTemplate, out List<TemplateCategory> templateCategories);
            foreach (var templateCategory in templateCategories)
            {
                var templates = templateCategory.Templates;
                foreach (var template in templates)
                {
                    // nonreference 
                    if (template.SourceFile != nonReferenceDefaultFile)
                    {
                        var nFeatureTypeId = this.GetOutputFeatureTypeId(template, this.m_Model);
                        if (nFeatureTypeId != default(int))
                        {
                            this.comboBoxAlignmentTaskTemplates.Items.Add(template.Name);
                        }
                    }
                    else
                    {
                        // If several templates share the matching SourceFile, the last one met in
                        // category order is kept.
                        this.m_NonReferenceTemplate = template;
                    }
                }
            }

            // 3 Prepare to upgrad
            this.radioButtonUpgradeNonAlignment.Checked = true;
            this.EnableButtonSelect();


            this.m_SourceTasks = new List<ITaskMigrationItem>();
            this.m_SourceTasks.AddRange(this.m_TaskMigrationManager.AlignmentMigrationItemsPresentationList);
            this.UpdateListViewSourceAlignments();
        }

        /// <summary>
        /// Applies the template to a new serializer and util pair on each call and reads the util's
        /// OutFeatureTypeID. It returns 0 when applying fails, and the caller treats 0 as having no
        /// output feature type.
        /// </summary>
        private int GetOutputFeatureTypeId(Template template, QuadriModel model)
        {
            AlignmentTaskSerializer alignmentTaskSerializer = new AlignmentTaskSerializer();
            TaskUpgrading.AlignmentTaskUpgradeFromTemplateUtil alignmentTaskUpgradeFromTemplateUtil = new TaskUpgrading.AlignmentTaskUpgradeFromTemplateUtil(alignmentTaskSerializer, model);
            if (alignmentTaskUpgradeFromTemplateUtil.ApplyFromTemplate(template))
            {
                return alignmentTaskUpgradeFromTemplateUtil.OutFeatureTypeID;
            }
            return default(int);
        }

        /// <summary>
        /// Clear removes columns as well as items, which is why both columns are re-added at half
        /// the list width on every refresh. Columns are auto-sized to their content only when there
        /// are two or more rows. Each row's Tag holds its migration item so Select can recover it.
        /// </summary>
        private void UpdateListViewSourceAlignments()
        {
            this.listViewSourceAlignments.Clear();

            var width = this.listViewSourceAlignments.Width / 2;
            this.listViewSourceAlignments.Columns.Add(Properties.Resources.Name, width);
            this.listViewSourceAlignments.Columns.Add(Properties.Resources.Path, width);

            foreach (ITaskMigrationItem migrationItem in this.m_SourceTasks)
            {
                // Rows are read as AlignmentMigrationItem to reach the task definition's name and
                // path.
                AlignmentMigrationItem alignmentMigrationItem = migrationItem as AlignmentMigrationItem;
                var definition = alignmentMigrationItem.TaskDefinition;
                string[] subItems = { definition.Name, definition.Path };
                ListViewItem listViewItem = new ListViewItem(subItems) { Tag = migrationItem };
                this.listViewSourceAlignments.Items.Add(listViewItem);
            }

            if (this.listViewSourceAlignments.Items.Count > 1)
            {
                this.listViewSourceAlignments.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);
            }

            // This tests the manager's presentation list, not m_SourceTasks. Emptying the left
            // list by selecting rows therefore never shows this message, while an empty manager
            // list shows it on every refresh.
            if (this.m_TaskMigrationManager.AlignmentMigrationItemsPresentationList.Count == 0)
            {
                VnMessageBox.Show(ApplicationBase.Instance.MainForm
                  , Properties.Resources.AllNonReferencedLineHadUpgraded
                  , Properties.Resources.UpgradeNonReferencedLine
                  , MessageBoxButtons.OK
                  , MessageBoxIcon.Information
                  , MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// Rebuilds the right list with three columns of a third of the width each. It then
        /// re-syncs the Remove and Upgrade buttons, because rebuilding clears the selection.
        /// </summary>
        private void UpdateListViewUpgradingAlignments()
        {
            this.listViewUpgradingAlignments.Clear();

            int width = this.listViewUpgradingAlignments.Width / 3;
            this.listViewUpgradingAlignments.Columns.Add(Properties.Resources.Name, width);
            this.listViewUpgradingAlignments.Columns.Add(Properties.Resources.Target, width);
            this.listViewUpgradingAlignments.Columns.Add(Properties.Resources.Status, width);

            foreach (var item in this.m_AllUpgradingTasks)
            {
                AlignmentMigrationItem alignmentMigrationItem = item as AlignmentMigrationItem;
                var name = alignmentMigrationItem.Name;
                var taskType = alignmentMigrationItem.Type;
                var targetFeatureType = alignmentMigrationItem.TargetFeatureType;
                // The Target column shows the chosen feature type's name when one is set.
                // Otherwise it shows Type, which holds the template name for reference upgrades.
                string[] subItems = { name, (targetFeatureType == null) ? taskType : targetFeatureType.Name, this.GetStatusMessage(alignmentMigrationItem.UpdateStatus) };

                if (!string.IsNullOrEmpty(alignmentMigrationItem.Note))
                {
                    subItems[2] += ", ";
                    subItems[2] += alignmentMigrationItem.Note;
                }

                // A failed item drops its Note and shows the detailed status instead. For example,
                // with Note "n" and detail "d", a Failed row reads the status text followed by ",
                // d", and "n" is not shown.
                if (alignmentMigrationItem.UpdateStatus == UpdateStatus.Failed)
                {
                    subItems[2] = this.GetStatusMessage(alignmentMigrationItem.UpdateStatus);
                    if (!string.IsNullOrEmpty(alignmentMigrationItem.UpdateStatusDetailed))
                    {
                        subItems[2] += ", ";
                        subItems[2] += alignmentMigrationItem.UpdateStatusDetailed;
                    }
                }

                ListViewItem listViewItem = new ListViewItem(subItems) { Tag = item };
                this.listViewUpgradingAlignments.Items.Add(listViewItem);
            }

            if (this.listViewUpgradingAlignments.Items.Count > 1)
            {
                this.listViewUpgradingAlignments.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);
            }

            // Upgrade is enabled only when at least one staged item is still in Archive state,
            // using the same filter that UpgradeTasks applies.
            buttonRemove.Enabled = this.listViewUpgradingAlignments.SelectedItems.Count > 0;
            var needUpgradingAlignments = this.GetNeedUpgradeAlignments();
            this.buttonUpgrade.Enabled = needUpgradingAlignments.Count > 0;
        }

        /// <summary>
        /// Builds a TemplateManager for the given task type tag over every standard in the
        /// project's feature catalogue and hands back its categories. The two templates come
        /// straight from the helper.
        /// </summary>
        private void GetDefaultTaskTemplate(QuadriModel model, string taskTypeTag, out Template defaultTemplate, out Template installedDefaultTemplate, out List<TemplateCategory> templateCategories)
        {
            System.Collections.ObjectModel.ReadOnlyCollection<ModelInfo> standards = model.Project.FeatureCatalogue.AllStandards;
            TemplateManager templateManager = TaskTemplateHelper.InitializeTemplateManager(taskTypeTag, standards, out defaultTemplate, out installedDefaultTemplate);
            templateCategories = templateManager.TemplateCategories;
        }

        /// <summary>
        /// The non-reference option stores the non-reference template name together with the chosen
        /// feature type. The reference option stores only the template name and leaves
        /// TargetFeatureType null, and that null is what later routes the item to
        /// UpgradeAlignmentTask.
        /// </summary>
        private void buttonSelect_Click(object sender, EventArgs e)
        {
            string type = "";
            QuadriFeatureTypeItem targetFeatureType = null;
            if (this.radioButtonUpgradeNonAlignment.Checked)
            {
                type = this.m_NonReferenceTemplate.Name;
                targetFeatureType = this.comboBoxNonAlignmentFeatureTypes.SelectedItem as QuadriFeatureTypeItem;
            }
            else if (this.radioButtonUpgradeAlignment.Checked)
            {
                type = this.comboBoxAlignmentTaskTemplates.SelectedItem as string;
            }

            // This loop changes only the backing lists, not the ListView being iterated. Both
            // views are then rebuilt from those lists.
            foreach (ListViewItem item in this.listViewSourceAlignments.SelectedItems)
            {
                var migrationItem = item.Tag as AlignmentMigrationItem;
                migrationItem.Type = type;
                migrationItem.TargetFeatureType = targetFeatureType;
                this.m_AllUpgradingTasks.Add(migrationItem);
                this.m_SourceTasks.Remove(migrationItem);
            }

            this.UpdateListViewUpgradingAlignments();
            this.UpdateListViewSourceAlignments();

            // Rebuilding the left list clears its selection, so this call leaves Select disabled
            // until rows are picked again.
            EnableButtonSelect();
        }

        /// <summary>
        /// Moves staged rows back to the end of the source list. Their Type and TargetFeatureType
        /// stay on the items until a later Select overwrites them.
        /// </summary>
        private void buttonRemove_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in this.listViewUpgradingAlignments.SelectedItems)
            {
                var migrationItem = item.Tag as ITaskMigrationItem;
                this.m_AllUpgradingTasks.Remove(migrationItem);
                this.m_SourceTasks.Add(migrationItem);
            }

            this.UpdateListViewUpgradingAlignments();
            this.UpdateListViewSourceAlignments();
        }

        private void buttonUpgrade_Click(object sender, EventArgs e)
        {
            // The delegate runs the whole upgrade and reports success unconditionally. The lists
            // are refreshed afterwards to show each item's new status.
            ApplicationBase.Instance.ProgressManager.StartProgress(ProgressFlags.ShowAll, delegate (IProgressItem progressItem)
            {
                this.UpgradeTasks(progressItem);
                return true;
            });

            this.UpdateListViewUpgradingAlignments();
            // Runs after the refresh on purpose. The refresh may re-enable Upgrade for items still
            // in Archive state, and this line keeps the button off anyway.
            this.buttonUpgrade.Enabled = false;
        }

        /// <summary>
        /// Closes the hosting form only when the control sits directly on a Form.
        /// </summary>
        private void buttonClose_Click(object sender, EventArgs e)
        {
            var parentForm = this.Parent as Form;
            if (parentForm != null)
            {
                this.ParentForm.Close();
            }
        }

        /// <summary>
        /// Upgrades only the staged items that are in Archive state and does nothing when there are
        /// none. The progress bar is started with that count and stepped once per item, and the
        /// message is updated after each item. For example, with three items the message reads 0 of
        /// 3 first and 3 of 3 at the end.
        /// </summary>
        private void UpgradeTasks(IProgressItem progressItem)
        {
            var step = 0;
            var alignmentMigrationItems = this.GetNeedUpgradeAlignments();
            var totalSteps = alignmentMigrationItems.Count;
            if (totalSteps > 0)
            {
                string text = string.Format(Properties.Resources.ConvertAlignmentProgessText, step, totalSteps);
                progressItem.SetMessage(text);
                progressItem.StartProcess(totalSteps);

                foreach (var item in alignmentMigrationItems)
                {
                    AlignmentMigrationItem alignmentMigrationItem = item as AlignmentMigrationItem;
                    QuadriFeatureTypeItem targetItem = alignmentMigrationItem.TargetFeatureType;
                    // A stored feature type means the non-reference path, which passes its id. A
                    // null feature type means the reference path through a template.
                    if (targetItem != null)
                    {
                        this.m_TaskMigrationManager.UpgradeNonAlignmentTasks(alignmentMigrationItem, targetItem.FeatureTypeId);
                    }
                    else
                    {
                        this.m_TaskMigrationManager.UpgradeAlignmentTask(alignmentMigrationItem);
                    }

                    step++;
                    text = string.Format(Properties.Resources.ConvertAlignmentProgessText, step, totalSteps);
                    progressItem.SetMessage(text);
                    progressItem.PerformStep();
                }
            }
        }

        /// <summary>
        /// Returns a new list of the staged items whose task definition reports
        /// TaskVersionState.Archive. Both the Upgrade button state and UpgradeTasks rely on this
        /// filter.
        /// </summary>
        private List<ITaskMigrationItem> GetNeedUpgradeAlignments()
        {
            var alignmentMigrationItems = new List<ITaskMigrationItem>();
            foreach (var itemMigration in this.m_AllUpgradingTasks)
            {
                AlignmentMigrationItem alignmentMigrationItem = itemMigration as AlignmentMigrationItem;
                if (alignmentMigrationItem.TaskDefinition.GetTaskVersionState() == TaskVersionState.Archive)
                {
                    alignmentMigrationItems.Add(alignmentMigrationItem);
                }
            }
            return alignmentMigrationItems;
        }
        private void radioButtonConvertToNonAlignment_CheckedChanged(object sender, EventArgs e)
        {
            this.EnableButtonSelect();
        }

        private void radioButtonConvertToAlignment_CheckedChanged(object sender, EventArgs e)
        {
            this.EnableButtonSelect();
        }

        private void comboBoxNonAlignmentFeatureTypes_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.EnableButtonSelect();
        }

        private void comboBoxAlignmentTaskTemplates_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.EnableButtonSelect();
        }

        /// <summary>
        /// Each combo is enabled only while its radio button is checked. Select then requires a
        /// value in the active combo and at least one selected source row. If neither radio button
        /// is checked, the Select button is left as it is.
        /// </summary>
        private void EnableButtonSelect()
        {
            this.comboBoxNonAlignmentFeatureTypes.Enabled = this.radioButtonUpgradeNonAlignment.Checked;
            this.comboBoxAlignmentTaskTemplates.Enabled = this.radioButtonUpgradeAlignment.Checked;

            var sourceCount = this.listViewSourceAlignments.SelectedItems.Count;
            if (this.comboBoxNonAlignmentFeatureTypes.Enabled)
            {
                var featureTypeItem = this.comboBoxNonAlignmentFeatureTypes.SelectedItem as QuadriFeatureTypeItem;
                this.buttonSelect.Enabled = featureTypeItem != null && sourceCount > 0;
            }
            else if (this.comboBoxAlignmentTaskTemplates.Enabled)
            {
                this.buttonSelect.Enabled = this.comboBoxAlignmentTaskTemplates.SelectedItem != null && sourceCount > 0;
            }
        }

        private void listViewUpgradingAlignments_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            this.buttonRemove.Enabled = this.listViewUpgradingAlignments.SelectedItems.Count > 0;
        }

        private void listViewSourceAlignments_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            this.EnableButtonSelect();
        }

        /// <summary>
        /// Each Selected change raises ItemSelectionChanged, so EnableButtonSelect runs once per
        /// row.
        /// </summary>
        private void toolStripButtonSelectAll_Click(object sender, EventArgs e)
        {
            for (int index = 0; index < this.listViewSourceAlignments.Items.Count; index++)
            {
                this.listViewSourceAlignments.Items[index].Selected = true;
            }
        }

        private void toolStripButtonUnSelectAll_Click(object sender, EventArgs e)
        {
            for (int index = 0; index < this.listViewSourceAlignments.Items.Count; index++)
            {
                this.listViewSourceAlignments.Items[index].Selected = false;
            }
        }

        /// <summary>
        /// The designer sets this button's Visible to false, so this handler runs only if the
        /// button is shown.
        /// </summary>
        private void toolStripButtonInvert_Click(object sender, EventArgs e)
        {
            for (int index = 0; index < this.listViewSourceAlignments.Items.Count; index++)
            {
                this.listViewSourceAlignments.Items[index].Selected = !this.listViewSourceAlignments.Items[index].Selected;
            }
        }

        private void listViewSourceAlignments_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            this.ToggleSorting(e, ref this.lvwColumnSorterSourceAlignments);
            this.listViewSourceAlignments.Sort();
        }

        private void listViewUpgradingAlignments_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            this.ToggleSorting(e, ref this.lvwColumnSorterUpgradingAlignments);
            this.listViewUpgradingAlignments.Sort();
        }

        /// <summary>
        /// Clicking the sorted column flips its direction, and clicking any other column sorts that
        /// column ascending. For example, clicking column 1 twice gives ascending, then descending;
        /// clicking column 0 next gives column 0 ascending.
        /// </summary>
        private void ToggleSorting(ColumnClickEventArgs e, ref ListViewColumnSorter lvwColumnSorter)
        {
            // Determine if clicked column is already the column that is being sorted.
            if (e.Column == lvwColumnSorter.SortColumn)
            {
                // Reverse the current sort direction for this column.
                if (lvwColumnSorter.Order == SortOrder.Ascending)
                {
                    lvwColumnSorter.Order = SortOrder.Descending;
                }
                else
                {
                    lvwColumnSorter.Order = SortOrder.Ascending;
                }
            }
            else
            {
                // Set the column number that is to be sorted; default to ascending.
                lvwColumnSorter.SortColumn = e.Column;
                lvwColumnSorter.Order = SortOrder.Ascending;
            }
        }
        #endregion

        #region Get Status Text
        /// <summary>
        /// The text comes from the TypeConverter registered for UpdateStatus. For a plain enum,
        /// that is the member name.
        /// </summary>
        protected String GetStatusMessage(UpdateStatus status)
        {
            TypeConverter itemConverter = TypeDescriptor.GetConverter(typeof(UpdateStatus));
            return itemConverter.ConvertToString(status);
        }
        #endregion

        #region InitializeComponent
        /// <summary>
        /// Container for designer components. It is disposed in Dispose when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelContent;
        private System.Windows.Forms.Label labelAlignments;
        private System.Windows.Forms.Label labelNonAlignments;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelNonAlignment;
        private System.Windows.Forms.ComboBox comboBoxAlignmentTaskTemplates;
        private System.Windows.Forms.Button buttonSelect;
        private System.Windows.Forms.ListView listViewUpgradingAlignments;
        private System.Windows.Forms.ListView listViewSourceAlignments;
        private System.Windows.Forms.ComboBox comboBoxNonAlignmentFeatureTypes;
        private System.Windows.Forms.RadioButton radioButtonUpgradeNonAlignment;
        private System.Windows.Forms.RadioButton radioButtonUpgradeAlignment;
        private System.Windows.Forms.Button buttonUpgrade;
        private System.Windows.Forms.Button buttonRemove;
        internal System.Windows.Forms.ToolStrip toolStrip;
        private System.Windows.Forms.ToolStripButton toolStripButtonSelectAll;
        private System.Windows.Forms.ToolStripButton toolStripButtonUnSelectAll;
        private System.Windows.Forms.ToolStripButton toolStripButtonInvert;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button buttonClose;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Only managed resources held by the components container are released here;
            // everything else is left to the base class.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AlignmentsUpgradingControl));
            this.tableLayoutPanelContent = new System.Windows.Forms.TableLayoutPanel();
            this.labelAlignments = new System.Windows.Forms.Label();
            this.labelNonAlignments = new System.Windows.Forms.Label();
            this.tableLayoutPanelNonAlignment = new System.Windows.Forms.TableLayoutPanel();
            this.buttonRemove = new System.Windows.Forms.Button();
            this.comboBoxAlignmentTaskTemplates = new System.Windows.Forms.ComboBox();
            this.comboBoxNonAlignmentFeatureTypes = new System.Windows.Forms.ComboBox();
            this.radioButtonUpgradeNonAlignment = new System.Windows.Forms.RadioButton();
            this.radioButtonUpgradeAlignment = new System.Windows.Forms.RadioButton();
            this.buttonSelect = new System.Windows.Forms.Button();
            this.listViewUpgradingAlignments = new System.Windows.Forms.ListView();
            this.listViewSourceAlignments = new System.Windows.Forms.ListView();
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonSelectAll = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonUnSelectAll = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonInvert = new System.Windows.Forms.ToolStripButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.buttonClose = new System.Windows.Forms.Button();
            this.buttonUpgrade = new System.Windows.Forms.Button();
            this.tableLayoutPanelContent.SuspendLayout();
            this.toolStrip.SuspendLayout();
            this.tableLayoutPanelNonAlignment.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanelContent
            // 
            this.tableLayoutPanelContent.AutoScrollMargin = new System.Drawing.Size(8, 8);
            this.tableLayoutPanelContent.ColumnCount = 3;
            this.tableLayoutPanelContent.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 35F));
            this.tableLayoutPanelContent.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanelContent.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 45F));
            this.tableLayoutPanelContent.Controls.Add(this.toolStrip, 0, 2);
            this.tableLayoutPanelContent.Controls.Add(this.labelAlignments, 0, 0);
            this.tableLayoutPanelContent.Controls.Add(this.labelNonAlignments, 2, 0);
            this.tableLayoutPanelContent.Controls.Add(this.tableLayoutPanelNonAlignment, 1, 1);
            this.tableLayoutPanelContent.Controls.Add(this.listViewUpgradingAlignments, 2, 1);
            this.tableLayoutPanelContent.Controls.Add(this.listViewSourceAlignments, 0, 1);
            this.tableLayoutPanelContent.Controls.Add(this.panel1, 2, 2);
            this.tableLayoutPanelContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelContent.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanelContent.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.tableLayoutPanelContent.Name = "tableLayoutPanelContent";
            this.tableLayoutPanelContent.RowCount = 3;
            this.tableLayoutPanelContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.tableLayoutPanelContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 60F));
            this.tableLayoutPanelContent.Size = new System.Drawing.Size(1407, 653);
            this.tableLayoutPanelContent.TabIndex = 8;
            // 
            // labelAlignments
            // 
            this.labelAlignments.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelAlignments.AutoSize = true;
            this.labelAlignments.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelAlignments.Location = new System.Drawing.Point(3, 25);
            this.labelAlignments.Name = "labelAlignments";
            this.labelAlignments.Size = new System.Drawing.Size(199, 25);
            this.labelAlignments.TabIndex = 0;
            this.labelAlignments.Text = "Non-referenced tasks";
            // 
            // labelNonAlignments
            // 
            this.labelNonAlignments.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelNonAlignments.AutoSize = true;
            this.labelNonAlignments.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelNonAlignments.Location = new System.Drawing.Point(776, 25);
            this.labelNonAlignments.Name = "labelNonAlignments";
            this.labelNonAlignments.Size = new System.Drawing.Size(140, 25);
            this.labelNonAlignments.TabIndex = 1;
            this.labelNonAlignments.Text = "Selected tasks";
            // 
            // tableLayoutPanelNonAlignment
            // 
            this.tableLayoutPanelNonAlignment.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanelNonAlignment.AutoSize = true;
            this.tableLayoutPanelNonAlignment.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanelNonAlignment.ColumnCount = 1;
            this.tableLayoutPanelNonAlignment.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelNonAlignment.Controls.Add(this.buttonRemove, 0, 5);
            this.tableLayoutPanelNonAlignment.Controls.Add(this.comboBoxAlignmentTaskTemplates, 0, 3);
            this.tableLayoutPanelNonAlignment.Controls.Add(this.comboBoxNonAlignmentFeatureTypes, 0, 1);
            this.tableLayoutPanelNonAlignment.Controls.Add(this.radioButtonUpgradeNonAlignment, 0, 0);
            this.tableLayoutPanelNonAlignment.Controls.Add(this.radioButtonUpgradeAlignment, 0, 2);
            this.tableLayoutPanelNonAlignment.Controls.Add(this.buttonSelect, 0, 4);
            this.tableLayoutPanelNonAlignment.Location = new System.Drawing.Point(495, 52);
            this.tableLayoutPanelNonAlignment.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.tableLayoutPanelNonAlignment.Name = "tableLayoutPanelNonAlignment";
            this.tableLayoutPanelNonAlignment.RowCount = 6;
            this.tableLayoutPanelNonAlignment.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 110F));
            this.tableLayoutPanelNonAlignment.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 70F));
            this.tableLayoutPanelNonAlignment.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 135F));
            this.tableLayoutPanelNonAlignment.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.tableLayoutPanelNonAlignment.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanelNonAlignment.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanelNonAlignment.Size = new System.Drawing.Size(275, 539);
            this.tableLayoutPanelNonAlignment.TabIndex = 2;
            // 
            // buttonRemove
            // 
            this.buttonRemove.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonRemove.Enabled = false;
            this.buttonRemove.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonRemove.Location = new System.Drawing.Point(15, 454);
            this.buttonRemove.Margin = new System.Windows.Forms.Padding(15, 1, 15, 13);
            this.buttonRemove.Name = "buttonRemove";
            this.buttonRemove.Size = new System.Drawing.Size(245, 44);
            this.buttonRemove.TabIndex = 7;
            this.buttonRemove.Text = "<< Remove";
            this.buttonRemove.UseVisualStyleBackColor = true;
            this.buttonRemove.Click += new System.EventHandler(this.buttonRemove_Click);
            // 
            // comboBoxAlignmentTaskTemplates
            // 
            this.comboBoxAlignmentTaskTemplates.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxAlignmentTaskTemplates.FormattingEnabled = true;
            this.comboBoxAlignmentTaskTemplates.Location = new System.Drawing.Point(16, 317);
            this.comboBoxAlignmentTaskTemplates.Margin = new System.Windows.Forms.Padding(16, 2, 16, 20);
            this.comboBoxAlignmentTaskTemplates.Name = "comboBoxAlignmentTaskTemplates";
            this.comboBoxAlignmentTaskTemplates.Size = new System.Drawing.Size(243, 32);
            this.comboBoxAlignmentTaskTemplates.TabIndex = 5;
            this.comboBoxAlignmentTaskTemplates.SelectedIndexChanged += new System.EventHandler(this.comboBoxAlignmentTaskTemplates_SelectedIndexChanged);
            // 
            // comboBoxNonAlignmentFeatureTypes
            // 
            this.comboBoxNonAlignmentFeatureTypes.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxNonAlignmentFeatureTypes.FormattingEnabled = true;
            this.comboBoxNonAlignmentFeatureTypes.Location = new System.Drawing.Point(16, 112);
            this.comboBoxNonAlignmentFeatureTypes.Margin = new System.Windows.Forms.Padding(16, 2, 16, 20);
            this.comboBoxNonAlignmentFeatureTypes.Name = "comboBoxNonAlignmentFeatureTypes";
            this.comboBoxNonAlignmentFeatureTypes.Size = new System.Drawing.Size(243, 32);
            this.comboBoxNonAlignmentFeatureTypes.TabIndex = 3;
            this.comboBoxNonAlignmentFeatureTypes.SelectedIndexChanged += new System.EventHandler(this.comboBoxNonAlignmentFeatureTypes_SelectedIndexChanged);
            // 
            // radioButtonUpgradeNonAlignment
            // 
            this.radioButtonUpgradeNonAlignment.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.radioButtonUpgradeNonAlignment.AutoSize = true;
            this.radioButtonUpgradeNonAlignment.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this.radioButtonUpgradeNonAlignment.Checked = true;
            this.radioButtonUpgradeNonAlignment.Location = new System.Drawing.Point(3, 3);
            this.radioButtonUpgradeNonAlignment.Name = "radioButtonUpgradeNonAlignment";
            this.radioButtonUpgradeNonAlignment.Size = new System.Drawing.Size(269, 104);
            this.radioButtonUpgradeNonAlignment.TabIndex = 2;
            this.radioButtonUpgradeNonAlignment.TabStop = true;
            this.radioButtonUpgradeNonAlignment.Text = "Upgrade to non-reference alignment task, select target feature type";
            this.radioButtonUpgradeNonAlignment.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.radioButtonUpgradeNonAlignment.UseVisualStyleBackColor = true;
            this.radioButtonUpgradeNonAlignment.CheckedChanged += new System.EventHandler(this.radioButtonConvertToNonAlignment_CheckedChanged);
            // 
            // radioButtonUpgradeAlignment
            // 
            this.radioButtonUpgradeAlignment.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.radioButtonUpgradeAlignment.AutoSize = true;
            this.radioButtonUpgradeAlignment.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this.radioButtonUpgradeAlignment.Location = new System.Drawing.Point(3, 183);
            this.radioButtonUpgradeAlignment.Name = "radioButtonUpgradeAlignment";
            this.radioButtonUpgradeAlignment.Size = new System.Drawing.Size(269, 129);
            this.radioButtonUpgradeAlignment.TabIndex = 4;
            this.radioButtonUpgradeAlignment.TabStop = true;
            this.radioButtonUpgradeAlignment.Text = "Upgrade to reference alignment task(with netElement), select target task tempalte";
            this.radioButtonUpgradeAlignment.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.radioButtonUpgradeAlignment.UseVisualStyleBackColor = true;
            this.radioButtonUpgradeAlignment.CheckedChanged += new System.EventHandler(this.radioButtonConvertToAlignment_CheckedChanged);
            // 
            // buttonSelect
            // 
            this.buttonSelect.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonSelect.Enabled = false;
            this.buttonSelect.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonSelect.Location = new System.Drawing.Point(15, 396);
            this.buttonSelect.Margin = new System.Windows.Forms.Padding(15, 1, 15, 13);
            this.buttonSelect.Name = "buttonSelect";
            this.buttonSelect.Size = new System.Drawing.Size(245, 44);
            this.buttonSelect.TabIndex = 6;
            this.buttonSelect.Text = "Select >>";
            this.buttonSelect.UseVisualStyleBackColor = true;
            this.buttonSelect.Click += new System.EventHandler(this.buttonSelect_Click);
            // 
            // listViewUpgradingAlignments
            // 
            this.listViewUpgradingAlignments.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewUpgradingAlignments.FullRowSelect = true;
            this.listViewUpgradingAlignments.GridLines = true;
            this.listViewUpgradingAlignments.HideSelection = false;
            this.listViewUpgradingAlignments.Location = new System.Drawing.Point(776, 53);
            this.listViewUpgradingAlignments.Name = "listViewUpgradingAlignments";
            this.listViewUpgradingAlignments.Size = new System.Drawing.Size(628, 537);
            this.listViewUpgradingAlignments.TabIndex = 7;
            this.listViewUpgradingAlignments.UseCompatibleStateImageBehavior = false;
            this.listViewUpgradingAlignments.View = System.Windows.Forms.View.Details;
            this.listViewUpgradingAlignments.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listViewUpgradingAlignments_ColumnClick);
            this.listViewUpgradingAlignments.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.listViewUpgradingAlignments_ItemSelectionChanged);
            // 
            // listViewSourceAlignments
            // 
            this.listViewSourceAlignments.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewSourceAlignments.FullRowSelect = true;
            this.listViewSourceAlignments.GridLines = true;
            this.listViewSourceAlignments.HideSelection = false;
            this.listViewSourceAlignments.Location = new System.Drawing.Point(3, 53);
            this.listViewSourceAlignments.Name = "listViewSourceAlignments";
            this.listViewSourceAlignments.Size = new System.Drawing.Size(486, 537);
            this.listViewSourceAlignments.TabIndex = 1;
            this.listViewSourceAlignments.UseCompatibleStateImageBehavior = false;
            this.listViewSourceAlignments.View = System.Windows.Forms.View.Details;
            this.listViewSourceAlignments.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listViewSourceAlignments_ColumnClick);
            this.listViewSourceAlignments.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.listViewSourceAlignments_ItemSelectionChanged);
            // 
            // toolStrip
            // 
            this.toolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonSelectAll,
            this.toolStripButtonUnSelectAll,
            this.toolStripButtonInvert});
            this.toolStrip.Location = new System.Drawing.Point(0, 593);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.Size = new System.Drawing.Size(492, 44);
            this.toolStrip.TabIndex = 9;
            this.toolStrip.Text = "toolStripSelection";
            // 
            // toolStripButtonSelectAll
            // 
            this.toolStripButtonSelectAll.AutoSize = false;
            this.toolStripButtonSelectAll.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonSelectAll.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonSelectAll.Image")));
            this.toolStripButtonSelectAll.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonSelectAll.Name = "toolStripButtonSelectAll";
            this.toolStripButtonSelectAll.Size = new System.Drawing.Size(24, 24);
            this.toolStripButtonSelectAll.Click += new System.EventHandler(this.toolStripButtonSelectAll_Click);
            // 
            // toolStripButtonUnSelectAll
            // 
            this.toolStripButtonUnSelectAll.AutoSize = false;
            this.toolStripButtonUnSelectAll.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonUnSelectAll.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonUnSelectAll.Image")));
            this.toolStripButtonUnSelectAll.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonUnSelectAll.Name = "toolStripButtonUnSelectAll";
            this.toolStripButtonUnSelectAll.Size = new System.Drawing.Size(24, 24);
            this.toolStripButtonUnSelectAll.Click += new System.EventHandler(this.toolStripButtonUnSelectAll_Click);
            // 
            // toolStripButtonInvert
            // 
            this.toolStripButtonInvert.AutoSize = false;
            this.toolStripButtonInvert.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonInvert.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonInvert.Image")));
            this.toolStripButtonInvert.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonInvert.Name = "toolStripButtonInvert";
            this.toolStripButtonInvert.Size = new System.Drawing.Size(24, 24);
            this.toolStripButtonInvert.Visible = false;
            this.toolStripButtonInvert.Click += new System.EventHandler(this.toolStripButtonInvert_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.buttonClose);
            this.panel1.Controls.Add(this.buttonUpgrade);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(847, 621);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(685, 56);
            this.panel1.TabIndex = 10;
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonClose.Location = new System.Drawing.Point(252, 5);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(187, 48);
            this.buttonClose.TabIndex = 9;
            this.buttonClose.Text = "Close";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // buttonUpgrade
            // 
            this.buttonUpgrade.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonUpgrade.Location = new System.Drawing.Point(452, 5);
            this.buttonUpgrade.Name = "buttonUpgrade";
            this.buttonUpgrade.Size = new System.Drawing.Size(171, 46);
            this.buttonUpgrade.TabIndex = 8;
            this.buttonUpgrade.Text = "Upgrade";
            this.buttonUpgrade.UseVisualStyleBackColor = true;
            this.buttonUpgrade.Click += new System.EventHandler(this.buttonUpgrade_Click);
            // 
            // AlignmentsUpgradingControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(11F, 24F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.tableLayoutPanelContent);
            this.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Name = "AlignmentsUpgradingControl";
            this.Size = new System.Drawing.Size(1407, 653);
            this.Load += new System.EventHandler(this.AlignmentsUpgradingControl_Load);
            this.tableLayoutPanelContent.ResumeLayout(false);
            this.tableLayoutPanelContent.PerformLayout();
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.tableLayoutPanelNonAlignment.ResumeLayout(false);
            this.tableLayoutPanelNonAlignment.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
