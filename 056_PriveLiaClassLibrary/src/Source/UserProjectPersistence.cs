/*
 * Keeps per-project string settings in an XML file under the user data path. The constructor makes
 * sure the Tunnel subfolder and the file exist, loads the file, and reads each Project element's
 * Setting children into a hashtable. Keys join the project name, a ¤ separator and the setting
 * name. Get, Set and Exists work on that table for CurrentProject, and Save rebuilds the whole
 * document from the table, grouped by project.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Xml;
using System.IO;
using Novapoint.Environment.Wrapper;

namespace PriveLiaClassLibrary.Source
{
    public class UserProjectPersistence
    {
        string m_XMLString = string.Empty;
        string m_Path = string.Empty;
        readonly string m_TunnelSubFolder = @"\Tunnel";    // Subfolder within the userdirectory
        readonly string m_FileName = @"ProjectSettings.xml"; // Filename of the settings file
        private string m_CurrentUser = string.Empty;
        private string m_CurrentProject = string.Empty;

        XmlDocument m_Doc;
        /// <summary>
        /// Keys look like "P1¤Width" for project P1 and setting Width; all values are strings.
        /// </summary>
        Hashtable m_Settings;

        readonly string TunnelRegistryKey = NpEnviro.GetRegistryKey() + @"\Tunnel";
        readonly string m_UserProjectSettings = "UserProjectSettings";
        readonly string m_Sep = "¤";

        public UserProjectPersistence()
        {
            m_Settings = new Hashtable();
            m_Doc = new XmlDocument();

            // InitProjectFileName returns true on every path, so LoadFile always runs. A missing
            // file has just been created with an empty UserProjectSettings root, which gives Parse
            // a DocumentElement to walk.
            if (InitProjectFileName())
                LoadFile();

            Parse();
        }

        private void Parse()
        {
            foreach (XmlNode project in m_Doc.DocumentElement.ChildNodes)
                ParseProject(project);
        }

        private void LoadFile()
        {
            try { m_Doc.Load(m_Path); }
            catch (Exception ex) { throw ex; }
        }

        private bool InitProjectFileName()
        {
            string sPathToCreate = NpEnviro.GetUserDataPath() + m_TunnelSubFolder;
            if (!Directory.Exists(sPathToCreate))
                Directory.CreateDirectory(sPathToCreate);

            m_Path = string.Format(@"{0}\{1}", sPathToCreate, m_FileName);

            if (!File.Exists(m_Path))
            {
                XmlTextWriter textWriter = new XmlTextWriter(m_Path, null);
                textWriter.Formatting = Formatting.Indented;
                textWriter.WriteStartDocument(true);

                textWriter.WriteStartElement(m_UserProjectSettings);
                textWriter.WriteEndElement();

                textWriter.Close();
            }
            return true;
        }

        public string CurrentUser
        {
            get { return m_CurrentUser; }
            set { m_CurrentUser = value; }
        }

        public string CurrentProject
        {
            get { return m_CurrentProject; }
            set { m_CurrentProject = value; }
        }

        public bool Exists(string sName)
        {
            // The key is built from CurrentProject, so the same name maps to a separate entry per
            // project; set CurrentProject before calling Exists, Get or Set.
            string sKey = m_CurrentProject + m_Sep + sName;
            return m_Settings.ContainsKey(sKey);
        }

        public void Set(string sName, string sValue)
        {
            string sKey = m_CurrentProject + m_Sep + sName;

            if (m_Settings.ContainsKey(sKey))
                m_Settings[sKey] = sValue;
            else
                m_Settings.Add(sKey, sValue);
        }

        public string Get(string sName)
        {
            string sKey = m_CurrentProject + m_Sep + sName;

            // An unknown name yields an empty string, so callers cannot tell a missing setting
            // from one stored as empty; Exists makes that distinction.
            if (m_Settings.ContainsKey(sKey))
                return (string)m_Settings[sKey];
            else
                return string.Empty;
        }

        public void Save()
        {
            //Delete all earlier elements
            m_Doc.DocumentElement.RemoveAll();

            //Sort on keys
            List<string> sortedLines = new List<string>(m_Settings.Count);
            // Each entry is flattened back to "project¤name¤value". Sorting these strings puts all
            // lines of one project next to each other, which CreateSetting relies on to open a new
            // Project element only when the project changes.
            IDictionaryEnumerator en = m_Settings.GetEnumerator();
            while (en.MoveNext())
                sortedLines.Add(en.Key?.ToString() + m_Sep + en.Value?.ToString());

            //Build new elements
            sortedLines.Sort();

            // Starts empty so the first line always opens a Project element. If the table is
            // empty, nothing is written and the file on disk keeps its previous content.
            string sLatestProject = string.Empty;
            foreach (string sData in sortedLines)
                CreateSetting(ref sLatestProject, sData);

            //Save to disk
            if (m_Doc.DocumentElement.ChildNodes.Count > 0)
                m_Doc.Save(m_Path);
        }

        private void ParseProject(XmlNode nProject)
        {
            XmlNodeList nSettings = nProject.ChildNodes;
            // Every Project element needs a Name attribute; without one this line throws and
            // loading fails.
            string sProjectName = nProject.Attributes["Name"].Value;
            foreach (XmlNode nSetting in nSettings)
                ParseSetting(sProjectName, nSetting);
        }

        private void ParseSetting(string sProjectName, XmlNode nSetting)
        {
            // A Setting is read only when it has exactly two attributes, expected to be Name and
            // Value; any other node is skipped.
            if (nSetting.Attributes.Count != 2)
                return;

            //Extract name and value of setting
            string sName = nSetting.Attributes["Name"].Value;
            string sValue = nSetting.Attributes["Value"].Value;

            string sKey = sProjectName + m_Sep + sName;

            // Hashtable.Add throws on a duplicate key, so two same-named settings under one
            // project name make loading fail.
            m_Settings.Add(sKey, sValue);
        }

        private void CreateSetting(ref string latestProject, string data)
        {
            // A project, name or value containing ¤ splits into more than three parts; all three
            // then stay empty.
            string[] sValues = data.Split('¤');
            string sProject = string.Empty, sSetting = string.Empty, sValue = string.Empty;
            if (sValues.Length == 3)
            {
                sProject = (string)sValues[0];
                sSetting = (string)sValues[1];
                sValue = (string)sValues[2];
            }

            XmlNode projectNode = null;
            XmlAttribute aProjectName = null;

            //Create project node if it doesn't exist
            if (latestProject != sProject || latestProject == "")
            {
                projectNode = (XmlNode)m_Doc.CreateNode(XmlNodeType.Element, "Project", "");
                aProjectName = (XmlAttribute)m_Doc.CreateAttribute("Name");
                aProjectName.Value = sProject;
                projectNode.Attributes.Append(aProjectName);
                m_Doc.DocumentElement.AppendChild(projectNode);
            }

            // The setting goes under the root's last child, either the Project element just
            // created or the one opened for an earlier line of the same project.
            XmlNode pNode = m_Doc.DocumentElement.LastChild;
            // Passed back by ref, so the caller's loop carries the current project into the next
            // line.
            latestProject = sProject;

            //Create new setting
            projectNode = (XmlNode)m_Doc.CreateNode(XmlNodeType.Element, "Setting", "");
            aProjectName = (XmlAttribute)m_Doc.CreateAttribute("Name");
            aProjectName.Value = sSetting;
            projectNode.Attributes.Append(aProjectName);

            XmlAttribute aSetValue = (XmlAttribute)m_Doc.CreateAttribute("Value");
            aSetValue.Value = sValue;
            projectNode.Attributes.Append(aSetValue);

            pNode.AppendChild(projectNode);
        }
    }
}
