/*
 * Builds a column of spreadsheet formulas, one per segment, from a single template formula.
 * PreProcess stores the string parameter as the template, and InterpretFormula scans it for
 * relative cell references. Calculate then asks UpdateReferenceCell for a copy in which the row
 * number of each such reference is shifted by the segment's overall position. InterpretFormula
 * must run before Calculate, because the list of references it fills is the state that
 * UpdateReferenceCell reads.
 */
using System;
using System.Collections.Generic;
using Cyvovo.Novapoint.Core.Modeler.Quantity.Model;
using System.Text.RegularExpressions;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using Cyvovo.Core.Exceptions;

namespace Cyvovo.Novapoint.Core.Modeler.Quantity.Engine
{
    internal unsafe class ExcelFuncPlugin : BaseCalculationPlugin
    {
        private string m_formula;
        private List<Tuple<string, int>> m_runningReferenceCells;

        public ExcelFuncPlugin() : base("ExcelFunc", true)
    {
      this.m_runningReferenceCells = new List<Tuple<string, int>>();
    }

  private void DisposeRunningReferenceCells()
    {
      IDisposable disposable = this.m_runningReferenceCells as IDisposable;
      if (disposable != null)
        disposable.Dispose();
    }

  protected override void PreProcess(CalculationParamSet @params)
    {
      this.m_formula = this.GetStringParam(@params);
      this.InterpretFormula();
    }

  protected override IElement Calculate(CalculationParamSet @params)
    {
      IElement element1 = this.CreateColumn();
      for (int index = 0; index < @params.Segments.Count; ++index)
      {
        // Adding TotalPreviousSegments keeps the row offsets continuous across calls: with 10
        // earlier segments, the first row here turns A1 into A11.
        string str2 = this.UpdateReferenceCell(index + @params.TotalPreviousSegments);
        this.AppendFormulaRow(element1, str2);
      }
      IElement element2 = element1;

      return element2;
    }

  protected void InterpretFormula()
    {
      this.m_runningReferenceCells.Clear();
      // A reference with a $ before its row digits matches FixedRef, is kept out of the list and
      // stays unchanged in every row. The list is cleared first so that a second PreProcess does
      // not pile onto old entries.
      Regex regex = new Regex("(?<FixedRef>\\$*[A-a]+\\$\\d+)" + "|" + "(?<RunningRef>\\$*[A-a]+\\d+)");
      MatchCollection matchCollection = regex.Matches(this.m_formula);
      foreach (Match current in matchCollection)
      {
        string str = current.Groups["RunningRef"].Value;
        if (str.Length != 0)
          this.m_runningReferenceCells.Add(this.CreateRunningReferenceCell(str));
      }
    }

  protected Tuple<string, int> CreateRunningReferenceCell(string cellName)
    {
      MatchCollection matchCollection = new Regex("(?<Name>[A-a]+)(?<Number>\\d+)").Matches(cellName);
      // Only the first match is used, and a leading $ falls outside both groups, so "$A5" yields
      // ("A", 5). int.Parse throws when the digits exceed the int range.
      string str = matchCollection[0].Groups["Name"].Value;
      int number = int.Parse(matchCollection[0].Groups["Number"].Value);
      
      Tuple<string, int> tuple = new Tuple<string, int>(str, number);

      return tuple;
    }

  protected string UpdateReferenceCell(int number)
    {
      string formula = this.m_formula;
      Tuple<string, int> tuple = (Tuple<string, int>) null;
      string cellName = (string) null;
      using (List<Tuple<string, int>>.Enumerator enumerator = this.m_runningReferenceCells.GetEnumerator())
      {
        while (enumerator.MoveNext())
        {
          tuple = enumerator.Current;
          string str2 = tuple.Item1 + tuple.Item2.ToString();
          // With number 3 and the entry ("A", 1), every "A1" in the formula becomes "A4", so
          // "=A1*B2" becomes "=A4*B5".
          int item2 = tuple.Item2 + number;
          cellName = tuple.Item1 + item2.ToString();
          string oldValue = str2;
          string newValue = cellName;
          formula = formula.Replace(oldValue, newValue);
        }
      }
      string str3 = formula;

      return str3;
    }

  [HandleProcessCorruptedStateExceptions]
  protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
      if (disposing)
      {
        // The finally block makes the base class release its resources even if the reference-list
        // step throws.
        try
        {
          this.DisposeRunningReferenceCells();
        }
        finally
        {
          base.Dispose(true);
        }
      }
      else
        base.Dispose(false);
    }
  }
}
