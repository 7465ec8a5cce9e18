namespace Cyvovo.Novapoint.Core.Modeler.Quantity.Model
{
  /// <summary>
  /// The properties of a table, looked up by name or by the order they were added in.
  /// </summary>
  public interface IProperties : IElement
  {
    int Count();
    bool IsPropertyExist(string name);
    void AddProperty(IProperty property);
    IProperty GetProperty(int index);
    IProperty GetProperty(string name);
    void RemovePropery(int index);
    void RemovePropery(string name);
    IElement Clone();
  }
}
