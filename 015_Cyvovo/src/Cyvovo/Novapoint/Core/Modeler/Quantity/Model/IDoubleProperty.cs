/*
 * A named property that holds a double value you can read and set.
 */
namespace Cyvovo.Novapoint.Core.Modeler.Quantity.Model
{
  public interface IDoubleProperty : IProperty
  {
    double Value { get; set; }
  }
}
