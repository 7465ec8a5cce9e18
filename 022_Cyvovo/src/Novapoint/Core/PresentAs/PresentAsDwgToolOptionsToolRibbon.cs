using System;
using System.Windows.Forms;

using Cyvovo.Core.Tools;

namespace Cyvovo.Novapoint.Core.PresentAs
{
    using RibbonToolOptionsControl = Cyvovo.Core.UI.RibbonToolOptionsControl;
    /// <summary>
    /// Windows Control used as Tool Options for the DWG tool.
    /// </summary>
    public class PresentAsDwgToolOptionsToolRibbon : RibbonToolOptionsControl
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public PresentAsDwgToolOptionsToolRibbon()
        {
            // initialize members
            m_isUpdating = true; // to avoid unnecessary updating with the call to UpdateUI during construction

            // add ribbon components
            this.RibbonChunkItem = new Cyvovo.Core.UI.UiRibbonChunk("Present as DWG Options");

            Cyvovo.Core.UI.UiStripLayout grpLayout = new Cyvovo.Core.UI.UiStripLayout();
            grpLayout.LayoutDirection = Cyvovo.Core.UI.UiLayoutDirection.LeftToRight;
            this.RibbonChunkItem.RibbonChunkItems.Add(grpLayout);

            // add column 1 strip
            Cyvovo.Core.UI.UiStripLayout stackVert1 = new Cyvovo.Core.UI.UiStripLayout();
            stackVert1.LayoutDirection = Cyvovo.Core.UI.UiLayoutDirection.TopToBottom;
            grpLayout.RibbonChunkItems.Add(stackVert1);

            // add use global color checkbox to stack 1
            m_useGlobalColor = new Cyvovo.Core.UI.UiRibbonCheckbox("Use Global Color");
            m_useGlobalColor.Changed += new EventHandler<Cyvovo.Core.Actions.ActionChangedEventArgs>(OnUseGlobalColorClick);
            stackVert1.RibbonChunkItems.Add(m_useGlobalColor);

            m_colorBtn = new Cyvovo.Core.UI.UiRibbonButton("Global Color");
            m_colorBtn.Clicked += new EventHandler(OnGlobalColorClick);
            // The button has no image until UpdateUI draws the colour swatch, which happens when
            // the tool is activated or options are set.
            m_colorBtn.Image = null;
            stackVert1.RibbonChunkItems.Add(m_colorBtn);

            // second column
            Cyvovo.Core.UI.UiStripLayout stackVert2 = new Cyvovo.Core.UI.UiStripLayout();
            stackVert2.LayoutDirection = Cyvovo.Core.UI.UiLayoutDirection.TopToBottom;

            // The column is added to the row before it is filled. Its items still appear in order,
            // top to bottom, because of the layout direction.
            grpLayout.RibbonChunkItems.Add(stackVert2);
            m_drawIn3D = new Cyvovo.Core.UI.UiRibbonCheckbox("Draw In 3D");
            m_drawIn3D.Changed += new EventHandler<Cyvovo.Core.Actions.ActionChangedEventArgs>(OnDrawIn3DClick);
            stackVert2.RibbonChunkItems.Add(m_drawIn3D);

            m_useByLayerColor = new Cyvovo.Core.UI.UiRibbonCheckbox("Use By Layer Color");
            m_useByLayerColor.Changed += new EventHandler<Cyvovo.Core.Actions.ActionChangedEventArgs>(OnUseByLayerColorClick);
            stackVert2.RibbonChunkItems.Add(m_useByLayerColor);

            // file name column
            Cyvovo.Core.UI.UiStripLayout stackVert3 = new Cyvovo.Core.UI.UiStripLayout();
            stackVert3.LayoutDirection = Cyvovo.Core.UI.UiLayoutDirection.TopToBottom;
            grpLayout.RibbonChunkItems.Add(stackVert3);

            Cyvovo.Core.UI.UiRibbonLabel fileLbl = new Cyvovo.Core.UI.UiRibbonLabel("DWG file:");
            stackVert3.RibbonChunkItems.Add(fileLbl);

            Cyvovo.Core.UI.UiStripLayout grpLayout2 = new Cyvovo.Core.UI.UiStripLayout();
            grpLayout2.LayoutDirection = Cyvovo.Core.UI.UiLayoutDirection.LeftToRight;

            stackVert3.RibbonChunkItems.Add(grpLayout2);
            m_fileName = new Cyvovo.Core.UI.UiRibbonWindowsCombobox();
            // A fixed width leaves room for long file paths in the ribbon.
            m_fileName.Width = 200;
            m_fileName.TextContentRelation = Cyvovo.Core.UI.UiTextContentRelation.ImageAboveText;
            grpLayout2.RibbonChunkItems.Add(m_fileName);
            Cyvovo.Core.UI.UiRibbonButton fileWizardButton = new Cyvovo.Core.UI.UiRibbonButton(">>");
            fileWizardButton.Clicked += new EventHandler(OnFileWizardClick);
            grpLayout2.RibbonChunkItems.Add(fileWizardButton);

            // allow updating
            m_isUpdating = false;
        }

