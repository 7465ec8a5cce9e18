namespace Cyvovo.Beldalio.Forms
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Net;
    using System.Reflection;
    using System.Windows.Forms;
    using log4net;
    using Cyvovo.Core.Application;
    using Cyvovo.Core.Configuration;
    using Cyvovo.Core.Templates;
    using Cyvovo.Core.UI;
    using Cyvovo.Core.UI.Utils;
    using Cyvovo.Core.UI.Wizards;
    using Cyvovo.Core.UI.Wizards.Controls;
    using Cyvovo.Novapoint.Forms;
    using Application = System.Windows.Forms.Application;

    /// <summary>
    /// Dialog for a new model from a template, or, in the Binder context, an empty binder folder.
    /// The caller reads ModelArgs and DefaultLocation after DialogResult.OK.
    /// </summary>
    public class NewModelForm : Form, IContextHelp
    {
        public enum ContextType { Binder, QuadriModel }
        private ContextType m_StartupContext = ContextType.QuadriModel;
        
        private readonly TemplateManager m_TemplateManager;
        private Template m_SelectedTemplate;
        private NewModelArgs m_Args;
        private bool m_ModelNameOverridden;
        private bool m_BinderNameOverridden;
        private bool m_Updating;
        private string m_DefaultLocation = "";
        private readonly ModelValidation m_ModelValidation;
        private readonly Pen m_SplitterPen = new Pen(Color.FromArgb(255, 214, 229, 245));

        private IContainer components;
        private System.Windows.Forms.TableLayoutPanel m_NameInfoTableLayoutPanel;
        private System.Windows.Forms.ComboBox m_LocationComboBox;
        private System.Windows.Forms.Button m_BrowseLocationButton;
        private System.Windows.Forms.TextBox m_NameTextBox;
        private System.Windows.Forms.Label m_NameLabel;
        private System.Windows.Forms.Label m_LocationLabel;
        private System.Windows.Forms.Label m_BinderNameLabel;
        private System.Windows.Forms.Button m_CancelButton;
        private System.Windows.Forms.Button m_OkButton;
        private System.Windows.Forms.WebBrowser webBrowserPreview;
        private System.Windows.Forms.ImageList imageListThumbs;
        private System.Windows.Forms.CheckBox m_CreateBinderCheckBox;
        private System.Windows.Forms.TextBox m_BinderNameTextBox;
        private System.Windows.Forms.ListView listViewTemplates;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;

        private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public NewModelForm(ModelValidation modelValidation, TemplateManager templateManager)
            : this(modelValidation, templateManager, ContextType.QuadriModel)
        {
        }

        public NewModelForm(ModelValidation modelValidation, TemplateManager templateManager, ContextType startupContext)
        {
            // Load reads this flag, so callers must set it after construction and before the form
            // is shown.
            BinderExists = false;

            if (modelValidation == null)
                throw new ArgumentNullException("modelValidation");
            if (templateManager == null)
                throw new ArgumentNullException("templateManager");

            m_ModelValidation = modelValidation;
            m_TemplateManager = templateManager;
            m_StartupContext = startupContext;

            InitializeComponent();
            MaximizeBox = false;
            MinimizeBox = false;
            HelpButton = true;
            InitializeForm();
            // panel1 takes its height from the designer size here, before the client size is
            // rescaled below.
            panel1.Height = Height - 50;
            UpdateOkButton();

            SetClientSizeCore(ScaleHelper.ScaleValue(1000, this), ScaleHelper.ScaleValue(600, this));
        }

        public TemplateManager TemplateManager { get { return m_TemplateManager; } }

        public NewModelArgs ModelArgs { get { return m_Args; } set { m_Args = value; } }
        public string DefaultLocation {get { return m_DefaultLocation; } 
            set { m_DefaultLocation = value; }}

        public string ContextHelpID
        {
            get
            {
                // The help ID is the full type name, so renaming or moving the class changes which
                // help topic opens.
                return GetType().FullName;
            }
        }

        protected override void OnHelpButtonClicked(CancelEventArgs e)
        {
            // Cancelling keeps the form out of the question-mark cursor mode; help opens directly
            // instead.
            e.Cancel = true;
            base.OnHelpButtonClicked(e);
            HelpUtility.ProcessHelpRequest(this);
        }

        /// <summary>
        /// Replaces the drop-down entries only; the location text comes from DefaultLocation at
        /// load.
        /// </summary>
        public void InitializeRecentlyUsedFolderList(System.Collections.Generic.IEnumerable<string> folders)
        {
            m_LocationComboBox.BeginUpdate();
            m_LocationComboBox.Items.Clear();
            foreach (string folder in folders)
                m_LocationComboBox.Items.Add(folder);
            m_LocationComboBox.EndUpdate();
        }

        /// <summary>
        /// When true, the binder fields are hidden in the model context and CreateBinderFolder is
        /// always false, whatever the check box says.
        /// </summary>
        public bool BinderExists { get; set; }

        private void InitializeForm()
        {
            m_CreateBinderCheckBox.Checked = Cyvovo.Novapoint.Properties.Settings.Default.UseCreateFolderForBinder;
        }
        private void InitializeFormTexts()
        {
            m_NameLabel.Text = Cyvovo.Novapoint.Properties.Resources.NewModelName;
            m_LocationLabel.Text = Cyvovo.Novapoint.Properties.Resources.NewModelLocation;
            m_BinderNameLabel.Text = Cyvovo.Novapoint.Properties.Resources.NewModelBinderName;
            m_BrowseLocationButton.Text = Cyvovo.Novapoint.Properties.Resources.NewModelBrowseLocation;
            m_CreateBinderCheckBox.Text = Cyvovo.Novapoint.Properties.Resources.NewModelCreateBinderInfo;
        }

        private void NewModelForm_Load(object sender, EventArgs e)
        {
            switch (StartupContext)
            {
                case ContextType.Binder:    OnLoadForBinder(); break;
                case ContextType.QuadriModel:
                default:
                    OnLoadForModel(); break;
            }
            UpdateOkButton();
        }

        private void OnLoadForBinder()
        {
            Text = Cyvovo.Novapoint.Core.ConfigurationResources.CreateNewEmptyBinderFormText;

            // The binder context has no model name; validation then runs with an empty Name.
            m_NameLabel.Visible = false; m_NameTextBox.Visible = false;
            this.MinimumSize = new System.Drawing.Size(this.MinimumSize.Width, 100);
            // DefaultLocation must be assigned before Load, because this is the only place it
            // reaches the combo box.
            m_LocationComboBox.Text = m_DefaultLocation;
            m_BinderNameLabel.Visible = true;
            m_BinderNameTextBox.Visible = true;
            m_CreateBinderCheckBox.Visible = true;
            AddMarginTop(m_NameInfoTableLayoutPanel, 10);
            DisplayBinderName();
        }

        private void AddMarginTop(Control control, int marginTop)
        {
            if (control == null)
                return;
            var margin = control.Margin;
            var newMargin = new Padding(margin.Left, margin.Top + marginTop, margin.Right, margin.Bottom);
            control.Margin = newMargin;
        }

        private void OnLoadForModel()
        {
            m_LocationComboBox.Text = m_DefaultLocation;
            if (BinderExists)
            {
                m_BinderNameLabel.Visible = false;
                m_BinderNameTextBox.Visible = false;
                m_CreateBinderCheckBox.Visible = false;
            }
            else
            {
                m_BinderNameLabel.Visible = true;
                m_BinderNameTextBox.Visible = true;
                m_CreateBinderCheckBox.Visible = true;
            }
            DisplayTemplateCategories(m_TemplateManager);
            // Selecting the first item raises SelectedIndexChanged, which fills the preview and
            // suggests names. Without it the inputs stay disabled until the user clicks a
            // template.
            if (listViewTemplates.Items.Count > 0 && listViewTemplates.SelectedIndices.Count == 0)
                listViewTemplates.SelectedIndices.Add(0);
        }

        private void m_BrowseLocationButton_Click(object sender, EventArgs e)
        {
            var fbd = BaseFolderBrowserHelper.Create();
            
            var result = fbd.BrowseFolder(ApplicationBase.Instance.MainForm);
            
            if (result == DialogResult.OK)
            {
                // Each browse adds another entry, even for a path already listed. Selecting it
                // changes Text, which re-runs name suggestion for the new folder.
                int index = m_LocationComboBox.Items.Add(fbd.SelectedPath);
                m_LocationComboBox.SelectedIndex = index;
            }
        }

        private void m_BrowseCRSFileButton_Click(object sender, EventArgs e)
        {
            var fpolicies = new Cyvovo.Novapoint.Core.Toolkits.FileHandlingPolicies(Cyvovo.Core.ServiceManager.Instance);
            string caption = Cyvovo.Novapoint.Properties.Resources.CustomCrs;
            OpenFileDialog ofd = fpolicies.CreateAndConfigureOpenDialogForFilesOnly(caption, true);
            ofd.Title = Cyvovo.Novapoint.Properties.Resources.SelectCustomCrsFile;
        }

        private void OkButton_Click(object sender, EventArgs e)
        {
            // Nothing is closed here. DialogResult changes only below, because the OK button has
            // no DialogResult of its own.
            if (!m_OkButton.Enabled)
                return;
            
            if (m_LocationComboBox.Text.Length < 1)
                return;

            switch (StartupContext)
            {
                case ContextType.Binder:
                    OnOkButtonClickedForBinder();
                    break;
                case ContextType.QuadriModel:
                default:
                    OnOkButtonClickedForModel();
                    break;
            }
        }

        private void OnOkButtonClickedForBinder()
        {
            NewModelArgs args = new NewModelArgs
            {
                Name = "",
                Location = m_LocationComboBox.Text,
                CreateBinderFolder = !BinderExists && m_CreateBinderCheckBox.Checked,
                BinderName = m_BinderNameTextBox.Text.Trim(),
            };
             
            // The validator receives the same args that are stored on success, so what was checked
            // is what the caller gets.
            ModelValidationResult result = m_ModelValidation(args);
            string message = null;
            switch (result)
            {
                case ModelValidationResult.ModelAlreadyExists:
                    message = String.Format(Cyvovo.Novapoint.Properties.Resources.FolderExists, args.Name);
                    break;
                case ModelValidationResult.InvalidCharacters:
                    message = Cyvovo.Novapoint.Properties.Resources.Invalid_chars;
                    break;
                case ModelValidationResult.DriveNotFound:
                    message = Cyvovo.Novapoint.Properties.Resources.DriveDoesNotExist;
                    break;
                case ModelValidationResult.PathTooLong:
                    // Only the text shown to the user; the limit itself is applied inside
                    // m_ModelValidation.
                    message = String.Format(Cyvovo.Novapoint.Properties.Resources.PathTooLong, 160);
                    break;
                case ModelValidationResult.UNCPathNotSupported:
                    message = Cyvovo.Novapoint.Properties.Resources.UNC_not_supported;
                    break;
                case ModelValidationResult.InvalidPathFormat:
                    message = Cyvovo.Novapoint.Properties.Resources.Invalid_path_format;
                    break;
                case ModelValidationResult.AllOk:
                    break;
                default:
                    // A new ModelValidationResult value must get a case here, or pressing OK
                    // throws.
                    throw new ArgumentOutOfRangeException();
            }

            if (String.IsNullOrEmpty(message) == false)
            {
                ApplicationBase.GetUserLogger(typeof(NewModelForm)).Fatal(message);
                // None keeps the dialog open so the user can correct the input after the logged
                // message.
                DialogResult = DialogResult.None;
                return;
            }

            // The check box state is remembered only after validation passes; InitializeForm
            // restores it next time.
            Cyvovo.Novapoint.Properties.Settings.Default.UseCreateFolderForBinder = m_CreateBinderCheckBox.Checked;
            m_Args = args;
            m_DefaultLocation = m_LocationComboBox.Text;
            DialogResult = DialogResult.OK;
        }

        private void OnOkButtonClickedForModel()
        {
            NewModelArgs args = new NewModelArgs
            {
                Name = m_NameTextBox.Text.Trim(),
                Location = m_LocationComboBox.Text,
                CreateBinderFolder = !BinderExists && m_CreateBinderCheckBox.Checked,
                BinderName = m_BinderNameTextBox.Text.Trim(),
            };
             
            ModelValidationResult result = m_ModelValidation(args);
            string message = null;
            switch (result)
            {
                case ModelValidationResult.ModelAlreadyExists:
                    message = String.Format(Cyvovo.Novapoint.Properties.Resources.FolderExists, args.Name);
                    break;
                case ModelValidationResult.InvalidCharacters:
                    message = Cyvovo.Novapoint.Properties.Resources.Invalid_chars;
                    break;
                case ModelValidationResult.DriveNotFound:
                    message = Cyvovo.Novapoint.Properties.Resources.DriveDoesNotExist;
                    break;
                case ModelValidationResult.PathTooLong:
                    message = String.Format(Cyvovo.Novapoint.Properties.Resources.PathTooLong, 160);
                    break;
                case ModelValidationResult.UNCPathNotSupported:
                    message = Cyvovo.Novapoint.Properties.Resources.UNC_not_supported;
                    break;
                case ModelValidationResult.InvalidPathFormat:
                    message = Cyvovo.Novapoint.Properties.Resources.Invalid_path_format;
                    break;
                case ModelValidationResult.AllOk:
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            if (message != null)
            {
                ApplicationBase.GetUserLogger(typeof(NewModelForm)).Fatal(message);
                DialogResult = DialogResult.None;
                return;
            }

            Cyvovo.Novapoint.Properties.Settings.Default.UseCreateFolderForBinder = m_CreateBinderCheckBox.Checked;

            var readArgs = new TemplateReadArgs(TemplateReadType.All);
            var manager = new TemplateManager();
            // The template passed on is read again from its source file, not taken from the list
            // item. A null result skips the wizard and still closes with OK.
            var template = manager.ReadTemplate(m_SelectedTemplate.SourceFile);

            args.Template = template;
            m_Args = args;
            m_DefaultLocation = m_LocationComboBox.Text;

            bool proceedToCreateModel = true;

            if (template != null && template.HasWizard)
            {
                var wizard = new Wizard(template.WizardName);
                wizard.SetupPages(template.WizardPageClassIDs);
                
                m_Log.DebugFormat("Setup wizard page with '{0}'", String.Join(",",template.WizardPageClassIDs));
                
                // Open wizard form
                var wizardForm = new WizardForm { Owner = this, Wizard = wizard, DataContainers = template.DataContainers };
                // If the wizard is not confirmed, the form stays open, but m_Args and
                // m_DefaultLocation already hold the new values.
                proceedToCreateModel = wizardForm.ShowDialog(this) == DialogResult.OK;
            }
            if (proceedToCreateModel)
            {
                DialogResult = DialogResult.OK;
            }
        }

        private void ModelControls_Changed(object sender, EventArgs e)
        {
            UpdateOkButton();

            // Text set by code runs with m_Updating true, so only user edits count as overrides. A
            // location edit matches neither box; it only re-runs suggestion, because free names
            // depend on the folder.
            if (m_Updating == false)
            {
                if (sender == m_NameTextBox)
                    m_ModelNameOverridden = true;
                else if (sender == m_BinderNameTextBox)
                    m_BinderNameOverridden = true;

                DisplayModelAndBinderName(m_SelectedTemplate);
            }
        }

        private void UpdateOkButton()
        {
            switch (StartupContext)
            {
                case ContextType.Binder:
                    UpdateOkButtonForBinder();
                break;
                case ContextType.QuadriModel:
                default:
                    UpdateOkButtonForModel();
                break;
            }
        }

        private void UpdateOkButtonForBinder()
        {
            if (m_BinderNameTextBox.Text.Length > 0)
                m_OkButton.Enabled = true;
            else
                m_OkButton.Enabled = false;
        }

        private void UpdateOkButtonForModel()
        {
            // Location is not required here; an empty location is rejected when OK is clicked.
            if ((m_NameTextBox.Text.Trim().Length > 0) && (m_BinderNameTextBox.Text.Trim().Length > 0) && (m_SelectedTemplate != null))
                m_OkButton.Enabled = true;
            else
                m_OkButton.Enabled = false;
        }
        
        private void DisplayTemplateCategories(TemplateManager manager)
        {
            listViewTemplates.SuspendLayout();
            // Clearing also drops the placeholder items the designer loads from resources.
            listViewTemplates.Clear();

            foreach(TemplateCategory category in manager.TemplateCategories)
            {
                ListViewGroup listViewGroup = new ListViewGroup(category.Name, HorizontalAlignment.Left);
                listViewTemplates.Groups.Add(listViewGroup);
                DisplayTemplates(category, listViewGroup);
            }
        }

        private void DisplayTemplates(TemplateCategory category, ListViewGroup listViewGroup)
        {
            if (category == null)
                throw new ArgumentNullException("category");
            if (listViewGroup == null)
                throw new ArgumentNullException("listViewGroup");

            foreach (Template template in category.Templates)
            {
                ListViewItem listViewItem = new ListViewItem(template.Name, listViewGroup) {Tag = template};
                if (template.Icon != null)
                {
                    var thumbnail = ScaleHelper.MakeScaledImage(template.Icon, ScaleHelper.DpiOf(ApplicationBase.Instance.MainForm));
                    // Thumbnails are keyed by SourceFile so each item can find its own image by
                    // key.
                    imageListThumbs.Images.Add(template.SourceFile, thumbnail);
                    listViewItem.ImageKey = template.SourceFile;
                }
                else
                    listViewItem.ImageIndex = 0;
                listViewTemplates.Items.Add(listViewItem);
            }
        }

        private void DisplayTemplateInformation(Template template)
        {
            var dpi = ScaleHelper.DpiOf(ApplicationBase.Instance.MainForm);

            int headerSize = ScaleHelper.ScaleValue(20, dpi);
            int headingSize = ScaleHelper.ScaleValue(12, dpi);
            int normalSize = ScaleHelper.ScaleValue(11, dpi);

            string header = 
                "<style type=\"text/css\">\r\n" +
                "h1 {font-family:\"Segoe UI\"; font-size:"+ headerSize +"px; color:#365F91;}\r\n" +
                "body {font-family:\"Segoe UI\"; font-size:"+ normalSize +"px; color:DimGray}\r\n" +
                ".heading {font-family:\"Segoe UI\"; font-size:"+ headingSize +"px; color:black}\r\n" +
                ".normal {font-family:\"Segoe UI\"; font-size:"+ normalSize +"px; color:DimGray}\r\n" +
                "td {font-family:\"Segoe UI\"; font-size:"+ normalSize +"px; color:DimGray}\r\n" +
                "</style>";
            // A blank page shown when no template is selected.
            string htmlDoc = "<html><body>&nbsp;</body></html>";

            if (template != null)
            {
                DisplayModelAndBinderName(template);
                // Preview image lookup order: "<name>_full.png", then "<name>.png", then the
                // application's default image, else no image. The first step drops the last four
                // characters, so "Basic.xml" gives "Basic_full.png".
                var sourceFile = template.SourceFile.Substring(0, template.SourceFile.Length - 4) + "_full.png";
                if (!File.Exists(sourceFile))
                {
                    sourceFile = Path.ChangeExtension(template.SourceFile, ".png");
                    if (!File.Exists(sourceFile))
                    {
                        sourceFile = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), @"Configuration\Icons\DefaultProjectTemplate_full.png");
                        if (!File.Exists(sourceFile))
                            sourceFile = null;
                    }
                }

                var imageHtml = sourceFile != null ? $@"<img border=""0"" src=""file://{sourceFile}"" width=""{ScaleHelper.ScaleValue(128, dpi)}px""/>" : string.Empty;

                // if the input description does not start with the magic characters <!--html--> then the text is NOT looked upon as html and then the description is wrapped in a p element where \r\n is blindly replaced by html line breaks, otherwise the text is used as the is, which is definitely html since it cannot be any other when starting with <!--html-->

                string description = template.Description;
                // Descriptions starting with this marker are inserted as HTML unchanged. Other
                // text is wrapped in a paragraph with line breaks turned into <br/>. Only the
                // template name is HTML-encoded.
                if (!description.StartsWith(@"<!--html-->")) 
                    description = "<p>" + description.Replace(Environment.NewLine, "<br/>");

                htmlDoc = string.Format("<html>\r\n<head>\r\n" +
                          "{0}" +
                          "</head>\r\n" +
                          "<body>\r\n" +
                          "<h1>{1}</h1>\r\n" +
                          "{2}\r\n" +
                          "{3}\r\n" +
                          "</body>\r\n" +
                          "</html>", header, WebUtility.HtmlEncode(template.Name), imageHtml, description);
            }
            // AllowNavigation is false and DocumentText loads by navigating. Once a document
            // exists, its content is replaced by writing into it instead.
            if (null != webBrowserPreview.Document)
            {
                webBrowserPreview.Document.OpenNew(true);
                webBrowserPreview.Document.Write(htmlDoc);
            }
            else
                webBrowserPreview.DocumentText = htmlDoc;
        }
        private NewModelArgs SetupModelArgsFromTemplate(Template template, int counter)
        {
            if (template != null)
            {
                NewModelArgs args = new NewModelArgs();
                args.Location = m_LocationComboBox.Text;
                // Unless the user typed a name, the counter is appended to the default:
                // DefaultName "Model" with counter 3 gives "Model3".
                if (m_ModelNameOverridden == true)
                    args.Name = m_NameTextBox.Text;
                else
                    args.Name = template.DefaultName + counter;
                // The binder name follows the model name until the user edits it.
                if (m_BinderNameOverridden == true)
                    args.BinderName = m_BinderNameTextBox.Text;
                else
                    args.BinderName = args.Name;
                args.CreateBinderFolder = !BinderExists && m_CreateBinderCheckBox.Checked;
                args.Template = template;
                return args;
            }
            throw new ArgumentNullException("template");
        }

        private NewModelArgs SetupModelArgsForBinder(int counter)
        {
            NewModelArgs args = new NewModelArgs();
            args.Location = m_LocationComboBox.Text;
            if (m_BinderNameOverridden == true)
                args.BinderName = m_BinderNameTextBox.Text;
            else
                args.BinderName = Cyvovo.Novapoint.Properties.Resources.DefaultBinderName + counter;
            args.CreateBinderFolder = !BinderExists && m_CreateBinderCheckBox.Checked;
            return args;
        }

        private void DisplayBinderName()
        {
            int counter = 1;
            NewModelArgs args = SetupModelArgsForBinder(counter);
            // Counts up from 1 until the validator stops reporting ModelAlreadyExists: with
            // Binder1 taken, Binder2 is offered. Other validation results end the loop at once. An
            // overridden name is never probed.
            while ((m_BinderNameOverridden == false) &&
                   (m_ModelValidation(args) == ModelValidationResult.ModelAlreadyExists))
            {
                args = SetupModelArgsForBinder(++counter);
            }
                
            // Suppresses ModelControls_Changed so this write is not taken as a user override and
            // does not re-run suggestion.
            m_Updating = true;
            // When overridden, args.BinderName is already the box's own text, so the write changes
            // nothing.
            if (!BinderExists || !m_BinderNameOverridden)
                m_BinderNameTextBox.Text = args.BinderName;
            m_Updating = false;
        }
        private void DisplayModelAndBinderName(Template template)
        {
            if (template == null)
                return;
            // Nothing is suggested once the user has edited both names.
            if ((m_ModelNameOverridden == false) ||
                (m_BinderNameOverridden == false))
            {
                int counter = 1;
                NewModelArgs args = SetupModelArgsFromTemplate(template, counter);
                // Only the model name decides the counter. The binder name is not probed on its
                // own when it differs.
                while ((m_ModelNameOverridden == false) && 
                        (m_ModelValidation(args) == ModelValidationResult.ModelAlreadyExists) )
                {
                    args = SetupModelArgsFromTemplate(template, ++counter);
                }
                
                m_Updating = true;
                if (!m_ModelNameOverridden)
                    m_NameTextBox.Text = args.Name;
                if (!BinderExists || !m_BinderNameOverridden)
                    m_BinderNameTextBox.Text = args.BinderName;
                m_Updating = false;
            }
        }
        
        private void DisplayTemplateBinderName(Template template)
        {
            if (template == null)
                return;
            if (m_BinderNameOverridden == false)
            {
                m_BinderNameTextBox.Text = template.DefaultName;
            }
        }


        private void SetSelectedTemplate(Template template)
        {
            // The preview and OK state are rebuilt only when the template changes. Enabling the
            // name fields always follows whether a template is set.
            if (template != m_SelectedTemplate)
            {
                m_SelectedTemplate = template;
                DisplayTemplateInformation(template);
                UpdateOkButton();
            }
            bool enabled = template != null;
            m_NameInfoTableLayoutPanel.Enabled = enabled;
        }

        private void splitContainerTemplates_Paint(object sender, PaintEventArgs e)
        {
        }

        private void listViewTemplates_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Deselection also raises this event with no selected items. It is ignored, so the
            // last template stays selected.
            if (listViewTemplates.SelectedItems.Count == 1)
            {
                Template template = listViewTemplates.SelectedItems[0].Tag as Template;
                SetSelectedTemplate(template);
            }
        }

        private void listViewTemplates_DoubleClick(object sender, EventArgs e)
        {
            // A double-click acts like OK, but only when the inputs already allow it.
            if (m_OkButton.Enabled)
                m_OkButton.PerformClick();
        }

        private ContextType StartupContext { get { return m_StartupContext; } }

        private void m_CrsLocationComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateOkButton();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NewModelForm));
            listViewTemplates = new System.Windows.Forms.ListView();
            imageListThumbs = new System.Windows.Forms.ImageList(components);
            webBrowserPreview = new System.Windows.Forms.WebBrowser();
            m_NameInfoTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            m_BinderNameTextBox = new System.Windows.Forms.TextBox();
            m_CreateBinderCheckBox = new System.Windows.Forms.CheckBox();
            m_LocationComboBox = new System.Windows.Forms.ComboBox();
            m_BrowseLocationButton = new System.Windows.Forms.Button();
            m_NameTextBox = new System.Windows.Forms.TextBox();
            m_NameLabel = new System.Windows.Forms.Label();
            m_LocationLabel = new System.Windows.Forms.Label();
            m_BinderNameLabel = new System.Windows.Forms.Label();
            m_CancelButton = new System.Windows.Forms.Button();
            m_OkButton = new System.Windows.Forms.Button();
            panel1 = new System.Windows.Forms.Panel();
            panel2 = new System.Windows.Forms.Panel();
            m_NameInfoTableLayoutPanel.SuspendLayout();
            panel1.SuspendLayout();
            panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // listViewTemplates
            // 
            resources.ApplyResources(listViewTemplates, "listViewTemplates");
            listViewTemplates.BackColor = System.Drawing.SystemColors.ControlLightLight;
            listViewTemplates.BorderStyle = System.Windows.Forms.BorderStyle.None;
            listViewTemplates.Groups.AddRange(new System.Windows.Forms.ListViewGroup[] {
                (System.Windows.Forms.ListViewGroup)resources.GetObject("listViewTemplates.Groups")});
            listViewTemplates.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            listViewTemplates.HideSelection = false;
            listViewTemplates.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
                (System.Windows.Forms.ListViewItem)resources.GetObject("listViewTemplates.Items"),
                (System.Windows.Forms.ListViewItem)resources.GetObject("listViewTemplates.Items1")});
            listViewTemplates.LargeImageList = imageListThumbs;
            listViewTemplates.MultiSelect = false;
            listViewTemplates.Name = "listViewTemplates";
            listViewTemplates.UseCompatibleStateImageBehavior = false;
            listViewTemplates.SelectedIndexChanged += new System.EventHandler(listViewTemplates_SelectedIndexChanged);
            listViewTemplates.DoubleClick += new System.EventHandler(listViewTemplates_DoubleClick);
            // 
            // imageListThumbs
            // 
            imageListThumbs.ImageStream = (System.Windows.Forms.ImageListStreamer)resources.GetObject("imageListThumbs.ImageStream");
            imageListThumbs.TransparentColor = System.Drawing.Color.Transparent;
            imageListThumbs.Images.SetKeyName(0, "ProjectTemplate_DefaultThumb_64.png");
            // 
            // webBrowserPreview
            // 
            webBrowserPreview.AllowNavigation = false;
            webBrowserPreview.AllowWebBrowserDrop = false;
            resources.ApplyResources(webBrowserPreview, "webBrowserPreview");
            webBrowserPreview.IsWebBrowserContextMenuEnabled = false;
            webBrowserPreview.Name = "webBrowserPreview";
            webBrowserPreview.ScrollBarsEnabled = false;
            webBrowserPreview.TabStop = false;
            // 
            // m_NameInfoTableLayoutPanel
            // 
            resources.ApplyResources(m_NameInfoTableLayoutPanel, "m_NameInfoTableLayoutPanel");
            m_NameInfoTableLayoutPanel.Controls.Add(m_BinderNameTextBox, 1, 2);
            m_NameInfoTableLayoutPanel.Controls.Add(m_CreateBinderCheckBox, 2, 2);
            m_NameInfoTableLayoutPanel.Controls.Add(m_LocationComboBox, 1, 1);
            m_NameInfoTableLayoutPanel.Controls.Add(m_BrowseLocationButton, 2, 1);
            m_NameInfoTableLayoutPanel.Controls.Add(m_NameTextBox, 1, 0);
            m_NameInfoTableLayoutPanel.Controls.Add(m_NameLabel, 0, 0);
            m_NameInfoTableLayoutPanel.Controls.Add(m_LocationLabel, 0, 1);
            m_NameInfoTableLayoutPanel.Controls.Add(m_BinderNameLabel, 0, 2);
            m_NameInfoTableLayoutPanel.Name = "m_NameInfoTableLayoutPanel";
            // 
            // m_BinderNameTextBox
            // 
            resources.ApplyResources(m_BinderNameTextBox, "m_BinderNameTextBox");
            m_BinderNameTextBox.Name = "m_BinderNameTextBox";
            // 
            // m_CreateBinderCheckBox
            // 
            resources.ApplyResources(m_CreateBinderCheckBox, "m_CreateBinderCheckBox");
            m_CreateBinderCheckBox.Name = "m_CreateBinderCheckBox";
            m_CreateBinderCheckBox.UseVisualStyleBackColor = true;
            // 
            // m_LocationComboBox
            // 
            resources.ApplyResources(m_LocationComboBox, "m_LocationComboBox");
            m_LocationComboBox.FormattingEnabled = true;
            m_LocationComboBox.Name = "m_LocationComboBox";
            m_LocationComboBox.TextChanged += new System.EventHandler(ModelControls_Changed);
            // 
            // m_BrowseLocationButton
            // 
            resources.ApplyResources(m_BrowseLocationButton, "m_BrowseLocationButton");
            m_BrowseLocationButton.Name = "m_BrowseLocationButton";
            m_BrowseLocationButton.UseVisualStyleBackColor = true;
            m_BrowseLocationButton.Click += new System.EventHandler(m_BrowseLocationButton_Click);
            // 
            // m_NameTextBox
            // 
            resources.ApplyResources(m_NameTextBox, "m_NameTextBox");
            m_NameTextBox.Name = "m_NameTextBox";
            m_NameTextBox.TextChanged += new System.EventHandler(ModelControls_Changed);
            // 
            // m_NameLabel
            // 
            resources.ApplyResources(m_NameLabel, "m_NameLabel");
            m_NameLabel.Name = "m_NameLabel";
            // 
            // m_LocationLabel
            // 
            resources.ApplyResources(m_LocationLabel, "m_LocationLabel");
            m_LocationLabel.Name = "m_LocationLabel";
            // 
            // m_BinderNameLabel
            // 
            resources.ApplyResources(m_BinderNameLabel, "m_BinderNameLabel");
            m_BinderNameLabel.Name = "m_BinderNameLabel";
            // 
            // m_CancelButton
            // 
            resources.ApplyResources(m_CancelButton, "m_CancelButton");
            m_CancelButton.BackColor = System.Drawing.SystemColors.Control;
            m_CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            m_CancelButton.Name = "m_CancelButton";
            m_CancelButton.UseVisualStyleBackColor = false;
            // 
            // m_OkButton
            // 
            resources.ApplyResources(m_OkButton, "m_OkButton");
            m_OkButton.BackColor = System.Drawing.SystemColors.Control;
            m_OkButton.Name = "m_OkButton";
            m_OkButton.UseVisualStyleBackColor = false;
            m_OkButton.Click += new System.EventHandler(OkButton_Click);
            // 
            // panel1
            // 
            panel1.BackColor = System.Drawing.SystemColors.Control;
            panel1.Controls.Add(webBrowserPreview);
            panel1.Controls.Add(listViewTemplates);
            panel1.Controls.Add(m_NameInfoTableLayoutPanel);
            panel1.Controls.Add(panel2);
            resources.ApplyResources(panel1, "panel1");
            panel1.Name = "panel1";
            // 
            // panel2
            // 
            resources.ApplyResources(panel2, "panel2");
            panel2.Controls.Add(m_OkButton);
            panel2.Controls.Add(m_CancelButton);
            panel2.Name = "panel2";
            // 
            // NewModelForm
            // 
            this.AcceptButton = m_OkButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.CancelButton = m_CancelButton;
            this.Controls.Add(panel1);
            this.Name = "NewModelForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.Load += new System.EventHandler(NewModelForm_Load);
            m_NameInfoTableLayoutPanel.ResumeLayout(false);
            m_NameInfoTableLayoutPanel.PerformLayout();
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            panel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
