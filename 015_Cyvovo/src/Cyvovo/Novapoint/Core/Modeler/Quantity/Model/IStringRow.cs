/*
 * A row of a column that holds plain text as a string you can read and set.
 */
namespace Cyvovo.Novapoint.Core.Modeler.Quantity.Model
{
  public interface IStringRow : IRow
  {
    string Value { get; set; }
  }
}
