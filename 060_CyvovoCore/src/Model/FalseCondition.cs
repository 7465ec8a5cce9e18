using System.Xml;

namespace Cyvovo.Core.Model
{
	/// <summary>
	/// Always returns false.
	/// </summary>
	public class FalseCondition : BaseCondition
	{
		/// <summary>
		/// Always returns false.
		/// </summary>
		/// <param name="item">Item to match.</param>
		/// <returns>False and always false</returns>
		public override bool Match(object item)
		{
			return false;
		}

		/// <summary>
		/// Description of the rule.
		/// </summary>
		public override string Description
		{
			get
			{
				// Writes and reads nothing, so any XML content under its Condition element is
				// dropped on the next save.
				return "Matches nothing";
			}
		}

		/// <summary>
		/// No data written to xml.
		/// </summary>
		/// <param name="xmlWriter">Not used.</param>
		public override void WriteToXML(XmlWriter xmlWriter)
		{
		}

		/// <summary>
		/// No data read from xml.
		/// </summary>
		/// <param name="xmlNode">Not used.</param>
		public override void ReadFromXML(XmlNode xmlNode)
		{
		}
	}
}
