using System.Collections.Generic;
using System.Xml.Linq;
using Cyvovo.Novapoint.Core.Tools.Controls;

namespace Cyvovo.Novapoint.Core.Tools
{
    /// <summary>
    /// The generic attributes of a design task. They are kept in the task as the XML text that
    /// Serialize writes and Deserialize reads.
    /// </summary>
    public class GenericAttributeOptions
    {
        public GenericAttributeOptions()
        {
            Reset();
        }

        public List<GenericPropertyItem> GenericPropertyItems { get; set; }

        /// <summary>
        /// False when the attributes dialog was left with input it could not accept.
        /// </summary>
        public bool HasCorrectInputData { get; set; }

        public void Reset()
        {
            GenericPropertyItems = new List<GenericPropertyItem>();
            HasCorrectInputData = true;
        }

        /// <summary>
        /// The attributes as XML: one GenericAttribute element a property, in list order.
        /// </summary>
        public string Serialize()
        {
            var root = new XElement("GenericAttributes");
            foreach (var item in GenericPropertyItems)
            {
                root.Add(new XElement("GenericAttribute",
                    new XAttribute("Name", item.Name ?? ""),
                    new XAttribute("Type", item.Type ?? ""),
                    new XAttribute("Description", item.Description ?? ""),
                    new XAttribute("Value", item.Value ?? "")));
            }
            return root.ToString();
        }

        /// <summary>
        /// Replaces the attributes with those of the XML Serialize wrote; empty text gives none.
        /// </summary>
        public void Deserialize(string xml)
        {
            GenericPropertyItems = new List<GenericPropertyItem>();
            if (string.IsNullOrEmpty(xml))
                return;
            foreach (var element in XElement.Parse(xml).Elements("GenericAttribute"))
            {
                GenericPropertyItems.Add(new GenericPropertyItem
                {
                    Name = (string)element.Attribute("Name"),
                    Type = (string)element.Attribute("Type"),
                    Description = (string)element.Attribute("Description"),
                    Value = (string)element.Attribute("Value")
                });
            }
        }
    }
}
