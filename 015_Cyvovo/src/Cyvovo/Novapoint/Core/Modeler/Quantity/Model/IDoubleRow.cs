/*
 * A row of a column that holds a double value you can read and set.
 */
namespace Cyvovo.Novapoint.Core.Modeler.Quantity.Model
{
  public interface IDoubleRow : IRow
  {
    double Value { get; set; }
  }
}
