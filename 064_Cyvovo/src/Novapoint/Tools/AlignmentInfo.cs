/*
 * Holds the settings for one alignment as strings and two flags, and moves them to and from XML.
 * Serialize writes an AlignmentInfo element with one child element per value. The XmlElement
 * constructor reads such children back by local name, so a written element can be loaded again.
 * The copy constructor takes another instance's values through its properties.
 */
using System.Linq;
using System.Xml;

namespace Cyvovo.Novapoint.Tools
{
    public class AlignmentInfo
    {
        private string m_FilePath;
        private string m_GroupName;
        private string m_AlignmentName;
        private string m_StartStation;
        private string m_Length;
        private string m_ProfileType;
        private string m_ObjectPath;
        private bool m_CreateTask;
        private bool m_CreateNetElement;

        public AlignmentInfo()
        {
            Initialize();
        }

        /// <summary>
        /// Sets every string to empty and gives the default flags: a task is created, a net element
        /// is not. The parameterless constructor calls it, and so does the XmlElement constructor
        /// when the element has no children.
        /// </summary>
        private void Initialize()
        {
            m_FilePath = string.Empty;
            m_GroupName = string.Empty;
            m_AlignmentName = string.Empty;
            m_StartStation = string.Empty;
            m_Length = string.Empty;
            m_ProfileType = string.Empty;
            m_ObjectPath = string.Empty;
            m_CreateTask = true;
            m_CreateNetElement = false;
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so the values not passed here keep the
        /// defaults from Initialize.
        /// </summary>
        public AlignmentInfo(string filePath, string groupName, string alignmentName) : this()
        {
            m_FilePath = filePath;
            m_GroupName = groupName;
            m_AlignmentName = alignmentName;
        }

        /// <summary>
        /// Reads through the properties, so a subclass of other that overrides the virtual ones
        /// decides what is copied. A null other throws here.
        /// </summary>
        public AlignmentInfo(AlignmentInfo other)
        {
            m_FilePath = other.FilePath;
            m_GroupName = other.GroupName;
            m_AlignmentName = other.AlignmentName;
            m_StartStation = other.StartStation;
            m_Length = other.Length;
            m_ProfileType = other.ProfileType;
            m_ObjectPath = other.ObjectPath;
            m_CreateTask = other.CreateTask;
            m_CreateNetElement = other.CreateNetElement;
        }

        /// <summary>
        /// Fills fields only from the child elements present. When children exist, Initialize is
        /// not called, so strings without an element stay null and flags without an element stay
        /// false. Unknown names are ignored, order does not matter, and a repeated name keeps its
        /// last value.
        /// </summary>
        public AlignmentInfo(XmlElement alignmentElement)
        {
            if (!alignmentElement.HasChildNodes)
            {
                Initialize();
                return;
            }

            foreach (XmlElement element in alignmentElement.ChildNodes.OfType<XmlElement>())
            {
                switch (element.LocalName)
                {
                    case "FilePath":
                        FilePath = element.InnerText;
                        break;
                    case "GroupName":
                        GroupName = element.InnerText;
                        break;
                    case "AlignmentName":
                        AlignmentName = element.InnerText;
                        break;
                    case "StartStation":
                        StartStation = element.InnerText;
                        break;
                    case "Length":
                        Length = element.InnerText;
                        break;
                    case "ProfileType":
                        ProfileType = element.InnerText;
                        break;
                    case "CreateTask":
                        // Only the exact text True gives true, which is what bool.ToString writes
                        // in Serialize; true or 1 read as false.
                        CreateTask = element.InnerText == "True";
                        break;
                    case "ObjectPath":
                        ObjectPath = element.InnerText;
                        break;
                    case "CreateNetElement":
                        CreateNetElement = element.InnerText == "True";
                        break;
                }
            }
        }

        /// <summary>
        /// Takes the last path segment, for example C:\data\road.xml gives road.xml; an empty path
        /// gives an empty name.
        /// </summary>
        public string FileName
        {
            get { return System.IO.Path.GetFileName(m_FilePath); }
        }

        public virtual string FilePath
        {
            get { return m_FilePath; }
            set { m_FilePath = value; }
        }

        public virtual string GroupName
        {
            get { return m_GroupName; }
            set { m_GroupName = value; }
        }

        public virtual string AlignmentName
        {
            get { return m_AlignmentName; }
            set { m_AlignmentName = value; }
        }

        public virtual string StartStation
        {
            get { return m_StartStation; }
            set { m_StartStation = value; }
        }

        public virtual string Length
        {
            get { return m_Length; }
            set { m_Length = value; }
        }

        public virtual string ProfileType
        {
            get { return m_ProfileType; }
            set { m_ProfileType = value; }
        }

        public string ObjectPath
        {
            get { return m_ObjectPath; }
            set { m_ObjectPath = value; }
        }

        public bool CreateTask
        {
            get { return m_CreateTask; }
            set { m_CreateTask = value; }
        }

        public bool CreateNetElement
        {
            get { return m_CreateNetElement; }
            set { m_CreateNetElement = value; }
        }

        /// <summary>
        /// Flags are written with bool.ToString as True or False, the only forms the XmlElement
        /// constructor reads back as true. The caller supplies the writer and any enclosing
        /// elements.
        /// </summary>
        public void Serialize(XmlWriter writer)
        {
            writer.WriteStartElement("AlignmentInfo");
            writer.WriteElementString("FilePath", FilePath);
            writer.WriteElementString("GroupName", GroupName);
            writer.WriteElementString("AlignmentName", AlignmentName);
            writer.WriteElementString("StartStation", StartStation);
            writer.WriteElementString("Length", Length);
            writer.WriteElementString("ProfileType", ProfileType);
            writer.WriteElementString("CreateTask", CreateTask.ToString());
            writer.WriteElementString("ObjectPath", ObjectPath);
            writer.WriteElementString("CreateNetElement", CreateNetElement.ToString());
            writer.WriteEndElement();
        }

    }
}
