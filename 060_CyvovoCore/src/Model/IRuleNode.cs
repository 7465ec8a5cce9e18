using System.Collections.Generic;
using System.Xml;

namespace Cyvovo.Core.Model
{
	public interface IRuleNode : System.IDisposable
	{
		/// <summary>
		/// Indicate if the RuleNode is exclusive and should be the only one selected to be valid as a result.
		/// </summary>
		bool Exclusive { get; }
		bool ValidAsResult { get; }
		
		/// <summary>
		/// Gives a textual representation of the rule node.
		/// </summary>
		string Text { get; }

		List<string> Comment { get; set; }

		ICollection<IRuleNode> Children { get; }

		bool HasChildren ();

		/// <summary>
		/// Settable, so keep Parent consistent with the parent's Children when moving nodes.
		/// </summary>
		IRuleNode Parent { get; set; }

		IRuleNode Evaluate (IObjectBase item);

		bool Evaluate (IObjectBase item, ICollection<IRuleNode> matchingNodes);

		bool MatchesSearchString (string matchString, ICollection<IRuleNode> matchingNodes);

		/// <summary>
		/// Reading must mirror WriteToXML, and XmlTag names the element.
		/// </summary>
		void ReadFromXML (XmlElement xmlElement, RuleTreeReadArgsBase readArgs);

		void WriteToXML (XmlWriter xmlWriter, RuleTreeWriteArgsBase writeArgs);

		string XmlTag { get; }

		event System.EventHandler<RuleTreeChangedEventArgs> Changed;
	}
}
