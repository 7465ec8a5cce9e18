/*
 * Combines sub-conditions with a boolean operator. Match stops at the first deciding member,
 * treating Or as any-match and every other operator as all-match, and an empty list never matches.
 * The sub-conditions sit in an observable collection whose Changing handler attaches this group
 * to, or detaches it from, each member's Changed event, so edits inside a member bubble up with
 * their own flags while collection edits raise a Condition change. WriteToXML emits an Operator
 * element and then a SubConditions element with one Condition element per member, each tagged with
 * its ClassID. ReadFromXML reverses this, creating each member by reflection and letting it read
 * its own element.
 */
using System.Text;
using System.Xml;
using System;
using System.Reflection;
using System.Collections.ObjectModel;
using Cyvovo.Core.Collections;
using Cyvovo.Core.Properties;

namespace Cyvovo.Core.Model
{
	/// <summary>
	/// A group condition that groups sub conditions with logical operators.
	/// </summary>
	public class GroupCondition : BaseCondition
	{
		private BoolOperator m_Operator;
		private Cyvovo.Core.Collections.ObservableCollection<BaseCondition> m_SubConditions = new Cyvovo.Core.Collections.ObservableCollection<BaseCondition>();

		/// <summary>
		/// Initializes a new instance of the <see cref="GroupCondition"/> class.
		/// </summary>
		public GroupCondition()
		{
			m_SubConditions.Changing += new EventHandler<ObservableCollectionEventArgs<BaseCondition>>(SubConditions_Changing);
			m_SubConditions.Changed += new EventHandler<ObservableCollectionEventArgs<BaseCondition>>(SubConditions_Changed);
		}

		/// <summary>
		/// Matches the specified object.
		/// </summary>
		/// <param name="item">Item.</param>
		/// <returns>
		/// True if the item matches.
		/// </returns>
		public override bool Match(object item)
		{
			// Stays false when there are no sub-conditions, so an empty group matches nothing
			// under either operator.
			bool match = false;

			if (m_SubConditions.Count > 0)
			{
				if (BoolOperator.Or == m_Operator)
				{
					foreach (BaseCondition condition in m_SubConditions)
					{
						if (condition.Match(item))
						{
							match = true;
							break;
						}
					}
				}
				else
				{
					// Any operator other than Or acts as And: start true and stop at the first
					// miss. For example, members returning true, false, true give false after two
					// calls.
					match = true;

					foreach (BaseCondition condition in m_SubConditions)
					{
						if (!condition.Match(item))
						{
							match = false;
							break;
						}
					}
				}
			}

			return match;
		}

		/// <summary>
		/// Gets the description of this condition.
		/// </summary>
		/// <value>
		/// The description.
		/// </value>
		public override string Description
		{
			get
			{
				// The sub-descriptions are joined one per line by DescriptionForSubConditions,
				// which skips null descriptions.
				string description = string.Format(Resources.GroupCondition, m_Operator, DescriptionForSubConditions());
				return description;
			}
		}

		/// <summary>
		/// Gets or sets the logical operator for this condition.
		/// </summary>
		/// <value>
		/// The logical operator.
		/// </value>
		public BoolOperator Operator
		{
			get
			{
				return m_Operator;
			}

			set
			{
				if (m_Operator != value)
				{
					m_Operator = value;
					OnChanged(RuleChangeFlags.Condition);
				}
			}
		}

		private string DescriptionForSubConditions()
		{
			StringBuilder description = new StringBuilder("");

			foreach (BaseCondition subCondition in SubConditions)
			{
				if (subCondition.Description != null)
				{
					description.AppendLine(subCondition.Description);
				}
			}

			return description.ToString();
		}

		/// <summary>
		/// Gets the sub conditions that this condition evaluates.
		/// </summary>
		/// <value>
		/// The sub conditions.
		/// </value>
		public Collection<BaseCondition> SubConditions
		{
			// Returns the observable collection itself, so edits made through this property still
			// run the subscription handlers.
			get { return m_SubConditions; }
		}

		/// <summary>
		/// Writes to xml.
		/// </summary>
		/// <param name="xmlWriter">The XML writer.</param>
		public override void WriteToXML(XmlWriter xmlWriter)
		{
			WriteOperatorToXML(xmlWriter);
			WriteSubConditionsToXML(xmlWriter);
		}

		private void WriteOperatorToXML(XmlWriter xmlWriter)
		{
			xmlWriter.WriteStartElement("Operator");
			xmlWriter.WriteString(m_Operator.ToString());
			xmlWriter.WriteEndElement();
		}

