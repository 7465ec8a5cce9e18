/*
 * Collects the details for saving a task template (name, description, default task name, icon,
 * parent folder path and an optional project-rule target) and exposes them as properties for the
 * caller to read after the dialog closes. The ShowDialog overload seeds the text fields, lists the
 * root folder and its subfolders as parent choices, clears any earlier target and fills the
 * project-rule list from the active model before showing the form modally. The radio button and
 * combo box handlers set the SaveToProjectRule, SaveToFile and SaveToTaskDefinition state. Icons
 * picked from disk are scaled down to fit a 64-pixel square.
 */
namespace Cyvovo.Novapoint.Forms
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using Cyvovo.Core.Application;
    using Cyvovo.Core.Model;
    using Cyvovo.Novapoint.Core;
    using Cyvovo.Novapoint.Core.Tools.Utilities;

    public partial class SaveTaskTemplateForm : Form
    {
        /// <summary>
        /// Bound in pixels for both the width and the height of an imported icon.
        /// </summary>
        private const int MAX_IMAGE_SIZE = 64;
        /// <summary>
        /// Both flags start false and change only through the project-rule radio button handler or
        /// the public properties.
        /// </summary>
        private bool m_saveToFile=false;
        private bool m_saveToProjectRule=false;
        /// <summary>
        /// Stays null unless a project rule is selected; ShowDialog resets it.
        /// </summary>
        private QuadriTaskDefinition m_SaveToTaskDefinition;


        public SaveTaskTemplateForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The text properties read and write the controls directly, so the caller gets whatever
        /// the user typed.
        /// </summary>
        public string TemplateName
        {
            get { return this.taskTemplateNameText.Text; }
            set { this.taskTemplateNameText.Text = value; }
        }

        public string TemplateDescription
        {
            get { return this.descriptionTextBox.Text; }
            set { this.descriptionTextBox.Text = value; }
        }

        public string DefaultTaskName
        {
            get { return this.defaultTaskNameTextBox.Text; }
            set { this.defaultTaskNameTextBox.Text = value; }
        }

        public Image TemplateIcon
        {
            get { return this.iconPictureBox.Image; }
            set { this.iconPictureBox.Image = value; }
        }

        /// <summary>
        /// Backed by the combo box text, so any typed path is returned, not only one from the list.
        /// </summary>
        public string ParentPath
        {
            get { return this.parentComboBox.Text; }
            set { this.parentComboBox.Text = value; }
        }
        public  bool SaveToFile
        {
            get { return m_saveToFile; }
            set { m_saveToFile = value; }
        }
        public bool SaveToProjectRule
        {
            get { return m_saveToProjectRule; }
            set { m_saveToProjectRule = value; }
        }

        public QuadriTaskDefinition SaveToTaskDefinition
        {
            get { return m_SaveToTaskDefinition; }
            set { m_SaveToTaskDefinition = value; }
        }
        /// <summary>
        /// Returns true only when the dialog closes with OK, that is through the Save button or
        /// Enter.
        /// </summary>
        public bool ShowDialog(IWin32Window owner, string defaultTemplateName, string defaultTemplateDescription, ITaskFolder rootFolder, string defaultParentPath)
        {
            if (rootFolder == null)
                throw new ArgumentNullException("rootFolder");

            this.TemplateName = defaultTemplateName;
            this.TemplateDescription = defaultTemplateDescription;
            // The template name also seeds the default task name.
            this.DefaultTaskName = defaultTemplateName;
            PopulateParentPaths(rootFolder);
            // Set after the list is filled; because Text is assigned, a path that is not in the
            // list still shows.
            this.ParentPath = defaultParentPath;
            // Cleared so a target chosen in an earlier showing does not carry over.
            this.SaveToTaskDefinition = null;
            FillProjectRuleCombobox();

            return ShowDialog(owner) == DialogResult.OK;
        }

        private void importIconButton_Click(object sender, EventArgs e)
        {
            var openDialog = new OpenFileDialog {Filter = "Image Files|*.jpg;*.jpeg;*.png;*.bmp;*.gif"};
            if (openDialog.ShowDialog(this) == DialogResult.OK)
            {
                this.iconPictureBox.Image = LoadAndResizeImage(openDialog.FileName, MAX_IMAGE_SIZE, MAX_IMAGE_SIZE);
            }
        }

        private void PopulateParentPaths(ITaskFolder root)
        {
            this.parentComboBox.SuspendLayout();
            this.parentComboBox.Items.Clear();
            // The root path comes first, followed by each path that ForEachSubFolder reports, in
            // its order.
            this.parentComboBox.Items.Add(root.Path);
            root.ForEachSubFolder(delegate(ITaskFolder folder)
            {
                this.parentComboBox.Items.Add(folder.Path);
            });
            this.parentComboBox.ResumeLayout();
        }

        private Image LoadAndResizeImage(string imageFile, int maxWidth, int maxHeight)
        {
            var rawImage = Image.FromFile(imageFile);
            // Images already within both bounds are returned as loaded, without scaling.
            if (rawImage.Width <= maxWidth && rawImage.Height <= maxHeight)
                return rawImage;

            // The smaller ratio keeps the aspect ratio while fitting both bounds: a 200x100 image
            // gives min(0.32, 0.64) = 0.32 and becomes 64x32.
            var resizeFactor = Math.Min((double)maxWidth / rawImage.Width, (double)maxHeight / rawImage.Height);
            var resizedImage = rawImage.GetThumbnailImage((int)Math.Round(resizeFactor * rawImage.Width), (int)Math.Round(resizeFactor * rawImage.Height), null, IntPtr.Zero);

            // The original is disposed only after the thumbnail has been made from it.
            rawImage.Dispose();
            return resizedImage;
        }

        private void FillProjectRuleCombobox()
        {
            // With no active model, or one that is not a QuadriModel, the list is left untouched,
            // including any items from an earlier showing.
            if (ApplicationBase.DataManager.ActiveModel != null)
            {
                IModel model = ApplicationBase.DataManager.ActiveModel;

                if (model is QuadriModel)
                {
                    var quadriModel = (QuadriModel)model;

                    var projecRuleTasks = ProjectRuleTaskHelper.GetAllProjectRuleTasks(quadriModel);

                    this.projectRuleComboBox1.Items.Clear();
                    foreach (var projecRuleTask in projecRuleTasks)
                    {
                        // Read-only project-rule tasks are left out so they cannot be chosen as a
                        // target.
                        if (!projecRuleTask.ReadOnly)
                        {
                            this.projectRuleComboBox1.Items.Add(projecRuleTask);
                        }
                    }
                    
                }
            }
        }

        private void SaveTaskTemplateForm_Load(object sender, EventArgs e)
        {

        }

        private void iconLabel_Click(object sender, EventArgs e)
        {

        }

        private void iconPictureBox_Click(object sender, EventArgs e)
        {

        }

        private void groupBox1_Enter(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// CheckedChanged is raised whenever the checked state changes in either direction; this
        /// handler does not read Checked and sets the same state each time.
        /// </summary>
        private void buttProjectRule_CheckedChanged(object sender, EventArgs e)
        {

            projectRuleComboBox1.Enabled = true;
            this.SaveToProjectRule = true;
            this.SaveToFile = false;
            // With exactly one candidate it is selected automatically; setting SelectedItem also
            // raises SelectedIndexChanged, which assigns the same target.
            if (projectRuleComboBox1.Items.Count == 1)
            {
                projectRuleComboBox1.SelectedItem = projectRuleComboBox1.Items[0];
                this.SaveToTaskDefinition = (projectRuleComboBox1.SelectedItem as QuadriTaskDefinition);
            }
        }

        private void buttFolder_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void projectRuleComboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {

            // The as-cast gives null when nothing is selected or the item is not a
            // QuadriTaskDefinition.
            this.SaveToTaskDefinition = (projectRuleComboBox1.SelectedItem as QuadriTaskDefinition);
        }

   
    }
}
