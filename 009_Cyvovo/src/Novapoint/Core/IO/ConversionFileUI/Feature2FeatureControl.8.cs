/*
 * Supplies two edit strategies for a RegularExpControl, alongside shared marker values on the
 * partial Feature2FeatureControl. Each strategy's attach stores the control, sets which of its
 * text boxes are enabled and subscribes a Validated handler. Its detach unsubscribes that handler
 * and clears the stored control, so attach must come before detach. The advanced strategy lets the
 * user type the expression itself, while the substring strategy builds one from typed characters.
 */
namespace Cyvovo.Novapoint.Core.IO.ConversionFileUI
{
  using System;
  using System.Reflection;
  using System.Windows.Forms;
  using Cyvovo.Core.IO.Quadri.ConversionFileHandler;
  using Cyvovo.Novapoint.Core.IO.ConversionFileDomain;

  using log4net;

  /// <summary>
  /// Class for modifying 2D or 3D features translation.
  /// </summary>
  public partial class Feature2FeatureControl : UserControl
  {
    /// <summary>
    /// Logging
    /// </summary>
    private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    /// <summary>
    /// Value which indicates that an AttributeValue need to be unique.
    /// </summary>
    public static readonly AttributeValue UNIQUE = new AttributeValue("*");
    /// <summary>
    /// Value which indicates that an Attribute Value is an edited one instead of mapped.
    /// </summary>
    public static readonly AttributeValue EDIT_VALUE = new AttributeValue(Properties.Resources.EditValue, String.Empty, 1);
  }

  internal class RegExAdvancedEditMethod : RegularExpControl.RegularExpEditMethod
  {
    public RegExAdvancedEditMethod()
    {
      // The delegate is created once and kept, so detach removes the same instance that attach
      // added.
      m_validatedHandler = new EventHandler(OnTextValidated);
    }
    private RegularExpControl m_editor;
    private EventHandler m_validatedHandler;

    #region RegularExpEditMethod Interface implementation
    public override string Name
    {
      get
      {
        return Properties.Resources.RegexEditAdvancedMethod;
      }
    }
    public override void attach(RegularExpControl control)
    {
      m_editor = control;
      m_editor.m_txtMinusChar.Enabled = false;
      m_editor.m_txtDelimiter.Enabled = false;
      m_editor.m_txtPosition.Enabled = false;
      m_editor.m_txtVal.Enabled = true;
      // The value box is writable here, so the typed expression is the result, and leaving the box
      // triggers the test display.
      m_editor.m_txtVal.ReadOnly = false;
      m_editor.m_txtVal.Validated += m_validatedHandler;
    }
    public override void detach()
    {
      m_editor.m_txtVal.Validated -= m_validatedHandler;
      // After this, the strategy holds no control until it is attached again.
      m_editor = null;
    }
    #endregion

    private void OnTextValidated(object sender, EventArgs e)
    {
      updateValue();
    }
    protected void updateValue()
    {
      m_editor.ShowTestResult();
    }
  }

  internal class RegExMatchSubstringMethod : RegularExpControl.RegularExpEditMethod
  {
    public RegExMatchSubstringMethod()
    {
      m_validatedHandler = new EventHandler(OnTextValidated);
    }
    private RegularExpControl m_editor;
    private EventHandler m_validatedHandler;
    private string m_saveLabel;

    #region RegularExpEditMethod Interface implementation
    public override string Name
    {
      get
      {
        return Properties.Resources.RegexEditMatchSubstringMethod;
      }
    }
    public override void attach(RegularExpControl control)
    {
      m_editor = control;
      m_editor.m_txtMinusChar.Enabled = true;
      m_editor.m_txtDelimiter.Enabled = false;
      m_editor.m_txtPosition.Enabled = false;

      m_editor.m_txtVal.Enabled = true;
      // The value box is read-only here because its text is generated from the characters box.
      m_editor.m_txtVal.ReadOnly = true;
      // The label text is saved so detach can restore it after this strategy relabels it.
      m_saveLabel = m_editor.m_lblChars.Text;
      m_editor.m_lblChars.Text = Properties.Resources.RegexEditCharLabel;
      m_editor.m_txtMinusChar.Validated += m_validatedHandler;
    }
    public override void detach()
    {
      m_editor.m_txtMinusChar.Validated -= m_validatedHandler;
      m_editor.m_lblChars.Text = m_saveLabel;
      m_editor = null;
    }
    #endregion

    private void OnTextValidated(object sender, EventArgs e)
    {
      updateValue();
    }
    protected void updateValue()
    {
      // Empty input builds no expression and moves focus to the delimiter box instead.
      if (String.IsNullOrEmpty(m_editor.m_txtMinusChar.Text))
      {
        m_editor.m_txtDelimiter.Focus();
      }
      else
      {
        string regex = String.Format("/.*{0}.*/i", m_editor.m_txtMinusChar.Text);
        m_editor.m_txtVal.Text = regex;
        m_editor.ShowTestResult();
      }
    }
  }
}
