/*
 * Splits each line's tokens at a separator character, as one step run over a FileContent. Execute
 * splits every existing token of a line, or the raw Line when there are none, and replaces the
 * line's Result with the pieces. The character comes from Separator, which maps each listed
 * SeparatorType to a fixed character and falls back to the stored custom character only for a type
 * it does not map. Both properties raise a change notification only on a real change.
 */
using System;
using System.Collections.Generic;

namespace PriveLiaClassLibrary.PointCloudImport
{
  public class DelimitedSeparatorCommand : FormatCommandBase
  {
    /// <summary>
    /// Semicolon is the default type, so a new command splits at ';' although the stored character
    /// is a space.
    /// </summary>
    private SeparatorType m_SeparatorType = SeparatorType.Semicolon;
    private char m_Separator = ' ';
    private static char Comma = ',';
    private static char Space = ' ';
    private static char Tab = '\t';
    private static char Semicolon = ';';
    private static char Colon = ':';

    public DelimitedSeparatorCommand() { }

    public DelimitedSeparatorCommand(SeparatorType separatorType, char separator) : this()
    {
      m_SeparatorType = separatorType;
      m_Separator = separator;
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
            List<string> strRes = SplitString(sr, Separator);
            if (strRes.Count > 0)
            {
              res.AddRange(strRes);
            }
          }
          // Only replaced when pieces were found; a token list of all empty strings is left as it
          // was.
          if (res.Count > 0)
          {
            entry.Result.Clear();
            entry.Result.AddRange(res);
          }
        }
        else
        {
          List<string> res = SplitString(entry.Line, Separator);
          entry.Result.AddRange(res);
        }
      }
    }

    /// <summary>
    /// Runs of separators after a piece are skipped, but a leading separator still yields an empty
    /// first piece and a trailing one adds nothing; e.g. ";a;;b;" gives "", "a", "b".
    /// </summary>
    private List<string> SplitString(string line, char separator)
    {
      List<string> res = new List<string>();
      string rest = line;
      int d = rest.IndexOf(separator);
      while (d > -1)
      {
        // add this one:
        res.Add(rest.Substring(0, d));

        // update rest
        rest = rest.Substring(d+1);

        // avoid empty words:
        while ((rest.Length > 0) && (rest[0] == separator))
        {
          rest = rest.Substring(1);
        }

        d = rest.IndexOf(separator);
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
        return "Value Separator";
      }
    }

    public override string ToString()
    {
      if (Script != null)
      {
        // The resolved Separator, not the stored custom character, is shown, and only when Script
        // is set.
        return string.Format("{0} : ' {1} '", base.ToString(), Separator);
      }
      return base.ToString();
    }

    public override FormatCommandBase Clone()
    {
        // Passes the resolved character, so for a mapped type the clone's stored character can
        // differ from this one's while it still splits the same way.
        return new DelimitedSeparatorCommand(this.SeparatorType, this.Separator);
    }

    #region Properties

    public SeparatorType SeparatorType
    {
      get { return m_SeparatorType; }
      set
      {
        if (value != m_SeparatorType)
        {
          m_SeparatorType = value;
          NotifyChanged();
        }
      }
    }

    public char Separator
    {
      get
      {
        char sep = m_Separator;
        switch (m_SeparatorType)
        {
          case SeparatorType.Space:
            sep = Space;
            break;
          case SeparatorType.Comma:
            sep = Comma;
            break;
          case SeparatorType.Tab:
            sep = Tab;
            break;
          case SeparatorType.Semicolon:
            sep = Semicolon;
            break;
          case SeparatorType.Colon:
            sep = Colon;
            break;
        }
        return sep;
      }
      // The setter only stores the custom character, which the getter uses only when SeparatorType
      // is not one of the mapped types.
      set
      {
        if (value != m_Separator)
        {
          m_Separator = value;
          NotifyChanged();
        }
      }
    }

    #endregion //Properties
  }
}
