using log4net;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Reflection;
using System.Xml;
using System.IO;
using System.Security.Permissions;
using System.Text;


namespace Cyvovo.Core.Configuration
{
    /// <summary>
    /// Element and attribute names of the SectionHandlers configuration markup.
    /// </summary>
    internal class SectionHandlersConfigurationTags
    {
        public const string TAG_SECTIONHANDLERS = "SectionHandlers";
        public const string TAG_SECTIONHANDLER = "SectionHandler";
        public const string TAG_ATTRIBUTE_CLASSID = "ClassID";
        public const string TAG_ATTRIBUTE_SECTIONNAME = "SectionName";
    }
    /// <summary>
    /// Base implementation of a section handler
    /// </summary>
    public abstract class SectionHandlerBase
    {
        private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #region Private fields

        private SectionHandlerManager m_Manager;

        #endregion

        #region Protected fields

        /// <summary>
        /// Collection of xml tags with corresponding objecttype supported by the sectionhandler
        /// </summary>
        protected List<string> m_SupportedTags = new List<string>();

        /// <summary>
        /// Collection of types supported by the sectionhandler.
        /// </summary>
        protected List<Type> m_SupportedObjectTypes = new List<Type>();

        protected string m_CurrentFilename = "";
        #endregion

        #region Constructors

        //------------------------------------------------
        protected SectionHandlerBase()
        {
            // Both Register methods are virtual calls made from the constructor, so they run
            // before the subclass's own constructor body and field initializers. They must not
            // depend on that state.
            InitializeInternalData();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Initialize all internal data
        /// </summary>
        private void InitializeInternalData()
        {
            RegisterSupportedObjectTypes();
            RegisterSupportedTags();
        }

        /// <summary>
        /// Register all xmlnode tags supported by this sectionhandler.
        /// </summary>
        protected abstract void RegisterSupportedTags();

        /// <summary>
        /// Register all objecttypes supported by this sectionhandler.
        /// </summary>
        protected abstract void RegisterSupportedObjectTypes();

        /// <summary>
        /// Read xmlnode and convert it to the corresponding object that is returned.
        /// </summary>
        public abstract object Read(XmlNode xNode);
        /// <summary>
        /// Read xmlnode and convert it to the corresponding object that is returned.
        /// </summary>
        public abstract object Read(XmlNode xNode, SectionReadArgs args);

        /// <summary>
        /// Write the object to xml stream.
        /// </summary>
        public abstract void Write(object obj, XmlWriter writer);
        /// <summary>
        /// Write the object to xml stream.
        /// </summary>
        public abstract void Write(object obj, XmlWriter writer, SectionWriteArgs args);

        #endregion

        #region Properties



        /// <summary>
        /// Return a collection of xmlnode tags supported by this section handler
        /// </summary>		
        public ReadOnlyCollection<string> SupportedTags
        {
            get { return m_SupportedTags.AsReadOnly(); }
        }

        /// <summary>
        /// Return a collection of object types supported by this sectionhandler.
        /// </summary>
        public ReadOnlyCollection<Type> SupportedObjectTypes
        {
            get { return m_SupportedObjectTypes.AsReadOnly(); }
        }
        #endregion

        #region Helper methods
        /// <summary>
        /// Check if the specified tag is supported by this sectionhandler.
        /// </summary>		
        public bool IsTagSupported(string tag)
        {
            // Matching is exact and case-sensitive.
            return m_SupportedTags.Contains(tag);
        }

        /// <summary>
        /// Check if an objecttype is supported by this sectionhandler
        /// </summary>		
        public bool IsObjectTypeSupported(Type objectType)
        {
            // Matches the exact runtime type only. Derived types are not treated as supported.
            return m_SupportedObjectTypes.Contains(objectType);
        }

        /// <summary>
        /// Read the specified filename and parse it.
        /// </summary>		
        public List<object> Read(string filename)
        {
            List<object> objs = Read(filename, null);

            return objs;
        }

        /// <summary>
        /// Read the specified filename and parse it.
        /// </summary>		
        public List<object> Read(string filename, SectionReadArgs args)
        {
            List<object> objs = new List<object>();

            if (File.Exists(filename))
            {
                try
                {
                    // Set before parsing, so the handler can resolve paths relative to
                    // CurrentFilenameFolder while reading.
                    m_CurrentFilename = filename;
                    XmlDocument xDoc = new XmlDocument();
                    // With no resolver, external DTDs and entities are not fetched while loading.
                    xDoc.XmlResolver = null;
                    xDoc.Load(filename);
                    object obj = (args != null) ? Read(xDoc.DocumentElement, args) : Read(xDoc.DocumentElement);
                    if (obj != null)
                    {
                        objs.Add(obj);
                    }
                }
                catch (Exception ex)
                {
                    m_Log.Error("Exception caught when reading section handler! " + filename, ex);
                }
            }

            return objs;
        }

        /// <summary>
        /// Write the object to an xmlfile.
        /// </summary>		
        public void Write(object obj, string filename)
        {
            Write(obj, filename, null);
        }

        /// <summary>
        /// Write the object to an xmlfile.
        /// </summary>		
        public void Write(object obj, string filename, SectionWriteArgs args)
        {
            if (obj == null)
            {
                return;
            }

            if (IsObjectTypeSupported(obj.GetType()))
            {
                m_CurrentFilename = filename;

                XmlWriterSettings xmlSett = new XmlWriterSettings();
                xmlSett.Indent = true;
                xmlSett.NewLineOnAttributes = true;
                xmlSett.Encoding = Encoding.UTF8;

                // The whole document is built in memory first, so a Write that throws leaves the
                // old file in place. Deleting and recreating the file is not atomic, though.
                MemoryStream memStream = new MemoryStream();

                XmlWriter writer = XmlWriter.Create(memStream, xmlSett);
                writer.WriteStartDocument();

                if (args != null)
                {
                    Write(obj, writer, args);
                }
                else
                {
                    Write(obj, writer);
                }


                // Flush is required before the copy, otherwise buffered output is missing from the
                // file. The end of the document is never written explicitly, so the subclass's
                // Write must close its own elements.
                writer.Flush();

                if (File.Exists(filename))
                {
                    File.Delete(filename);
                }

                FileStream fileStream = File.Create(filename);
                memStream.WriteTo(fileStream);
                fileStream.Close();
                memStream.Close();
            }
        }
        #endregion

        #region Properties

        /// <summary>
        /// Get a reference to the sectionhandler manager that manages this sectionhandler.
        /// </summary>
        public SectionHandlerManager Manager
        {
            get { return m_Manager; }
            // Set only by SectionHandlerCollection when the handler is added or removed.
            internal set { m_Manager = value; }
        }
        #endregion

        #region Public properties

        /// <summary>
        /// Get the current xml filename that is processed by this sectionhandler.
        /// </summary>
        public string CurrentFilename
        {
            get { return m_CurrentFilename; }
            protected internal set { m_CurrentFilename = value; }
        }

        /// <summary>
        /// Get the folder part of the CurrentFilename property.
        /// </summary>
        public string CurrentFilenameFolder
        {
            get
            {
                // An empty folder is returned when no file has been read or written.
                if (!string.IsNullOrEmpty(m_CurrentFilename))
                {
                    return Path.GetDirectoryName(m_CurrentFilename);
                }

                return string.Empty;
            }
        }
        #endregion
    }
}
