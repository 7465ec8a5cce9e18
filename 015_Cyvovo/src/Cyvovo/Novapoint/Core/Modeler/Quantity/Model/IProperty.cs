namespace Cyvovo.Novapoint.Core.Modeler.Quantity.Model
{
  /// <summary>
  /// A named value written to one cell of a report sheet.
  /// </summary>
  public interface IProperty : IElement
  {
    string Name { get; set; }
    IElement Clone();
  }
}
