using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Xml;
using log4net;

namespace Cyvovo.Novapoint.Core.IO
{
    /// <summary>
    /// The volume definition files (*.VolumeDefinition) a tool can choose from: where each was found
    /// and what its head tells of it (descriptions, tool group, id).
    /// </summary>
    public static class VolumeDefinitionFileUtil
    {
        private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>The ending of a volume definition file.</summary>
        public const string FileExtension = ".VolumeDefinition";

        /// <summary>Where a definition file comes from.</summary>
        public enum VolumeDefinitionFileType
        {
            ProjectFolder,
            Custom,
            /// <summary>The program's default configuration.</summary>
            Default,
            /// <summary>The configuration in use.</summary>
            Current,
            /// <summary>The user's own folder.</summary>
            UserDefined
        }

        /// <summary>A definition file: its path, descriptions, id and origin.</summary>
        public class VolumeDefinitionFileInfo
        {
            public string FilePath { get; set; }
            public string ShortDescription { get; set; }
            public string LongDescription { get; set; }
            public long FileID { get; set; }
            public VolumeDefinitionFileType FileType { get; set; }
        }

        /// <summary>The definition files found, by tool group (Road, Railway, WS or another).</summary>
        public class VolumeDefinitionFiles
        {
            public VolumeDefinitionFiles()
            {
                VolumeDefinitionInfos = new Dictionary<string, List<VolumeDefinitionFileInfo>>();
            }

            public Dictionary<string, List<VolumeDefinitionFileInfo>> VolumeDefinitionInfos { get; private set; }
        }

        /// <summary>Finds the definition files of folders.</summary>
        public static class VolumeDefinitionFileScanner
        {
            /// <summary>
            /// The definition files of the program's default configuration, of the configuration in use
            /// and of the user's folder.
            /// </summary>
            public static VolumeDefinitionFiles ScanVolumeDefinitionFiles()
            {
                return ScanVolumeDefinitionFiles(new Dictionary<string, VolumeDefinitionFileType>());
            }

            /// <summary>
            /// Reads the head of every definition file in the folders and in those of the program's
            /// default configuration, of the configuration in use and of the user (a missing folder is
            /// skipped, a file that is no definition file too). A file without a number for its id gets
            /// the next free one after the numbered files of its group.
            /// </summary>
            public static VolumeDefinitionFiles ScanVolumeDefinitionFiles(Dictionary<string, VolumeDefinitionFileType> folders)
            {
                folders = new Dictionary<string, VolumeDefinitionFileType>(folders);
                foreach (var standard in new[] { new KeyValuePair<string, VolumeDefinitionFileType>(NovapointConfiguration.DefaultConfigFolder, VolumeDefinitionFileType.Default),
                    new KeyValuePair<string, VolumeDefinitionFileType>(NovapointConfiguration.CurrentConfigFolder, VolumeDefinitionFileType.Current),
                    new KeyValuePair<string, VolumeDefinitionFileType>(NovapointConfiguration.GetUserVdfFolder(), VolumeDefinitionFileType.UserDefined) })
                {
                    if (!folders.ContainsKey(standard.Key))
                        folders[standard.Key] = standard.Value;
                }
                var result = new VolumeDefinitionFiles();
                var unnumbered = new List<KeyValuePair<string, VolumeDefinitionFileInfo>>();
                foreach (KeyValuePair<string, VolumeDefinitionFileType> folder in folders)
                {
                    if (!Directory.Exists(folder.Key))
                        continue;
                    foreach (string file in Directory.GetFiles(folder.Key, "*" + FileExtension))
                    {
                        XmlElement head;
                        try
                        {
                            var document = new XmlDocument();
                            document.Load(file);
                            head = document.DocumentElement;
                        }
                        catch (XmlException ex)
                        {
                            m_Log.Warn("Skipped the volume definition file " + file, ex);
                            continue;
                        }
                        if (head == null || head.Name != "VolumeDefinitionFile")
                            continue;

                        var info = new VolumeDefinitionFileInfo
                        {
                            FilePath = file,
                            ShortDescription = head.HasAttribute("ShortDescription") ? head.GetAttribute("ShortDescription") : Path.GetFileNameWithoutExtension(file),
                            LongDescription = head.GetAttribute("LongDescription"),
                            FileType = folder.Value
                        };
                        string group = head.GetAttribute("Group");
                        List<VolumeDefinitionFileInfo> infos;
                        if (!result.VolumeDefinitionInfos.TryGetValue(group, out infos))
                            result.VolumeDefinitionInfos[group] = infos = new List<VolumeDefinitionFileInfo>();
                        infos.Add(info);
                        long id;
                        if (Int64.TryParse(head.GetAttribute("FileID"), NumberStyles.Integer, CultureInfo.InvariantCulture, out id))
                            info.FileID = id;
                        else
                            unnumbered.Add(new KeyValuePair<string, VolumeDefinitionFileInfo>(group, info));
                    }
                }
                foreach (KeyValuePair<string, VolumeDefinitionFileInfo> entry in unnumbered)
                {
                    long last = 0;
                    foreach (VolumeDefinitionFileInfo info in result.VolumeDefinitionInfos[entry.Key])
                        last = Math.Max(last, info.FileID);
                    entry.Value.FileID = last + 1;
                }
                return result;
            }
        }
    }
}