		private void WriteSubConditionsToXML(XmlWriter xmlWriter)
		{
			xmlWriter.WriteStartElement("SubConditions");

			foreach (BaseCondition condition in m_SubConditions)
			{
				xmlWriter.WriteStartElement("Condition");
				// The ClassID lets ReadSubConditionsFromXML recreate the concrete type of each
				// member.
				RuleTreeXmlTags.WriteClassID(condition, xmlWriter);
				condition.WriteToXML(xmlWriter);
				xmlWriter.WriteEndElement();
			}

			xmlWriter.WriteEndElement();
		}

		/// <summary>
		/// Reads from xml.
		/// </summary>
		/// <param name="xmlNode">The XML node.</param>
		public override void ReadFromXML(XmlNode xmlNode)
		{
			foreach (XmlNode child in xmlNode.ChildNodes)
			{
				if (child is XmlElement)
				{
					switch (child.Name)
					{
						case "Operator":
							ReadOperatorFromXML(child);
							break;
						case "SubConditions":
							ReadSubConditionsFromXML(child);
							break;
						default:
							break;
					}
				}
			}
		}

		private void ReadOperatorFromXML(XmlNode child)
		{
			// Writes the field directly, so reading raises no Changed event. Enum.Parse throws if
			// the text is not a BoolOperator name.
			m_Operator = (BoolOperator)Enum.Parse(typeof(BoolOperator), child.InnerText);
		}

		/// <summary>
		/// Reads the sub conditions found in the xml.
		/// </summary>
		/// <param name="subConditions">The sub conditions xml node.</param>
		private void ReadSubConditionsFromXML(XmlNode subConditions)
		{
			// Clearing and each later Add go through the observable collection, so loading raises
			// a change event per step and detaches handlers from discarded members.
			SubConditions.Clear();
			foreach (XmlNode complexTypesNode in subConditions)
			{
				if (complexTypesNode is XmlElement
					&& complexTypesNode.LocalName.Equals("Condition"))
				{
					foreach (XmlAttribute attribute in complexTypesNode.Attributes)
					{
						// Only the first ClassID attribute is used, and Condition elements without
						// one are skipped.
						if (attribute.Name.Equals("ClassID"))
						{
							// Instanciate the complex types  object
							Type condType = Type.GetType(attribute.Value);
							if (condType != null && !typeof(BaseCondition).IsAssignableFrom(condType))
							{
								throw new InvalidCastException("The ClassId '" + attribute.Value + "' does not refer to a condition type");
							}
							BaseCondition cond =
								(BaseCondition)condType.InvokeMember(null
									, BindingFlags.CreateInstance
									, null, null, null);

							// The member reads from its own Condition element, which holds the
							// data its WriteToXML produced.
							cond.ReadFromXML(complexTypesNode);
							SubConditions.Add(cond);
							break;
						}
					}
				}
			}
		}

		private void SubConditions_Changing(object sender, ObservableCollectionEventArgs<BaseCondition> e)
		{
			switch (e.ChangeType)
			{
				case CollectionChangeType.Add:
					if (e.ChangedItem != null)
					{
						e.ChangedItem.Changed += new EventHandler<RuleTreeChangedEventArgs>(SubCondition_Changed);
					}

					break;
				// Detaches from every item currently in the collection, which only has an effect
				// while the items are still present.
				case CollectionChangeType.Clear:
					foreach (BaseCondition subCondition in m_SubConditions)
					{
						if (subCondition != null)
						{
							subCondition.Changed -= new EventHandler<RuleTreeChangedEventArgs>(SubCondition_Changed);
						}
					}

					break;
				case CollectionChangeType.Remove:
					if (e.ChangedItem != null)
					{
						e.ChangedItem.Changed -= new EventHandler<RuleTreeChangedEventArgs>(SubCondition_Changed);
					}

					break;
				// ChangedItem is the outgoing member and ReplacedWith the incoming one, so the
				// subscription moves from one to the other.
				case CollectionChangeType.Replace:
					if (e.ChangedItem != null)
					{
						e.ChangedItem.Changed -= new EventHandler<RuleTreeChangedEventArgs>(SubCondition_Changed);
					}

					if (e.ReplacedWith != null)
					{
						e.ReplacedWith.Changed += new EventHandler<RuleTreeChangedEventArgs>(SubCondition_Changed);
					}

					break;
			}
		}

		private void SubConditions_Changed(object sender, ObservableCollectionEventArgs<BaseCondition> e)
		{
			// Adding, removing or replacing members is reported as a Condition change.
			OnChanged(RuleChangeFlags.Condition);
		}

		private void SubCondition_Changed(object sender, RuleTreeChangedEventArgs e)
		{
			// Passes on a member's own flags unchanged, so the owning node sees what kind of
			// change happened below it.
			OnChanged(e.ChangeFlags);
		}
	}
}
