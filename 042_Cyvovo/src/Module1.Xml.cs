// The managed XML helper of 042's Module1, moved out of Module1.2.cs (left out: decompiled C++/CLI), which the GML
// reader and pre-import call: built here on its own.
using System;
using System.Collections;
using System.Xml;

internal partial class Module1
{
	/// <summary>
	/// Depth-first, pre-order search. The element itself is checked first, then its element
	/// children in document order. The first match wins, so a deeper attribute of the same name is
	/// never reached. Returns null when no element in the subtree has the attribute. Recursion
	/// depth equals the nesting depth of the tree.
	/// </summary>
	internal static XmlAttribute FindAttributeRecursive(XmlElement elem, string name)
	{
		IEnumerator enumerator = null;

		XmlAttribute result;
		XmlAttribute xmlAttribute;
		XmlNode xmlNode = null;
		xmlAttribute = null;

		// HasAttribute and Attributes[name] match on the qualified name, so a prefixed attribute
		// is found only when name carries the same prefix.
		if (elem.HasAttribute(name))
		{
			result = elem.Attributes[name];
		}
		else
		{
			enumerator = elem.ChildNodes.GetEnumerator();

			try
			{
				while (enumerator.MoveNext())
				{
					xmlNode = (XmlNode)enumerator.Current;
					// Text, comment and other non-element children are skipped; only elements can
					// carry attributes.
					if (xmlNode.NodeType == XmlNodeType.Element)
					{
						xmlAttribute = Module1.FindAttributeRecursive((XmlElement)xmlNode, name);
						if (null != xmlAttribute)
						{
							result = xmlAttribute;
							// The early return still runs the finally block, so the enumerator is
							// disposed on every path.
							return result;
						}
					}
				}
			}
			finally
			{
				IDisposable disposable = enumerator as IDisposable;
				if (disposable != null)
				{
					disposable.Dispose();
				}
			}
			result = null;
		}
		return result;
	}
}
