/*
 * Lets the user enter an approved total length for a group of reference link parts and spreads it
 * over them in proportion to their current lengths. On load the form sums the parts, checks
 * whether they share one measurement method and looks for read-only parts. It then fills the
 * fields and either shows a warning or shrinks the form. Typing a number that parses resets the
 * date and measurement type and shows how it differs from the sum. OK rescales each writable part
 * and stamps it with the chosen method and date.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;
using Cyvovo.Core.Configuration;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.UI;

namespace Cyvovo.Beldalio.Core.UI.SegmentEditor
{
	/// <summary>
    /// Shown to ask how to split the distance over the refLinkPart.
	/// </summary>
    public class LinkLengthForm : Form, IContextHelp
	{
        private Label Length;
        private Label label1;
        private Label label2;
        private DateTimePicker MeasurementDtPicker;
        private TextBox SumUpLengthTxt;
        private TextBox TypeOfMeasurementTxt;
        private Button OKBtn;
        private Label WarningMessagelbl;
        private Button CancelBtn;
        private Label label3;
        private TextBox m_txtApprovedLen;
        private Label label4;
        private TextBox m_txtDiff;

        /// <summary>
        /// Parts passed in by the caller; OK changes these same objects, so the caller sees the new
        /// lengths.
        /// </summary>
        private List<QuadriRefLinkPart> m_refLinkPartsListOf = null;

        /// <summary>
        /// Summed in the load handler; it is the denominator of both the rescale in OK and the
        /// ratio in UpdateFactor.
        /// </summary>
        double m_sumLength = 0;

        private IContainer components = null;

        public LinkLengthForm( List<QuadriRefLinkPart> refLinkParts)
		{
			InitializeComponent();

            m_refLinkPartsListOf = refLinkParts;
		}

        #region IContextHelp Members

        /// <summary>
        /// The help key is the form's full type name.
        /// </summary>
        public string ContextHelpID
        {
            get
            {
                return typeof(LinkLengthForm).FullName;
            }
        }

        #endregion

        private void LinkLengthForm_Load(object sender, EventArgs e)
        {
            if (m_refLinkPartsListOf != null)
            {
                int meaurement = -1;
                DateTime? measured = Cyvovo.Novapoint.Core.UI.SegmentEditor.Tool.NetworkToolIntegrator.Ins.CurrentDate.Value;
                int count = 0;
                bool sameMeasurements = true;
                bool isReadOnly = false;
                foreach (QuadriRefLinkPart refLinkPart in m_refLinkPartsListOf)
                {
                    m_sumLength += refLinkPart.Length;
                    // Each part after the first is compared with the previous part's method; since
                    // all must match, comparing neighbours is enough.
                    if (count > 0 && sameMeasurements && (refLinkPart.MeasurementMethod != meaurement)) sameMeasurements = false;
                    isReadOnly |= refLinkPart.IsReadOnly;
                    meaurement = refLinkPart.MeasurementMethod;
                    // The shown date ends up as the last part's date, replacing the current-date
                    // default whenever the list has any part.
                    measured = refLinkPart.DateOfMeasurement;
                    count++;
                }

                SumUpLengthTxt.Text = m_sumLength.ToString("N3");
                if (measured != null)
                {
                    MeasurementDtPicker.Format = DateTimePickerFormat.Short;
                    MeasurementDtPicker.Value = measured.Value;
                }
                else
                {
                    MeasurementDtPicker.Format = DateTimePickerFormat.Custom;
                    // A one-space custom format makes the picker look empty when no date is known.
                    MeasurementDtPicker.CustomFormat = " ";
                }

                // A single read-only part locks the approved-length box for the whole group.
                if (isReadOnly)
                {
                    this.WarningMessagelbl.Visible = true;

                    this.WarningMessagelbl.Text = Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.RefLinkPartReadonly;

                    m_txtApprovedLen.ReadOnly = true;
                    if (sameMeasurements) TypeOfMeasurementTxt.Text = meaurement.ToString();
                }
                else
                {
                    if (!sameMeasurements)
                    {
                        this.WarningMessagelbl.Visible = true;
                        this.WarningMessagelbl.Text = Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.DifferenceTypeOfMeasurement;
                    }
                    else
                    {
                        TypeOfMeasurementTxt.Text = meaurement.ToString();
                        // This is the gap from the OK button's bottom to the form's bottom; with
                        // Height 300 and OK bottom 260 it is 40, so a label top of 200 and button
                        // height 23 give a new height of 263, hiding the warning strip.
                        int heightDiff = (this.Bottom - OKBtn.Bottom) - this.Top;
                        this.Height = this.WarningMessagelbl.Top + OKBtn.Height + heightDiff;
                    }
                }
            }
        }

        private void OKBtn_Click(object sender, EventArgs e)
        {
            double approvedVal = 0;
            if (UtilFunc.AnyStringToDouble(m_txtApprovedLen.Text, out approvedVal))
            {
                int measurement = 1;
                int.TryParse(TypeOfMeasurementTxt.Text, out measurement);
                DateTime measured = MeasurementDtPicker.Value;

                foreach (QuadriRefLinkPart refLinkPart in m_refLinkPartsListOf)
                {
                    if (!refLinkPart.IsReadOnly)
                    {
                        // Lengths keep their proportions: parts of 30 and 70 (sum 100) with 120
                        // approved become 36 and 84; read-only parts keep their old length.
                        double len = refLinkPart.Length * approvedVal / m_sumLength;
                        refLinkPart.Length = len;
                        refLinkPart.MeasurementMethod = measurement;
                        refLinkPart.DateOfMeasurement = measured;
                    }
                }
            }
            // The dialog closes with OK even when the text does not parse, and then no part is
            // changed.
            this.DialogResult = DialogResult.OK;
        }

        void UpdateFactor(double newLen)
        {
            // Shows difference and ratio to the sum: 120 against 100 gives 20.000 | 1.200 in the
            // current culture's number format.
            m_txtDiff.Text = String.Format("{0:N3} | {1:N3}", newLen - m_sumLength, newLen / m_sumLength);
        }

        private void Approved_TextChanged(object sender, EventArgs e)
        {
            double approvedVal = 0;
            if (UtilFunc.AnyStringToDouble(m_txtApprovedLen.Text, out approvedVal))
            {
                // A valid length starts a new measurement: today's date from the integrator and
                // method 1, both made editable.
                MeasurementDtPicker.Format = DateTimePickerFormat.Short;
                MeasurementDtPicker.Value = Cyvovo.Novapoint.Core.UI.SegmentEditor.Tool.NetworkToolIntegrator.Ins.CurrentDate.Value;
                MeasurementDtPicker.Enabled = true;
                TypeOfMeasurementTxt.Text = "1";
                TypeOfMeasurementTxt.ReadOnly = false;

                UpdateFactor(approvedVal);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout and texts come from the form's resources; AcceptButton and CancelButton bind
        /// Enter to OK and Esc to Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(LinkLengthForm));
            this.Length = new Label();
            this.label1 = new Label();
            this.label2 = new Label();
            this.SumUpLengthTxt = new TextBox();
            this.MeasurementDtPicker = new DateTimePicker();
            this.TypeOfMeasurementTxt = new TextBox();
            this.OKBtn = new Button();
            this.WarningMessagelbl = new Label();
            this.CancelBtn = new Button();
            this.label3 = new Label();
            this.m_txtApprovedLen = new TextBox();
            this.label4 = new Label();
            this.m_txtDiff = new TextBox();
            this.SuspendLayout();

            resources.ApplyResources(this.Length, "Length");
            this.Length.Name = "Length";

            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";

            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";

            resources.ApplyResources(this.SumUpLengthTxt, "SumUpLengthTxt");
            this.SumUpLengthTxt.Name = "SumUpLengthTxt";
            this.SumUpLengthTxt.ReadOnly = true;

            resources.ApplyResources(this.MeasurementDtPicker, "MeasurementDtPicker");
            this.MeasurementDtPicker.Format = DateTimePickerFormat.Short;
            this.MeasurementDtPicker.Name = "MeasurementDtPicker";

            resources.ApplyResources(this.TypeOfMeasurementTxt, "TypeOfMeasurementTxt");
            this.TypeOfMeasurementTxt.Name = "TypeOfMeasurementTxt";
            this.TypeOfMeasurementTxt.ReadOnly = true;

            resources.ApplyResources(this.OKBtn, "OKBtn");
            this.OKBtn.Name = "OKBtn";
            this.OKBtn.UseVisualStyleBackColor = true;
            this.OKBtn.Click += new EventHandler(this.OKBtn_Click);

            resources.ApplyResources(this.WarningMessagelbl, "WarningMessagelbl");
            this.WarningMessagelbl.ForeColor = System.Drawing.Color.Red;
            this.WarningMessagelbl.Name = "WarningMessagelbl";

            resources.ApplyResources(this.CancelBtn, "CancelBtn");
            this.CancelBtn.DialogResult = DialogResult.Cancel;
            this.CancelBtn.Name = "CancelBtn";
            this.CancelBtn.UseVisualStyleBackColor = true;

            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";

            resources.ApplyResources(this.m_txtApprovedLen, "m_txtApprovedLen");
            this.m_txtApprovedLen.Name = "m_txtApprovedLen";
            this.m_txtApprovedLen.TextChanged += new EventHandler(this.Approved_TextChanged);

            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";

            resources.ApplyResources(this.m_txtDiff, "m_txtDiff");
            this.m_txtDiff.Name = "m_txtDiff";
            this.m_txtDiff.ReadOnly = true;

            this.AcceptButton = this.OKBtn;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.CancelBtn;
            this.Controls.Add(this.CancelBtn);
            this.Controls.Add(this.WarningMessagelbl);
            this.Controls.Add(this.OKBtn);
            this.Controls.Add(this.TypeOfMeasurementTxt);
            this.Controls.Add(this.MeasurementDtPicker);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.m_txtApprovedLen);
            this.Controls.Add(this.m_txtDiff);
            this.Controls.Add(this.SumUpLengthTxt);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.Length);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LinkLengthForm";
            this.ShowInTaskbar = false;
            this.Load += new EventHandler(this.LinkLengthForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
	}
}
