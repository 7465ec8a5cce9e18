/*
 * Keeps a map from alias to a cached resource manager for an assembly loaded by name, and resolves
 * references of the form alias##key into localized strings, images and icon sets. Add fills the
 * map, and AliasList and GetResourceInfo read it back so the entries can be written out again. The
 * lookup methods split the reference on "##" and pick the manager by its first part. Failed
 * lookups are logged and fall back to the input text, null or an empty IconHandler instead of
 * throwing. GetLocalizedString is a static helper that works with any ResourceManager.
 */
using log4net;
using System;
using System.Text;
using System.Drawing;
using System.Xml.Serialization;
using System.Reflection;
using System.Collections.Generic;
using System.Resources;
using System.Threading;
using Cyvovo.Core.Actions;
using Cyvovo.Core.Application;

namespace Cyvovo.Core.Configuration
{
    public class ResourceAssemblyMap
    {
        private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        #region Declare

        /// <summary>
        /// Keyed by alias; entries are only added by Add and are never replaced or removed in this
        /// class.
        /// </summary>
        private readonly Dictionary<string, CachedResourceManager> m_Map = new Dictionary<string, CachedResourceManager>();
        #endregion

        #region Public interfaces
        /// <summary>
        /// Adds an alias to the map
        /// </summary>
        /// <param name="name">IResource class name</param>
        /// <param name="assembly">dll to load</param>
        /// <param name="alias"></param>
        public void Add(string name, string assembly, string alias)
        {
            if (string.IsNullOrEmpty(name)) throw new ArgumentNullException("name");
            if (string.IsNullOrEmpty(assembly)) throw new ArgumentNullException("assembly");
            if (string.IsNullOrEmpty(alias)) throw new ArgumentNullException("alias");

            // A duplicate alias keeps the first registration; the later one is only logged, and
            // its assembly is not loaded.
            if (m_Map.ContainsKey(alias))
            {
                CachedResourceManager manager;
                string fullPath = "Unknown Resource Manager";
                if (m_Map.TryGetValue(alias, out manager))
                {
                    fullPath = manager.ResourceManager.BaseName;
                }
                m_Log.Warn("Alias '" + alias + "' already exist. Check '" + fullPath + "'. [" + assembly + "]");
                return;
            }

            // If Assembly.Load or the manager constructor throws, the error is logged and the
            // alias stays unregistered, so later lookups for it fall back and warn.
            try
            {
                // Load assembly
                var asm = Assembly.Load(assembly);

                CachedResourceManager manager = new CachedResourceManager(name, asm, assembly);

                // Add to the map
                m_Map.Add(alias, manager);
            }
            catch (Exception ex)
            {
                m_Log.Error("Failed to load assembly " + assembly, ex);
            }
        }

        public string[] AliasList()
        {
            // Copies the keys in the dictionary's enumeration order; the returned array is a
            // snapshot that later Add calls don't change.
            string[] data = new string[m_Map.Keys.Count];

            Dictionary<string, CachedResourceManager>.Enumerator enumer = m_Map.GetEnumerator();

            int i = 0;

            while (enumer.MoveNext())
            {
                data[i] = enumer.Current.Key;
                i++;
            }

            return data;
        }

        public void GetResourceInfo(string alias, out string name, out string assemblyName)
        {
            // The indexer throws KeyNotFoundException for an alias that was never added, so
            // callers should pass names taken from AliasList.
            assemblyName = m_Map[alias].AssemblyName;
            name = m_Map[alias].ResourceManager.BaseName;

        }

        public string TranslateString(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return string.Empty;
            }

            // Remove the prefix
            string[] sep = new string[] { "##" };
            // RemoveEmptyEntries drops empty parts: "Core##Title" gives ["Core", "Title"], but
            // "##Title" gives only ["Title"] and "a##b##c" gives three parts, and both of those
            // fall through to return the text unchanged.
            string[] strs = text.Split(sep, StringSplitOptions.RemoveEmptyEntries);

