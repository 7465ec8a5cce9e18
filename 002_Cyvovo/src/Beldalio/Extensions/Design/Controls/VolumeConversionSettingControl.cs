/*
 * Offers two ways to edit volume conversion settings: a simplified form and a full conversion-file
 * editor. InitialSetting stores the entities, feature set and model, and ConversionOptions
 * supplies the conversion file names. The full-editor button starts disabled. The
 * ConversionOptions setter or an OK close of the simplified form enables it, and read-only mode or
 * a failed file check disables it. m_IsEditedByFullEditor records a successful full edit so the
 * simplified editor can warn before overwriting it. GetConversions returns the simplified form's
 * result only if that form closed with OK.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Cyvovo.Beldalio.Extensions.Design.Misc;
using Cyvovo.Beldalio.Extensions.Design.Properties;
using Resources = Cyvovo.Novapoint.Extensions.Design.Properties.Resources;
using Cyvovo.Beldalio.Core.IO.ConversionFileUI;
using Cyvovo.Beldalio.Core.IO;
using Cyvovo.Beldalio.Core;
using Cyvovo.Beldalio.Extensions.Design.Tools;
using Cyvovo.Novapoint.Extensions.Design.Tools;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Extensions.Design.Controls;
using Cyvovo.Novapoint.Extensions.Design.Misc;

namespace Cyvovo.Beldalio.Extensions.Design.Controls
{
    public partial class VolumeConversionSettingControl : UserControl
    {
        /// <summary>
        /// Holds the most recent simplified form so its DialogResult and entities can be read after
        /// it closes.
        /// </summary>
        VolumeSimplifyConversionForm m_VolumeSimplifyConversionForm;
        Dictionary<string, VolumeConversionEntity> m_Entities;
        QuadriFeatureSet m_FeatureSet;
        bool m_IsReadOnly;
        DisplayBy m_DisplayBy;
        /// <summary>
        /// Set when the full editor dialog reports success; cleared when the simplified form closes
        /// with OK.
        /// </summary>
        bool m_IsEditedByFullEditor;
        ConversionFileToolOptions m_ConversionOptions;
        QuadriModel m_Model;

        #region Constructors
        public VolumeConversionSettingControl()
        {
            InitializeComponent();

            SimplifyConversionButton.Text = Resources.VolumeToolConversionSettingSimplifyEditorButtonCaption;
            SimplifyConversionButton.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            FullConversionEditorButton.Text = Resources.VolumeToolConversionSettingFullEditorButtonCaption;
            FullConversionEditorButton.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

            SimplifyConversionButton.Image = Resources.NewFile;
            SimplifyConversionButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            FullConversionEditorButton.Image = Resources.Conversion_Rule_Editor_32;
            FullConversionEditorButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;

            SimplifyLabel.Text = Resources.VolumeToolConversionSettingSimplifyEditorLabel;
            FullLabel.Text = Resources.VolumeToolConversionSettingFullEditorLabel;

            SimplifyDescriptionLabel.Text = Resources.VolumeToolConversionSettingSimplifyEditorDescriptionLabel;
            FullDescriptionLabel.Text = Resources.VolumeToolConversionSettingFullEditorDescriptionLabel;

            m_IsEditedByFullEditor = false;
            // Stays disabled until ConversionOptions is assigned or the simplified form closes
            // with OK.
            FullConversionEditorButton.Enabled = false;

            SimplifyConversionButton.Click += new EventHandler(SimplifyConversionButon_Cliked);
            FullConversionEditorButton.Click += new EventHandler(FullConVersionEditorButton_Cliked);
        }

        /// <summary>
        /// Accepting simplified edits makes them current, so the full-editor flag is cleared and
        /// the full editor becomes available.
        /// </summary>
        private void SimplifyConversionForm_Closed(object sender, EventArgs e)
        {
            if (m_VolumeSimplifyConversionForm.DialogResult == DialogResult.OK)
            {
                m_IsEditedByFullEditor = false;
                FullConversionEditorButton.Enabled = true;
            }
        }
        #endregion

        #region Methods
        public DisplayBy GridDisplayBy
        {
            get
            {
                return m_DisplayBy;
            }
        }

        /// <summary>
        /// featureSet must be non-null because its Model is read here. The ConversionOptions setter
        /// enables the full-editor button without checking read-only mode. Calling InitialSetting
        /// after it lets read-only mode or the file check disable the button again.
        /// </summary>
        public void InitialSetting(Dictionary<string, VolumeConversionEntity> entities, QuadriFeatureSet featureSet, bool isReadOnly, DisplayBy displayBy)
        {
            m_Entities = entities;
            m_DisplayBy = displayBy;
            m_IsReadOnly = isReadOnly;
            m_FeatureSet = featureSet;
            m_Model = featureSet.Model;

            if (m_IsReadOnly)
                FullConversionEditorButton.Enabled = false;
            else
                VerifyConversionFileOption();
        }

        /// <summary>
        /// Disables the full editor when no editable conversion file name is returned or the lookup
        /// throws. Otherwise the button's state is left as it was.
        /// </summary>
        private void VerifyConversionFileOption()
        {
            string fileName = "";
            try
            {
                fileName = m_ConversionOptions.GetEditableConversionFileToMakeResult();
                if (string.IsNullOrEmpty(fileName))
                {
                    FullConversionEditorButton.Enabled = false;
                    return;
                }
            }
            catch (Exception ex)
            {
                FullConversionEditorButton.Enabled = false;
                string message = ex.Message;
            }
        }
        #endregion

        #region EventHandlers
        /// <summary>
        /// Resolves the file to edit. If the editable-name lookup throws, it falls back to
        /// ConversionFileToMakeResult. If the file's properties are not set, it first generates the
        /// conversion with CreateConversion. The flag is set only when the editor dialog returns
        /// true.
        /// </summary>
        private void FullConVersionEditorButton_Cliked(object sender, EventArgs e)
        {
            if (m_ConversionOptions == null)
            {
                MessageBox.Show(Resources.VolumeToolConversionSettingNoExistingConversionFileMessage, Resources.VolumeToolConversionSettingNoExistingConversionFileCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            string fileName = "";
            try
            {
                fileName = m_ConversionOptions.GetEditableConversionFileToMakeResult();
                if (string.IsNullOrEmpty(fileName))
                {
                    MessageBox.Show(Resources.VolumeToolConversionSettingNoExistingConversionFileMessage, Resources.VolumeToolConversionSettingNoExistingConversionFileCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }
            catch (Exception ex)
            {
                fileName = m_ConversionOptions.ConversionFileToMakeResult;
                string message = ex.Message;
            }

            ConversionFileInfo fileInfo = new ConversionFileInfo(fileName);
            if (!fileInfo.IsPropertiesSet)
            {
                //conversion files should be created automatically;
                CreateConversion();
            }
            //// construct the conversion editor

            ConversionFileEdit conversionEdit = new ConversionFileEdit();
            if (conversionEdit.ShowEditorDialog(fileName))
                m_IsEditedByFullEditor = true;
        }

        /// <summary>
        /// Builds a source catalog and a target catalog from one meta model of the current model.
        /// It writes a conversion set for the stored entities to ConversionFileToMakeResult,
        /// passing the two catalog ids as strings. It needs InitialSetting and ConversionOptions to
        /// have been set.
        /// </summary>
        public void CreateConversion()
        {
            string owner = m_Model.Project.FeatureCatalogue.Owner;
            string producer = m_Model.Project.FeatureCatalogue.Producer;
            int id = m_Model.Project.FeatureCatalogue.PersistentId;
            QuadriMetaModel metaModel = new QuadriMetaModel(m_Model);
            FeatureCatalog SourceCatalog = new FeatureCatalog(metaModel);
            FeatureCatalog TargetCatalog = new FeatureCatalog(metaModel);

            VolumeConversionSetCreator vcreator = new VolumeConversionSetCreator();
            vcreator.Create(m_ConversionOptions.ConversionFileToMakeResult, m_Model, m_Entities, SourceCatalog.FeatureCatalogId.ToString(),
                TargetCatalog.FeatureCatalogId.ToString()
                );
        }

        private void SimplifyConversionButon_Cliked(object sender, EventArgs e)
        {
            if (m_IsEditedByFullEditor)
            {
                // The default button is No, so pressing Enter keeps the full editor's changes.
                if (MessageBox.Show(Resources.VolumeToolConversionSettingEditedByFullConversionWarningMessage, Resources.VolumeToolConversionSettingEditedByFullConversionWarningCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.No)
                    return;
            }

            // A fresh form is created on every click, so GetConversions always reads the latest
            // one.
            m_VolumeSimplifyConversionForm = new VolumeSimplifyConversionForm();
            m_VolumeSimplifyConversionForm.InitialForm(m_Entities, m_FeatureSet, m_IsReadOnly, m_DisplayBy, m_ConversionOptions.ConversionFileToMakeResult);   
            m_VolumeSimplifyConversionForm.Closed -= new EventHandler(SimplifyConversionForm_Closed);
            m_VolumeSimplifyConversionForm.Closed += new EventHandler(SimplifyConversionForm_Closed);

            // The form is shown modeless; results are picked up later through the Closed handler
            // and GetConversions.
            m_VolumeSimplifyConversionForm.Show();
        }

        /// <summary>
        /// On an OK result it also copies the form's display mode into m_DisplayBy, so
        /// GridDisplayBy matches the returned entities.
        /// </summary>
        public Dictionary<string, VolumeConversionEntity> GetConversions()
        {
            if (m_VolumeSimplifyConversionForm == null || m_VolumeSimplifyConversionForm.DialogResult != DialogResult.OK)
                return m_Entities;
            else
            {
                m_DisplayBy = m_VolumeSimplifyConversionForm.GridDisplayBy;
                return m_VolumeSimplifyConversionForm.VolumeConversionEntities;
            }
        }
        #endregion

        #region Properties
        public ConversionFileToolOptions ConversionOptions
        {
            get
            {
                return m_ConversionOptions;
            }
            set
            {
                // A null assignment is ignored, which keeps the previous options and button state.
                if (value != null)
                {
                    m_ConversionOptions = value;
                    FullConversionEditorButton.Enabled = true;
                }
            }
        }

        public bool IsEditedByFullEditor
        {
            get
            {
                return m_IsEditedByFullEditor;
            }
        }
        #endregion

        /// <summary>
        /// Empty handlers; the designer wires this one to the label's Click, the Load one to Load
        /// and the table one to Paint.
        /// </summary>
        private void SimplifyLabel_Click(object sender, EventArgs e)
        {

        }

        private void ConversionLayout_Paint(object sender, PaintEventArgs e)
        {

        }

        private void VolumeConversionSettingControl_Load(object sender, EventArgs e)
        {

        }

        private void tableLayoutPanel1_Paint(object sender, PaintEventArgs e)
        {

        }
    }
}
