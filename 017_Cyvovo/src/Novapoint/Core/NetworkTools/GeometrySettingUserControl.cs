/*
 * Edits a GeometryOptions object through check boxes and text boxes: most check boxes switch a
 * geometry rule on or off and enable the text box that holds that rule's numeric limit. The
 * constructor copies the options into the controls, and UpdateToOptions writes the controls back
 * into the same object, changing it in place. Each text box's Validated handler runs the same
 * validator that UpdateToOptions uses. The handler shows or clears an ErrorProvider icon as soon
 * as focus leaves the box, while UpdateToOptions runs the validator with error display off. The
 * check-all and uncheck-all buttons set every check box, and the CheckedChanged handlers then
 * enable or disable the matching text boxes.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Cyvovo.Novapoint.Core.NetworkTools.Topology.Options;

namespace Cyvovo.Novapoint.Core.NetworkTools
{
    /// <summary>
    /// User Control for editing GeometryOptions
    /// </summary>
    public class GeometrySettingUserControl : UserControl
    {
        /// <summary>
        /// The options object the control edits; UpdateToOptions writes into it directly, so the
        /// caller that passed it in sees the changes without any copy being returned.
        /// </summary>
        private readonly GeometryOptions m_options;
        /// <summary>
        /// Container that owns the ErrorProvider and ToolTip built in InitializeComponent, so
        /// Dispose can release them together.
        /// </summary>
        private IContainer components;
        private CheckBox m_chkMaxHeightDelta;
        private CheckBox m_chkSlope;
        private CheckBox m_chkMinAngleXYplan;
        private Panel panelHeadingBuilding;
        private Label labelGeometryValidation;
        private TableLayoutPanel tableLayoutPanel;
        private Label labelMaxLengthEdgeExplanation;
        /// <summary>
        /// Shows a per-box error icon; the validators clear it by passing string.Empty and set it
        /// with a formatted message otherwise.
        /// </summary>
        private ErrorProvider errorProvider;
        private TextBox m_txtMaxHeightDelta;
        private TextBox m_txtSlope;
        private TextBox m_txtMinAngleXYplan;
        private CheckBox m_chkCoordZvalue;
        private CheckBox m_chkCheckEndNodes;
        private TextBox m_txtGeometricLengths;
        private TextBox m_txtSubseqCoord;
        private TextBox m_txtMinDistanceBetwObjects;
        private TextBox m_txtBufferZone;
        private CheckBox m_chkSlopeVariation;
        private TextBox m_txtSlopeVariation;
        private CheckBox m_chkMaxAngleVariationXYplan;
        private TextBox m_txtMaxAngleVariationXYplan;
        private CheckBox m_validateGeometryAOICheckBox;
        private Button m_checkAllButton;
        private Button m_uncheckAllButton;
        private ToolTip m_checkAllValidationToolTip;
        private CheckBox m_chkGeometricLengths;
        private CheckBox m_chkSubseqCoord;
        private CheckBox m_chkMinDistanceBetwObjects;
        private CheckBox m_chkBufferZone;
        private CheckBox m_chkDuplicateNodeThreshold;
        private TextBox m_txtDuplicateNodeThreshold;

        /// <summary>
        /// Constructor
        /// </summary>
        public GeometrySettingUserControl(GeometryOptions options)
        {
            // Checked before InitializeComponent, so no controls are built for an invalid
            // argument.
            if (options == null)
                throw new ArgumentNullException(nameof(options));

            // Must run before any control is touched: it creates every field used below and wires
            // the CheckedChanged handlers that the Checked assignments may fire.
            InitializeComponent();

            m_options = options;

            // Setting Checked to true fires m_chkMaxHeightDelta_CheckedChanged, which enables the
            // text box; setting false on a new, unchecked box changes nothing and fires no event.
            m_chkMaxHeightDelta.Checked = m_options.HasMaxVerticalDeltaBetwObjects;
            // ToString and the later double.TryParse both use the current culture, so the value
            // round-trips; for example, 2.5 shows as "2,5" where a comma is the decimal separator
            // and parses back to 2.5.
            m_txtMaxHeightDelta.Text = m_options.MaxVerticalDeltaBetwObjects.ToString();

            m_chkSlope.Checked = m_options.HasSlopeLimit;
            m_txtSlope.Text = m_options.SlopeLimit.ToString();

            m_chkSlopeVariation.Checked = m_options.HasSlopeVariation;
            m_txtSlopeVariation.Text = m_options.SlopeVariationLimit.ToString();

            m_chkMinAngleXYplan.Checked = m_options.HasMinAngleInXYplan;
            m_txtMinAngleXYplan.Text = m_options.MinAngleInXYplan.ToString();

            m_chkMaxAngleVariationXYplan.Checked = m_options.HasMaxAngleVariationInXYPlane;
            m_txtMaxAngleVariationXYplan.Text = m_options.MaxAngleVariationInXYPlane.ToString();

            m_chkCoordZvalue.Checked = m_options.AllCoordMustHaveZvalue;
            m_chkCheckEndNodes.Checked = m_options.CheckEndNodes;

            m_chkGeometricLengths.Checked = m_options.HasMinGeometricLength;
            m_txtGeometricLengths.Text = m_options.MinGeometricLength.ToString();

            m_chkSubseqCoord.Checked = m_options.HasMinDistanceSubseqCoord;
            m_txtSubseqCoord.Text = m_options.MinDistanceSubseqCoord.ToString();

            m_chkMinDistanceBetwObjects.Checked = m_options.HasMinDistanceBetwObjects;
            m_txtMinDistanceBetwObjects.Text = m_options.MinDistanceBetwObjects.ToString();

            m_chkBufferZone.Checked = m_options.HasBufferZone;
            m_txtBufferZone.Text = m_options.BufferZone.ToString();

            // Explicit Enabled assignments cover the case where a check box stays false, fires no
            // CheckedChanged, and so would otherwise leave its text box enabled.
            m_txtMaxHeightDelta.Enabled = m_chkMaxHeightDelta.Checked;
            m_txtSlope.Enabled = m_chkSlope.Checked;
            m_txtSlopeVariation.Enabled = m_chkSlopeVariation.Checked;

            m_txtMinAngleXYplan.Enabled = m_chkMinAngleXYplan.Checked;

            m_txtMaxAngleVariationXYplan.Enabled = m_chkMaxAngleVariationXYplan.Checked;
            m_validateGeometryAOICheckBox.Checked = m_options.ValidateGeometryAgainstAreaOfInterest;


            // Read from the option flags instead of the check boxes; the two agree here because
            // the flags were just copied into the boxes.
            m_txtGeometricLengths.Enabled = m_options.HasMinGeometricLength;

            m_txtSubseqCoord.Enabled = m_options.HasMinDistanceSubseqCoord;

            m_txtMinDistanceBetwObjects.Enabled = m_options.HasMinDistanceBetwObjects;

            m_txtBufferZone.Enabled = m_options.HasBufferZone;

            m_chkDuplicateNodeThreshold.Checked = m_options.HasDuplicateNodeThreshold;
            m_txtDuplicateNodeThreshold.Text = m_options.DuplicateNodeThreshold.ToString();
        }

        /// <summary>
        /// Copies every check box and text box into m_options and returns false if any of the five
        /// range-checked fields (height delta, slope, slope variation, minimum angle, angle
        /// variation) is rejected. A rejected field is not written to m_options, but processing
        /// continues, so the other fields are still saved.
        /// </summary>
        public bool UpdateToOptions()
        {
            // Shared out target for every validator call; each call overwrites it, so it never
            // carries a value from one field to the next.
            double value = 0.0;
            bool valid = true;

            // The flag is stored before its text is validated, and the text is checked even when
            // the box is unchecked and its text box disabled. Unparsable or out-of-range text in a
            // disabled box therefore still makes the method return false.
            m_options.HasMaxVerticalDeltaBetwObjects = m_chkMaxHeightDelta.Checked;
            if (ValidateMaxHeightDelta(m_txtMaxHeightDelta, false, out value))
                m_options.MaxVerticalDeltaBetwObjects = value;
            else
                valid = false; // value is not valid

            m_options.HasSlopeLimit = m_chkSlope.Checked;
            if (ValidateSlope(m_txtSlope, false, out value))
                m_options.SlopeLimit = value;
            else
                valid = false; // value is not valid

            m_options.HasSlopeVariation = m_chkSlopeVariation.Checked;
            // Slope variation is checked with ValidateSlope, so it takes the same 0 to 99 range as
            // the slope limit.
            if (ValidateSlope(m_txtSlopeVariation, false, out value))
                m_options.SlopeVariationLimit = value;
            else 
                valid = false; // value is not valid

            m_options.HasMinAngleInXYplan = m_chkMinAngleXYplan.Checked;
            if (ValidateMinAngle(m_txtMinAngleXYplan, false, out value))
                m_options.MinAngleInXYplan = value;
            else 
                valid = false; // value is not valid
            
            m_options.HasMaxAngleVariationInXYPlane = m_chkMaxAngleVariationXYplan.Checked;
            // Angle variation is checked with ValidateMinAngle, so it takes the same 0 to 400
            // range as the minimum angle.
            if (ValidateMinAngle(m_txtMaxAngleVariationXYplan, false, out value))
                m_options.MaxAngleVariationInXYPlane = value;
            else
                valid = false; // value is not valid

            // These two rules are plain on/off flags with no numeric value to validate.
            m_options.AllCoordMustHaveZvalue = m_chkCoordZvalue.Checked;
            m_options.CheckEndNodes = m_chkCheckEndNodes.Checked;

            m_options.HasMinGeometricLength = m_chkGeometricLengths.Checked;
            if (ValidateGeometricLength(m_txtGeometricLengths, false, out value))
                m_options.MinGeometricLength = value;
            else 
                valid = false; // value is not valid

            m_options.HasMinDistanceSubseqCoord = m_chkSubseqCoord.Checked;
            // Only a parse check with no range; if the text does not parse, MinDistanceSubseqCoord
            // keeps whatever value it had before.
            if (ValidateFloatEdit(m_txtSubseqCoord, false, out value))
                m_options.MinDistanceSubseqCoord = value;
            
            m_options.HasMinDistanceBetwObjects = m_chkMinDistanceBetwObjects.Checked;
            if (ValidateFloatEdit(m_txtMinDistanceBetwObjects, false, out value))
                m_options.MinDistanceBetwObjects = value;

            m_options.HasBufferZone = m_chkBufferZone.Checked;
            if (ValidateFloatEdit(m_txtBufferZone, false, out value))
                m_options.BufferZone = value;

            m_options.ValidateGeometryAgainstAreaOfInterest = m_validateGeometryAOICheckBox.Checked;

            m_options.HasDuplicateNodeThreshold = m_chkDuplicateNodeThreshold.Checked;
            if (ValidateFloatEdit(m_txtDuplicateNodeThreshold, false, out value))
                m_options.DuplicateNodeThreshold = value;

            // True only when none of the five range-checked fields above was rejected.
            return valid;
        }

        /// <summary>
        /// The event handler for Float TextBox Edit
        /// </summary>
        private void FloatEditValidated(object sender, EventArgs e)
        {
            // The cast assumes the handler is attached to a TextBox; attaching it to any other
            // control type throws InvalidCastException.
            TextBox tb = (TextBox)sender;
            // Passing true makes the validator set or clear the error icon on the box.
            ValidateFloatEdit(tb, true);
        }

        /// <summary>
        /// Validates that the TextBox contains a valid Float value.
        /// </summary>
        private bool ValidateFloatEdit(TextBox tb, bool setError)
        {
            double value;
            // Wrapper for callers that need only the pass/fail result; the parsed number is
            // discarded.
            return ValidateFloatEdit(tb, setError, out value);
        }

        /// <summary>
        /// Validates that the TextBox contains a valid float value
        /// </summary>
        private bool ValidateFloatEdit(TextBox tb, bool setError, out double value)
        {
            if (tb == null)
                throw new ArgumentNullException(nameof(tb));

            // Current-culture parse; empty or whitespace text fails. The default number style
            // allows an exponent and thousands separators, so "1e3" parses to 1000.
            bool valid = double.TryParse(tb.Text, out value);
            if (setError)
                errorProvider.SetError(tb, (valid ? string.Empty : string.Format(Resources.ValidationErrorText1 + " " + Resources.ValidationErrorText_Double, tb.Text)));

            return valid;
        }


        /// <summary>
        /// The event handler for Int TextBox Edit
        /// </summary>
        private void IntEditValidated(object sender, EventArgs e)
        {
            // Same pattern as FloatEditValidated, but with integer parsing.
            TextBox tb = (TextBox)sender;
            ValidateIntEdit(tb, true);
        }

        /// <summary>
        /// Validates that the TextBox contains a valid Int value.
        /// </summary>
        private bool ValidateIntEdit(TextBox tb, bool setError)
        {
            int value;
            return ValidateIntEdit(tb, setError, out value);
        }

        /// <summary>
        /// Validates that the TextBox contains a valid int value
        /// </summary>
        private bool ValidateIntEdit(TextBox tb, bool setError, out int value)
        {
            if (tb == null)
                throw new ArgumentNullException(nameof(tb));

            // int.TryParse rejects decimals and anything outside Int32 range; for example, "2.5"
            // and "3000000000" both fail and leave value at 0.
            bool valid = int.TryParse(tb.Text, out value);
            if (setError)
                errorProvider.SetError(tb, (valid ? string.Empty : string.Format(Resources.ValidationErrorText1 + " " + Resources.ValidationErrorText_Int, tb.Text)));

            return valid;
        }

        /// <summary>
        /// The event handler for GeometricLengthValidated TextBox Edit
        /// </summary>
        private void GeometricLengthValidated(object sender, EventArgs e)
        {
            // Runs the minimum-length check with the error icon shown.
            TextBox tb = (TextBox)sender;
            ValidateGeometricLength(tb, true);
        }

        /// <summary>
        /// Validates that the TextBox contains a valid Float value.
        /// </summary>
        private bool ValidateGeometricLength(TextBox tb, bool setError)
        {
            double value;
            return ValidateGeometricLength(tb, setError, out value);
        }

        /// <summary>
        /// Validates that the TextBox contains a valid float value
        /// </summary>
        private bool ValidateGeometricLength(TextBox tb, bool setError, out double value)
        {
            // Parse first, then apply the 1.2 to 400 range; both bounds are inclusive.
            if (tb == null)
                throw new ArgumentNullException(nameof(tb));

            bool valid = double.TryParse(tb.Text, out value);
            if (setError)
                errorProvider.SetError(tb, (valid ? string.Empty : string.Format(Resources.ValidationErrorText1 + " " + Resources.ValidationErrorText_Double, tb.Text)));

            // Returning here keeps the parse-error message on the box; the range message is only
            // reached for text that parses.
            if (!valid) 
                return valid;

            //Check hard limits
            valid = value >= 1.2 && value <= 400;

            // This second SetError replaces the first. For "0.5", the first call clears the icon
            // because the text parses, then this call sets the Double2 range message because 0.5
            // is below 1.2.
            if (setError)
                errorProvider.SetError(tb, (valid ? string.Empty : string.Format(Resources.ValidationErrorText1 + " " + Resources.ValidationErrorText_Double2, tb.Text)));

            // On a range failure value still holds the parsed number, so callers must test the
            // return value before using it, as UpdateToOptions does.
            return valid;
        }

        /// <summary>
        /// The event handler for MaxHeightDelta TextBox Edit
        /// </summary>
        private void MaxHeightDeltaValidated(object sender, EventArgs e)
        {
            TextBox tb = (TextBox)sender;
            // Runs the height-delta check with the error icon shown.
            ValidateMaxHeightDelta(tb, true);
        }

        /// <summary>
        /// Validates that the TextBox contains a valid MaxHeightDelta value.
        /// </summary>
        private bool ValidateMaxHeightDelta(TextBox tb, bool setError)
        {
            double value;
            return ValidateMaxHeightDelta(tb, setError, out value);
        }

        /// <summary>
        /// Validates that the TextBox contains a valid MaxHeightDelta value
        /// </summary>
        private bool ValidateMaxHeightDelta(TextBox tb, bool setError, out double value)
        {
            // Range is 0.001 to 1000 inclusive: "0" fails because it is below the lower bound,
            // "1000" passes.
            if (tb == null)
                throw new ArgumentNullException(nameof(tb));

            bool valid = double.TryParse(tb.Text, out value);
            if (setError)
                errorProvider.SetError(tb, (valid ? string.Empty : string.Format(Resources.ValidationErrorText1 + " " + Resources.ValidationErrorText_Double, tb.Text)));

            if (!valid) 
                return valid;

            //Check hard limits
            valid = value >= 0.001 && value <= 1000;

            // Replaces the parse-result message with the Double3 range message when the number is
            // out of range.
            if (setError)
                errorProvider.SetError(tb, (valid ? string.Empty : string.Format(Resources.ValidationErrorText1 + " " + Resources.ValidationErrorText_Double3, tb.Text)));

            return valid;
        }

        /// <summary>
        /// The event handler for Slope TextBox Edit
        /// </summary>
        private void SlopeValidated(object sender, EventArgs e)
        {
            TextBox tb = (TextBox)sender;
            // Shared by the slope and slope-variation boxes through their Validated events.
            ValidateSlope(tb, true);
        }

        /// <summary>
        /// Validates that the TextBox contains a valid Slope value.
        /// </summary>
        private bool ValidateSlope(TextBox tb, bool setError)
        {
            double value;
            return ValidateSlope(tb, setError, out value);
        }

        /// <summary>
        /// Validates that the TextBox contains a valid Slope value
        /// </summary>
        private bool ValidateSlope(TextBox tb, bool setError, out double value)
        {
            // Range is 0 to 99 inclusive: "0" passes, "99.5" fails with the Double4 message.
            if (tb == null)
                throw new ArgumentNullException(nameof(tb));

            bool valid = double.TryParse(tb.Text, out value);
            if (setError)
                errorProvider.SetError(tb, (valid ? string.Empty : string.Format(Resources.ValidationErrorText1 + " " + Resources.ValidationErrorText_Double, tb.Text)));

            if (!valid) 
                return valid;

            //Check hard limits
            valid = value >= 0 && value <= 99;

            if (setError)
                errorProvider.SetError(tb, (valid ? string.Empty : string.Format(Resources.ValidationErrorText1 + " " + Resources.ValidationErrorText_Double4, tb.Text)));

            return valid;
        }

        /// <summary>
        /// The event handler for MinAngle TextBox Edit
        /// </summary>
        private void MinAngleValidated(object sender, EventArgs e)
        {
            TextBox tb = (TextBox)sender;
            // Shared by the minimum-angle and angle-variation boxes through their Validated
            // events.
            ValidateMinAngle(tb, true);
        }

        /// <summary>
        /// Validates that the TextBox contains a valid MinAngle value.
        /// </summary>
        private bool ValidateMinAngle(TextBox tb, bool setError)
        {
            double value;
            return ValidateMinAngle(tb, setError, out value);
        }

        /// <summary>
        /// Validates that the TextBox contains a valid MinAngle value
        /// </summary>
        private bool ValidateMinAngle(TextBox tb, bool setError, out double value)
        {
            // Range is 0 to 400 inclusive: "360" passes, "-1" fails with the Double5 message.
            if (tb == null)
                throw new ArgumentNullException(nameof(tb));

            bool valid = double.TryParse(tb.Text, out value);
            if (setError)
                errorProvider.SetError(tb, (valid ? string.Empty : string.Format(Resources.ValidationErrorText1 + " " + Resources.ValidationErrorText_Double, tb.Text)));

            if (!valid) 
                return valid;

            //Check hard limits
            valid = value >= 0 && value <= 400;

            if (setError)
                errorProvider.SetError(tb, (valid ? string.Empty : string.Format(Resources.ValidationErrorText1 + " " + Resources.ValidationErrorText_Double5, tb.Text)));
            
            return valid;
        }

        /// <summary>
        /// Each CheckedChanged handler makes its text box's Enabled follow the check box. It runs
        /// for user clicks, for the constructor's assignments and for the check-all and uncheck-all
        /// buttons.
        /// </summary>
        private void m_chkMaxHeightDelta_CheckedChanged(object sender, EventArgs e)
        {
            m_txtMaxHeightDelta.Enabled = m_chkMaxHeightDelta.Checked;
        }

        private void m_chkSlope_CheckedChanged(object sender, EventArgs e)
        {
            m_txtSlope.Enabled = m_chkSlope.Checked;
        }

        private void m_chkMinAngleXYplan_CheckedChanged(object sender, EventArgs e)
        {
            m_txtMinAngleXYplan.Enabled = m_chkMinAngleXYplan.Checked;
        }

        private void m_chkSlopeVariation_CheckedChanged(object sender, EventArgs e)
        {
            m_txtSlopeVariation.Enabled = m_chkSlopeVariation.Checked;
        }

        private void m_chkMaxAngleVariationXYplan_CheckedChanged(object sender, EventArgs e)
        {
            m_txtMaxAngleVariationXYplan.Enabled = m_chkMaxAngleVariationXYplan.Checked;
        }

        private void m_checkAllButton_Click(object sender, EventArgs e)
        {
            // Each assignment fires CheckedChanged only when the state actually changes, and that
            // handler enables the paired text box.
            m_chkMaxHeightDelta.Checked = true;
            m_chkSlope.Checked = true;
            m_chkMinAngleXYplan.Checked = true;
            // Z-value, end-node and area-of-interest boxes have no text box and no handler, so
            // only their Checked state changes.
            m_chkCoordZvalue.Checked = true;
            m_chkCheckEndNodes.Checked = true;
            m_chkSlopeVariation.Checked = true;
            m_chkMaxAngleVariationXYplan.Checked = true;
            m_validateGeometryAOICheckBox.Checked = true;
            m_chkGeometricLengths.Checked = true;
            m_chkSubseqCoord.Checked = true;
            m_chkMinDistanceBetwObjects.Checked = true;
            m_chkBufferZone.Checked = true;
            m_chkDuplicateNodeThreshold.Checked = true;
        }

        /// <summary>
        /// Clearing a box disables its text box but leaves its text in place; UpdateToOptions still
        /// validates that text.
        /// </summary>
        private void m_uncheckAllButton_Click(object sender, EventArgs e)
        {
            m_chkMaxHeightDelta.Checked = false;
            m_chkSlope.Checked = false;
            m_chkMinAngleXYplan.Checked = false;
            m_chkCoordZvalue.Checked = false;
            m_chkCheckEndNodes.Checked = false;
            m_chkSlopeVariation.Checked = false;
            m_chkMaxAngleVariationXYplan.Checked = false;
            m_validateGeometryAOICheckBox.Checked = false;
            m_chkGeometricLengths.Checked = false;
            m_chkSubseqCoord.Checked = false;
            m_chkMinDistanceBetwObjects.Checked = false;
            m_chkBufferZone.Checked = false;
            m_chkDuplicateNodeThreshold.Checked = false;
        }

        private void m_chkGeometricLengths_CheckedChanged(object sender, EventArgs e)
        {
            m_txtGeometricLengths.Enabled = m_chkGeometricLengths.Checked;
        }

        private void m_chkSubseqCoord_CheckedChanged(object sender, EventArgs e)
        {
            m_txtSubseqCoord.Enabled = m_chkSubseqCoord.Checked;
        }

        private void m_chkMinDistanceBetwObjects_CheckedChanged(object sender, EventArgs e)
        {
            m_txtMinDistanceBetwObjects.Enabled = m_chkMinDistanceBetwObjects.Checked;
        }

        private void m_chkBufferZone_CheckedChanged(object sender, EventArgs e)
        {
            m_txtBufferZone.Enabled = m_chkBufferZone.Checked;
        }

        private void m_chkDuplicateNodeThreshold_CheckedChanged(object sender, EventArgs e)
        {
            m_txtDuplicateNodeThreshold.Enabled = m_chkDuplicateNodeThreshold.Checked;
        }

        protected override void Dispose(bool disposing)
        {
            // When disposing is true, the components container disposes the ErrorProvider and
            // ToolTip. When it is false, such as during finalization, managed objects are left
            // alone and only the base class runs.
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support
        /// DO NOT change the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources =
                new System.ComponentModel.ComponentResourceManager(typeof(GeometrySettingUserControl));
            this.m_chkMaxHeightDelta = new System.Windows.Forms.CheckBox();
            this.m_chkSlope = new System.Windows.Forms.CheckBox();
            this.m_chkMinAngleXYplan = new System.Windows.Forms.CheckBox();
            this.panelHeadingBuilding = new System.Windows.Forms.Panel();
            this.m_uncheckAllButton = new System.Windows.Forms.Button();
            this.m_checkAllButton = new System.Windows.Forms.Button();
            this.labelGeometryValidation = new System.Windows.Forms.Label();
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.m_chkSlopeVariation = new System.Windows.Forms.CheckBox();
            this.labelMaxLengthEdgeExplanation = new System.Windows.Forms.Label();
            this.m_txtMaxHeightDelta = new System.Windows.Forms.TextBox();
            this.m_txtSlope = new System.Windows.Forms.TextBox();
            this.m_txtMinAngleXYplan = new System.Windows.Forms.TextBox();
            this.m_chkCoordZvalue = new System.Windows.Forms.CheckBox();
            this.m_chkCheckEndNodes = new System.Windows.Forms.CheckBox();
            this.m_txtGeometricLengths = new System.Windows.Forms.TextBox();
            this.m_txtSubseqCoord = new System.Windows.Forms.TextBox();
            this.m_txtMinDistanceBetwObjects = new System.Windows.Forms.TextBox();
            this.m_txtBufferZone = new System.Windows.Forms.TextBox();
            this.m_txtSlopeVariation = new System.Windows.Forms.TextBox();
            this.m_chkMaxAngleVariationXYplan = new System.Windows.Forms.CheckBox();
            this.m_txtMaxAngleVariationXYplan = new System.Windows.Forms.TextBox();
            this.m_validateGeometryAOICheckBox = new System.Windows.Forms.CheckBox();
            this.m_chkGeometricLengths = new System.Windows.Forms.CheckBox();
            this.m_chkSubseqCoord = new System.Windows.Forms.CheckBox();
            this.m_chkMinDistanceBetwObjects = new System.Windows.Forms.CheckBox();
            this.m_chkBufferZone = new System.Windows.Forms.CheckBox();
            this.m_chkDuplicateNodeThreshold = new System.Windows.Forms.CheckBox();
            this.m_txtDuplicateNodeThreshold = new System.Windows.Forms.TextBox();
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.m_checkAllValidationToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.panelHeadingBuilding.SuspendLayout();
            this.tableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // m_chkMaxHeightDelta
            // 
            resources.ApplyResources(this.m_chkMaxHeightDelta, "m_chkMaxHeightDelta");
            this.tableLayoutPanel.SetColumnSpan(this.m_chkMaxHeightDelta, 2);
            this.m_chkMaxHeightDelta.Name = "m_chkMaxHeightDelta";
            this.m_chkMaxHeightDelta.UseVisualStyleBackColor = true;
            this.m_chkMaxHeightDelta.CheckedChanged += new System.EventHandler(this.m_chkMaxHeightDelta_CheckedChanged);
            // 
            // m_chkSlope
            // 
            resources.ApplyResources(this.m_chkSlope, "m_chkSlope");
            this.tableLayoutPanel.SetColumnSpan(this.m_chkSlope, 2);
            this.m_chkSlope.Name = "m_chkSlope";
            this.m_chkSlope.UseVisualStyleBackColor = true;
            this.m_chkSlope.CheckedChanged += new System.EventHandler(this.m_chkSlope_CheckedChanged);
            // 
            // m_chkMinAngleXYplan
            // 
            resources.ApplyResources(this.m_chkMinAngleXYplan, "m_chkMinAngleXYplan");
            this.tableLayoutPanel.SetColumnSpan(this.m_chkMinAngleXYplan, 2);
            this.m_chkMinAngleXYplan.Name = "m_chkMinAngleXYplan";
            this.m_chkMinAngleXYplan.UseVisualStyleBackColor = true;
            this.m_chkMinAngleXYplan.CheckedChanged += new System.EventHandler(this.m_chkMinAngleXYplan_CheckedChanged);
            // 
            // panelHeadingBuilding
            // 
            resources.ApplyResources(this.panelHeadingBuilding, "panelHeadingBuilding");
            this.panelHeadingBuilding.BackColor = System.Drawing.SystemColors.InactiveBorder;
            this.tableLayoutPanel.SetColumnSpan(this.panelHeadingBuilding, 4);
            this.panelHeadingBuilding.Controls.Add(this.m_uncheckAllButton);
            this.panelHeadingBuilding.Controls.Add(this.m_checkAllButton);
            this.panelHeadingBuilding.Controls.Add(this.labelGeometryValidation);
            this.panelHeadingBuilding.Name = "panelHeadingBuilding";
            // 
            // m_uncheckAllButton
            // 
            this.m_uncheckAllButton.Image = Resources.UncheckAllImage;
            resources.ApplyResources(this.m_uncheckAllButton, "m_uncheckAllButton");
            this.m_uncheckAllButton.Name = "m_uncheckAllButton";
            this.m_checkAllValidationToolTip.SetToolTip(this.m_uncheckAllButton, resources.GetString("m_uncheckAllButton.ToolTip"));
            this.m_uncheckAllButton.UseVisualStyleBackColor = true;
            this.m_uncheckAllButton.Click += new System.EventHandler(this.m_uncheckAllButton_Click);
            // 
            // m_checkAllButton
            // 
            this.m_checkAllButton.Image = Resources.CheckAllImage;
            resources.ApplyResources(this.m_checkAllButton, "m_checkAllButton");
            this.m_checkAllButton.Name = "m_checkAllButton";
            this.m_checkAllValidationToolTip.SetToolTip(this.m_checkAllButton, resources.GetString("m_checkAllButton.ToolTip"));
            this.m_checkAllButton.UseVisualStyleBackColor = true;
            this.m_checkAllButton.Click += new System.EventHandler(this.m_checkAllButton_Click);
            // 
            // labelGeometryValidation
            // 
            resources.ApplyResources(this.labelGeometryValidation, "labelGeometryValidation");
            this.labelGeometryValidation.BackColor = System.Drawing.Color.Transparent;
            this.labelGeometryValidation.Name = "labelGeometryValidation";
            // 
            // tableLayoutPanel
            // 
            resources.ApplyResources(this.tableLayoutPanel, "tableLayoutPanel");
            this.tableLayoutPanel.Controls.Add(this.m_chkSlopeVariation, 1, 6);
            this.tableLayoutPanel.Controls.Add(this.labelMaxLengthEdgeExplanation, 1, 28);
            this.tableLayoutPanel.Controls.Add(this.panelHeadingBuilding, 0, 3);
            this.tableLayoutPanel.Controls.Add(this.m_chkSlope, 1, 5);
            this.tableLayoutPanel.Controls.Add(this.m_chkMinAngleXYplan, 1, 7);
            this.tableLayoutPanel.Controls.Add(this.m_chkMaxHeightDelta, 1, 4);
            this.tableLayoutPanel.Controls.Add(this.m_txtMaxHeightDelta, 3, 4);
            this.tableLayoutPanel.Controls.Add(this.m_txtSlope, 3, 5);
            this.tableLayoutPanel.Controls.Add(this.m_txtMinAngleXYplan, 3, 7);
            this.tableLayoutPanel.Controls.Add(this.m_chkCoordZvalue, 1, 14);
            this.tableLayoutPanel.Controls.Add(this.m_chkCheckEndNodes, 1, 15);
            this.tableLayoutPanel.Controls.Add(this.m_txtGeometricLengths, 3, 16);
            this.tableLayoutPanel.Controls.Add(this.m_txtSubseqCoord, 3, 17);
            this.tableLayoutPanel.Controls.Add(this.m_txtMinDistanceBetwObjects, 3, 18);
            this.tableLayoutPanel.Controls.Add(this.m_txtBufferZone, 3, 19);
            this.tableLayoutPanel.Controls.Add(this.m_txtSlopeVariation, 3, 6);
            this.tableLayoutPanel.Controls.Add(this.m_chkMaxAngleVariationXYplan, 1, 9);
            this.tableLayoutPanel.Controls.Add(this.m_txtMaxAngleVariationXYplan, 3, 9);
            this.tableLayoutPanel.Controls.Add(this.m_validateGeometryAOICheckBox, 1, 27);
            this.tableLayoutPanel.Controls.Add(this.m_chkGeometricLengths, 1, 16);
            this.tableLayoutPanel.Controls.Add(this.m_chkSubseqCoord, 1, 17);
            this.tableLayoutPanel.Controls.Add(this.m_chkMinDistanceBetwObjects, 1, 18);
            this.tableLayoutPanel.Controls.Add(this.m_chkBufferZone, 1, 19);
            this.tableLayoutPanel.Controls.Add(this.m_chkDuplicateNodeThreshold, 1, 24);
            this.tableLayoutPanel.Controls.Add(this.m_txtDuplicateNodeThreshold, 3, 24);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            // 
            // m_chkSlopeVariation
            // 
            resources.ApplyResources(this.m_chkSlopeVariation, "m_chkSlopeVariation");
            this.tableLayoutPanel.SetColumnSpan(this.m_chkSlopeVariation, 2);
            this.m_chkSlopeVariation.Name = "m_chkSlopeVariation";
            this.m_chkSlopeVariation.UseVisualStyleBackColor = true;
            this.m_chkSlopeVariation.CheckedChanged += new System.EventHandler(this.m_chkSlopeVariation_CheckedChanged);
            // 
            // labelMaxLengthEdgeExplanation
            // 
            resources.ApplyResources(this.labelMaxLengthEdgeExplanation, "labelMaxLengthEdgeExplanation");
            this.tableLayoutPanel.SetColumnSpan(this.labelMaxLengthEdgeExplanation, 3);
            this.labelMaxLengthEdgeExplanation.Name = "labelMaxLengthEdgeExplanation";
            this.labelMaxLengthEdgeExplanation.Validated += new System.EventHandler(this.FloatEditValidated);
            // 
            // m_txtMaxHeightDelta
            // 
            resources.ApplyResources(this.m_txtMaxHeightDelta, "m_txtMaxHeightDelta");
            this.m_txtMaxHeightDelta.Name = "m_txtMaxHeightDelta";
            this.m_txtMaxHeightDelta.Validated += new System.EventHandler(this.MaxHeightDeltaValidated);
            // 
            // m_txtSlope
            // 
            resources.ApplyResources(this.m_txtSlope, "m_txtSlope");
            this.m_txtSlope.Name = "m_txtSlope";
            this.m_txtSlope.Validated += new System.EventHandler(this.SlopeValidated);
            // 
            // m_txtMinAngleXYplan
            // 
            resources.ApplyResources(this.m_txtMinAngleXYplan, "m_txtMinAngleXYplan");
            this.m_txtMinAngleXYplan.Name = "m_txtMinAngleXYplan";
            this.m_txtMinAngleXYplan.Validated += new System.EventHandler(this.MinAngleValidated);
            // 
            // m_chkCoordZvalue
            // 
            resources.ApplyResources(this.m_chkCoordZvalue, "m_chkCoordZvalue");
            this.tableLayoutPanel.SetColumnSpan(this.m_chkCoordZvalue, 2);
            this.m_chkCoordZvalue.Name = "m_chkCoordZvalue";
            this.m_chkCoordZvalue.UseVisualStyleBackColor = true;
            // 
            // m_chkCheckEndNodes
            // 
            resources.ApplyResources(this.m_chkCheckEndNodes, "m_chkCheckEndNodes");
            this.tableLayoutPanel.SetColumnSpan(this.m_chkCheckEndNodes, 2);
            this.m_chkCheckEndNodes.Name = "m_chkCheckEndNodes";
            this.m_chkCheckEndNodes.UseVisualStyleBackColor = true;
            // 
            // m_txtGeometricLengths
            // 
            resources.ApplyResources(this.m_txtGeometricLengths, "m_txtGeometricLengths");
            this.m_txtGeometricLengths.Name = "m_txtGeometricLengths";
            this.m_txtGeometricLengths.Validated += new System.EventHandler(this.GeometricLengthValidated);
            // 
            // m_txtSubseqCoord
            // 
            resources.ApplyResources(this.m_txtSubseqCoord, "m_txtSubseqCoord");
            this.m_txtSubseqCoord.Name = "m_txtSubseqCoord";
            this.m_txtSubseqCoord.Validated += new System.EventHandler(this.FloatEditValidated);
            // 
            // m_txtMinDistanceBetwObjects
            // 
            resources.ApplyResources(this.m_txtMinDistanceBetwObjects, "m_txtMinDistanceBetwObjects");
            this.m_txtMinDistanceBetwObjects.Name = "m_txtMinDistanceBetwObjects";
            this.m_txtMinDistanceBetwObjects.Validated += new System.EventHandler(this.FloatEditValidated);
            // 
            // m_txtBufferZone
            // 
            resources.ApplyResources(this.m_txtBufferZone, "m_txtBufferZone");
            this.m_txtBufferZone.Name = "m_txtBufferZone";
            this.m_txtBufferZone.Validated += new System.EventHandler(this.FloatEditValidated);
            // 
            // m_txtSlopeVariation
            // 
            resources.ApplyResources(this.m_txtSlopeVariation, "m_txtSlopeVariation");
            this.m_txtSlopeVariation.Name = "m_txtSlopeVariation";
            this.m_txtSlopeVariation.Validated += new System.EventHandler(this.SlopeValidated);
            // 
            // m_chkMaxAngleVariationXYplan
            // 
            resources.ApplyResources(this.m_chkMaxAngleVariationXYplan, "m_chkMaxAngleVariationXYplan");
            this.tableLayoutPanel.SetColumnSpan(this.m_chkMaxAngleVariationXYplan, 2);
            this.m_chkMaxAngleVariationXYplan.Name = "m_chkMaxAngleVariationXYplan";
            this.m_chkMaxAngleVariationXYplan.UseVisualStyleBackColor = true;
            this.m_chkMaxAngleVariationXYplan.CheckedChanged += new System.EventHandler(this.m_chkMaxAngleVariationXYplan_CheckedChanged);
            // 
            // m_txtMaxAngleVariationXYplan
            // 
            resources.ApplyResources(this.m_txtMaxAngleVariationXYplan, "m_txtMaxAngleVariationXYplan");
            this.m_txtMaxAngleVariationXYplan.Name = "m_txtMaxAngleVariationXYplan";
            this.m_txtMaxAngleVariationXYplan.Validated += new System.EventHandler(this.MinAngleValidated);
            // 
            // m_validateGeometryAOICheckBox
            // 
            resources.ApplyResources(this.m_validateGeometryAOICheckBox, "m_validateGeometryAOICheckBox");
            this.tableLayoutPanel.SetColumnSpan(this.m_validateGeometryAOICheckBox, 2);
            this.m_validateGeometryAOICheckBox.Name = "m_validateGeometryAOICheckBox";
            this.m_validateGeometryAOICheckBox.UseVisualStyleBackColor = true;
            // 
            // m_chkGeometricLengths
            // 
            resources.ApplyResources(this.m_chkGeometricLengths, "m_chkGeometricLengths");
            this.tableLayoutPanel.SetColumnSpan(this.m_chkGeometricLengths, 2);
            this.m_chkGeometricLengths.Name = "m_chkGeometricLengths";
            this.m_chkGeometricLengths.UseVisualStyleBackColor = true;
            this.m_chkGeometricLengths.CheckedChanged += new System.EventHandler(this.m_chkGeometricLengths_CheckedChanged);
            // 
            // m_chkSubseqCoord
            // 
            resources.ApplyResources(this.m_chkSubseqCoord, "m_chkSubseqCoord");
            this.tableLayoutPanel.SetColumnSpan(this.m_chkSubseqCoord, 2);
            this.m_chkSubseqCoord.Name = "m_chkSubseqCoord";
            this.m_chkSubseqCoord.UseVisualStyleBackColor = true;
            this.m_chkSubseqCoord.CheckedChanged += new System.EventHandler(this.m_chkSubseqCoord_CheckedChanged);
            // 
            // m_chkMinDistanceBetwObjects
            // 
            resources.ApplyResources(this.m_chkMinDistanceBetwObjects, "m_chkMinDistanceBetwObjects");
            this.tableLayoutPanel.SetColumnSpan(this.m_chkMinDistanceBetwObjects, 2);
            this.m_chkMinDistanceBetwObjects.Name = "m_chkMinDistanceBetwObjects";
            this.m_chkMinDistanceBetwObjects.UseVisualStyleBackColor = true;
            this.m_chkMinDistanceBetwObjects.CheckedChanged += new System.EventHandler(this.m_chkMinDistanceBetwObjects_CheckedChanged);
            // 
            // m_chkBufferZone
            // 
            resources.ApplyResources(this.m_chkBufferZone, "m_chkBufferZone");
            this.tableLayoutPanel.SetColumnSpan(this.m_chkBufferZone, 2);
            this.m_chkBufferZone.Name = "m_chkBufferZone";
            this.m_chkBufferZone.UseVisualStyleBackColor = true;
            this.m_chkBufferZone.CheckedChanged += new System.EventHandler(this.m_chkBufferZone_CheckedChanged);
            // 
            // m_chkDuplicateNodeThreshold
            // 
            resources.ApplyResources(this.m_chkDuplicateNodeThreshold, "m_chkDuplicateNodeThreshold");
            this.tableLayoutPanel.SetColumnSpan(this.m_chkDuplicateNodeThreshold, 2);
            this.m_chkDuplicateNodeThreshold.Name = "m_chkDuplicateNodeThreshold";
            this.m_chkDuplicateNodeThreshold.UseVisualStyleBackColor = true;
            this.m_chkDuplicateNodeThreshold.CheckedChanged += new System.EventHandler(this.m_chkDuplicateNodeThreshold_CheckedChanged);
            // 
            // m_txtDuplicateNodeThreshold
            // 
            resources.ApplyResources(this.m_txtDuplicateNodeThreshold, "m_txtDuplicateNodeThreshold");
            this.m_txtDuplicateNodeThreshold.Name = "m_txtDuplicateNodeThreshold";
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            // 
            // GeometrySettingUserControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel);
            this.Name = "GeometrySettingUserControl";
            this.panelHeadingBuilding.ResumeLayout(false);
            this.panelHeadingBuilding.PerformLayout();
            this.tableLayoutPanel.ResumeLayout(false);
            this.tableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
