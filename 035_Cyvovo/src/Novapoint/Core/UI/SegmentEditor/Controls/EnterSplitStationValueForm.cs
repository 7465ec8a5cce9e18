/*
 * A modal dialog that asks for a station value strictly between a minimum and a maximum and
 * returns it in SplitStationNumer. The text box starts at the midpoint. OK accepts a value only if
 * it parses and lies more than Tolerance inside both bounds. For example, with 100 and 200 the box
 * shows 150.000, and 100.01 or 199.99 are refused.
 */
using Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties;
using UtilFunc = Cyvovo.Beldalio.Core.UI.SegmentEditor.UtilFunc;

namespace Cyvovo.Novapoint.Core.UI.SegmentEditor.Controls
{
  using System;
  using System.ComponentModel;
  using System.Windows.Forms;

  /// <summary>
  /// Dialog asking for the station number at which a segment is split.
  /// </summary>
  public class EnterSplitStationValueForm : Form
  {
    /// <summary>
    /// Margin kept from each bound, so a split never falls on or within 0.01 of a segment end.
    /// </summary>
    private const double Tolerance = 0.01;

    /// <summary>	Initializes a new instance of the EnterSplitStationValueForm class. </summary>
    public EnterSplitStationValueForm(double minStationNumber, double maxStationNumber)
    {
      MinStationNumber = minStationNumber;
      MaxStationNumber = maxStationNumber;

      InitializeComponent();

      // Set default value
      SplitStationNumer = (MinStationNumber + MaxStationNumber) / 2;
      m_txtSplitVal.Text = SplitStationNumer.ToString("F3");
      // The resource text serves as the format string and receives the bounds with three decimals.
      m_lblHint.Text = string.Format(
        m_lblHint.Text,
          MinStationNumber.ToString("N3"), 
          MaxStationNumber.ToString("N3"));
    }

    private void OnOk(object sender, EventArgs e)
    {
      double newVal;
      // On a bad value the dialog stays open with the text selected for retyping.
      if (!UtilFunc.AnyStringToDouble(m_txtSplitVal.Text, out newVal)
          || newVal <= MinStationNumber + Tolerance
          || newVal >= MaxStationNumber - Tolerance)
      {
        m_txtSplitVal.Focus();
        m_txtSplitVal.SelectAll();
        return;
      }

      SplitStationNumer = newVal;

      // Setting DialogResult closes the modal dialog with OK.
      DialogResult = DialogResult.OK;
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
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
      this.label1 = new System.Windows.Forms.Label();
      this.m_txtSplitVal = new System.Windows.Forms.TextBox();
      this.m_lblHint = new System.Windows.Forms.Label();
      this.m_btnCancel = new System.Windows.Forms.Button();
      this.m_btnOk = new System.Windows.Forms.Button();
      this.SuspendLayout();
      // 
      // label1
      // 
      this.label1.AutoSize = true;
      this.label1.Location = new System.Drawing.Point(12, 9);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(145, 13);
      this.label1.TabIndex = 0;
      this.label1.Text = Resources.EnterSplitStationNumberLabel;
      // 
      // m_txtSplitVal
      // 
      this.m_txtSplitVal.Location = new System.Drawing.Point(186, 6);
      this.m_txtSplitVal.Name = "m_txtSplitVal";
      this.m_txtSplitVal.Size = new System.Drawing.Size(189, 20);
      this.m_txtSplitVal.TabIndex = 1;
      this.m_txtSplitVal.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      // 
      // m_lblHint
      // 
      this.m_lblHint.Location = new System.Drawing.Point(12, 42);
      this.m_lblHint.Name = "m_lblHint";
      this.m_lblHint.Size = new System.Drawing.Size(363, 54);
      this.m_lblHint.TabIndex = 0;
      this.m_lblHint.Text = Resources.EnterSplitStationNumberDesLabel;
      // 
      // m_btnCancel
      // 
      this.m_btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.m_btnCancel.Location = new System.Drawing.Point(300, 99);
      this.m_btnCancel.Name = "m_btnCancel";
      this.m_btnCancel.Size = new System.Drawing.Size(75, 23);
      this.m_btnCancel.TabIndex = 3;
      this.m_btnCancel.Text = "Cancel";
      this.m_btnCancel.UseVisualStyleBackColor = true;
      // 
      // m_btnOk
      // 
      this.m_btnOk.Location = new System.Drawing.Point(219, 99);
      this.m_btnOk.Name = "m_btnOk";
      this.m_btnOk.Size = new System.Drawing.Size(75, 23);
      this.m_btnOk.TabIndex = 2;
      this.m_btnOk.Text = "Ok";
      this.m_btnOk.UseVisualStyleBackColor = true;
      this.m_btnOk.Click += new System.EventHandler(this.OnOk);
      // 
      // EnterSplitStationValueForm
      // 
      this.AcceptButton = this.m_btnOk;
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.m_btnCancel;
      this.ClientSize = new System.Drawing.Size(387, 139);
      this.Controls.Add(this.m_btnOk);
      this.Controls.Add(this.m_btnCancel);
      this.Controls.Add(this.m_txtSplitVal);
      this.Controls.Add(this.m_lblHint);
      this.Controls.Add(this.label1);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.HelpButton = true;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "EnterSplitStationValueForm";
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = Resources.EnterSplitStationValueForm_Name;
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    private Label label1;
    private TextBox m_txtSplitVal;
    private Label m_lblHint;
    private Button m_btnCancel;
    private Button m_btnOk;

    #region Public Properties

    /// <summary>
    /// The constructor overwrites these defaults.
    /// </summary>
    public double MinStationNumber = 0;
    public double MaxStationNumber = 1;
    public double SplitStationNumer = 0.5;

    #endregion

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private IContainer components = null;
  }
}
