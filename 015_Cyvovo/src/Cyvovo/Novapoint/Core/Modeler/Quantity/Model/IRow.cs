namespace Cyvovo.Novapoint.Core.Modeler.Quantity.Model
{
  /// <summary>
  /// One cell of a column. A primitive row holds a plain number or text.
  /// </summary>
  public interface IRow : IElement
  {
    bool IsPrimitive();
    IElement Clone();
  }
}
