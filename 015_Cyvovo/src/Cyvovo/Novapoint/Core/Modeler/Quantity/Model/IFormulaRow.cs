namespace Cyvovo.Novapoint.Core.Modeler.Quantity.Model
{
  /// <summary>
  /// A cell holding an Excel formula, stored without its leading '='.
  /// </summary>
  public interface IFormulaRow : IRow
  {
    string Value { get; set; }
  }
}