            // When the debug flag is on, the raw reference is returned so the resource key shows
            // in the UI; a null application or settings object counts as off.
            if (ApplicationBase.Instance?.DebugSettings?.ShowResourceKey == true)
            {
                m_Log.Debug($"SkipStringTranslation on input string {text}");
                return text;
            }

            if (strs.Length == 2)
            {
                string alias = strs[0];
                string key = strs[1];
                CachedResourceManager manager;
                if (this != null && m_Map.TryGetValue(alias, out manager))
                {
                    // ok, manager found
                    return manager.TranslateString(key);
                }
                else
                {
                    m_Log.Warn("Failed to get localized string from '" + key + "' [" + text + "]");
                }
            }
            // Any reference that isn't exactly two parts, or whose alias is unknown, comes back as
            // the original text.
            return text;
        }

        public static string GetLocalizedString(string name, ResourceManager rm)
        {
            if (name == null)
            {
                throw new ArgumentNullException("name");
            }

            if (rm == null)
            {
                throw new ArgumentNullException("rm");
            }

            string s = null;

            try
            {
                // Looks the name up in the current UI culture; a thrown exception is logged and
                // then treated like a missing entry.
                s = rm.GetString(name, Thread.CurrentThread.CurrentUICulture);
            }
            catch (Exception iex)
            {
                m_Log.Warn("Exception while loading resource '" + name + "' in " + rm.BaseName + ".", iex);
            }

            if (s == null)
            {
                // A missing entry yields the key with a trailing star, e.g. "Title" becomes
                // "Title*", so untranslated text stands out instead of being blank.
                s = name + "*";
                m_Log.Warn("Localization failed! '" + name + "' in " + rm.BaseName);
            }

            return s;
        }

        public IconHandler LoadIcons(string resourceReference)
        {
            if (resourceReference == null)
            {
                throw new ArgumentNullException("resourceReference");
            }


            // remove the prefix
            string[] sep = new string[] { "##" };
            string[] strs = resourceReference.Split(sep, StringSplitOptions.RemoveEmptyEntries);

            // Only an exact alias##name pair is resolved; any other shape returns an empty
            // IconHandler.
            if (strs.Length == 2)
            {
                byte[] svgIcon = null;
                byte[] svgDisabledIcon = null;

                string alias = strs[0];
                string resName = strs[1];

                CachedResourceManager manager;
                if (this != null && m_Map.TryGetValue(alias, out manager))
                {
                    // ok, assembly manager found
                    List<Image> icons = new List<Image>(4);
                    bool foundone = false;

                    // Walks each IconSize from Px16 through Px64 and collects one image per size
                    // for bitmap resources, or one rendered bitmap per size for SVG resources.
                    for (IconSize sz = IconSize.Px16; sz <= IconSize.Px64; sz++)
                    {
                        string id = "";

                        if (IsSvg(resName))
                            id = resName; // only pick the default image with no size prefix
                        else
                            id = resName + Cyvovo.Core.Actions.IconHandler.GetSizePostfix(sz);

                        // A hit at any size sets foundone, which only controls the warning below;
                        // for SVG names every pass reads the same unsized resource.
                        var objectSize = manager.ResourceManager.GetObject(id);

                        if (objectSize != null)
                            foundone = true;

                        if (IsSvg(resName))
                        {
                            try
                            {
                                // The SVG bytes are rendered to a bitmap at this pass's pixel
                                // size, so one SVG resource yields a set of sized images; a
                                // failure is logged and leaves that size out of the list.
                                svgIcon = manager.ResourceManager.GetObject(resName) as byte[];
                                if (svgIcon != null)
                                {
                                    var converter = Cyvovo.Core.UI.Utils.BaseSvgImageHelper.Create();
                                    var size = Cyvovo.Core.Actions.IconHandler.GetIconSize(sz);
                                    var objectSvgToSize = converter.ConvertSvgToBitmap_FromResource(resName, svgIcon, size.Width, size.Height);
                                    icons.Add(objectSvgToSize);
                                }
                            }
                            catch (Exception ex)
                            {
                                m_Log.Error($"Failed to get svgicon from '{resName}' [{resourceReference}], {ex.Message}");
                            }

                            // The disabled variant name replaces the trailing _svg with
                            // _inactive_svg, e.g. "save_svg" becomes "save_inactive_svg"; its
                            // bytes are kept for the handler below.
                            var disabledResFilename = MakeDisabledResName(resName);
                            // also look for disabled svg
                            try
                            {
                                svgDisabledIcon = manager.ResourceManager.GetObject(disabledResFilename) as byte[];
                                if (svgDisabledIcon != null)
                                {
                                    var converter = Cyvovo.Core.UI.Utils.BaseSvgImageHelper.Create();
                                    var size = Cyvovo.Core.Actions.IconHandler.GetIconSize(sz);
                                    var objectSvgToSize = converter.ConvertSvgToBitmap_FromResource(disabledResFilename, svgDisabledIcon, size.Width, size.Height);
                                }
                            }
                            catch (Exception)
                            {
                            }
                        }
                        else
                        {
                            // For bitmaps, a missing size adds a null entry, so the list keeps one
                            // slot per size in IconSize order.
                            icons.Add(objectSize as Image);
                        }
                    }

                    if (!foundone)
                    {
                        m_Log.WarnFormat("No images found for resource {0} ({1})", resourceReference, manager.ResourceManager.BaseName);
                    }
                    // The handler gets the collected list even when nothing was found; in that
                    // case the warning above is the only signal.
                    var handler = new IconHandler(icons);
                    handler.iconName = resName;

                    if (IsSvg(resName))
                    {
                        handler.SvgIcon = svgIcon;
                        // The disabled SVG is attached only when it holds data and is not the same
                        // array as the normal icon.
                        if (svgDisabledIcon != null && svgDisabledIcon.Length > 0 && svgDisabledIcon != svgIcon)
                            handler.SvgDisabledIcon = svgDisabledIcon;
                    }

                    return handler;
                }
                else
                {
                    m_Log.Warn($"Failed to get icon from '{resName}' [{resourceReference}]");
                }
            }

            // return an empty icon handler
            return new IconHandler();
        }

