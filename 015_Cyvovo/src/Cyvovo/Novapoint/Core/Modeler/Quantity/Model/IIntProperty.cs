/*
 * A named property that holds a whole number as a 64-bit long value.
 */
namespace Cyvovo.Novapoint.Core.Modeler.Quantity.Model
{
  public interface IIntProperty : IProperty
  {
    long Value { get; set; }
  }
}
