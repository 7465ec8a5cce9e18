/*
 * A named property that holds formula text as a string you can read and set.
 */
namespace Cyvovo.Novapoint.Core.Modeler.Quantity.Model
{
  public interface IFormulaProperty : IProperty
  {
    string Value { get; set; }
  }
}
