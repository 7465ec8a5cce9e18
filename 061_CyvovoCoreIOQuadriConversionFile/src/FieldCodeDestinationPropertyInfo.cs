/*
 * Adds an index to a destination property description for field-code mappings; an index of 0 is
 * stored as no attribute at all.
 */
namespace Cyvovo.Core.IO.Quadri.ConversionFileHandler
{
    using System.Xml;

    public class FieldCodeDestinationPropertyInfo : DestinationPropertyInfo
    {
        public FieldCodeDestinationPropertyInfo(System.Xml.XmlElement xml)
            : base(xml)
        {
        }
        public int Index
        {
            get
            {
                // Absent reads as 0, and setting 0 removes the attribute, so 0 and "not set" are
                // the same.
                return XmlUtilities.getAttribute(Xml, "index", 0);
            }
            set
            {
                if (value == 0)
                    Xml.RemoveAttribute("index");
                else
                    Xml.SetAttribute("index", value.ToString());
            }
        }
    }
}
