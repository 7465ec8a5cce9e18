using System;
using System.IO;
using System.Xml;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Beldalio.Core {

    /// <summary>
    /// The rest of QuadriModelFactory: the engine started with the owner, producer and current type registry new
    /// models are made with, and the type registries (feature catalogues) of the program's catalogue folders
    /// installed.
    /// </summary>
    public partial class QuadriModelFactory {

        /// <summary>
        /// Starts the engine: new projects take <paramref name="owner"/>, <paramref name="producer"/> and
        /// <paramref name="currentTypeRegistryId"/>, and every type registry file in <paramref name="catalogsFolders"/>
        /// (folders separated by ';') is installed. The engine keeps its registries in memory and their texts in
        /// one language, so the cache folder and the cultures change nothing.
        /// </summary>
        public static void InitNVDB(string owner, string producer, int currentTypeRegistryId, string catalogsFolders, string cacheFolder, string cultureName, string cultureFallbackNames) {
            QuadriProjectCreateArgs.DefaultOwner = owner;
            QuadriProjectCreateArgs.DefaultProducer = producer;
            QuadriProjectCreateArgs.DefaultTypeRegistryId = currentTypeRegistryId;

            foreach (string folder in (catalogsFolders ?? string.Empty).Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries)) {
                if (!Directory.Exists(folder)) {
                    continue;
                }
                foreach (string fileName in Directory.GetFiles(folder, "*.xml")) {
                    if (IsTypeRegistryFile(fileName)) {
                        nvdb.TypeRegistryData registry = nvdb.TypeRegistry.Install(fileName);
                        m_Log.InfoFormat("Type registry {0} '{1}' installed [{2}/{3}]", registry.Id, registry.Name, registry.Owner, registry.Producer);
                    }
                }
            }
        }

        public static void InitNVDB(string owner, string producer, int currentTypeRegistryId, string language, string catalogsFolders, bool isVersionChanged) {
            InitNVDB(owner, producer, currentTypeRegistryId, catalogsFolders, string.Empty, language, string.Empty);
        }

        private static bool IsTypeRegistryFile(string fileName) {
            using (XmlReader reader = XmlReader.Create(fileName)) {
                return reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == "TypeRegistry";
            }
        }
    }
}
