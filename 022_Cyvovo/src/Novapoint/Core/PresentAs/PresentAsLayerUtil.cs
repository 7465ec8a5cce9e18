/*
 * Reads and writes layer names in an XML layer tree. Without a name schema, GetName builds a
 * default name from the parent element's name, the Condition names collected by GetPrefix and the
 * layer's own name attribute. With a schema, it reads layerName from the layer's NameSchema child
 * whose schemaName matches. SetName writes to that same child and creates it when absent, and
 * GetId returns the layer's id attribute.
 */
namespace Cyvovo.Novapoint.Core.PresentAs
{
    using Cyvovo.Novapoint.Core.IO.TaskSerializers;
    using System;
    using System.Xml;
    using Cyvovo.Novapoint;

    internal class PresentAsLayerUtil
    {
        /// <summary>
        /// Walks from layerParent up through every ancestor until ParentNode is null, prepending
        /// the name of each node's Condition child; for example, a Condition "B" on layerParent and
        /// a Condition "A" on its parent give "B" and then "A.B".
        /// </summary>
        public static void GetPrefix(ref string prefix, XmlNode layerParent)
        {
            if (null != layerParent)
            {
                XmlElement condition = layerParent.SelectSingleNode("Condition") as XmlElement;
                if (null != condition)
                {
                    var name = condition.GetAttribute("name");
                    if (string.IsNullOrEmpty(prefix))
                    {
                        prefix = name;
                    }
                    else
                    {
                        prefix = $"{name}.{prefix}";
                    }
                }
                GetPrefix(ref prefix, layerParent.ParentNode);
            }
        }

        public static string GetName(XmlNode layer, string nameSchema)
        {
            string name = string.Empty;
            var e1 = layer as XmlElement;
            // Example: a parent named "Road" with Condition "Cut" and a layer named "Sym1" give
            // "Road", then "Cut.Road", then "Cut.Road.Sym1"; an unnamed parent falls back to the
            // layer's className.
            if (string.IsNullOrEmpty(nameSchema))
            {
                var e0 = layer.ParentNode as XmlElement;
                if (null != e0)
                {
                    name = e0.GetAttribute("name");
                    if (string.IsNullOrEmpty(name))
                    {
                        name = e1.GetAttribute("className");
                    }
                    string prefix = null;
                    GetPrefix(ref prefix, e0);
                    if (!string.IsNullOrEmpty(prefix))
                    {
                        name = $"{prefix}.{name}";
                    }
                }
                else
                {
                    name = e1.GetAttribute("className");
                }

                string symbolName = e1.GetAttribute("name");
                if (!string.IsNullOrEmpty(symbolName))
                {
                    name = $"{name}.{symbolName}";
                }
            }
            else
            {
                // Escapes the XML special characters, with & first so the entities added
                // afterwards are not escaped again; replacing the single quote also keeps the
                // single-quoted XPath literal intact.
                nameSchema = nameSchema.Replace("&", "&amp;");
                nameSchema = nameSchema.Replace("'", "&apos;");
                nameSchema = nameSchema.Replace(">", "&gt;");
                nameSchema = nameSchema.Replace("<", "&lt;");
                nameSchema = nameSchema.Replace("\"", "&quot;");

                string xpath = $"NameSchema[@schemaName='{nameSchema}']";
                XmlElement nameSchemaNode = layer.SelectSingleNode(xpath) as XmlElement;
                // Without a matching NameSchema node the result stays empty.
                if (null != nameSchemaNode)
                {
                    name = nameSchemaNode.GetAttribute("layerName");
                }
            }

            return name;
        }

        public static void SetName(XmlNode layer, string nameSchema, string name)
        {
            // With no schema the call does nothing, so default names are never stored.
            if (!string.IsNullOrEmpty(nameSchema))
            {
                nameSchema = nameSchema.Replace("&", "&amp;");
                nameSchema = nameSchema.Replace("'", "&apos;");
                nameSchema = nameSchema.Replace(">", "&gt;");
                nameSchema = nameSchema.Replace("<", "&lt;");
                nameSchema = nameSchema.Replace("\"", "&quot;");

                string xpath = $"NameSchema[@schemaName='{nameSchema}']";
                XmlElement nameSchemaNode = layer.SelectSingleNode(xpath) as XmlElement;
                if (null == nameSchemaNode)
                {
                    var doc = layer.OwnerDocument;
                    nameSchemaNode = doc.CreateElement("NameSchema");
                    // Stores the escaped schema name, which is the same text that GetName's XPath
                    // compares against, so a later lookup for this schema finds the node.
                    nameSchemaNode.SetAttribute("schemaName", nameSchema);
                    layer.AppendChild(nameSchemaNode);
                }

                nameSchemaNode.SetAttribute("layerName", name);
            }
        }

        public static string GetId(XmlNode layer)
        {
            var layerElement = layer as XmlElement;
            return layerElement.GetAttribute("id");
        }        
    }
}
