/*
 * Saves and loads FormatScript objects as XML files, one script per file, with a Script root
 * element holding one FormatCommand element per command. Each command element carries a ClassID
 * attribute built from the command's type and assembly name. The shared FormatCommandManager maps
 * that ID, or the command object, to a FormatCommandXmlAdapterBase that reads or writes the
 * element's contents. Reading rebuilds the script and clears its changed flag. Writing skips
 * scripts whose HasChanged is false and clears the flag after saving, so together they keep
 * HasChanged meaning "differs from the file".
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Text;
using System.Xml;
using System.Drawing.Design;

namespace PriveLiaClassLibrary.PointCloudImport
{
  /// <summary>
  /// This class is used for writing and reading FormatScripts in Xml.
  /// </summary>
  class FormatScriptXmlAdapter
  {
    /// <summary>
    /// Source of command adapters and of output file names, held for the adapter's lifetime and
    /// used by every read and write.
    /// </summary>
    private FormatCommandManager m_FormatManager;

    #region Xml constants
    private const string TAG_SCRIPT = "Script";
    private const string TAG_COMMAND = "FormatCommand";
    
    private const string ATTRIBUTE_CLASS_ID = "ClassID";
    #endregion


    /// <summary>
    /// Initialize
    /// </summary>
    /// <param name="formatManager"></param>
    public FormatScriptXmlAdapter(FormatCommandManager formatManager)
    {
      m_FormatManager = formatManager;
    }

    /// <summary>
    /// Reads a script from the given filename.
    /// </summary>
    /// <param name="filename">full path of file</param>
    /// <returns>null if fails</returns>
    public FormatScript ReadScript(string filename)
    {
      FormatScript retVal = null;
      if (!File.Exists(filename))
      {
        return retVal;
      }

      {
        XmlDocument doc = new XmlDocument();
        // Load throws on unreadable or malformed XML and this method does not catch it, so null
        // comes back only for a missing file or a document without a Script root.
        doc.Load(filename);

        XmlNode rootNode = doc.SelectSingleNode(TAG_SCRIPT);

        if (rootNode != null)
        {
          // The script is named after the file without its last extension, e.g. "tunnel.v2.xml"
          // becomes "tunnel.v2"; no name is read from inside the file.
          string scriptname = new FileInfo(filename).Name;
          int index = scriptname.LastIndexOf('.');
          if (index > -1)
          {
            scriptname = scriptname.Substring(0, index);
          }

          retVal = new FormatScript(scriptname);

          foreach (XmlNode node in rootNode.ChildNodes)
          {
            FormatCommandBase command = ReadCommand(node);
            // Commands with no matching adapter, or that their adapter fails to read, are left
            // out, and the rest of the script still loads.
            if (command != null)
            {
              retVal.Commands.Add(command);
            }
          }
          // A new FormatScript starts with HasChanged true, so the flag is cleared here to mark
          // the loaded script as matching its file.
          retVal.ResetChanged();
        }
      }

      return retVal;
    }

    /// <summary>
    /// Reads a script from the given filename.
    /// </summary>
    /// <param name="path">directory</param>
    /// <param name="name">filename with extension</param>
    /// <returns>null if fails</returns>
    public FormatScript ReadScript(string path, string name)
    {
      // Joins with a backslash, e.g. path "C:\Scripts" and name "a.xml" give "C:\Scripts\a.xml"; a
      // path that already ends in a backslash yields a doubled separator.
      string file = string.Format(@"{0}\{1}", path, name);
      return ReadScript(file);
    }

    private FormatCommandBase ReadCommand(XmlNode xCommand)
    {
      string classid = FindClassID(xCommand);

      FormatCommandXmlAdapterBase adapter = m_FormatManager.FindAdapterForCommand(classid);
      if (adapter != null)
      {
        return adapter.Read(xCommand);
      }

      return null;
    }

    private string FindClassID(XmlNode xNode)
    {
      XmlAttributeCollection attributes = xNode.Attributes;

      // Stays empty when the node has no ClassID attribute; if several attributes match, the last
      // one wins.
      string classid = "";

      foreach (XmlAttribute attribute in attributes)
      {
        string id = attribute.LocalName;
        if (id != null)
        {
          if (id == ATTRIBUTE_CLASS_ID)
          {
            classid = attribute.Value;
          }
        }
      }

      return classid;
    }


    /// <summary>
    /// Write a script into path writables has changed.
    /// </summary>
    /// <param name="path">Directory to save script in</param>
    /// <param name="script">script to write</param>
    public void WriteScript(string path, FormatScript script)
    {
      if (script == null)
      {
        return;
      }

      // Unchanged scripts are not rewritten, so saving every script only touches the edited ones.
      if (!script.HasChanged)
      {
        return;
      }

      string filename = m_FormatManager.CreateFilename(path, script);
      
      XmlWriterSettings setting = new XmlWriterSettings();
      setting.Indent = true;
      setting.NewLineOnAttributes = true;
      setting.Encoding = Encoding.UTF8;
      // The whole document is built in memory first, so the existing file is deleted only after
      // serialization has finished.
      MemoryStream stream = new MemoryStream();
      XmlWriter writer = XmlWriter.Create(stream, setting);
      writer.WriteStartDocument();

      WriteScript(writer, script);

      writer.Flush();

      if (File.Exists(filename))
      {
        File.Delete(filename);
      }

      FileStream fs = System.IO.File.Create(filename);
      stream.WriteTo(fs);
      fs.Close();
      stream.Close();

      script.ResetChanged();
    }

    private void WriteScript(XmlWriter writer, FormatScript script)
    {
      writer.WriteStartElement(TAG_SCRIPT);

      foreach (FormatCommandBase command in script.Commands)
      {
        writer.WriteStartElement(TAG_COMMAND);
        // The ClassID is written before the adapter writes anything, so it is always an attribute
        // of the FormatCommand element; without an adapter the element stays empty.
        writer.WriteAttributeString(ATTRIBUTE_CLASS_ID, CreateClassID(command));

        FormatCommandXmlAdapterBase adapter = m_FormatManager.FindAdapterForCommand(command);
        if (adapter != null)
        {
          adapter.Write(writer, command);
        }

        writer.WriteEndElement();
      }

      writer.WriteEndElement();
    }

    private string CreateClassID(FormatCommandBase command)
    {
      if (command == null)
      {
        return "";
      }

      Type objType = command.GetType();

      string assemblyname = objType.Assembly.FullName;
      int index = assemblyname.IndexOf(',');
      if (index > -1)
      {
        assemblyname = assemblyname.Substring(0, index);
      }

      // E.g. type PriveLiaClassLibrary.PointCloudImport.X in assembly "PriveLiaClassLibrary,
      // Version=..., Culture=..." gives "PriveLiaClassLibrary.PointCloudImport.X,
      // PriveLiaClassLibrary"; SupportsCommand(string) in the adapter base matches such IDs by
      // dropping everything from the comma on and everything up to the last dot.
      string classname = string.Format("{0}, {1}", objType.ToString(), assemblyname);

      return classname;
    }

  }
}
