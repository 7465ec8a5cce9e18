/*
 * Keeps one registry of extensions and a second list of those currently active; Activate only
 * accepts registered extensions. LoadExtensions reads a sealed extension list and decides for each
 * entry whether it auto-loads. It then registers each loaded extension, and activates the
 * auto-loading ones after loading their configuration. LoadExtensions also derives the per-user
 * file path that GetAutoLoad reads and SaveExtensions writes, so saving writes nothing until
 * LoadExtensions has set it.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using log4net;
using Cyvovo.Core.Application.Configuration;
using Cyvovo.Core.Configuration;

#endregion Using Directives

namespace Cyvovo.Core.Application
{
    public class ExtensionManager : IService, IConfigurationFileManager
    {
        /// <summary>
        /// Private, so the only instance is the one that Instance creates.
        /// </summary>
        private ExtensionManager()
        {
        }

        public string ConfigurationBaseFolder
        {
            get { return "Extensions"; }
        }

        /// <summary>
        /// A read-only view over the live registry list, so it reflects later Register and
        /// Unregister calls.
        /// </summary>
        public ReadOnlyCollection<ExtensionBase> Extensions
        {
            get { return this.m_Extensions.AsReadOnly(); }
        }

        public void Activate(ExtensionBase extension)
        {
            if (extension == null)
            {
                return;
            }

            // Does nothing for an unregistered extension, for one already active, or for one whose
            // IsAllowedToActivate returns false. Otherwise the extension joins the active list
            // before its own Activate runs.
            if (this.m_Extensions.Contains(extension) && !this.m_ActiveExtensions.Contains(extension) &&
                extension.IsAllowedToActivate())
            {
                this.m_ActiveExtensions.Add(extension);
                extension.Activate();
            }                
        }

        /// <summary>
        /// An unknown class ID yields null, which Activate(ExtensionBase) ignores.
        /// </summary>
        public void Activate(string classID)
        {
            ExtensionBase ext = this.FindByClassID(classID);
            this.Activate(ext);
        }

        /// <summary>
        /// Active extensions are deactivated first, and then both lists are emptied; inactive
        /// registered extensions are dropped without any call on them.
        /// </summary>
        public void Clear()
        {
            foreach(ExtensionBase ext in this.m_ActiveExtensions)
            {
                ext.Deactivate();
            }
            this.m_Extensions.Clear();
            this.m_ActiveExtensions.Clear();
        }

        public void Deactivate(ExtensionBase extension)
        {
            if (extension == null)
            {
                return;
            }

            // Only extensions that are both registered and active are removed and deactivated;
            // anything else is just logged.
            if (this.m_Extensions.Contains(extension) && this.m_ActiveExtensions.Contains(extension))
            {
                this.m_ActiveExtensions.Remove(extension);
                extension.Deactivate();
            }
            else
            {
                m_Log.Debug("Deactivate extension skipped! " + extension.Name);
            }
        }

        public void Deactivate(string classID)
        {
            ExtensionBase ext = this.FindByClassID(classID);
            this.Deactivate(ext);
        }

        /// <summary>
        /// Everything from the first comma on is dropped, so an ID such as "Ns.MyExt, MyAssembly"
        /// matches by "Ns.MyExt". The comparison with each extension's full type name ignores case.
        /// The first match wins, or the result is null when nothing matches.
        /// </summary>
        public ExtensionBase FindByClassID(string classID)
        {
            int idx = classID.IndexOf(',');
            if (idx >= 0)
            {
                classID = classID.Substring(0, idx);
            }

            return this.m_Extensions.FirstOrDefault(ext => String.Compare(ext.GetType().ToString(), classID, true) == 0);
        }

        public void LoadExtensionConfiguration(ExtensionBase extension)
        {
            ExtensionConfigReader config = new ExtensionConfigReader();
            config.LoadExtensionConfiguration(extension);
        }

        /// <summary>
        /// The layout file name comes from the application configuration, using the extension's
        /// ConfigName and ConfigFilename, and is passed directly to ApplicationLayoutReader.
        /// </summary>
        public void LoadExtensionLayout(ExtensionBase extension)
        {
            string layoutFilename =
                ApplicationBase.Instance.Configuration.GetExtensionLayoutFilename(extension.ConfigName, extension.ConfigFilename);
            ApplicationLayoutReader.Load(layoutFilename);
        }

        /// <summary>
        /// Throws FileNotFoundException if the mapped file is missing. Only a .sxml file is parsed.
        /// Any other name is logged and leaves the document empty, so the method returns without
        /// loading anything, although ExtensionUserFileName is already set.
        /// </summary>
        public void LoadExtensions(string fileName)
        {
            fileName = ApplicationConfigReader.GetSealedFileName(fileName);

            if (!System.IO.File.Exists(fileName))
            {
                throw new FileNotFoundException("Extension Manager configuration file not found!", fileName);
            }

            this.ExtensionUserFileName = this.GetExtensionUserFileName(fileName);

            XmlDocument extensionDoc = new XmlDocument();

            if (fileName.EndsWith(".sxml"))
            {
                m_Log.Info("Reading Extensions file '" + fileName + "'");
                SealedFileConfigReader configReader = new SealedFileConfigReader(fileName);
                StreamReader sourceStream = configReader.ReadSourceStream();
                extensionDoc.Load(sourceStream);
            }
            else
            {
                m_Log.WarnFormat("Extension configuration file missing! {0}", fileName);
            }

            if (extensionDoc.DocumentElement == null)
            {
                return;
            }

            int count = extensionDoc.DocumentElement.ChildNodes.OfType<XmlElement>().Count();
            m_Log.DebugFormat("Loading Extensions [{0} extensions from {1}]", count, fileName);

            foreach (XmlElement ext in extensionDoc.DocumentElement.ChildNodes.OfType<XmlElement>())
            {
                // Every entry needs both the Name and the Config attribute; if one is missing,
                // GetNamedItem returns null and reading Value throws.
                string name = ext.Attributes.GetNamedItem("Name").Value;
                string config = ext.Attributes.GetNamedItem("Config").Value;

                bool autoLoad = this.GetAutoLoad(ExtensionUserFileName, name, ext);

                string extFilename = ApplicationBase.Instance.Configuration.GetExtensionFilename(config);
                extFilename = ApplicationConfigReader.GetSealedFileName(extFilename);

                // A name that still ends in .xml after the sealed-name mapping is rejected. If
                // that file exists, the whole load stops with an exception; if it is missing, only
                // this entry is skipped.
                if (extFilename.EndsWith(".xml"))
                {
                    if (File.Exists(extFilename))
                    {
                        string msg = $"Note: .xml extension are not supported any more when reading configuration files. You need to change to .sxml for {extFilename}.";
                        throw new InvalidOperationException(msg);

                    }
                    
                    m_Log.ErrorFormat("Extension {0} NOT loaded. Config file not found!", name);
                    continue;
                }

                // LoadExtension registers the extension even when it may not activate or does not
                // auto-load. Only allowed, auto-loading extensions get their configuration loaded
                // and are then activated, in that order. A registered extension that is not
                // allowed still reaches the error log below.
                ExtensionBase extension = this.LoadExtension(extFilename, autoLoad);

                if (extension != null && extension.IsAllowedToActivate())
                {
                    if (extension.AutoLoad)
                    {
                        this.LoadExtensionConfiguration(extension);
                        this.Activate(extension);
                    }
                }
                else
                {
                    m_Log.Error($"Extension not loaded! Name: '{name}' Filename: '{extFilename}'");
                }
            }
        }

        private string ExtensionUserFileName { get; set; }

        /// <summary>
        /// Loads the user file with includes and checks whether the Name attribute of any element
        /// child equals extensionName, by case-sensitive ordinal comparison. An element without a
        /// Name attribute throws.
        /// </summary>
        private bool FileContainsExtensionName(string file, string extensionName)
        {
            XmlDocument doc = XMLToolkit.LoadDocumentWithInclude(file);

            if (doc.DocumentElement != null)
            {
                return doc.DocumentElement.ChildNodes.Cast<XmlNode>()
                    .Where(ext => ext.NodeType == XmlNodeType.Element)
                    .Select(ext => new { ext, ext.Attributes })
                    .Where(a => a.Attributes != null)
                    .Where(a => a.Attributes != null)
                    .Select(a => a.Attributes.GetNamedItem("Name").Value)
                    .Any(extensionName.Equals);
            }

            return false;
        }

        /// <summary>
        /// Null and already registered extensions are ignored, so registering the same extension
        /// twice leaves one entry.
        /// </summary>
        public void Register(ExtensionBase extension)
        {
            if (extension == null)
            {
                return;
            }

            if (this.m_Extensions.Contains(extension))
            {
                return;
            }

            this.m_Extensions.Add(extension);
        }

        /// <summary>
        /// Writes one Extension element, with only a Name attribute, for each active extension
        /// under an Extensions root. It creates the folder if needed and overwrites the user file.
        /// With no user file name set, the document is built and then discarded.
        /// </summary>
        public void SaveExtensions(IEnumerable<ExtensionBase> exts)
        {
            XmlDocument doc = new XmlDocument();
            XmlElement rootElement = CreateFileHeader(doc);

            foreach (ExtensionBase ext in exts)
            {
                if (!ext.IsActive)
                {
                    continue;
                }

                XmlElement extensionElem = doc.CreateElement("Extension");
                extensionElem.SetAttribute("Name", ext.Name);
                rootElement.AppendChild(extensionElem);
            }

            if (!String.IsNullOrEmpty(this.ExtensionUserFileName))
            {
                string dirName = Path.GetDirectoryName(this.ExtensionUserFileName);
                if (dirName != null && !Directory.Exists(dirName))
                {
                    Directory.CreateDirectory(dirName);
                    m_Log.DebugFormat("Make folder {0}", dirName);
                }

                doc.Save(this.ExtensionUserFileName);
                m_Log.InfoFormat("Saved loaded extensions to '{0}'", this.ExtensionUserFileName);
            }
        }

        /// <summary>
        /// Maps a .sxml name to its .xml form and places it under UserDataPath\Extensions, with
        /// ".User" before the extension; for example "Ext.sxml" gives "Extensions\Ext.User.xml" in
        /// the user data folder. The extension check is case-sensitive, so ".SXML" stays as it is.
        /// </summary>
        public string GetExtensionUserFileName(string fileName)
        {
            FileInfo fileInfo = new FileInfo(fileName);
            if (fileInfo.Extension == ".sxml")
                fileInfo = new FileInfo(Path.ChangeExtension(fileName, ".xml"));

            string extUserFileStr = string.Empty;
            if (fileInfo.Directory != null)
            {
                extUserFileStr = Path.Combine(EnvironmentBase.UserDataPath, ConfigurationBaseFolder, Path.GetFileNameWithoutExtension(fileInfo.Name) + ".User" + fileInfo.Extension);
            }
            return extUserFileStr;
        }

        /// <summary>
        /// Passes the whole registry; SaveExtensions keeps only the active extensions.
        /// </summary>
        public void SaveLoadedExtensions()
        {
            this.SaveExtensions(this.m_Extensions);
        }

        /// <summary>
        /// Only the registry changes: the extension is neither deactivated nor removed from the
        /// active list.
        /// </summary>
        public void Unregister(ExtensionBase extension)
        {
            if (extension == null)
            {
                return;
            }

            if (this.m_Extensions.Contains(extension))
            {
                this.m_Extensions.Remove(extension);
            }
        }

        public void Unregister(string classID)
        {
            ExtensionBase ext = this.FindByClassID(classID);
            this.Unregister(ext);
        }

        internal void DeleteConfigurationFiles(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Returns null for an empty name or when the reader yields no extension. Otherwise the
        /// auto-load flag is stored on the extension before it is registered.
        /// </summary>
        private ExtensionBase LoadExtension(string filename, bool autoLoad)
        {
            if (string.IsNullOrEmpty(filename))
            {
                return null;
            }

            ExtensionConfigReader config = new ExtensionConfigReader();
            ExtensionBase extension = config.LoadExtension(filename);
            if (extension == null)
            {
                return null;
            }

            extension.AutoLoad = autoLoad;
            this.Register(extension);
            return extension;
        }

        internal void UpdateConfigurationFiles(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Hooks this manager's handlers to the configuration's user-data copy and delete events,
        /// and UnregisterFileHandler detaches the same pair. A null configuration is ignored.
        /// </summary>
        public void RegisterFileHandler(ConfigurationBase configuration)
        {
            if (configuration == null)
            {
                return;
            }

            configuration.CopyingFilesToUserData += this.UpdateConfigurationFiles;
            configuration.DeletingUserDataFiles += this.DeleteConfigurationFiles;
        }

        public void UnregisterFileHandler(ConfigurationBase configuration)
        {
            if (configuration == null)
            {
                return;
            }

            configuration.CopyingFilesToUserData -= this.UpdateConfigurationFiles;
            configuration.DeletingUserDataFiles -= this.DeleteConfigurationFiles;
        }

        /// <summary>
        /// Created on first access and reused afterwards.
        /// </summary>
        public static ExtensionManager Instance => m_Manager ?? (m_Manager = new ExtensionManager());

        /// <summary>
        /// DocumentElement is still null here, so InsertBefore appends the declaration. The root
        /// appended next follows it, giving a declaration and then the Extensions element.
        /// </summary>
        private static XmlElement CreateFileHeader(XmlDocument xDoc)
        {
            XmlDeclaration xmldecl = xDoc.CreateXmlDeclaration("1.0", "utf-8", null);
            XmlElement root = xDoc.CreateElement("Extensions");
            xDoc.InsertBefore(xmldecl, xDoc.DocumentElement);
            xDoc.AppendChild(root);
            return root;
        }

        private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private static ExtensionManager m_Manager;
        /// <summary>
        /// Holds extensions passed to Activate and not yet deactivated; m_Extensions below holds
        /// every registered extension.
        /// </summary>
        private readonly List<ExtensionBase> m_ActiveExtensions = new List<ExtensionBase>();
        private readonly List<ExtensionBase> m_Extensions = new List<ExtensionBase>();

        /// <summary>
        /// An existing user file overrides the list completely: the extension auto-loads exactly
        /// when its name appears in that file, so an AutoLoad="true" attribute is ignored. The
        /// attribute is read only when there is no user file.
        /// </summary>
        private bool GetAutoLoad(string extUserFile, string name, XmlNode ext)
        {
            bool autoLoad = false;
            if (File.Exists(extUserFile))
            {
                if (this.FileContainsExtensionName(extUserFile, name))
                {
                    autoLoad = true;
                    m_Log.DebugFormat("Autoload extension '{0}' from user defined {1}", name, extUserFile);
                }
            }
            else
            {
                autoLoad = GetAutoLoadFromXml(ext);
            }

            return autoLoad;
        }

        /// <summary>
        /// A missing attribute gives false. The strings "1" and "0" are mapped first, and
        /// bool.Parse accepts true or false in any case. Anything else, such as "yes", throws
        /// inside the try and becomes false.
        /// </summary>
        private static bool GetAutoLoadFromXml(XmlNode ext)
        {
            if (ext.Attributes == null)
            {
                return false;
            }

            XmlNode autoLoadElement = ext.Attributes.GetNamedItem("AutoLoad");
            if (autoLoadElement == null)
            {
                return false;
            }

            bool autoLoad;
            try
            {
                string autoLoadStr = autoLoadElement.Value;
                autoLoad = bool.Parse(PrepBooleanString(autoLoadStr));
            }
            catch (Exception)
            {
                autoLoad = false;
            }

            return autoLoad;
        }

        /// <summary>
        /// Only the exact strings "0" and "1" are rewritten; every other value passes through
        /// unchanged.
        /// </summary>
        private static string PrepBooleanString(string autoLoad)
        {
            if (autoLoad.Equals("0"))
            {
                autoLoad = "false";
            }
            else if (autoLoad.Equals("1"))
            {
                autoLoad = "true";
            }

            return autoLoad;
        }
    }
}
