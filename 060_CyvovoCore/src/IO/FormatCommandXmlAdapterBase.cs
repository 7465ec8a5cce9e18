using System;
using System.Xml;

namespace Cyvovo.Core.IO
{
  /// <summary>
  /// Base for xml readers/writers for FormatCommands.
  /// </summary>
  public abstract class FormatCommandXmlAdapterBase
  {
    /// <summary>
    /// Get commandtype this adapter works with
    /// </summary>
    public abstract Type CommandType { get; }

    /// <summary>
    /// Can return a new command instance of supported type
    /// </summary>
    /// <param name="node">command node</param>
    /// <returns>Instance of command, or null if failed</returns>
    public virtual FormatCommandBase Read(XmlNode node)
    {
      // Default for adapters that cannot read. ReadScript drops any command that comes back null,
      // so the node is skipped without an error.
      return null;
    }

    /// <summary>
    /// Removes unnecessary parts from classname of supported commands
    /// Handles namespace, class name and assembly as well.
    /// </summary>
    public string CommandTypeTag
    {
      get
      {
        // The full type name includes the namespace; only the part after the last dot is kept,
        // e.g. "Ns.Sub.MyCommand" gives "MyCommand".
        string results = CommandType.ToString();
        int index = results.LastIndexOf('.');
        if (index > -1)
        {
          results = results.Substring(index + 1);
        }
        return results;
      }
    }

    /// <summary>
    /// Can return a new command instance of supported type
    /// </summary>
    /// <param name="command">command to test</param>
    /// <returns>true if supported false otherwise</returns>
    public bool SupportsCommand(FormatCommandBase command)
    {
      if (command == null)
      {
        return false;
      }

      // Exact type match only, so a subclass of CommandType is not supported by this adapter.
      return (command.GetType() == CommandType);
    }

    /// <summary>
    /// Can return a new command instance of supported type
    /// </summary>
    /// <param name="command">command to test</param>
    /// <returns>true if supported false otherwise</returns>
    public bool SupportsCommand(string command)
    {
      if (string.IsNullOrEmpty(command))
      {
        return false;
      }

      string classname = command;

      // Class IDs are written as "Namespace.Class, Assembly". The assembly part is cut off first,
      // e.g. "Ns.MyCommand, MyLib" gives "Ns.MyCommand" and then "MyCommand".
      int index = classname.IndexOf(',');
      if (index > -1)
      {
        classname = classname.Substring(0, index);
      }

      string classable = CommandType.Name;
      string classtest = classname;

      index = classname.LastIndexOf(".");
      if (index > 1)
      {
        classtest = classname.Substring(index + 1);
      }

      // Bare class names are compared ignoring case, so a change of namespace or assembly still
      // matches.
      return (String.Compare(classable, classtest, true) == 0);
    }

    /// <summary>
    /// Write a command to xml stream.
    /// </summary>
    /// <param name="writer">xml out stream</param>
    /// <param name="command">command to write, can be null</param>
    public virtual void Write(XmlWriter writer, FormatCommandBase command)
    {
    }
  }
}
