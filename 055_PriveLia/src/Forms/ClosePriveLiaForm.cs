/*
 * Shows a small modal prompt offering Save And Close, Close or Cancel, which the buttons return as
 * DialogResult Yes, No and Cancel for the caller to read after ShowDialog. The UI culture is
 * switched before InitializeComponent, so the ApplyResources calls there load localized text. The
 * constructor taking a parent form stores it, and each move of the dialog repaints that parent.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using Novapoint.Environment.Wrapper;
using System.Resources;

namespace PriveLia.Forms
{
    // Loaded if the user chooses to close the form with unsaved changes to the current element.
    public class ClosePriveLiaForm : Form
    {
        /// <summary>
        /// Set only by the constructor that takes a parent form; it stays null when the
        /// parameterless constructor is used on its own, and the Move handler then does nothing.
        /// </summary>
        private readonly Form m_pParentForm;

        public ClosePriveLiaForm(Form pParentForm)
            : this()
        {
            m_pParentForm = pParentForm;
        }

        #region Declarations

        // Unsaved changes label.
        private Label m_lblText;

        // Cancel button.
        private Button m_btnCancel;

        // Save And Close button.
        private Button m_btnSaveAndClose;

        // Close button.
        private Button m_btnClose;

        // Needed by the designer.
        private System.ComponentModel.Container components = null;

        #endregion // Declarations

        #region Constructor / Destructor

        public ClosePriveLiaForm()
        {
            var culture = NpEnviro.GetUICultureName();
            // An empty culture name keeps the thread's current UI culture. An invalid name throws
            // in the CultureInfo constructor, and that exception is swallowed, so the dialog still
            // opens in the current culture.
            if (culture != "")
            {
                try
                {
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo(culture);
                }
                catch (Exception)
                {
                    //cannot handle this error
                }
            }

            // Must follow the culture switch, because resource lookup here uses the thread's
            // current UI culture.
            InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion // Constructor / Destructor

        #region Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof (PriveLia.Forms.ClosePriveLiaForm));

            this.m_lblText = new System.Windows.Forms.Label();

            this.m_btnSaveAndClose = new System.Windows.Forms.Button();

            this.m_btnCancel = new System.Windows.Forms.Button();

            this.m_btnClose = new System.Windows.Forms.Button();

            this.SuspendLayout();

            resources.ApplyResources(this.m_lblText, "m_lblText");

            this.m_lblText.Anchor = ((System.Windows.Forms.AnchorStyles) (((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));

            this.m_lblText.Location = new System.Drawing.Point(8, 16);

            this.m_lblText.Name = "m_lblText";

            this.m_lblText.Size = new System.Drawing.Size(240, 24);

            this.m_lblText.TabIndex = 0;

            this.m_lblText.TextAlign = System.Drawing.ContentAlignment.BottomLeft;

            resources.ApplyResources(this.m_btnSaveAndClose, "m_btnSaveAndClose");

            this.m_btnSaveAndClose.Anchor = ((System.Windows.Forms.AnchorStyles) ((AnchorStyles.Bottom | AnchorStyles.Left)));

            this.m_btnSaveAndClose.DialogResult = System.Windows.Forms.DialogResult.Yes;

            this.m_btnSaveAndClose.Location = new System.Drawing.Point(9, 48);

            this.m_btnSaveAndClose.Name = "m_btnSaveAndClose";

            this.m_btnSaveAndClose.TabIndex = 1;


            resources.ApplyResources(this.m_btnCancel, "m_btnCancel");

            this.m_btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles) ((AnchorStyles.Bottom | AnchorStyles.Left)));

            this.m_btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;

            this.m_btnCancel.Location = new System.Drawing.Point(184, 48);

            this.m_btnCancel.Name = "m_btnCancel";

            this.m_btnCancel.TabIndex = 2;


            resources.ApplyResources(this.m_btnClose, "m_btnClose");

            this.m_btnClose.Anchor = ((System.Windows.Forms.AnchorStyles) ((AnchorStyles.Bottom | AnchorStyles.Left)));

            this.m_btnClose.DialogResult = System.Windows.Forms.DialogResult.No;

            this.m_btnClose.Location = new System.Drawing.Point(96, 48);

            this.m_btnClose.Name = "m_btnClose";

            this.m_btnClose.TabIndex = 3;


            resources.ApplyResources(this, "$this");

            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);

            this.ClientSize = new System.Drawing.Size(266, 80);

            this.Controls.AddRange(new System.Windows.Forms.Control[] {this.m_btnClose, this.m_btnCancel, this.m_btnSaveAndClose, this.m_lblText});

            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;

            this.MaximizeBox = false;

            this.MaximumSize = new System.Drawing.Size(272, 112);

            this.MinimizeBox = false;

            this.MinimumSize = new System.Drawing.Size(272, 112);

            this.Name = "ClosePriveLiaForm";

            this.ShowInTaskbar = false;

            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;

            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;

            this.Move += new EventHandler(ClosePriveLiaForm_Move);

            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Repaints the parent so that areas the dialog uncovers while it is dragged are redrawn.
        /// </summary>
        private void ClosePriveLiaForm_Move(object sender, EventArgs e)
        {

            if (m_pParentForm != null)
                m_pParentForm.Refresh();
        }

    }
}
