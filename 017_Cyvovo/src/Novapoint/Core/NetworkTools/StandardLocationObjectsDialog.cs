/*
 * A modal dialog where the user picks a location feature category from a classification tree and
 * confirms creating a single feature. The constructor builds a tree limited to the config's
 * location feature category ids, loads it, and listens for selection changes. The selection
 * decides whether the single-create button is enabled. After an OK result, the caller reads
 * CreateFeatureSelection and GetSelectedNode.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Cyvovo.Novapoint.Tools;


namespace Cyvovo.Novapoint.Core.NetworkTools
{
    public class StandardLocationObjectsDialog : Form
    {
        public enum CreateFeatureSelectionEnum
        {
            None,
            Single,
            Multiple
        }

        protected ClassificationStructureControl m_CSControl;
        /// <summary>
        /// Stays None unless the single-create button is clicked, so callers should check it
        /// together with the dialog result.
        /// </summary>
        public CreateFeatureSelectionEnum CreateFeatureSelection;

        private IContainer components;
        private Panel m_CSContainter;
        private Button m_CSFButton;
        private Button m_CMFButton;
        private Button m_Cancel;

        public ClassificationConfig Config
        {
            get { return m_Config; }
            set { m_Config = value; }
        }

        protected ClassificationConfig m_Config;
        /// <summary>
        /// config must not be null, because its LocationFeatureWithStructCats is read here to build
        /// the tree.
        /// </summary>
        public StandardLocationObjectsDialog(ClassificationConfig config)
        {
            InitializeComponent();

            m_Config = config;

            // Add just location features for selection
            m_CSControl = new ClassificationStructureControl(false, m_Config.LocationFeatureWithStructCats.Select(x => x.CategoryId));
            m_CSControl.Dock = DockStyle.Fill;
            m_CSContainter.Controls.Add(m_CSControl);
            m_CSControl.LoadClassification();
            m_CSControl.OnSelectionChanged += OnSelectionChanged;
        }

        private void OnCancel(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        private void OnCreateSingleFeature(object sender, EventArgs e)
        {
            // Assigning DialogResult closes the modal form and returns OK to the caller.
            CreateFeatureSelection = CreateFeatureSelectionEnum.Single;
            DialogResult = DialogResult.OK;
        }

        private void OnCreateMultipleFeature(object sender, EventArgs e)
        {

        }

        private void OnSelectionChanged(object sender, EventArgs e)
        {
            var selected = m_CSControl.SelectedClassificationNode;
            if (selected == null)
            {
                m_CSFButton.Enabled = false;
                return;
            }
            // An entry with CategoryId 5 and CodeRunningNumberAttrTypeId 0 keeps the button
            // disabled for category 5; the button is enabled only if some entry for that category
            // has a nonzero attribute id.
            bool enable = m_Config.LocationFeatureWithStructCats.Any(x => x.CodeRunningNumberAttrTypeId != 0 && x.CategoryId == selected.categoryIdentifier);
            m_CSFButton.Enabled = enable;
        }

        /// <summary>
        /// Returns null when no node is selected.
        /// </summary>
        public GenericClassificationNode GetSelectedNode()
        {
            return m_CSControl.SelectedClassificationNode;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Enter triggers the single-create button and Escape triggers cancel; layout and text come
        /// from the form's resources.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(StandardLocationObjectsDialog));
            m_CSContainter = new Panel();
            m_CSFButton = new Button();
            m_CMFButton = new Button();
            m_Cancel = new Button();
            SuspendLayout();
            // 
            // m_CSContainter
            // 
            resources.ApplyResources(m_CSContainter, "m_CSContainter");
            m_CSContainter.Name = "m_CSContainter";
            // 
            // m_CSFButton
            // 
            resources.ApplyResources(m_CSFButton, "m_CSFButton");
            m_CSFButton.Name = "m_CSFButton";
            m_CSFButton.UseVisualStyleBackColor = true;
            m_CSFButton.Click += OnCreateSingleFeature;
            // 
            // m_CMFButton
            // 
            resources.ApplyResources(m_CMFButton, "m_CMFButton");
            m_CMFButton.Name = "m_CMFButton";
            m_CMFButton.UseVisualStyleBackColor = true;
            m_CMFButton.Click += OnCreateMultipleFeature;
            // 
            // m_Cancel
            // 
            m_Cancel.DialogResult = DialogResult.Cancel;
            resources.ApplyResources(m_Cancel, "m_Cancel");
            m_Cancel.Name = "m_Cancel";
            m_Cancel.UseVisualStyleBackColor = true;
            m_Cancel.Click += OnCancel;
            // 
            // StandardLocationObjectsDialog
            // 
            AcceptButton = m_CSFButton;
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = m_Cancel;
            Controls.Add(m_Cancel);
            Controls.Add(m_CSFButton);
            Controls.Add(m_CSContainter);
            Controls.Add(m_CMFButton);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "StandardLocationObjectsDialog";
            ShowIcon = false;
            ShowInTaskbar = false;
            ResumeLayout(false);
        }
    }
}
