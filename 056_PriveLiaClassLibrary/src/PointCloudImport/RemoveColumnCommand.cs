/*
 * Removes one column, by zero-based index, from the token list of every line, as a step run over a
 * FileContent; lines with too few tokens are left unchanged.
 */
namespace PriveLiaClassLibrary.PointCloudImport
{
  public class RemoveColumnCommand : FormatCommandBase
  {
    private int m_Column;

    public RemoveColumnCommand() { }
    public RemoveColumnCommand(int column) : this()
    {
      m_Column = column;
    }

    public override void Execute(FileContent content)
    {
      if (content == null)
      {
        return;
      }

      foreach (FileLine line in content)
      {
        if (line.Result.Count > Column)
        {
          line.Result.RemoveAt(Column);
        }
      }
    }

    public override string Name
    {
      get
      {
        return "Remove Column";
      }
    }

    public override string ToString()
    {
      if (Script != null)
      {
          // Shows the column one-based, so column 0 appears as 1.
          return string.Format("{0} : {1}", base.ToString(), Column+1);
      }
      return base.ToString();
    }

    public override FormatCommandBase Clone()
    {
        return new RemoveColumnCommand(this.Column);
    }

    #region Properties

    public int Column
    {
      // A negative stored value reads as 0, so such a command removes the first column.
      get { return m_Column < 0 ? 0 : m_Column; }
      set
      {
        if (value != m_Column)
        {
          m_Column = value;
          NotifyChanged();
        }
      }
    }

    #endregion //Properties
  }
}
