/*
 * Saves a task folder's process as a process template. The constructor wraps the folder in a
 * ProcessTemplateHelper. Load fills the name and description from the folder, or takes the model
 * name for a root folder, and resets SaveToTaskDefinition to null. On Save, the name is validated
 * and a target folder is chosen: the task definition's project rule folder in the active model, or
 * otherwise the user-defined template folder. The path is then checked, the directory is created
 * and the template is saved; with a task definition, the saved template is also attached to that
 * task.
 */
using System;
using System.IO;
using System.Windows.Forms;

using System.Reflection;
using Cyvovo.Core;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO;
using Cyvovo.Core.Configuration;
using Cyvovo.Core.Application;
using Cyvovo.Core.UI;
using Cyvovo.Core.Log;
using log4net;
using Cyvovo.Core.Model;

namespace Cyvovo.Novapoint.Forms
{
    public partial class SaveProcessTemplate : Form
    {
        /// <summary>
        /// Null means the template goes to the user-defined process template folder.
        /// </summary>
        private QuadriTaskDefinition m_SaveToTaskDefinition = null;
        private readonly ProcessTemplateHelper m_Process;
        private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        public SaveProcessTemplate(ITaskFolder sourceFolder)
        {
            InitializeComponent();

            m_Process = new ProcessTemplateHelper(sourceFolder);
        }

        public QuadriTaskDefinition SaveToTaskDefinition
        {
            get { return m_SaveToTaskDefinition; }
            set { m_SaveToTaskDefinition = value; }
        }


        private void SaveButton_Click(object sender, EventArgs e)
        {
            // AutoValidate is disabled in the designer, so the empty-name check runs only here. If
            // it fails, the dialog stays open.
            if (!this.ValidateChildren())
            {
                return;
            }

            string targetPath = "";
            if (SaveToTaskDefinition != null)
            {
                // The as-cast gives null when the active model is not a QuadriModel, and that null
                // is passed on as it is.
                QuadriModel model = ApplicationBase.DataManager.ActiveModel as QuadriModel;
                targetPath = Cyvovo.Novapoint.Core.Tools.Utilities.ProjectRuleTaskHelper.GetProjectRuleFolder(model, SaveToTaskDefinition, ProjectRuleType.ProcessTemplate);
            }
            else
            {
                targetPath = FilePathHelper.PathProcessTemplatesUserDefined();
            }

            try
            {
                // GetFullPath is called only so that a malformed path throws; its result is
                // discarded. On failure a warning goes to both logs and the dialog stays open.
                var dummy = Path.GetFullPath(targetPath);
            }
            catch (Exception)
            {
                m_Log.WarnFormat("Invalid process template path [{0}]", targetPath);
                IUserLog userLog = ApplicationBase.GetUserLogger(MethodInfo.GetCurrentMethod().DeclaringType);
                userLog.WarnFormat(Cyvovo.Novapoint.Properties.Resources.Invalid_process_template_path);
                return;
            }
            
            if (!Directory.Exists(targetPath))
            {
                // Creates missing parent folders too, so Save gets an existing directory.
                Directory.CreateDirectory(targetPath);
            }

            m_Process.Save(targetPath, TextBoxName.Text, TextBoxDescription.Text, IncludeTasksCheckbox.Checked);

            if (SaveToTaskDefinition != null)
            {
                // The target folder joined with the typed name; for example, C:\Rules and "Road"
                // give C:\Rules\Road.
                var expectedPath = Path.Combine(targetPath, TextBoxName.Text);
                Cyvovo.Novapoint.Core.Tools.Utilities.ProjectRuleTaskHelper.SaveTemplateToTask(new string[] { expectedPath }, Cyvovo.Novapoint.Core.Tools.Utilities.ProjectRuleTaskHelper.GetBasePath(SaveToTaskDefinition), SaveToTaskDefinition);
            }
            
            // Setting DialogResult on a modal form closes it with OK.
            DialogResult = DialogResult.OK;
        }

        private void SaveProcessTemplate_Load(object sender, EventArgs e)
        {
            // A root folder has no own name to use, so it takes the model name and an empty
            // description.
            if (m_Process.IsRoot)
            {
                TextBoxName.Text = m_Process.TaskFolder.Model.Name;
                TextBoxDescription.Text = string.Empty;
            }
            else
            {
                TextBoxName.Text = m_Process.TaskFolder.Name;
                TextBoxDescription.Text = m_Process.TaskFolder.Description;
            }
            // Clears any value set before the form loaded, so only a value set after Load routes
            // the save to a task.
            SaveToTaskDefinition = null;
        }

        public string ContextHelpID
        {
            get { return GetType().FullName; }
        }

        protected override void OnHelpButtonClicked(System.ComponentModel.CancelEventArgs e)
        {
            e.Cancel = true;
            base.OnHelpButtonClicked(e);
            HelpUtility.ProcessHelpRequest(this);
        }

        private void TextBoxName_Validated(object sender, EventArgs e)
        {
            // Removes the error icon once the name passes validation.
            errorProvider.SetError(TextBoxName, string.Empty);
        }

        private void TextBoxName_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // A name made only of whitespace counts as empty. Cancelling keeps focus in the box,
            // and the text is selected for retyping.
            if (string.IsNullOrWhiteSpace(TextBoxName.Text))
            {
                errorProvider.SetError(TextBoxName, Cyvovo.Novapoint.Properties.Resources.SaveProcessTemplateEmptyNameValidationError);
                e.Cancel = true;
                TextBoxName.SelectAll();
            }
        }

        private void buttProjectRule_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void buttFolder_CheckedChanged(object sender, EventArgs e)
        {
           
        }
    }
}
