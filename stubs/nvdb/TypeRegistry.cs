// Stand-in for the native model engine (nvdb): TypeRegistry, written from what our callers use.

namespace nvdb
{
    using System.Collections.Generic;

    /// <summary>
    /// The native TypeRegistry: the feature catalogue (type registry) of a model. Our wrappers hold it by pointer; it is a handle into the engine's in-memory store.
    /// The engine keeps the installed type registries by id, producer and owner.
    /// </summary>
    public struct TypeRegistry
    {
        /// <summary>Key of the object in <see cref="NativeStore"/>.</summary>
        public int Handle;

        private static readonly object s_Lock = new object();
        private static readonly List<TypeRegistryData> s_Installed = new List<TypeRegistryData>();

        /// <summary>Reads the type registry file and installs it (in place of one with the same id, producer and owner).</summary>
        public static TypeRegistryData Install(string fileName)
        {
            TypeRegistryData registry = TypeRegistryData.Load(fileName);
            lock (s_Lock)
            {
                Uninstall(registry.Id, registry.Producer, registry.Owner);
                s_Installed.Add(registry);
            }
            return registry;
        }

        /// <summary>Reads the type registry file and installs it under <paramref name="owner"/> and <paramref name="producer"/>.</summary>
        public static TypeRegistryData Install(string fileName, string owner, string producer)
        {
            TypeRegistryData registry = TypeRegistryData.Load(fileName);
            registry.Owner = owner;
            registry.Producer = producer;
            lock (s_Lock)
            {
                Uninstall(registry.Id, registry.Producer, registry.Owner);
                s_Installed.Add(registry);
            }
            return registry;
        }

        /// <summary>
        /// Removes an installed type registry; true when none of that id, producer and owner is installed afterwards
        /// (also when none was), as a catalogue that is made again first uninstalls the one before it.
        /// </summary>
        public static bool Uninstall(int id, string producer, string owner)
        {
            lock (s_Lock)
            {
                s_Installed.RemoveAll(r => r.Id == id && r.Producer == producer && r.Owner == owner);
                return !s_Installed.Exists(r => r.Id == id && r.Producer == producer && r.Owner == owner);
            }
        }

        /// <summary>
        /// The installed type registries of <paramref name="producer"/> and <paramref name="owner"/>, by id.
        /// </summary>
        public static List<TypeRegistryData> FindAll(string producer, string owner)
        {
            lock (s_Lock)
            {
                List<TypeRegistryData> found = s_Installed.FindAll(r => r.Producer == producer && r.Owner == owner);
                found.Sort((a, b) => a.Id.CompareTo(b.Id));
                return found;
            }
        }

        /// <summary>
        /// The installed type registry of <paramref name="id"/>, producer and owner, or null. Id 0 finds the latest
        /// (highest id) of that producer and owner.
        /// </summary>
        public static TypeRegistryData Find(int id, string producer, string owner)
        {
            lock (s_Lock)
            {
                TypeRegistryData found = null;
                foreach (TypeRegistryData registry in s_Installed)
                {
                    if (registry.Producer != producer || registry.Owner != owner)
                        continue;
                    if (registry.Id == id)
                        return registry;
                    if (id == 0 && (found == null || registry.Id > found.Id))
                        found = registry;
                }
                return found;
            }
        }
    }
}
