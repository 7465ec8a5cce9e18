/*
 * Pairs a raw text line with the list of tokens the format steps produce from it; the text
 * constructor seeds that list with the whole line, while the parameterless one leaves it empty.
 */
using System.Collections.Generic;

namespace PriveLiaClassLibrary.PointCloudImport
{
  public class FileLine
  {
    private string m_Line = "";
    private List<string> m_Result = new List<string>();

    public FileLine()
    {

    }

    public FileLine(string line) : this()
    {
      m_Line = line;

      m_Result.Add(line);
    }

    public string Line
    {
      get { return m_Line; }
      set { m_Line = value; }
    }

    public List<string> Result
    {
      get { return m_Result; }
    }
  }
}
