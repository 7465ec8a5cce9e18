/*
 * A row of a column that holds a whole number as a 64-bit long value.
 */
namespace Cyvovo.Novapoint.Core.Modeler.Quantity.Model
{
  public interface IIntRow : IRow
  {
    long Value { get; set; }
  }
}
