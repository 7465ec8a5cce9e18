namespace Cyvovo.Novapoint.Core.Modeler.Quantity.Model
{
  /// <summary>
  /// One part of a quantity result: a table, a column, a property set, a row or a property.
  /// GetType names the kind of element, which IsA compares against.
  /// </summary>
  public interface IElement
  {
    ElementType GetType();
    bool IsA(ElementType type);

    /// <summary>
    /// Adds another element of the same kind into this one (rows add their values).
    /// </summary>
    void Merge(IElement another);

    public enum ElementType
    {
      Table,
      Column,
      Properties,
      CompositeRow,
      IntRow,
      DoubleRow,
      StringRow,
      FormulaRow,
      IntProperty,
      DoubleProperty,
      StringProperty,
      FormulaProperty
    }
  }
}