        #region Properties
        /// <summary>
        /// Specify Options in the PresentAsDwgToolOptions form
        /// </summary>
        /// <value>The tool options.</value>
        public PresentAsDwgToolOptions Options { get { return base.Options as PresentAsDwgToolOptions; } }

        /// <summary>
        /// Gets the type which holds tool options for this tool.
        /// </summary>
        /// <value>The tool options.</value>
        public override Type ToolOptionsType => typeof(PresentAsDwgToolOptions);
        #endregion

        /// <summary>
        /// To handle when the parent tool is activated.
        /// </summary>
        public override void OnToolActivated()
        {
            // The base call runs first so that Options is available before UpdateUI reads from it.
            base.OnToolActivated();
            UpdateUI();
        }

        /// <summary>
        /// Updates the user interface.
        /// </summary>
        protected void UpdateUI()
        {
            // The flag stops re-entry. Setting the checkboxes below raises their Changed events,
            // and the handlers skip their work while it is true, so loading the UI never writes
            // back into the options.
            if (!m_isUpdating)
            {
                // This must be set before any control is touched. If it were not, each Checked
                // assignment would copy a half-loaded state back into the options.
                m_isUpdating = true;

                // update view options
                m_useGlobalColor.Checked = Options.Options.UseGlobalColor;
                m_useByLayerColor.Checked = Options.Options.UseByLayerColor;
                m_drawIn3D.Checked = Options.Options.DrawIn3D;

                // and filename
                m_fileName.WindowsCombobox.Text = Options.FileName;

                // create a color image
                System.Drawing.Bitmap colorImage = new System.Drawing.Bitmap(16, 15);
                using (System.Drawing.Graphics graph = System.Drawing.Graphics.FromImage(colorImage))
                {
                    System.Drawing.Color color = Options.Options.GlobalColor;
                    // The swatch fills the whole 16 by 15 bitmap, so the button shows a solid
                    // block of the chosen colour.
                    graph.FillRectangle(new System.Drawing.SolidBrush(color), 0, 0, 16, 15);
                }
                m_colorBtn.Image = colorImage;
                // By-layer colour and the global colour button are exclusive. The checkbox is only
                // editable when the global colour is off, and the button only when it is on.
                m_useByLayerColor.Enabled = !m_useGlobalColor.Checked;
                m_colorBtn.Enabled = m_useGlobalColor.Checked;

                // Cleared here so that later user clicks are stored in the options again.
                m_isUpdating = false;

            }
        }

        /// <summary>
        /// Called when the Tool Options have been set.
        /// </summary>
        /// <param name="options">The tool options.</param>
        protected override void OnOptionsSet(ToolOptions options)
        {
            // The base class attaches the new options first, and only then does UpdateUI read the
            // new values into the controls.
            base.OnOptionsSet(options);
            UpdateUI();
        }

        /// <summary>
        /// Called when the tool options have changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        protected override void Options_Changed(object sender, EventArgs e)
        {
            // Any outside change to the options is copied back into the controls. The m_isUpdating
            // guard keeps the handlers from echoing it back.
            base.Options_Changed(sender, e);
            UpdateUI();
        }

