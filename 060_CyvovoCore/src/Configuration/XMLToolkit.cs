using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace Cyvovo.Core.Configuration
{
    /// <summary>
    /// A wrapper for utility methods in the XML assembly from .NET Framework.
    /// </summary>
    public class XMLToolkit
    {
        #region Public Methods

        /// <summary>
        /// The GetSingleNode method returns a reference to the first element in the a specified XML-resource
        /// which correspondes to the specified element name and namespace.
        /// </summary>
        /// <param name="filename">Contains the path to the XML-resource to be loaded.</param>
        /// <param name="ns">Specifies the namespace of the searcheble (sub)element.</param>
        /// <param name="name">Specifies the tagname of the searcheble (sub)element.</param>
        /// <returns>A reference to the XMLNode if found; null otherwise.</returns>
        public static XmlNode GetSingleNode(string filename, string ns, string name)
        {
            //NOTE: the namespaces will be ignored!
            //The XML-resource will be loaded into an XMLDocument...
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.Load(filename);

            //The namespace of this XML-resrouce will be added to the NamespaceManager...
            XmlNamespaceManager nsmgr = new XmlNamespaceManager(xmlDoc.NameTable);
            // The prefix and the URI are both set to ns, so the search matches only elements whose
            // namespace URI is literally the ns string.
            nsmgr.AddNamespace(ns, ns);

            XmlNode node = null;
            string elementPath = ns + ":" + name;

            // Top-level nodes are searched in order, and the first match in document order from
            // this walk is returned.
            foreach (XmlNode item in xmlDoc.ChildNodes)
            {
                //All XML container elements will be searched, until the element is found (or not)...
                node = FindElement(elementPath, item, nsmgr);
                if (node != null)
                {
                    break;
                }
            }

            return node;
        }

        public static List<XmlNode> GetSingleNodeList(string filename, string ns, string name)
        {
            //NOTE: the namespaces will be ignored!
            //The XML-resource will be loaded into an XMLDocument...
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.Load(filename);

            //The namespace of this XML-resrouce will be added to the NamespaceManager...
            XmlNamespaceManager nsmgr = new XmlNamespaceManager(xmlDoc.NameTable);
            nsmgr.AddNamespace(ns, ns);

            List<XmlNode> node = null;
            string elementPath = ns + ":" + name;

            // The search starts from the document node, so all of the document's children,
            // comments and processing instructions included, are searched.
            node = FindElements(elementPath, xmlDoc.DocumentElement.ParentNode, nsmgr);

            return node;
        }

        // opens an XML document and loads it and recursively loads all sub-documents added through XmlInclude elements and their Filter attribute
        public static XmlDocument LoadDocumentWithInclude(string fileName)
        {
            if (!File.Exists(fileName))
            {
                // A missing file gives null; the recursive caller below skips null children.
                return (null);
            }

            FileInfo fileInfo = new FileInfo(fileName);

            XmlDocument document = new XmlDocument();
            document.Load(fileName);

            // GetElementsByTagName returns a live list; the includes are collected and removed
            // afterwards so the indexes stay correct while the loop runs.
            XmlNodeList nodes = document.GetElementsByTagName("XmlInclude");
            List<XmlNode> nodeList = null;
            for (int i = 0; i < nodes.Count; i++)
            {
                XmlNode node = nodes[i];
                FileInfo[] fileList = null;

                string filter = null;
                XmlNode includeFilter = node.Attributes.GetNamedItem("Filter");
                if (includeFilter != null)
                {
                    filter = includeFilter.Value;
                    // The Filter is a file search pattern matched against the including file's own
                    // folder; an XmlInclude with no Filter only gets removed.
                    fileList = fileInfo.Directory.GetFiles(filter, System.IO.SearchOption.TopDirectoryOnly);
                }

                //iterate through files finding all children - with each child find its children and so forth
                //this will allow unlimited number of sub children to be recursively added to parent
                //NOTE: make sure that a file does not include parent as a child - may result in infinite loop
                if (fileList != null)
                {
                    foreach (FileInfo file in fileList)
                    {
                        // There is no guard against cycles; a file whose filter matches itself or
                        // an ancestor recurses until the stack overflows.
                        XmlDocument documentChild = LoadDocumentWithInclude(file.FullName);

                        if (node.ParentNode != null && documentChild != null)
                        {
                            XmlNode importedDoc = document.ImportNode(documentChild.DocumentElement, true);
                            // Each included root element is placed before the XmlInclude node, so
                            // the included content keeps the order of the file list.
                            node.ParentNode.InsertBefore(importedDoc, node);
                        }
                    }
                }
                //need to remove all child file nodes
                if (nodeList == null)
                {
                    nodeList = new List<XmlNode>();
                }
                nodeList.Add(node);
            }
            //cannot remove within foreach loop, there remove now
            if (nodeList != null)
            {
                foreach (XmlNode xmlNode in nodeList)
                {
                    // Every XmlInclude is removed, whether or not anything was inserted for it.
                    xmlNode.ParentNode.RemoveChild(xmlNode);
                }
            }

            return (document);
        }

        #region Private methods

        /// <summary>
        /// The FindElement method finds the specified element in the document.
        /// </summary>
        /// <param name="name">The name of the item to search for.</param>
        /// <param name="node">The root node to start looking.</param>
        /// <param name="nsmgr">Namespace mangager, keeping track of the namespaces.</param>
        /// <returns>An XmlNode which has the name searched for.
        /// Null otherwise.</returns>
        private static XmlNode FindElement(string name, XmlNode node, XmlNamespaceManager nsmgr)
        {
            XmlNode foundNode = null;
            //Search by name and namespace or just name...
            foundNode = node.SelectSingleNode(name, nsmgr);

            if (foundNode == null)
            {
                foreach (XmlNode child in node.ChildNodes)
                {
                    // 1st level children
                    foundNode = child.SelectSingleNode(name, nsmgr);

                    //We found something, so break...
                    if (foundNode != null)
                    {
                        break;
                    }

                    //2nd level children (recursive)...
                    foundNode = FindElement(name, child, nsmgr);
                    if (foundNode != null)
                    {
                        break;
                    }
                }
            }
            return foundNode;
        }

        /// <summary>
        /// The FindElements method finds the specified elements in the document.
        /// </summary>
        /// <param name="name">The name of the item to search for.</param>
        /// <param name="node">The root node to start looking.</param>
        /// <param name="nsmgr">Namespace mangager, keeping track of the namespaces.</param>
        /// <returns>An XmlNodeList with the nodes searched for.
        /// Null otherwise.</returns>
        private static List<XmlNode> FindElements(string name, XmlNode node, XmlNamespaceManager nsmgr)
        {
            List<XmlNode> foundNodes = new List<XmlNode>();

            foreach (XmlNode child in node.ChildNodes)
            {
                // SelectNodes is run on every node, and each recursion also looks at the children
                // of the current node, so the same element can be added more than once.
                XmlNodeList foundList = child.SelectNodes(name, nsmgr);
                if (foundList != null)
                {
                    foreach (XmlNode aNode in foundList)
                    {
                        foundNodes.Add(aNode);
                    }
                }

                List<XmlNode> foundNodesChildren = null;

                //2nd level children (recursive)...
                foundNodesChildren = FindElements(name, child, nsmgr);
                foreach (XmlNode aNode in foundNodesChildren)
                {
                    foundNodes.Add(aNode);
                }
            }
            return foundNodes;
        }

        #endregion


        #endregion
    }
}
