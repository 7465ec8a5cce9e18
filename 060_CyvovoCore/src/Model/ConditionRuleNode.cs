using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;
using log4net;

namespace Cyvovo.Core.Model
{
	/// <summary>
	/// Base class for all nodes that has conditions that determates whether or not
	/// the node matches one or many items.
	/// </summary>
	public abstract class ConditionRuleNode : SequentialChildrenRuleNode
	{
		/// <summary>
		/// Defaults to true so a node read from XML without a ValidAsResult attribute still counts
		/// as a result.
		/// </summary>
		private bool m_ValidAsResult = true;
		private ICondition m_Condition;

		/// <summary>
		/// Initializes a new instance of the <see cref="ConditionRuleNode"/> class.
		/// </summary>
		protected ConditionRuleNode()
		{
		}

		/// <summary>
		/// Gets or sets the <see cref="ICondition"/>.
		/// </summary>
		/// <value>
		/// The condition.
		/// </value>
		public ICondition Condition
		{
			get
			{
				EnsureNotDisposed();
				return m_Condition;
			}

			set
			{
				EnsureNotDisposed();
				// Reference comparison: assigning the same instance again neither re-subscribes
				// nor raises Changed.
				if (m_Condition != value)
				{
					if (m_Condition != null)
					{
						// Unsubscribes the old condition so its later edits no longer raise change
						// events on this node.
						m_Condition.Changed -= ChildChanged;
					}

					m_Condition = value;

					if (m_Condition != null)
					{
						m_Condition.Changed += ChildChanged;
					}

					// Raised for null assignments too, so clearing the condition is reported as a
					// change.
					OnChanged(RuleChangeFlags.Condition | RuleChangeFlags.RuleNode);
				}
			}
		}

