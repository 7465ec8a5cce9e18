/*
 * Edits topology options. The constructor copies each option into its check box or text box, and
 * UpdateToOptions copies the controls back into the same TopologyOptions object. Snap distance has
 * a minimum of 2.0 on both load and save. Numeric text that does not parse leaves the stored value
 * unchanged. Check boxes enable their matching text boxes through CheckedChanged handlers, and the
 * snap box's Validated handler shows an error icon for text that does not parse.
 */
using System;
using System.Windows.Forms;
using Cyvovo.Novapoint.Core.NetworkTools.Topology.Options;

namespace Cyvovo.Novapoint.Core.NetworkTools
{
  public partial class TopologySettingUserControl : UserControl
  {
    private readonly TopologyOptions m_options;

    public TopologySettingUserControl(TopologyOptions options)
    {
      if (options == null)
      {
        throw new ArgumentNullException("options");
      }

      InitializeComponent();

      m_options = options;

      m_chkEnableConnectNodes.Checked = m_options.ConnectNodes;
      m_chkEnableConnectNetworkLevel.Checked = m_options.ConnectNetworkLevel;
      m_chkEnableSewNewLinks.Checked = m_options.SewNewLinks;

      m_chkSnapDistance.Checked = m_options.AdjustSnap;
      // The clamp writes into the options object itself, so loading the control already changes
      // it: a stored 0.5 becomes 2.0, and the box shows 2.
      if (m_options.SnapDistance < 2.0)
      {
        m_options.SnapDistance = 2.0;
      }
      m_txtSnapDistance.Text = m_options.SnapDistance.ToString();
      m_chkSnapToVertexOnly.Checked = m_options.SnapToVertexOnly;

      // Set explicitly because assigning Checked raises CheckedChanged only when the value
      // actually changes.
      m_txtSnapDistance.Enabled = m_chkSnapDistance.Checked;

      m_allowRingCurveCheckBox.Checked = m_options.RingCurvesAllowed;
      // The tolerance box's Enabled is updated only through CheckedChanged, which fires here only
      // if this value differs from the designer's initial state.
      m_checkNodePlacementCheckBox.Checked = m_options.CheckNodePlacement;
      m_nodePlacementToleranceTextBox.Text = m_options.NodePlacementTolerance.ToString();
    }

    public void UpdateToOptions()
    {
      m_options.ConnectNodes = m_chkEnableConnectNodes.Checked;
      m_options.ConnectNetworkLevel = m_chkEnableConnectNetworkLevel.Checked;
      m_options.SewNewLinks = m_chkEnableSewNewLinks.Checked;

      m_options.AdjustSnap = m_chkSnapDistance.Checked;
      Double dbl;
      // Parses without showing an error. For example, the text "abc" keeps the old SnapDistance,
      // while 1.5 is raised to 2.0 before it is stored.
      if (ValidateFloatEdit(m_txtSnapDistance, false, out dbl))
      {
        if (dbl < 2.0)
        {
          dbl = 2.0;
        }
        m_options.SnapDistance = dbl;
      }
      m_options.SnapToVertexOnly = m_chkSnapToVertexOnly.Checked;

      m_options.RingCurvesAllowed = m_allowRingCurveCheckBox.Checked;

      m_options.CheckNodePlacement = m_checkNodePlacementCheckBox.Checked;
      // dbl is reused here, and the tolerance has no lower bound.
      if (ValidateFloatEdit(m_nodePlacementToleranceTextBox, false, out dbl))
      {
        m_options.NodePlacementTolerance = dbl;
      }
    }

    /// <summary>
    /// Mirrors the connect-nodes check box, so reading it gives the current, unsaved UI state
    /// rather than m_options.
    /// </summary>
    public bool IsTopology
    {
      get { return m_chkEnableConnectNodes.Checked; }
      set
      {
        m_chkEnableConnectNodes.Checked = value;
      }
    }

    private void FloatEditValidated(object sender, EventArgs e)
    {
      TextBox tb = (TextBox)sender;
      ValidateFloatEdit(tb, true);
    }

    private bool ValidateFloatEdit(TextBox tb, bool setError)
    {
      Double dummy;
      return ValidateFloatEdit(tb, setError, out dummy);
    }

    private bool ValidateFloatEdit(TextBox tb, bool setError, out Double value)
    {
      if (tb == null)
      {
        throw new ArgumentNullException("tb");
      }

      // Double.TryParse uses the current culture, so which decimal separator is accepted depends
      // on the user's regional settings.
      Boolean valid = Double.TryParse(tb.Text, out value);
      if (setError)
      {
        errorProvider.SetError(tb, valid ? string.Empty : string.Format(Resources.ValidationErrorText1 + " " + Resources.ValidationErrorText_Double, tb.Text));
      }

      return valid;
    }

    private void IntEditValidated(object sender, EventArgs e)
    {
      TextBox tb = (TextBox)sender;
      ValidateIntEdit(tb, true);
    }

    private bool ValidateIntEdit(TextBox tb, bool setError)
    {
      Int32 dummy;
      return ValidateIntEdit(tb, setError, out dummy);
    }

    private bool ValidateIntEdit(TextBox tb, bool setError, out Int32 value)
    {
      if (tb == null)
      {
        throw new ArgumentNullException("tb");
      }

      Boolean valid = Int32.TryParse(tb.Text, out value);
      if (setError)
      {
        errorProvider.SetError(tb, valid ? string.Empty : string.Format(Resources.ValidationErrorText1 + " " + Resources.ValidationErrorText_Int, tb.Text));
      }

      return valid;
    }

    private void m_chkSnapDistance_CheckedChanged(object sender, EventArgs e)
    {
      m_txtSnapDistance.Enabled = m_chkSnapDistance.Checked;
    }

    private void m_checkNodePlacementCheckBox_CheckedChanged(object sender, EventArgs e)
    {
      m_nodePlacementToleranceTextBox.Enabled = m_checkNodePlacementCheckBox.Checked;
    }
  }
}
