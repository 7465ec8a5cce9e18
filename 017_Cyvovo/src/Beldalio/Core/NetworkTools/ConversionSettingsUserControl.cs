/*
 * Shows the chord heights and three flags of a caller's ConversionOptions in a settings panel and
 * writes edits back to that same instance. The constructor copies option values into the controls,
 * and UpdateToOptions copies them back; it is the only method here that changes the options. IsOk
 * reports whether both chord height boxes parse as doubles, while the TextChanged handlers only
 * recolour the boxes as the user types.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Cyvovo.Novapoint.Core.NetworkTools
{
  public partial class ConversionSettingsUserControl : UserControl
  {
    /// <summary>
    /// Constructor requiring non-null options object.
    /// </summary>
    /// <exception cref="ArgumentNullException">Thrown if options is null.</exception>
    public ConversionSettingsUserControl(ConversionOptions options)
    {
      if (options == null)
      {
        throw new ArgumentNullException("options");
      }

      InitializeComponent();
      m_options = options;

      // ToString uses the current culture, as does the Double.TryParse used to read the value
      // back, so under a comma-decimal culture 0.01 shows as "0,01" and still parses.
      HorizontalChordHeight_textBox.Text = m_options.HorizontalChordHeight.ToString();
      VerticalChordHeight_textBox.Text = m_options.VerticalChordHeight.ToString();
      IncludeElevation_checkBox.Checked = m_options.IncludeElevation;
      HorizontalAlignment_checkBox.Checked = m_options.AlwaysIncludeCurvePointsVerticalHeight;
      VerticalAlignment_checkBox.Checked = m_options.AlwaysIncludeCurvePointsHorizontalHeight;
    }

    internal void UpdateToOptions()
    {
      double value;
      // Text that does not parse leaves the stored value as it was, so typing "abc" keeps
      // VerticalChordHeight at, say, its default 0.1.
      if (Double.TryParse(VerticalChordHeight_textBox.Text, out value))
      {
        m_options.VerticalChordHeight = value;
      }

      if (Double.TryParse(HorizontalChordHeight_textBox.Text, out value))
      {
        m_options.HorizontalChordHeight = value;
      }

      m_options.IncludeElevation = IncludeElevation_checkBox.Checked;
      m_options.AlwaysIncludeCurvePointsVerticalHeight = HorizontalAlignment_checkBox.Checked;
      m_options.AlwaysIncludeCurvePointsHorizontalHeight = VerticalAlignment_checkBox.Checked;
    }

    /// <summary>
    /// The check boxes cannot hold invalid input, so only the two chord height texts are tested.
    /// </summary>
    public bool IsOk()
    {
      if (ValidateDoubleInput(HorizontalChordHeight_textBox.Text) && ValidateDoubleInput(VerticalChordHeight_textBox.Text))
      {
        return true;
      }
      return false;
    }

    #region Private Methods
    private void HorizontalChordHeight_textBox_TextChanged(object sender, EventArgs e)
    {
      // Empty text gets a pink background and keeps its last foreground colour; non-empty text
      // gets a white background and red text when it fails to parse, e.g. "0.0x".
      if (HorizontalChordHeight_textBox.Text.Length == 0)
      {
        HorizontalChordHeight_textBox.BackColor = Color.MistyRose;
      }
      else
      {
        HorizontalChordHeight_textBox.BackColor = Color.White;
        if (ValidateDoubleInput(HorizontalChordHeight_textBox.Text))
        {
          HorizontalChordHeight_textBox.ForeColor = Color.Black;
        }
        else
        {
          HorizontalChordHeight_textBox.ForeColor = Color.Red;
        }
      }
    }

    private void VerticalChordHeight_textBox_TextChanged(object sender, EventArgs e)
    {
      if (VerticalChordHeight_textBox.Text.Length == 0)
      {
        VerticalChordHeight_textBox.BackColor = Color.MistyRose;
      }
      else
      {
        VerticalChordHeight_textBox.BackColor = Color.White;
        if (ValidateDoubleInput(VerticalChordHeight_textBox.Text))
        {
          VerticalChordHeight_textBox.ForeColor = Color.Black;
        }
        else
        {
          VerticalChordHeight_textBox.ForeColor = Color.Red;
        }
      }
    }

    /// <summary>
    /// Any text Double.TryParse accepts passes, including zero and negative numbers.
    /// </summary>
    private bool ValidateDoubleInput(string doubleText)
    {
      double result = 0;
      if (Double.TryParse(doubleText, out result))
      {
        return true;
      }
      return false;
    }
    #endregion

    #region Private Data
    /// <summary>
    /// Holds the caller's own instance, so changes made by UpdateToOptions are seen by whoever
    /// passed it in.
    /// </summary>
    private readonly ConversionOptions m_options;
    #endregion
  }
}
