/*
 * A table element built from named columns and named properties, each of which can be placed at a
 * cell position; SheetNo and Properties are marked new to hide the same-named members inherited
 * from IElement.
 */
namespace Cyvovo.Novapoint.Core.Modeler.Quantity.Model
{
  public interface ITable: IElement
  {
    new int SheetNo { get; set; }
    void AddColumn(IColumn column);
    bool IsEmptyColumn();
    bool IsColumnExist(string columnName);

    IColumn GetColumn(string columnName);
    IColumn GetColumn(ref int index);
    int CountColumns();

    bool IsPropertyExist(string propName);
    IProperty GetProperty(string propName);
    void SetProperty(string propName , long value);
    void SetProperty(string propName , double value);
    void SetProperty(string propName , string value);
    void SetProperty(IProperty property);

    void SetColumnPosition(string columnName , int columnNo , int rowNo);
    void SetPropertyPosition(string propName , int columnNo , int rowNo);

    CellNo GetColumnPosition(string columnName);
    CellNo GetPropertyPosition(string propName);
    new IProperties Properties { get; }

    /// <summary>
    /// Column and row index pair returned by the position getters; both fields are public and can
    /// be changed.
    /// </summary>
    public class CellNo
    {
      public int columnIndex;
      public int rowIndex;

      public CellNo(int column , int row)
      {
        columnIndex = column;
        rowIndex = row;
      }
    }
  }
}
