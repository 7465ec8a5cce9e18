using System;
using System.Collections.Generic;
using System.Xml;
using Cyvovo.Core.Configuration;

namespace Cyvovo.Core.Model
{
    /// <summary>
    /// The rule tree theme files read while reading rule trees, by their alias, so a theme used
    /// by several nodes is read once.
    /// </summary>
    public class ThemeCache
    {
        private readonly Dictionary<string, ThemeCacheItem> m_Items = new Dictionary<string, ThemeCacheItem>(StringComparer.OrdinalIgnoreCase);

        /// <summary>Gets the theme of an alias, reading it the first time it is asked for.</summary>
        /// <param name="fileAlias">The alias of the theme file.</param>
        /// <param name="readTheme">Reads the theme of an alias.</param>
        public ThemeCacheItem GetThemeItem(string fileAlias, Func<string, ThemeCacheItem> readTheme)
        {
            ThemeCacheItem item;
            lock (m_Items)
            {
                if (m_Items.TryGetValue(fileAlias, out item))
                    return item;
            }

            item = readTheme(fileAlias);
            lock (m_Items)
                m_Items[fileAlias] = item;
            return item;
        }

        /// <summary>
        /// A theme file as read: its root element, whose nodes are the children of the theme
        /// node, and the resources its texts are translated with.
        /// </summary>
        public class ThemeCacheItem
        {
            /// <summary>Initializes an empty item, for an alias whose file was not found.</summary>
            /// <param name="fileAlias">The alias.</param>
            public ThemeCacheItem(string fileAlias) : this(fileAlias, null, null)
            {
            }

            /// <summary>Initializes a new instance of the <see cref="ThemeCacheItem"/> class.</summary>
            /// <param name="fileAlias">The alias.</param>
            /// <param name="childrenElement">The root element of the theme file.</param>
            /// <param name="resourceAssemblyMap">The resources of the theme file.</param>
            public ThemeCacheItem(string fileAlias, XmlElement childrenElement, ResourceAssemblyMap resourceAssemblyMap)
            {
                FileAlias = fileAlias;
                ChildrenElement = childrenElement;
                ResourceAssemblyMap = resourceAssemblyMap;
            }

            /// <summary>Gets the alias of the theme file.</summary>
            public string FileAlias { get; private set; }

            /// <summary>Gets the element whose nodes are the children of the theme node.</summary>
            public XmlElement ChildrenElement { get; private set; }

            /// <summary>Gets the resources the theme's texts are translated with.</summary>
            public ResourceAssemblyMap ResourceAssemblyMap { get; private set; }

            /// <summary>Gets whether no theme file was read for the alias.</summary>
            public bool IsEmpty
            {
                get { return ChildrenElement == null; }
            }
        }
    }
}
