/*
 * Edits quality-code settings. The constructor fills a combo box from the legal values of the
 * project's CAD_CalcMethod enum attribute. It then selects the entry matching the stored method
 * and shows the stored accuracy. UpdateToOptions later writes the selection and the text back into
 * the same options object. The options and model must be non-null, and the model is only read
 * while the list is built.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Cyvovo.Novapoint.Core.NetworkTools
{
  public partial class QualityCodesSettingUserControl : UserControl
  {
    private readonly QualityCodesOptions m_options;
    private readonly QuadriModel m_model;
    /// <summary>
    /// Maps each list item's numeric Value to its position in the combo list, so a stored method
    /// number can become a SelectedIndex; only SetupMethodList fills it.
    /// </summary>
    private Dictionary<int, int> m_methodIndex = new Dictionary<int, int>();

    public QualityCodesSettingUserControl(QualityCodesOptions options, QuadriModel model)
    {
      if (options == null)
      {
        throw new ArgumentNullException("options");
      }
      if (model == null)
      {
        throw new ArgumentNullException("model");
      }

      InitializeComponent();

      m_options = options;
      m_model = model;

      // The list and map must exist before SelectMethod runs, because selection looks up indices
      // in m_methodIndex.
      SetupMethodList();

      SelectMethod(m_options.QualityMethod);

      m_txtQualityAccuracy.Text = m_options.QualityAccuracy.ToString();
    }

    public void UpdateToOptions()
    {
      // Reads the bound item object rather than SelectedValue and takes its Value.
      QualityCodesMethodItem item = m_comboBoxQualityMethod.SelectedItem as QualityCodesMethodItem;
      m_options.QualityMethod = item.Value;
      m_options.QualityAccuracy = Convert.ToDouble(m_txtQualityAccuracy.Text);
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
        // An empty string clears the error icon; otherwise the resource text is formatted with the
        // rejected input as argument 0.
        errorProvider.SetError(tb, valid ? string.Empty : string.Format(Resources.ValidationErrorText1 + " " + Resources.ValidationErrorText_Int, tb.Text));
      }

      return valid;
    }

    private bool SetupMethodList()
    {
      // A missing project, attribute set or method type, or a method type that is not an enum,
      // leaves the combo box unbound and the map empty, and the method returns false.
      if (m_model.Project == null)
      {
        return false;
      }

      QuadriShapeAttributeTypeSet attributeSet = m_model.Project.GetShapeAttributeTypes();
      if (attributeSet == null)
      {
        return false;
      }

      QuadriAttributeType methodType = attributeSet.Find(QuadriShapeAttributeType.CAD_CalcMethod);
      if (methodType == null)
      {
        return false;
      }

      if (methodType.IsEnumAttribute)
      {
        ArrayList itemList = new ArrayList();
        for (Int32 i = 0; i < methodType.LegalValues.Count; ++i)
        {
          QualityCodesMethodItem enumItem = new QualityCodesMethodItem(methodType.LegalValues[i]);
          itemList.Add(enumItem);
          // Dictionary.Add throws ArgumentException if two legal values convert to the same Value.
          m_methodIndex.Add(enumItem.Value, i);
        }

        // The binding shows each item's Name and exposes its Value through ValueMember.
        m_comboBoxQualityMethod.DataSource = itemList;
        m_comboBoxQualityMethod.DisplayMember = "Name";
        m_comboBoxQualityMethod.ValueMember = "Value";
        return true;
      }

      return false;
    }

    private void SelectMethod(int method)
    {
      // A method number that is not among the legal values leaves the selection as the binding set
      // it.
      if (!m_methodIndex.ContainsKey(method))
      {
        return;
      }

      m_comboBoxQualityMethod.SelectedIndex = m_methodIndex[method];
    }

    // Little helper class to give combobox nicer human readable text
    private class QualityCodesMethodItem
    {
      private string m_Name;
      private Int32 m_Value;

      public QualityCodesMethodItem(QuadriEnumValue enumValue)
      {
        QuadriEnumStringValue strValue = enumValue as QuadriEnumStringValue;
        if (strValue != null)
        {
          // String enum values carry their number as short-value text, which Convert.ToInt32
          // parses; other enum values are cast from GetValue.
          m_Value = Convert.ToInt32(strValue.GetUsableOrNotUsableShortValue());
        }
        else
        {
          m_Value = (int)enumValue.GetValue();
        }
        m_Name = enumValue.ToString();
      }

      public string Name
      {
        get { return m_Name; }
      }

      public Int32 Value
      {
        get { return m_Value; }
      }

    }
  }

}
