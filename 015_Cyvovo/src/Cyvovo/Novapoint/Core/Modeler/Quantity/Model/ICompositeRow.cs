namespace Cyvovo.Novapoint.Core.Modeler.Quantity.Model
{
  /// <summary>
  /// A row made of child elements, kept in the order they are added.
  /// </summary>
  public interface ICompositeRow : IElement
  {
    bool IsPrimitive();
    void Add(IElement element);
    int CountChilds();
    IElement GetChild(uint index);
  }
}
