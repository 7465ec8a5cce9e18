using System;
using System.IO;
using System.Linq;
using System.Xml;
using log4net;

namespace Cyvovo.Core.Model
{
	/// <summary>
	/// The default rule tree condition implementation.
	/// </summary>
	public abstract class BaseCondition : ICondition, IObjectInspector
	{
		/// <summary>
		/// Called when there is a change in the rule tree.
		/// </summary>
		public event EventHandler<RuleTreeChangedEventArgs> Changed;

		/// <summary>
		/// Matches the specified object.
		/// </summary>
		/// <param name="item">The object to match with this condition.</param>
		/// <returns>True if the item matches this condition, otherwise false.</returns>
		public abstract bool Match(object item);

		/// <summary>
		/// Get a string that describes the condition in some human readable way.
		/// </summary>
		/// <returns>string that describes the condition</returns>
		public abstract string Description
		{
			get;
		}

		/// <summary>
		/// Writes to xml.
		/// </summary>
		/// <param name="xmlWriter">The XML writer.</param>
		public abstract void WriteToXML(XmlWriter xmlWriter);

		/// <summary>
		/// Reads from xml.
		/// </summary>
		/// <param name="xmlNode">The node to read from</param>
		public abstract void ReadFromXML(XmlNode xmlNode);

		/// <summary>
		/// Converts to string.
		/// </summary>
		/// <returns>String represenation of the object.</returns>
		public override string ToString()
		{
			// ToString defers to Description, so subclasses that override Description change what
			// rule tree nodes display unless they also override ToString.
			return Description;
		}

		/// <summary>
		/// Creates an instance of <see cref="ICondition"/> type based on the ClassID in the XmlElement.
		/// </summary>
		/// <param name="xmlElement"></param>
		/// <returns></returns>
		public static ICondition CreateFromXml(XmlElement xmlElement)
		{
			if (xmlElement == null)
			{
				throw new ArgumentNullException(nameof(xmlElement));
			}

			// The ClassID attribute holds a type name that Type.GetType can resolve, as written by
			// RuleTreeXmlTags.WriteClassID.
			var classId = xmlElement.GetAttribute("ClassID");
			if (string.IsNullOrWhiteSpace(classId))
			{
				throw new ArgumentException("No ClassId found in XML Element", nameof(xmlElement));
			}

			// With throwOnError true an unresolvable name throws TypeLoadException here, so the
			// null check below does not run in that case.
			Type conditionType = Type.GetType(classId, true);
			if (conditionType == null)
			{
				throw new ArgumentException("Couldn't find a valid Type out of the ClassId '" + classId + "'", nameof(xmlElement));
			}

			if (!typeof(ICondition).IsAssignableFrom(conditionType))
			{
				throw new ArgumentException("The ClassId '" + classId + "' does not refer to a condition type", nameof(xmlElement));
			}

			// Create the condition based on the classId
			ICondition condition = (ICondition)Activator.CreateInstance(conditionType);
			return condition;
		}

		/// <summary>
		/// Tries to create an instance of <see cref="ICondition"/> type based on the ClassID in the XmlElement.
		/// </summary>
		/// <param name="xmlElement">XML element that was taken from an XML rule tree file</param>
		/// <returns>The condition instance, or null if error or no condition found that matches the ClassId.</returns>
		public static ICondition TryCreateFromXml(XmlElement xmlElement)
		{
			// A null element or a missing ClassID attribute both give an empty or null id, and
			// both return null rather than throwing.
			string classId = xmlElement?.GetAttribute("ClassID");
			if (string.IsNullOrEmpty(classId))
			{
				return null;
			}

			// Every failure, including a type without a public parameterless constructor or a
			// ReadFromXML that throws, is turned into a null result.
			try
			{
				Type ruleConditionType = Type.GetType(classId, false);
				if (null == ruleConditionType || !typeof(ICondition).IsAssignableFrom(ruleConditionType))
				{
					return null;
				}

				var condition = Activator.CreateInstance(ruleConditionType) as ICondition;
				if (condition == null)
				{
					return null;
				}

				// The whole Condition element is passed in, so ReadFromXML sees the ClassID
				// attribute as well as the child elements.
				condition.ReadFromXML(xmlElement);
				return condition;
			}
			catch (Exception)
			{
				return null;
			}
		}

		/// <summary>
		/// Tries to create an instance of <see cref="ICondition"/> type based on the ClassID in the XmlElement.
		/// </summary>
		/// <param name="xml">XML element that was taken from an XML rule tree file</param>
		/// <returns>The condition instance, or null if error or no condition found that matches the ClassId.</returns>
		public static ICondition TryCreateFromXml(string xml)
		{
			XmlDocument document = new XmlDocument();
			try
			{
				// Malformed XML throws XmlException here, which the catch turns into null.
				document.LoadXml(xml);
				return TryCreateFromXml(document.DocumentElement);
			}
			catch (Exception)
			{
				return null;
			}
		}

		/// <summary>
		/// Writes the rule condition to XML.
		/// </summary>
		/// <param name="condition">The condition to write to the XML</param>
		/// <param name="xmlWriter">The XML writer to write the condition to.</param>
		/// <exception cref="System.ArgumentNullException">
		/// condition
		/// or
		/// xmlWriter
		/// </exception>
		public static void WriteConditionXmlElement(ICondition condition, XmlWriter xmlWriter)
		{
			if (condition == null)
			{
				throw new ArgumentNullException(nameof(condition));
			}

			if (xmlWriter == null)
			{
				throw new ArgumentNullException(nameof(xmlWriter));
			}

			// Produces the same Condition element with a ClassID that CreateFromXml and
			// TryCreateFromXml expect to read back.
			xmlWriter.WriteStartElement("Condition");
			RuleTreeXmlTags.WriteClassID(condition, xmlWriter);
			condition.WriteToXML(xmlWriter);
			xmlWriter.WriteEndElement();
		}

		/// <summary>
		/// Converts a condition to a string that is the XML representation of <see cref="WriteConditionXmlElement(ICondition, XmlWriter)"/>
		/// </summary>
		/// <param name="condition">The condition to convert</param>
		/// <returns>XML</returns>
		public static string ConditionToXmlString(ICondition condition)
		{
			if (condition == null)
			{
				throw new ArgumentNullException(nameof(condition));
			}

			using (StringWriter stringWriter = new StringWriter())
			{
				using (XmlTextWriter xmlWriter = new XmlTextWriter(stringWriter))
				{
					WriteConditionXmlElement(condition, xmlWriter);
					// The string is taken before the writers are disposed; the element is already
					// closed by WriteConditionXmlElement, so the text is complete.
					return stringWriter.ToString();
				}
			}
		}

		/// <summary>
		/// Occurs when there is a change in the rule tree.
		/// </summary>
		protected virtual void OnChanged(RuleChangeFlags changeFlags)
		{
			// Handlers run on the caller's thread; parent nodes and group conditions subscribe to
			// this to pass changes up the tree.
			Changed?.Invoke(this, new RuleTreeChangedEventArgs(changeFlags));
		}
	}
}
