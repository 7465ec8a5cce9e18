/*
 * Shows a TopologyOptions object in a Windows Forms panel of check boxes and text boxes and writes
 * edits back to that same object. The constructor loads the values into the controls, and
 * UpdateToOptions copies them back. A text field that fails to parse leaves the stored value
 * unchanged. Validated handlers mark bad text with the ErrorProvider, and CheckedChanged handlers
 * enable each distance or tolerance box only while its check box is ticked. Mark,
 * PortSearchFactor, CreateNodesBetweenRefLinkParts and the two line-extent settings have no
 * control here and are never touched.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Cyvovo.Core.UI;
using Cyvovo.Novapoint.Core.Network;

namespace Cyvovo.Novapoint.Core.NetworkTools.Topology.Options
{
    public class TopologySettingUserControl : UserControl
    {
        public TopologySettingUserControl(TopologyOptions options)
        {
            if (options == null)
                throw new ArgumentNullException(nameof(options));

            InitializeComponent();
            // Only the closer-node distance box gets the KeyboardFiltering key handler. The other
            // numeric boxes depend on the parse checks alone.
            m_txtCloserNodeDistance.KeyPress += KeyboardFiltering.UnsignedFloatTextboxKeyPress;

            m_options = options;

            m_chkEnableConnectNodes.Checked = m_options.ConnectNodes;
            m_chkEnableConnectNetworkLevel.Checked = m_options.ConnectNetworkLevel;
            m_chkEnableSewNewLinks.Checked = m_options.SewNewLinks;
            m_chkMarkCloseNode.Checked = m_options.MarkCloserNode;
            m_txtCloserNodeDistance.Text = m_options.CloserNodeDistance.ToString();
            m_chkSnapDistance.Checked = m_options.AdjustSnap;

            // This clamp changes the caller's options object itself, not just the display, as soon
            // as the control is built and before UpdateToOptions runs.
            if (m_options.SnapDistance < 2)
            {
                m_options.SnapDistance = 2;
            }

            m_txtSnapDistance.Text = m_options.SnapDistance.ToString();
            m_chkSnapToVertexOnly.Checked = m_options.SnapToVertexOnly;
            // Enabled state is set directly because CheckedChanged fires only when Checked really
            // changes. A value left at false would otherwise never sync its text box.
            m_txtCloserNodeDistance.Enabled = m_chkMarkCloseNode.Checked;
            m_txtSnapDistance.Enabled = m_chkSnapDistance.Checked;
            m_allowRingCurveCheckBox.Checked = m_options.RingCurvesAllowed;

            m_checkNodePlacementCheckBox.Checked = m_options.CheckNodePlacement;
            m_nodePlacementToleranceTextBox.Text = m_options.NodePlacementTolerance.ToString();
            m_nodePlacementToleranceTextBox.Enabled = m_checkNodePlacementCheckBox.Checked;
        }

        /// <summary>
        /// Writes the check boxes straight to the options. Each numeric box is parsed without
        /// showing an error, and a failed parse keeps the old option value. For example, text "abc"
        /// in the snap box leaves SnapDistance as it was.
        /// </summary>
        public void UpdateToOptions()
        {
            m_options.ConnectNodes = m_chkEnableConnectNodes.Checked;
            m_options.ConnectNetworkLevel = m_chkEnableConnectNetworkLevel.Checked;
            m_options.SewNewLinks = m_chkEnableSewNewLinks.Checked;
            m_options.MarkCloserNode = m_chkMarkCloseNode.Checked;

            if (ValidateFloatEdit(m_txtCloserNodeDistance, false, out double value))
            {
                m_options.CloserNodeDistance = value;
            }

            m_options.AdjustSnap = m_chkSnapDistance.Checked;

            if (ValidateFloatEdit(m_txtSnapDistance, false, out value))
            {
                // Applies the same floor of 2 as the constructor: 1.5 becomes 2, and 3 stays 3.
                if (value < 2)
                {
                    value = 2;
                }

                m_options.SnapDistance = value;
            }

            m_options.SnapToVertexOnly = m_chkSnapToVertexOnly.Checked;
            m_options.RingCurvesAllowed = m_allowRingCurveCheckBox.Checked;

            m_options.CheckNodePlacement = m_checkNodePlacementCheckBox.Checked;

            if (ValidateFloatEdit(m_nodePlacementToleranceTextBox, false, out value))
            {
                m_options.NodePlacementTolerance = value;
            }
        }

        /// <summary>
        /// Reads and writes the ConnectNodes check box only. It does not touch the options until
        /// UpdateToOptions is called.
        /// </summary>
        public bool IsTopology
        {
            get => m_chkEnableConnectNodes.Checked;
            set => m_chkEnableConnectNodes.Checked = value;
        }

        /// <summary>
        /// Runs on Validated for the float boxes wired in InitializeComponent, showing or clearing
        /// the error marker for that box.
        /// </summary>
        private void FloatEditValidated(object sender, EventArgs e)
        {
            var tb = (TextBox)sender;
            ValidateFloatEdit(tb, true);
        }

        private bool ValidateFloatEdit(TextBox tb, bool setError)
        {
            return ValidateFloatEdit(tb, setError, out double value);
        }

        /// <summary>
        /// Parses with double.TryParse in the current culture. With setError, it sets an empty
        /// error on success, or a message built from two resource strings with the box text filled
        /// in on failure.
        /// </summary>
        private bool ValidateFloatEdit(TextBox tb, bool setError, out double value)
        {
            if (tb == null)
                throw new ArgumentNullException(nameof(tb));

            var oK = double.TryParse(tb.Text, out value);

            if (setError)
            {
                errorProvider.SetError(
                    tb,
                    oK ? string.Empty : string.Format(Resources.ValidationErrorText1 + " " + Resources.ValidationErrorText_Double, tb.Text)
                );
            }

            return oK;
        }

        private void IntEditValidated(object sender, EventArgs e)
        {
            var tb = (TextBox)sender;
            ValidateIntEdit(tb, true);
        }

        private bool ValidateIntEdit(TextBox tb, bool setError)
        {
            return ValidateIntEdit(tb, setError, out int _);
        }

        /// <summary>
        /// Integer counterpart of the float check, using int.TryParse and the integer error text.
        /// </summary>
        private bool ValidateIntEdit(TextBox tb, bool setError, out int value)
        {
            if (tb == null)
                throw new ArgumentNullException(nameof(tb));

            var oK = int.TryParse(tb.Text, out value);

            if (setError)
            {
                errorProvider.SetError(
                    tb,
                    oK ? string.Empty : string.Format(Resources.ValidationErrorText1 + " " + Resources.ValidationErrorText_Int, tb.Text)
                );
            }


            return oK;
        }

        /// <summary>
        /// Keeps the distance box usable only while marking of closer nodes is ticked. The other
        /// two handlers do the same for their boxes.
        /// </summary>
        private void m_chkMarkCloseNode_CheckedChanged(object sender, EventArgs e)
        {
            m_txtCloserNodeDistance.Enabled = m_chkMarkCloseNode.Checked;
        }

        private void m_chkSnapDistance_CheckedChanged(object sender, EventArgs e)
        {
            m_txtSnapDistance.Enabled = m_chkSnapDistance.Checked;
        }

        private void m_checkNodePlacementCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            m_nodePlacementToleranceTextBox.Enabled = m_checkNodePlacementCheckBox.Checked;
        }

        /// <summary>
        /// Disposes the designer container, which owns the ErrorProvider, then lets the base class
        /// dispose the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) { components.Dispose(); }

            base.Dispose(disposing);
        }

        #region designed code

        /// <summary>
        /// Builds the controls and takes text, sizes and positions from the localized resources. It
        /// places each control in a row and column of the table layout and wires the CheckedChanged
        /// and Validated handlers. Layout is suspended while controls are added and resumed at the
        /// end.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(TopologySettingUserControl));
            m_chkEnableConnectNodes = new System.Windows.Forms.CheckBox();
            m_chkEnableConnectNetworkLevel = new System.Windows.Forms.CheckBox();
            m_chkEnableSewNewLinks = new System.Windows.Forms.CheckBox();
            m_chkMarkCloseNode = new System.Windows.Forms.CheckBox();
            m_txtCloserNodeDistance = new System.Windows.Forms.TextBox();
            m_chkSnapDistance = new System.Windows.Forms.CheckBox();
            m_txtSnapDistance = new System.Windows.Forms.TextBox();
            m_chkSnapToVertexOnly = new System.Windows.Forms.CheckBox();
            panelHeadingBuilding = new System.Windows.Forms.Panel();
            labelBuilding = new System.Windows.Forms.Label();
            tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            labelMaxLengthEdgeExplanation = new System.Windows.Forms.Label();
            panelHeading1 = new System.Windows.Forms.Panel();
            labelEditing = new System.Windows.Forms.Label();
            panelHeadingValidate = new System.Windows.Forms.Panel();
            labelValidate = new System.Windows.Forms.Label();
            labelHeaderDescription = new System.Windows.Forms.Label();
            m_allowRingCurveCheckBox = new System.Windows.Forms.CheckBox();
            m_checkNodePlacementCheckBox = new System.Windows.Forms.CheckBox();
            m_nodePlacementToleranceTextBox = new System.Windows.Forms.TextBox();
            errorProvider = new System.Windows.Forms.ErrorProvider(components);
            panelHeadingBuilding.SuspendLayout();
            tableLayoutPanel.SuspendLayout();
            panelHeading1.SuspendLayout();
            panelHeadingValidate.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)errorProvider).BeginInit();
            SuspendLayout();
            // 
            // m_chkEnableConnectNodes
            // 
            resources.ApplyResources(m_chkEnableConnectNodes, "m_chkEnableConnectNodes");
            tableLayoutPanel.SetColumnSpan(m_chkEnableConnectNodes, 3);
            m_chkEnableConnectNodes.Name = "m_chkEnableConnectNodes";
            m_chkEnableConnectNodes.UseVisualStyleBackColor = true;
            // 
            // m_chkEnableConnectNetworkLevel
            // 
            resources.ApplyResources(m_chkEnableConnectNetworkLevel, "m_chkEnableConnectNetworkLevel");
            tableLayoutPanel.SetColumnSpan(m_chkEnableConnectNetworkLevel, 3);
            m_chkEnableConnectNetworkLevel.Name = "m_chkEnableConnectNetworkLevel";
            m_chkEnableConnectNetworkLevel.UseVisualStyleBackColor = true;
            // 
            // m_chkEnableSewNewLinks
            // 
            resources.ApplyResources(m_chkEnableSewNewLinks, "m_chkEnableSewNewLinks");
            tableLayoutPanel.SetColumnSpan(m_chkEnableSewNewLinks, 3);
            m_chkEnableSewNewLinks.Name = "m_chkEnableSewNewLinks";
            m_chkEnableSewNewLinks.UseVisualStyleBackColor = true;
            // 
            // m_chkMarkCloseNode
            // 
            resources.ApplyResources(m_chkMarkCloseNode, "m_chkMarkCloseNode");
            tableLayoutPanel.SetColumnSpan(m_chkMarkCloseNode, 2);
            m_chkMarkCloseNode.Name = "m_chkMarkCloseNode";
            m_chkMarkCloseNode.UseVisualStyleBackColor = true;

            m_chkMarkCloseNode.CheckedChanged += new System.EventHandler(this.m_chkMarkCloseNode_CheckedChanged);
            // 
            // m_txtCloserNodeDistance
            // 
            resources.ApplyResources(m_txtCloserNodeDistance, "m_txtCloserNodeDistance");
            m_txtCloserNodeDistance.Name = "m_txtCloserNodeDistance";
            m_txtCloserNodeDistance.Validated += new System.EventHandler(FloatEditValidated);
            // 
            // m_chkSnapDistance
            // 
            resources.ApplyResources(m_chkSnapDistance, "m_chkSnapDistance");
            tableLayoutPanel.SetColumnSpan(m_chkSnapDistance, 2);
            m_chkSnapDistance.Name = "m_chkSnapDistance";
            m_chkSnapDistance.UseVisualStyleBackColor = true;
            m_chkSnapDistance.CheckedChanged += new System.EventHandler(this.m_chkSnapDistance_CheckedChanged);
            // 
            // m_txtSnapDistance
            // 
            resources.ApplyResources(m_txtSnapDistance, "m_txtSnapDistance");
            m_txtSnapDistance.Name = "m_txtSnapDistance";
            m_txtSnapDistance.Validated += new System.EventHandler(FloatEditValidated);
            // 
            // m_chkSnapToVertexOnly
            // 
            resources.ApplyResources(m_chkSnapToVertexOnly, "m_chkSnapToVertexOnly");
            tableLayoutPanel.SetColumnSpan(m_chkSnapToVertexOnly, 3);
            m_chkSnapToVertexOnly.Name = "m_chkSnapToVertexOnly";
            tableLayoutPanel.SetRowSpan(m_chkSnapToVertexOnly, 2);
            m_chkSnapToVertexOnly.UseVisualStyleBackColor = true;
            // 
            // panelHeadingBuilding
            // 
            resources.ApplyResources(panelHeadingBuilding, "panelHeadingBuilding");
            panelHeadingBuilding.BackColor = System.Drawing.SystemColors.InactiveBorder;
            tableLayoutPanel.SetColumnSpan(panelHeadingBuilding, 4);
            panelHeadingBuilding.Controls.Add(labelBuilding);
            panelHeadingBuilding.Name = "panelHeadingBuilding";
            // 
            // labelBuilding
            // 
            resources.ApplyResources(labelBuilding, "labelBuilding");
            labelBuilding.BackColor = System.Drawing.Color.Transparent;
            labelBuilding.Name = "labelBuilding";
            // 
            // tableLayoutPanel
            // 
            resources.ApplyResources(tableLayoutPanel, "tableLayoutPanel");
            tableLayoutPanel.Controls.Add(labelMaxLengthEdgeExplanation, 1, 23);
            tableLayoutPanel.Controls.Add(panelHeading1, 0, 18);
            tableLayoutPanel.Controls.Add(panelHeadingValidate, 0, 8);
            tableLayoutPanel.Controls.Add(panelHeadingBuilding, 0, 3);
            tableLayoutPanel.Controls.Add(m_chkEnableConnectNodes, 1, 4);
            tableLayoutPanel.Controls.Add(m_chkEnableConnectNetworkLevel, 1, 5);
            tableLayoutPanel.Controls.Add(m_chkEnableSewNewLinks, 1, 6);
            tableLayoutPanel.Controls.Add(m_chkMarkCloseNode, 1, 9);
            tableLayoutPanel.Controls.Add(m_txtCloserNodeDistance, 3, 9);
            tableLayoutPanel.Controls.Add(m_chkSnapDistance, 1, 21);
            tableLayoutPanel.Controls.Add(m_txtSnapDistance, 3, 21);
            tableLayoutPanel.Controls.Add(labelHeaderDescription, 1, 0);
            tableLayoutPanel.Controls.Add(m_chkSnapToVertexOnly, 1, 22);
            tableLayoutPanel.Controls.Add(m_allowRingCurveCheckBox, 1, 16);
            tableLayoutPanel.Controls.Add(m_checkNodePlacementCheckBox, 1, 17);
            tableLayoutPanel.Controls.Add(m_nodePlacementToleranceTextBox, 3, 17);
            tableLayoutPanel.Name = "tableLayoutPanel";
            // 
            // labelMaxLengthEdgeExplanation
            // 
            resources.ApplyResources(labelMaxLengthEdgeExplanation, "labelMaxLengthEdgeExplanation");
            tableLayoutPanel.SetColumnSpan(labelMaxLengthEdgeExplanation, 3);
            labelMaxLengthEdgeExplanation.Name = "labelMaxLengthEdgeExplanation";
            // 
            // panelHeading1
            // 
            resources.ApplyResources(panelHeading1, "panelHeading1");
            panelHeading1.BackColor = System.Drawing.SystemColors.InactiveBorder;
            tableLayoutPanel.SetColumnSpan(panelHeading1, 4);
            panelHeading1.Controls.Add(labelEditing);
            panelHeading1.Name = "panelHeading1";
            // 
            // labelEditing
            // 
            resources.ApplyResources(labelEditing, "labelEditing");
            labelEditing.BackColor = System.Drawing.Color.Transparent;
            labelEditing.Name = "labelEditing";
            // 
            // panelHeadingValidate
            // 
            resources.ApplyResources(panelHeadingValidate, "panelHeadingValidate");
            panelHeadingValidate.BackColor = System.Drawing.SystemColors.InactiveBorder;
            tableLayoutPanel.SetColumnSpan(panelHeadingValidate, 4);
            panelHeadingValidate.Controls.Add(labelValidate);
            panelHeadingValidate.Name = "panelHeadingValidate";
            // 
            // labelValidate
            // 
            resources.ApplyResources(labelValidate, "labelValidate");
            labelValidate.BackColor = System.Drawing.Color.Transparent;
            labelValidate.Name = "labelValidate";
            // 
            // labelHeaderDescription
            // 
            tableLayoutPanel.SetColumnSpan(labelHeaderDescription, 3);
            resources.ApplyResources(labelHeaderDescription, "labelHeaderDescription");
            labelHeaderDescription.Name = "labelHeaderDescription";
            tableLayoutPanel.SetRowSpan(labelHeaderDescription, 2);
            // 
            // m_allowRingCurveCheckBox
            // 
            resources.ApplyResources(m_allowRingCurveCheckBox, "m_allowRingCurveCheckBox");
            tableLayoutPanel.SetColumnSpan(m_allowRingCurveCheckBox, 2);
            m_allowRingCurveCheckBox.Name = "m_allowRingCurveCheckBox";
            m_allowRingCurveCheckBox.UseVisualStyleBackColor = true;
            // 
            // m_checkNodePlacementCheckBox
            // 
            resources.ApplyResources(m_checkNodePlacementCheckBox, "m_checkNodePlacementCheckBox");
            tableLayoutPanel.SetColumnSpan(m_checkNodePlacementCheckBox, 2);
            m_checkNodePlacementCheckBox.Name = "m_checkNodePlacementCheckBox";
            m_checkNodePlacementCheckBox.UseVisualStyleBackColor = true;
            m_checkNodePlacementCheckBox.CheckedChanged += new System.EventHandler(this.m_checkNodePlacementCheckBox_CheckedChanged);
            // 
            // m_nodePlacementToleranceTextBox
            // 
            resources.ApplyResources(m_nodePlacementToleranceTextBox, "m_nodePlacementToleranceTextBox");
            m_nodePlacementToleranceTextBox.Name = "m_nodePlacementToleranceTextBox";
            // 
            // errorProvider
            // 
            errorProvider.ContainerControl = this;
            // 
            // TopologySettingUserControl
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(tableLayoutPanel);
            Name = "TopologySettingUserControl";
            panelHeadingBuilding.ResumeLayout(false);
            panelHeadingBuilding.PerformLayout();
            tableLayoutPanel.ResumeLayout(false);
            tableLayoutPanel.PerformLayout();
            panelHeading1.ResumeLayout(false);
            panelHeading1.PerformLayout();
            panelHeadingValidate.ResumeLayout(false);
            panelHeadingValidate.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)errorProvider).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        private IContainer components;

        private CheckBox m_chkEnableConnectNodes;

        private CheckBox m_chkEnableConnectNetworkLevel;

        private CheckBox m_chkEnableSewNewLinks;

        private CheckBox m_chkMarkCloseNode;

        private TextBox m_txtCloserNodeDistance;

        private CheckBox m_chkSnapDistance;

        private TextBox m_txtSnapDistance;

        private CheckBox m_chkSnapToVertexOnly;

        /// <summary>
        /// The caller's options object, which UpdateToOptions and the constructor clamp both write
        /// into.
        /// </summary>
        private readonly TopologyOptions m_options;

        private Panel panelHeadingBuilding;
        private Label labelBuilding;
        private TableLayoutPanel tableLayoutPanel;
        private Panel panelHeading1;
        private Label labelEditing;

        private Panel panelHeadingValidate;

        private Label labelValidate;

        private Label labelMaxLengthEdgeExplanation;

        private ErrorProvider errorProvider;

        private Label labelHeaderDescription;
        private CheckBox m_allowRingCurveCheckBox;
        private CheckBox m_checkNodePlacementCheckBox;
        private TextBox m_nodePlacementToleranceTextBox;

        #endregion
    }
}
