/*
 * Describes a file type by a display name and its extensions, and turns a set of such types into a
 * file dialog filter string whose entries are joined with '|'.
 */
using System.Collections.Generic;

namespace PriveLiaClassLibrary.PointCloudImport
{
  public class FileTypeDescription
  {
    private string m_Name = "";
    private List<string> m_Extensions = new List<string>();

    public FileTypeDescription()
    {

    }

    public FileTypeDescription(string name) : this()
    {
      m_Name = name;
    }

    public FileTypeDescription(string name, string extension) : this(name)
    {
      m_Extensions.Add(extension);
    }

    public string Name
    {
      get { return m_Name; }
      set { m_Name = value; }
    }
    public List<string> Extensions
    {
      get { return m_Extensions; }
    }

    /// <summary>
    /// With name "Text" and the extension ".txt" this gives "Text (*.txt)|*.txt"; with ".txt" and
    /// ".xyz" each pattern gets a trailing ';', giving "Text (*.txt;*.xyz;)|*.txt;*.xyz;".
    /// </summary>
    public string CreateFilterString()
    {
      string descr = "";
      if (m_Extensions.Count == 1)
      {
        descr = string.Format("*{0}", m_Extensions[0]);
      }
      else if (m_Extensions.Count > 1)
      {
        foreach (string ext in m_Extensions)
        {
          descr += string.Format("*{0};", ext);
        }
      }

      return string.Format("{0} ({1})|{1}", Name, descr);
    }

    /// <summary>
    /// Null or empty input returns false; otherwise the comparison ignores case.
    /// </summary>
    public bool IsExtensionSupported(string extension)
    {
      if (string.IsNullOrEmpty(extension))
      {
        return false;
      }

      foreach (string ext in m_Extensions)
      {
        if (string.Compare (ext, extension, true) == 0)
        {
          return true;
        }
      }

      return false;
    }
  }

  public class FileTypeDescriptionCollection : System.Collections.ObjectModel.Collection<FileTypeDescription>
  {
    public FileTypeDescriptionCollection()
    {
    }

    public string AsFileDlgFilter()
    {
      string filter = "";
      foreach (FileTypeDescription descr in this)
      {
        filter += descr.CreateFilterString() + "|";
      }
      // Drops the '|' added after the last entry; an empty collection gives an empty string.
      if (filter.Length > 0)
      {
        filter = filter.Substring(0, filter.Length-1);
      }
      return filter;
    }

  }
}
