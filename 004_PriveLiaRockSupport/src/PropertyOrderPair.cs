using System;
using System.Windows.Forms;

namespace PriveLia.RockSupport
{
  /// <summary>
  /// Provides to compare property order for sorting.
  /// </summary>
  public class PropertyOrderPair : IComparable
  {
    private int _order;
    private string _name;

    /// <summary>Gets the property name.</summary>
    public string Name
    {
      get
      {
        return _name;
      }
    }
    /// <summary>
    /// Initialise with the property name and order
    /// </summary>
    /// <param name="name">The property name</param>
    /// <param name="order">The property order</param>
    public PropertyOrderPair(string name, int order)
    {
      _order = order;
      _name = name;
    }
    /// <summary>
    ///  Compares this instance to a specified object and returns an 
    ///  indication of their relative values.
    /// </summary>
    /// <returns>A signed number indicating the relative values of this 
    /// instance and value: Less than zero if this instance is less
    /// than value, zero if this instance is equal to value or greater
    /// than zero if this instance is greater than value.</returns>
    public int CompareTo(object obj)
    {
      // The cast throws if the other object is not a PropertyOrderPair; a null argument throws a
      // NullReferenceException.
      int otherOrder = ((PropertyOrderPair)obj)._order;
      if (otherOrder == _order)
      {
        string otherName = ((PropertyOrderPair)obj)._name;
        // Equal orders fall back to a culture-sensitive name compare, so the sort stays stable and
        // repeatable across runs.
        return String.Compare(_name, otherName);
      }
      else
      {
        // A lower order sorts first, for example order 2 before order 5.
        if (otherOrder  > _order)
          return -1;
        return 1;
      }
    }
  }
}