        #region Events
        /// <summary>
        /// Called when the Use Global Color checkbox is clicked.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        protected void OnUseGlobalColorClick(object sender, Cyvovo.Core.Actions.ActionChangedEventArgs e)
        {
            // This skips programmatic changes made by UpdateUI, so only a real user click is
            // stored.
            if (!m_isUpdating)
            {
                // The option is stored first. If this raises Options_Changed, UpdateUI reloads
                // from the new value rather than the old one.
                Options.Options.UseGlobalColor = m_useGlobalColor.Checked;
                // This keeps the same enabling rule as UpdateUI, so the two controls never
                // disagree with the global colour setting.
                m_useByLayerColor.Enabled = !m_useGlobalColor.Checked;
                m_colorBtn.Enabled = m_useGlobalColor.Checked;
            }
        }

        /// <summary>
        /// Called when the Global Color button is clicked.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        protected void OnGlobalColorClick(object sender, EventArgs e)
        {
            System.Windows.Forms.ColorDialog colorDialog = new System.Windows.Forms.ColorDialog();
            System.Drawing.Color color = Options.Options.GlobalColor;
            colorDialog.Color = color;
            // The dialog is owned by the main form so that it stays modal over the application
            // window.
            if (colorDialog.ShowDialog(Cyvovo.Core.Application.ApplicationBase.Instance.MainForm) ==
                System.Windows.Forms.DialogResult.OK)
            {
                // Swapping the image between BeginUpdate and EndUpdate lets the button repaint
                // once, after the new swatch is in place.
                m_colorBtn.BeginUpdate();
                color = colorDialog.Color;
                // The colour is written to the options only when the dialog returns OK. Cancelling
                // leaves both the option and the swatch unchanged.
                Options.Options.GlobalColor = color;
                // create a color image
                System.Drawing.Bitmap colorImage = new System.Drawing.Bitmap(16, 15);
                using (System.Drawing.Graphics graph = System.Drawing.Graphics.FromImage(colorImage))
                {
                    color = colorDialog.Color;
                    graph.FillRectangle(new System.Drawing.SolidBrush(color), 0, 0, 16, 15);
                }
                m_colorBtn.Image = colorImage;
                m_colorBtn.EndUpdate();
            }
        }

        /// <summary>
        /// Called when the Draw In 3D checkbox is clicked.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        protected void OnDrawIn3DClick(object sender, Cyvovo.Core.Actions.ActionChangedEventArgs e)
        {
            if (!m_isUpdating)
            {
                Options.Options.DrawIn3D = m_drawIn3D.Checked;
            }
        }

        /// <summary>
        /// Called when the Use By Layer color checkbox is clicked.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        protected void OnUseByLayerColorClick(object sender, Cyvovo.Core.Actions.ActionChangedEventArgs e)
        {
            if (!m_isUpdating)
            {
                Options.Options.UseByLayerColor = m_useByLayerColor.Checked;
            }
        }

        /// <summary>
        /// Called when the file name 'Wizard button is clicked.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        protected void OnFileWizardClick(object sender, EventArgs e)
        {
            SaveFileDialog saveAsDialog = new SaveFileDialog();
            // SaveFileDialog appends this extension when the user types a name without one.
            saveAsDialog.DefaultExt = "dwg";
            saveAsDialog.Filter = "DWG file|*.dwg";
            if (saveAsDialog.ShowDialog(Cyvovo.Core.Application.ApplicationBase.Instance.MainForm) == DialogResult.OK)
            {
                // The combobox and the options are both updated. The text change alone does not
                // write the file name to the options.
                m_fileName.WindowsCombobox.Text = saveAsDialog.FileName;
                Options.FileName = saveAsDialog.FileName;
            }
        }
        #endregion

        #region private
        /// <summary>
        /// This is true while the code, rather than the user, is changing control state. It starts
        /// out true during construction so that events raised while the controls are being built
        /// are ignored.
        /// </summary>
        private bool m_isUpdating;
        private Cyvovo.Core.UI.UiRibbonButton m_colorBtn;
        private Cyvovo.Core.UI.UiRibbonCheckbox m_drawIn3D;
        private Cyvovo.Core.UI.UiRibbonCheckbox m_useGlobalColor;
        private Cyvovo.Core.UI.UiRibbonCheckbox m_useByLayerColor;
        private Cyvovo.Core.UI.UiRibbonWindowsCombobox m_fileName;
        #endregion
    }


}
