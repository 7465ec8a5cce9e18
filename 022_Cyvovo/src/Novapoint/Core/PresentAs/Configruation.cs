using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace Cyvovo.Novapoint.Core.PresentAs
{
    /// <summary>
    /// Loads a lookup from render class ids to display names and a set of ignored render handler
    /// ids from an XML file, then answers name and ignore queries against them.
    /// </summary>
    class Configruation : IDisposable
    {
        public Configruation()
        {
            this.m_classId2Name = new System.Collections.Hashtable();
            string folderName = "PresentAsDWG.xml";
            string folderName2 = "PresentAs";
            // The copy in the current config folder is tried first; the same relative path under
            // the default config folder is used only when that copy does not exist.
            string configFullFile = Path.Combine(NovapointConfiguration.CurrentConfigFolder, folderName2, folderName);
            if (!File.Exists(configFullFile))
            {
                string configFile = "PresentAsDWG.xml";
                string configFolder = "PresentAs";

                configFullFile = Path.Combine(NovapointConfiguration.DefaultConfigFolder, configFolder, configFile);
                if (!File.Exists(configFullFile))
                {
                    // With neither file present, the constructor stops here, so the name map stays
                    // empty and the ignore-set code below does not run.
                    return;
                }
            }

            XmlDocument doc = new XmlDocument();
            doc.Load(configFullFile);

            foreach (XmlNode mappingNode in doc.SelectNodes("/PresentAsDWG/ClassId2Name/Mapping"))
            {
                XmlElement xmlNode = mappingNode as XmlElement;
                if (xmlNode != null)
                {
                    string key = xmlNode.GetAttribute("renderName");
                    // When a renderName appears more than once, the first mapping is kept and
                    // later ones are skipped, which also keeps Hashtable.Add from throwing on a
                    // duplicate key.
                    if (!m_classId2Name.ContainsKey(key))
                    {
                        this.m_classId2Name.Add(key, xmlNode.GetAttribute("name"));
                    }
                }
            }

            this.m_ignoreRenderHandlers = new HashSet<string>();
            foreach (XmlNode xmlNode2 in doc.SelectNodes("/PresentAsDWG/IgnoredRenderHandlers/IgnoredRenderHandler"))
            {
                // Handlers are matched by their whole inner text, so repeated entries collapse
                // into one.
                if (!this.m_ignoreRenderHandlers.Contains(xmlNode2.InnerText))
                {
                    this.m_ignoreRenderHandlers.Add(xmlNode2.InnerText);
                }
            }
        }

        private void ReleaseResources()
        {
            IDisposable disposable = (object)this.m_classId2Name as IDisposable;
            if (disposable != null)
            {
                disposable.Dispose();
            }
        }

        /// <summary>
        /// A configured mapping is checked first; otherwise, with a model and a node given, two
        /// specific condition class ids build the name from the project's feature types or groups,
        /// and every other case returns an empty string.
        /// </summary>
        public string GetNameByClassId(string classId, XmlElement classIdNode, QuadriModel model)
        {
            if (!string.IsNullOrWhiteSpace(classId))
            {
                if (this.m_classId2Name.ContainsKey(classId))
                {
                    return this.m_classId2Name[classId].ToString();
                }
                if (null != model && null != classIdNode)
                {
                    if (classId == "Cyvovo.Novapoint.Core.QuadriFeatureTypeCondition, Novapoint.Core.QuadriModel")
                    {

                        XmlNodeList nodeList = classIdNode.SelectNodes("FeatureTypeId");
                        if (nodeList.Count > 0)
                        {
                            string ret = string.Empty;
                            QuadriFeatureTypeItem nameItem = null;
                            // The project is cast to QuadriProjectBase, so a project of another
                            // type throws InvalidCastException here.
                            Cyvovo.Core.Collections.ReadOnlyDictionary<int, QuadriFeatureTypeItem> featureTypeDic = ((QuadriProjectBase)model.Project).FeatureTypes;
                            foreach (XmlNode node in nodeList)
                            {
                                nameItem = null;
                                // A non-numeric id makes int.Parse throw a FormatException, while
                                // numeric ids absent from the dictionary are skipped. For example,
                                // ids 5 and 7 named "Road" and "Kerb" give "Road-Kerb", and if
                                // only 7 is found the result is "Kerb".
                                if (featureTypeDic.TryGetValue(int.Parse(node.InnerText), out nameItem))
                                {
                                    if (string.IsNullOrEmpty(ret))
                                    {
                                        ret = nameItem.Name;
                                    }
                                    else
                                    {
                                        ret = ret + "-" + nameItem.Name;
                                    }
                                }
                            }

                            // If no listed id matched, this is still the empty string.
                            return ret;
                        }

                    }
                    else if (classId == "Cyvovo.Novapoint.Core.QuadriFeatureTypeGroupCondition, Novapoint.Core.QuadriModel")
                    {
                        // Only the first FeatureTypeGroupId child is read.
                        var node_groupId = classIdNode.SelectSingleNode("FeatureTypeGroupId");
                        if (null != node_groupId)
                        {
                            QuadriFeatureTypeGroupCollection groupDic = ((QuadriProjectBase)model.Project).FeatureTypeGroups;
                            QuadriFeatureTypeGroup group = null;
                            if (groupDic.TryGetGroup(int.Parse(node_groupId.InnerText), out group))
                            {
                                return group.Name;
                            }
                        }
                    }
                }
            }

            return string.Empty;
        }

        public bool IsIgnoreRenderHandler(string classId)
        {
            // The check is an exact, case-sensitive match against the texts loaded from the file.
            return this.m_ignoreRenderHandlers.Contains(classId);
        }

        protected virtual void Dispose(bool disposing)
        {
            // ReleaseResources runs whatever the value of disposing.
            ReleaseResources();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Keys are the Mapping elements' renderName attributes and values their name attributes,
        /// so GetNameByClassId looks up the class id directly as a renderName.
        /// </summary>
        protected System.Collections.Hashtable m_classId2Name;

        protected HashSet<string> m_ignoreRenderHandlers;
    }
}
