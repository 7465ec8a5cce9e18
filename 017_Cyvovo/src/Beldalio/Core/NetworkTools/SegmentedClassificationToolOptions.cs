/*
 * Loads a mapping-rule table from an XML file into MappingRuleEntry rows. It also builds an
 * ordered list of attribute paths that indexes each row's AttrValues. The file must have a root
 * element "table", an optional "attrs" child holding "attr" elements, and "row" children. Setting
 * MappingRuleFile to a different name reloads the table, and Reset clears it. Each load empties
 * both lists first. A missing file or a wrong root leaves them empty, and an exception is logged
 * while keeping any rows added before it.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Xml;
using log4net;
using Cyvovo.Core.Tools;

namespace Cyvovo.Novapoint.Core.NetworkTools
{
    public class MappingRuleEntry
    {
        public string EntityCode;
        public string SpaceCode;
        public string FunctionalCode;
        public string ConstructiveCode;
        public string ComponentCode;
        /// <summary>
        /// SpaceRN stays -1 when a row has no spaceRN. ComponentRN stays 0 when a row has no
        /// componentRN.
        /// </summary>
        public int SpaceRN = -1;
        public int ComponentRN;
        public int FeatureTypeId;
        /// <summary>
        /// Position i holds the row's value for the attribute whose path is AttrPaths[i]. It is
        /// null where the row lacks that attribute.
        /// </summary>
        public String[] AttrValues;
    }

    public class SegmentedClassificationToolOptions : ToolOptions
    {
        public override void Reset()
        {
            m_mappingRuleFile = null;
            // Passing null means the load only clears both lists.
            LoadMappingRule(m_mappingRuleFile);
        }

        #region options

        string m_mappingRuleFile = null;
        public string MappingRuleFile
        {
            get { return m_mappingRuleFile; }
            set
            {
                // The names are compared ignoring case, so changing "Rules.xml" to "rules.xml"
                // keeps the old name and does not reload.
                if (!string.Equals(value, m_mappingRuleFile, StringComparison.CurrentCultureIgnoreCase))
                {
                    m_mappingRuleFile = value;
                    LoadMappingRule(m_mappingRuleFile);
                }
            }
        }
        List<string> m_attrPaths = new List<string>();
        public IReadOnlyList<string> AttrPaths { get { return m_attrPaths; } }

        /// <summary>
        /// Indices are given in document order. Elements with a blank name or path are skipped, and
        /// for a repeated name the first one wins. Paths are appended in step with the indices:
        /// a/p1, a/p2, b/p3 gives {a:0, b:1} and paths [p1, p3].
        /// </summary>
        private Dictionary<string, int> LoadAttrPath(XmlElement attrsNode)
        {
            var ret = new Dictionary<string, int>();
            int n = 0;
            foreach (var node in attrsNode.ChildNodes)
            {
                var elem = node as XmlElement;
                if (elem is not null && string.Equals(elem.LocalName, "attr", StringComparison.InvariantCultureIgnoreCase))
                {
                    var name = elem.GetAttribute("name");
                    var path = elem.GetAttribute("path");
                    if (!string.IsNullOrWhiteSpace(name) && !string.IsNullOrWhiteSpace(path) && !ret.ContainsKey(name))
                    {
                        m_attrPaths.Add(path);
                        ret.Add(name, n++);
                    }
                }
            }
            return ret;
        }

        List<MappingRuleEntry> m_mappingRuleTable = new List<MappingRuleEntry>();
        public IReadOnlyList<MappingRuleEntry> MappingRuleTable { get { return m_mappingRuleTable; } }

        private void LoadMappingRule(string fileName)
        {
            m_mappingRuleTable.Clear();
            m_attrPaths.Clear();
            if (string.IsNullOrEmpty(fileName))
            {
                return;
            }
            if (File.Exists(fileName))
            {
                try
                {
                    XmlDocument doc = new XmlDocument();
                    // With no resolver set, external resources such as DTDs are not fetched during
                    // Load.
                    doc.XmlResolver = null;
                    doc.Load(fileName);
                    if (doc.DocumentElement is null || !string.Equals(doc.DocumentElement.LocalName, "table", StringComparison.InvariantCultureIgnoreCase))
                    {
                        return;
                    }
                    Dictionary<string, int> attrPathMap = null;
                    // Only the first "attrs" element is read.
                    foreach (var tableNode in doc.DocumentElement.ChildNodes)
                    {
                        if (tableNode is XmlElement attrsElem && string.Equals(attrsElem.LocalName, "attrs", StringComparison.InvariantCultureIgnoreCase))
                        {
                            attrPathMap = LoadAttrPath(attrsElem);
                            break;
                        }
                    }
                    foreach (var tableNode in doc.DocumentElement.ChildNodes)
                    {
                        // Rows lacking spaceCode, componentCode or fType are skipped. HasAttribute
                        // matches case-sensitively, while the attribute loop below ignores case.
                        if (tableNode is XmlElement rowElem && string.Equals(rowElem.LocalName, "row", StringComparison.InvariantCultureIgnoreCase)
                            && rowElem.HasAttribute("spaceCode")
                            && rowElem.HasAttribute("componentCode") && rowElem.HasAttribute("fType"))
                        {
                            var re = new MappingRuleEntry();
                            // The array is sized to the attribute count, and is empty when there
                            // is no "attrs" element.
                            re.AttrValues = new string[attrPathMap is null ? 0 : attrPathMap.Count];
                            foreach (var att in rowElem.Attributes.OfType<XmlAttribute>())
                            {
                                // Fixed names are checked before attrPathMap, so an attrs entry
                                // named like "spaceCode" never receives a value.
                                if (string.Compare(att.LocalName, "entityCode", true) == 0)
                                {
                                    re.EntityCode = att.Value;
                                }
                                else if (string.Compare(att.LocalName, "spaceCode", true) == 0)
                                {
                                    re.SpaceCode = att.Value;
                                }
                                else if (string.Compare(att.LocalName, "spaceRN", true) == 0)
                                {
                                    // Convert.ToInt32 throws on non-numeric text. The catch below
                                    // then stops the load, and later rows are not read.
                                    re.SpaceRN = Convert.ToInt32(att.Value);
                                }
                                else if (string.Compare(att.LocalName, "functionalCode", true) == 0)
                                {
                                    re.FunctionalCode = att.Value;
                                }
                                else if (string.Compare(att.LocalName, "constructiveCode", true) == 0)
                                {
                                    re.ConstructiveCode = att.Value;
                                }
                                else if (string.Compare(att.LocalName, "componentCode", true) == 0)
                                {
                                    re.ComponentCode = att.Value;
                                }
                                else if (string.Compare(att.LocalName, "fType", true) == 0)
                                {
                                    re.FeatureTypeId = Convert.ToInt32(att.Value);
                                }
                                else if (string.Compare(att.LocalName, "componentRN", true) == 0)
                                {
                                    re.ComponentRN = Convert.ToInt32(att.Value);
                                }
                                else if (attrPathMap is not null && attrPathMap.TryGetValue(att.LocalName, out int index))
                                {
                                    re.AttrValues[index] = att.Value;
                                }
                            }
                            m_mappingRuleTable.Add(re);
                        }
                    }

                }
                catch (Exception e)
                {
                    // The error is only logged; rows already added stay in the table.
                    LogManager.GetLogger(this.GetType()).Error(e.Message, e);
                }
            }
        }

        #endregion
    }
}
