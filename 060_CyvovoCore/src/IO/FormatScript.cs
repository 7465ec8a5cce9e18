using System;

namespace Cyvovo.Core.IO
{
  /// <summary>
  /// Collection of FormatCommands for modifying a filecontent structure
  /// </summary>
  public class FormatScript
  {
    /// <summary>
    /// This event is raised when the collection has been modified.
    /// </summary>
    public event EventHandler Changed;

    private FormatCommandCollection m_Commands;
    private string m_Name = "";
    /// <summary>
    /// A new script starts dirty so that WriteScript saves it the first time. ReadScript clears the
    /// flag after loading.
    /// </summary>
    private bool m_HasChanged = true;

    /// <summary>
    /// Initialize
    /// </summary>
    public FormatScript()
    {
      m_Commands = new FormatCommandCollection(this);
      // Edits to the command list are passed on as changes to the whole script.
      m_Commands.Changed += new EventHandler(CommandsChanged);
    }

    /// <summary>
    /// Initialize.
    /// </summary>
    /// <param name="name">Scriptname</param>
    public FormatScript(string name)
      : this()
    {
      m_Name = name;
    }

    /// <summary>
    /// Make a new copy of the script
    /// </summary>
    /// <returns>Copy of this</returns>
    public FormatScript Clone()
    {
      // The copy is a new script, so it starts with HasChanged true even if this script is clean.
      FormatScript copy = new FormatScript(this.Name);

      foreach (FormatCommandBase command in this.Commands)
      {
        copy.Commands.Add(command.Clone());
      }

      return copy;
    }

    /// <summary>
    /// Script name.
    /// </summary>
    public string Name
    {
      get
      {
        return m_Name;
      }

      set
      {
        // Setting the same name again does not mark the script dirty or raise Changed.
        if (value != m_Name)
        {
          m_Name = value;
          NotifyChanged();
        }
      }
    }

    /// <summary>
    /// Gets a value indicating whether the script has been changed.
    /// </summary>
    public bool HasChanged
    {
      get
      {
        return m_HasChanged;
      }
    }

    /// <summary>
    /// Resets the internal dirty flag.
    /// </summary>
    public void ResetChanged()
    {
      // Called after a load and after a save, so WriteScript skips the script until it is edited
      // again.
      m_HasChanged = false;
    }

    /// <summary>
    /// Collection of commands to execute.
    /// </summary>
    public FormatCommandCollection Commands
    {
      get
      {
        return m_Commands;
      }
    }

    /// <summary>
    /// Executes each command in script
    /// </summary>
    /// <param name="content">content to modify</param>
    /// <returns>new content with changes</returns>
    public FileContent Execute(FileContent content)
    {
      // Null content gives null back, and no commands are run.
      if (content == null)
      {
        return null;
      }

      FileContent newcontent = new FileContent(content);

      // Commands run in collection order, and each one works on the result of the one before, so
      // reordering the list changes the output.
      foreach (FormatCommandBase command in this.Commands)
      {
        command.Execute(newcontent);
      }

      return newcontent;
    }

    /// <summary>
    /// Return Scriptname
    /// </summary>
    /// <returns>Name</returns>
    public override string ToString()
    {
      return Name;
    }

    /// <summary>
    /// Notifies subscribers of this collection that it has been changed.
    /// </summary>
    protected void NotifyChanged()
    {
      // The flag is set before handlers run, so they already see HasChanged as true.
      m_HasChanged = true;

      // Notify subscribers that the collection has been changed.
      if (this.Changed != null)
      {
        this.Changed(this, new EventArgs());
      }
    }

    private void CommandsChanged(object sender, EventArgs e)
    {
      NotifyChanged();
    }


  }
}
