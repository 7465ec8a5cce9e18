/*
 * A named property that holds plain text as a string you can read and set.
 */
namespace Cyvovo.Novapoint.Core.Modeler.Quantity.Model
{
  public interface IStringProperty : IProperty
  {
    string Value { get; set; }
  }
}
