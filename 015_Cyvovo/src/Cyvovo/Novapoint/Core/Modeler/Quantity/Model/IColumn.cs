namespace Cyvovo.Novapoint.Core.Modeler.Quantity.Model
{
  /// <summary>
  /// A named column of rows, one row a segment.
  /// </summary>
  public interface IColumn : IElement
  {
    int CountRows();
    void AppendRow(IRow row);
    unsafe IRow GetRow(uint* index);
    bool IsEmptyRow();
    string GetName();
    IElement Clone();
  }
}
