/*
 * Associates a file name with a script name, and keeps a collection of such pairs that can be
 * searched by file name.
 */
namespace PriveLiaClassLibrary.PointCloudImport
{
  public class FileScriptPair
  {
    private string m_FileName = "";
    private string m_ScriptName = "";

    public FileScriptPair() { }
    public FileScriptPair(string filename, string scriptname)
    {
      m_FileName = filename;
      m_ScriptName = scriptname;
    }

    public string FileName
    {
      get { return m_FileName; }
      set { m_FileName = value; }
    }
    public string ScriptName
    {
      get { return m_ScriptName; }
      set { m_ScriptName = value; }
    }
  }

  public class FileScriptPairCollection : System.Collections.ObjectModel.Collection<structure.FileScriptPair>
  {
    /// <summary>
    /// Compares file names ignoring case and returns the first match, or null when none matches.
    /// </summary>
    public structure.FileScriptPair Find(string filename)
    {
      structure.FileScriptPair pair = null;
      foreach (structure.FileScriptPair curPair in this)
      {
        if (string.Compare(curPair.FileName, filename, true) == 0)
        {
          pair = curPair;
          break;
        }
      }
      return pair;
    }
  }
}
