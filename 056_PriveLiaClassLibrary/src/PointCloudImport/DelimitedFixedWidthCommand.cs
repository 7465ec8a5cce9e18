/*
 * Splits each line's tokens into consecutive chunks of a fixed number of characters, as one step
 * run over a FileContent. Execute re-splits every existing token of a line, or the raw Line when
 * the line has no tokens, and writes the chunks back into that line's Result list in order. Width
 * sets the chunk size, starts at 10, and raises a change notification only when its value changes.
 */
using System.Collections.Generic;

namespace PriveLiaClassLibrary.PointCloudImport
{
  public class DelimitedFixedWidthCommand : FormatCommandBase
  {
    private int m_Width = 10;

    public DelimitedFixedWidthCommand() { }

    public DelimitedFixedWidthCommand(int width) : this()
    {
      m_Width = width;
    }

    public override void Execute(FileContent content)
    {
      if (content == null)
      {
        return;
      }
      foreach (FileLine entry in content)
      {
        if (entry.Result.Count > 0)
        {
          List<string> res = new List<string>();
          foreach (string sr in entry.Result)
          {
            List<string> strRes = SplitString(sr, Width);
            if (strRes.Count > 0)
            {
              res.AddRange(strRes);
            }
          }
          // Result is replaced only when splitting produced something, so a line whose tokens are
          // all empty keeps them.
          if (res.Count > 0)
          {
            entry.Result.Clear();
            entry.Result.AddRange(res);
          }
        }
        else
        {
          List<string> res = SplitString(entry.Line, Width);
          entry.Result.AddRange(res);
        }
      }
    }

    /// <summary>
    /// Cuts from the front while more than width characters remain, then keeps the shorter tail;
    /// e.g. "abcdefg" with width 3 gives "abc", "def", "g", and an empty string gives no chunks.
    /// </summary>
    private List<string> SplitString(string line, int width)
    {
      List<string> res = new List<string>();
      string rest = line;
      while (rest.Length > width)
      {
        res.Add(rest.Substring(0, width));
        rest = rest.Substring(width);
      }
      if (rest.Length > 0)
      {
        res.Add(rest);
      }
      return res;
    }

    public override string Name
    {
      get
      {
        return "Fixed Width Separator";
      }
    }

    public override string ToString()
    {
      if (Script != null)
      {
        // Width is appended only when Script is set.
        return string.Format("{0} : {1}", base.ToString(), Width);
      }
      return base.ToString();
    }

    public override FormatCommandBase Clone()
    {
      return new DelimitedFixedWidthCommand(this.Width);
    }

    #region Properties

    public int Width
    {
      get { return m_Width; }
      set { 
        if (value != m_Width)
        {
          m_Width = value;
          NotifyChanged();
        }
      }
    }

    #endregion //Properties
  }
}
