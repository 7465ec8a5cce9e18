using System;

using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace PriveLia.RockSupport
{
	/// <summary>
	/// Provides to sort properties.
	/// </summary>
	public class PropertySorter : TypeConverter
	{
    /// <summary>
    /// Gets a value that indicates whether this object supports properties.
    /// </summary>
    /// <param name="context">An <see cref="T:System.ComponentModel.ITypeDescriptorContext"></see> 
    /// that provides a format context that can be used to extract 
    /// additional information about the environment from which
    /// this converter is invoked. This parameter or properties of
    /// this parameter can be null.</param>
    /// <returns><b>true</b> if the <see cref="M:System.ComponentModel.TypeConverter.GetProperties(System.Object)"></see> 
    /// method should be called to find the properties of this object; otherwise false.</returns>
    public override bool GetPropertiesSupported(ITypeDescriptorContext context)
		{
			// Returning true makes the property grid call GetProperties, which is where the sort
			// order is applied.
			return true;
		}
    /// <summary>
    /// Gets a collection of properties for the type of object specified by the value 
    /// parameter, using the specified context and attributes.
    /// </summary>
    /// <param name="context">An <see cref="T:System.ComponentModel.ITypeDescriptorContext"></see> 
    /// that provides a format context that can be used to extract 
    /// additional information about the environment from which
    /// this converter is invoked. This parameter or properties of
    /// this parameter can be null.</param>
    /// <param name="value">An <see cref="T:System.Object"></see> that specifies the 
    /// type of object for which to retrieve properties.</param>
    /// <param name="attributes">An array of <see cref="T:System.Attribute">Attribute</see> 
    /// objects that describe the properties.</param>
    /// <returns>A <see cref="T:System.ComponentModel.PropertyDescriptorCollection"/>with 
    /// the properties that are exposed for this data type, or a null 
    /// reference (Nothing in Visual Basic) if there are no 
    /// properties.</returns>
    public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context,
			object value, Attribute[] attributes)
		{
      // These are the unsorted descriptors; they are also returned unchanged for the secondary
      // calls on an array.
      PropertyDescriptorCollection baseProps =
        TypeDescriptor.GetProperties(value, attributes); 
			
			// We need to see if this is an array because if it is we'll get called once for
			// the array and once for each object.  If it's just once for the array we want
			// to exit.

			if (context != null && context.Instance != null && 
				context.Instance is Array)
			{
				// With several objects selected, the grid passes an array as the instance and
				// calls this once per element; only the call for the first element does the
				// sorting.
				Array arr = context.Instance as Array;
				// An empty array falls through and is sorted as usual.
				if (arr.Length > 0 && arr.GetValue(0) != value)
				{
					return baseProps;
				}
			}
			// First build up an ArrayList of the values and their sort order

			ArrayList sortList = new ArrayList();
			foreach(PropertyDescriptor p in baseProps)
			{
				// A property without PropertyOrder gets order 0 and so sorts ahead of every
				// ordered property.
				Attribute attr = p.Attributes[typeof(PropertyOrderAttribute)];
				if (attr != null)
				{
					PropertyOrderAttribute poa = (PropertyOrderAttribute)attr;
					sortList.Add(new PropertyOrderPair(p.Name, poa.Order));
				}
				else
				{
					sortList.Add(new PropertyOrderPair(p.Name, 0));
				}
			}

			// PropertyOrderPair.CompareTo sorts by order first, then by name, so properties with
			// equal order end up alphabetical.
			sortList.Sort();

			// Now that we know how the list is really sorted, create
			// an array of the names in the right order so we can
			// use the sort function.

			ArrayList props = new ArrayList();
			foreach(PropertyOrderPair pair in sortList)
			{
				props.Add(pair.Name);
			}

			// The sort uses the names in this list, so the grid shows properties in PropertyOrder
			// order rather than alphabetically.
			return baseProps.Sort((string[])props.ToArray(typeof(string)));
		}
	}
}