        private string MakeDisabledResName(string resName)
        {
            // Finds the last "_svg" without regard to case; an index of 0 (the name starts with
            // it) or no match returns the name unchanged.
            var i = resName.ToLower().LastIndexOf("_svg");
            if (i > 0)
            {
                var result = resName.Substring(0, i) + "_inactive_svg";
                return result;
            }
            return resName;
        }

        private bool IsSvg(string resName)
        {
            // Names shorter than five characters are never SVG, so "_svg" alone is rejected while
            // "a_svg" is accepted; the suffix test ignores case.
            if (resName.Length < 5)
                return false;

            if (resName.Substring(resName.Length - 4, 4).ToLower() == "_svg")
                return true;
            return false;
        }

        /// <summary>
        /// Returns the Image for the resource specified by resourceReference.
        /// </summary>
        /// <param name="resourceReference">format: ClassName##image_name</param>
        /// <returns></returns>
        public Image LoadImage(string resourceReference)
        {
            if (resourceReference == null)
            {
                throw new ArgumentNullException("resourceReference");
            }

            // remove the prefix
            string[] sep = new string[] { "##" };
            string[] strs = resourceReference.Split(sep, StringSplitOptions.RemoveEmptyEntries);

            // Unlike the string and icon lookups, this accepts more than two parts and uses only
            // the first two, e.g. "Core##logo##x" loads "logo" from the Core alias.
            if (strs.Length < 2)
            {
                return null;
            }

            CachedResourceManager manager = null;
            string alias = strs[0];
            string key = strs[1];

            if (this != null && m_Map.TryGetValue(alias, out manager))
            {
                // ok, assembly found
                return manager.ResourceManager.GetObject(key) as Image;
            }
            else
            {
                m_Log.Warn($"Failed to get image from '{key}' [{resourceReference}]");
            }
            return null;
        }
        #endregion
    }
}
