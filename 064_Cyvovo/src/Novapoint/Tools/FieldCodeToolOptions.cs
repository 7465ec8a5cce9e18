/*
 * Holds the field code tool's code, description, detail texts, measure and unit. Each setter
 * raises a change notice only on a real change: strings compare by value, the list and the measure
 * by reference, so editing the list in place notifies nothing.
 */
using System.Collections.Generic;
using Cyvovo.Novapoint.Core;
using Cyvovo.Core.Tools;

namespace Cyvovo.Novapoint.Tools
{
  public class FieldCodeToolOptions : ToolOptions
  {
    private string m_Code;
    private string m_CodeDescription;
    private List<string> m_SpecificDetails;
    private MeasureUnitConfig.Measure m_measure;
    private string m_measureUnit;

    /// <summary>
    /// Code, description and details are cleared through their setters and can notify; measure and
    /// unit are cleared on the fields directly, without a notice.
    /// </summary>
    public override void Reset()
    {
      Code = string.Empty;
      CodeDescription = string.Empty;
      SpecificDetails = null;
      m_measure = null;
      m_measureUnit = null;
    }

    public string Code
    {
      get { return m_Code; }
      set
      {
        if (value == m_Code)
        {
          return;
        }

        m_Code = value;

        NotifyChange();
      }
    }

    public string CodeDescription
    {
      get { return m_CodeDescription; }
      set
      {
        if (value == m_CodeDescription)
        {
          return;
        }

        m_CodeDescription = value;

        NotifyChange();
      }
    }

    public List<string> SpecificDetails
    {
      get { return m_SpecificDetails; }
      set
      {
        if (ReferenceEquals(value, m_SpecificDetails))
        {
          return;
        }

        m_SpecificDetails = value;

        NotifyChange();
      }
    }

    public MeasureUnitConfig.Measure Measure
    {
      get { return m_measure; }
      set
      {
        if (ReferenceEquals(value, m_measure))
        {
          return;
        }

        m_measure = value;

        NotifyChange();
      }
    }

    public string MeasureUnit
    {
      get { return m_measureUnit; }
      set
      {
        if (value == m_measureUnit)
        {
          return;
        }

        m_measureUnit = value;

        NotifyChange();
      }
    }
  }
}
