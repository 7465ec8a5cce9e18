using System;

namespace PriveLia.RockSupport
{
  /// <summary>
  /// Provides to set the PropertyOrder attribute in the properties.
  /// </summary>
  [AttributeUsage(AttributeTargets.Property)]
  public class PropertyOrderAttribute  : Attribute
  {
      private int _order;
      /// <summary>
      /// Initialise with the property order
      /// </summary>
      /// <param name="order">Property order</param>
      public PropertyOrderAttribute(PropertySortOrder order)
      {
          // The enum is stored as its int value, so sorting follows the numeric values in
          // PropertySortOrder, not the declaration order of the properties.
          _order = (int)order;
      }
      /// <summary>
      /// Gets the property order
      /// </summary>
      public int Order
      {
          get
          {
              return _order;
          }
      }
  }
}