		/// <summary>
		/// Comment line connected to rule tree condition node. Helps better understand the condition.
		/// </summary>
		public List<string> ConditionComment { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether this node is a valid result.
		/// </summary>
		/// <value>
		///   <c>true</c> if this instance is valid as a result; otherwise, <c>false</c>.
		/// </value>
		public override bool ValidAsResult
		{
			get
			{
				return m_ValidAsResult;
			}

			set
			{
				if (m_ValidAsResult != value)
				{
					m_ValidAsResult = value;
					OnChanged(RuleChangeFlags.RuleNode);
				}
			}
		}

		/// <summary>
		/// Evaluates whether the item matches the condition specified in this node.
		/// </summary>
		/// <param name="item">Item to evaluate.</param>
		/// <returns>True if the item matches the condition specified in this node, otherwise false.</returns>
		protected override bool EvaluateThis(IObjectBase item)
		{
			// EvaluationCount counts only real condition checks; a node without a condition is not
			// counted.
			if (m_Condition != null)
			{
				EvaluationCount++;
			}

			// A node without a condition matches every item.
			return m_Condition == null || m_Condition.Match(item);
		}

		/// <summary>
		/// Gets the XML tag.
		/// </summary>
		/// <value>
		/// The XML tag.
		/// </value>
		public sealed override string XmlTag { get { return "RuleNode"; } }

		/// <summary>
		/// Gets the XML tag condition.
		/// </summary>
		/// <value>
		/// The XML condition tag.
		/// </value>
		public static string XmlTagCondition { get { return "Condition"; } }

		/// <summary>
		/// Writes the node to XML.
		/// </summary>
		/// <param name="xmlWriter">The XML writer.</param>
		/// <param name="writeArgs">The write arguments.</param>
		public override void WriteToXML(XmlWriter xmlWriter, RuleTreeWriteArgsBase writeArgs)
		{
			RuleTreeXmlTags.WriteClassID(this, xmlWriter);
			base.WriteToXML(xmlWriter, writeArgs);
			// Written with the invariant culture so the value reads back as "True" or "False"
			// whatever the machine locale.
			xmlWriter.WriteAttributeString("ValidAsResult", m_ValidAsResult.ToString(CultureInfo.InvariantCulture));
			WriteConditionToXML(xmlWriter);
			WriteExtraElementsToXml(xmlWriter, writeArgs);
			// Order on write is ClassID and base attributes, ValidAsResult, condition, extra
			// elements, then children; attributes must come before any child element.
			WriteChildrenToXML(xmlWriter, writeArgs);
		}

		/// <summary>
		/// Writes the branch to a file.
		/// </summary>
		/// <param name="xmlWriter">The XML writer.</param>
		/// <param name="writeArgs">The write arguments.</param>
		protected override void WriteBranchToFile(XmlWriter xmlWriter, RuleTreeWriteArgsBase writeArgs)
		{
			WriteChangedChildrenBranchesToFile(xmlWriter, writeArgs);
		}

		/// <summary>
		/// Writes the extra elements to an xml writer. Implement this mehtod in derived classes to write additional elements.
		/// </summary>
		/// <param name="xmlWriter">The XML writer to write to.</param>
		/// <param name="writeArgs">Additional information and configurations when writing rules to xml</param>
		protected virtual void WriteExtraElementsToXml(XmlWriter xmlWriter, RuleTreeWriteArgsBase writeArgs)
		{
		}

		private void WriteConditionToXML(XmlWriter xmlWriter)
		{
			if (m_Condition == null)
			{
				return;
			}

			// Each comment line is written as a separate XML comment just before the Condition
			// element so that ReadCommentForNode can attach them on read.
			if (ConditionComment != null && ConditionComment.Count > 0)
			{
				foreach (string str in ConditionComment)
				{
					xmlWriter.WriteComment(str);
				}
			}

			xmlWriter.WriteStartElement("Condition");
			RuleTreeXmlTags.WriteClassID(m_Condition, xmlWriter);
			m_Condition.WriteToXML(xmlWriter);
			xmlWriter.WriteEndElement();
		}

		/// <summary>
		/// Reads the node from XML.
		/// </summary>
		/// <param name="xmlElement">The XML element to read from</param>
		/// <param name="readArgs">Additional information and configurations when reading rules from xml</param>
		public override void ReadFromXML(XmlElement xmlElement, RuleTreeReadArgsBase readArgs)
		{
			base.ReadFromXML(xmlElement, readArgs);
			// Clears children and condition first so reading into a reused node does not keep old
			// content.
			Children.Clear();
			Condition = null;

			string val = xmlElement.GetAttribute("ValidAsResult");
			if (string.IsNullOrWhiteSpace(val))
			{
				ValidAsResult = true;
			}
			else
			{
				bool tempValidAsResult;
				// An unparsable value falls back to true; only a value that parses as false clears
				// the flag. For example "no" gives true.
				ValidAsResult = !bool.TryParse(val, out tempValidAsResult) || tempValidAsResult;
			}

			foreach (XmlElement element in xmlElement.ChildNodes.OfType<XmlElement>())
			{
				// Unknown child elements are ignored, so extra elements written by subclasses do
				// not stop the read.
				switch (element.Name)
				{
					case "Condition":
						ReadConditionFromXML(element);
						break;

					case "Children":
						ReadChildrenFromXML(element, readArgs);
						break;
				}
			}
		}

		/// <summary>
		/// Read condition from static xml block
		/// </summary>
		public static ICondition ReadConditionFromXmlStatic(XmlElement conditionElement)
		{
			var classId = conditionElement.GetAttribute("ClassID");
			if (!string.IsNullOrEmpty(classId))
			{
				try
				{
					// Type lookup ignores case here, unlike GroupCondition, which uses the default
					// case-sensitive lookup.
					var conditionType = Type.GetType(classId, throwOnError: true, ignoreCase: true);
					if (!typeof(ICondition).IsAssignableFrom(conditionType))
					{
						throw new InvalidCastException("The ClassId '" + classId + "' does not refer to a condition type");
					}
					var condition = (ICondition)conditionType.InvokeMember(null, System.Reflection.BindingFlags.CreateInstance, null, null, null);
					condition.ReadFromXML(conditionElement);
					return condition;
				}
				catch (Exception e)
				{
					Log.Warn(string.Format("Unable to Load condition. ClassId: '{0}', XML: {1}", classId, conditionElement.OuterXml), e);
					// A FalseCondition writes no content, so saving the node again writes an empty
					// condition of that type in place of the unreadable one.
					return new FalseCondition(); // Return false condition so we pretend the conditions isn't there any clients will write the node back without the condition.
				}
			}

			Log.WarnFormat("Missing ClassId for Condition. XML: {0}", conditionElement.OuterXml);
			// A Condition element without ClassID leaves the node with no condition, so it will
			// match every item.
			return null;
		}

		private void ReadConditionFromXML(XmlElement conditionElement)
		{
			Condition = ReadConditionFromXmlStatic(conditionElement);
			this.ConditionComment = ReadCommentForNode(conditionElement);
		}

		/// <summary>
		/// Releases unmanaged and - optionally - managed resources
		/// </summary>
		/// <param name="disposing">Indicator to determine the state of the Dispose Method.</param>
		protected override void Dispose(bool disposing)
		{
			if (!Disposed)
			{
				// If is not called from the garbage collector
				if (disposing)
				{
					// Only disposable conditions are released and cleared; other conditions stay
					// attached with their Changed subscription.
					if (m_Condition is IDisposable disposable)
					{
						disposable.Dispose();
						m_Condition = null;
					}
				}
			}

			base.Dispose(disposing);
		}

		/// <summary>
		/// Logger
		/// </summary>
		protected static readonly ILog Log = LogManager.GetLogger(typeof(ConditionRuleNode));
	}
}
