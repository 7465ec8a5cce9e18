/*
 * Holds the culture that is used to find localized UI resources, and a loader that reads resource
 * sets for that culture. The single instance is created on first access through Instance. Its
 * constructor takes the culture from the application's Culture setting. LoadResource creates the
 * nested ResourceLoader on its first call and then asks it to read a file-based resource set from
 * a subfolder named after the culture. The loader is a dictionary keyed by ItemID. For each
 * resource entry it looks for an item whose id matches the resource key minus a field suffix
 * (text, tooltip, imagesmall, imagelarge).
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Drawing;
using Cyvovo.Core.UI.Resources;

namespace Cyvovo.Core.UI
{
    /// <summary>
    /// A class managing localization resources for framework objects.
    /// 
    /// It loads resources from the file system according to the application culture.
    /// </summary>
    public class ResourceManager
    {
        #region Member variables
        /// <summary>
        /// Backing field for Instance; it stays null until Instance is first read.
        /// </summary>
        static ResourceManager mManager;

        CultureInfo m_cultureInfo;

        /// <summary>
        /// Starts empty; SupportedCultures returns its values in the dictionary's key order.
        /// </summary>
        SortedDictionary<CultureInfo, CultureInfo> m_supportedCultures;
        #endregion

        #region Properties
        /// <summary>
        /// Singleton instance
        /// </summary>
        public static ResourceManager Instance
        {
            // The instance is created on the first read and that same object is returned on every
            // later read.
            get
            {
                if (mManager == null)
                {
                    mManager = new ResourceManager();
                }
                return mManager;
            }
        }
        #endregion

        #region Construction and destruction
        /// <summary>
        /// Create a localization resource manager.
        /// 
        /// Calling this constructor will initialize the culture setting.
        /// </summary>
        private ResourceManager()
        {
            // Invariant is only the starting value, because Init right after this replaces it with
            // the application culture.
            CultureInfo unspecificatedCulture = CultureInfo.InvariantCulture;
            m_cultureInfo = unspecificatedCulture;
            m_supportedCultures = new SortedDictionary<CultureInfo, CultureInfo>();

            Init();
        }

        private void Init()
        {
            RereadCulture();
        }
        #endregion

        /// <summary>
        /// Creates the loader on first use, so ApplyResources must not be called before this method
        /// has run once.
        /// </summary>
        public void LoadResource(string basename)
        {
            if (m_currentLoader == null)
            {
                m_currentLoader = new ResourceLoader();
            }

            // Compares against the InvariantCulture instance; when the culture is invariant, no
            // file is read at all.
            if ( m_cultureInfo != CultureInfo.InvariantCulture )
			{
                // For example, basename "Data\Main" with culture de-DE gives the resource name
                // "Main.UIObjects" and the directory "<full path of Data>\de-DE".
                FileInfo info = new FileInfo(String.Format("{0}.UIObjects", basename));
                DirectoryInfo directory = new DirectoryInfo(String.Format("{0}\\{1}", info.Directory.ToString(), m_cultureInfo.ToString()));
                m_currentLoader.Load(info.Name, directory.ToString(), m_cultureInfo);
			}
        }
        #region Private methods/properties
        /// <summary>
        /// Maps item ids to UI items and reads resource entries against them; the default text,
        /// tooltip and images are kept so the loader has fallback values.
        /// </summary>
        class ResourceLoader : SortedDictionary<ItemID, UiItem>
        {
            string m_defaultText;
            string m_defaultTooltip;
            Image m_defaultImageSmall;
            Image m_defaultImageLarge;
            CultureInfo m_cultureInfo;

            public ResourceLoader()
            {
                m_defaultText = DefaultResources.DefaultText;
                m_defaultTooltip = DefaultResources.DefaultTooltip;
                Icon icon = DefaultResources.DefaultImageSmall;
                // The default icons are converted to bitmaps once here, so the stored values are
                // Image objects.
                m_defaultImageSmall = icon.ToBitmap();
                Icon icon2 = DefaultResources.DefaultImageLarge;
                m_defaultImageLarge = icon2.ToBitmap();

                // Stays invariant until Load(Assembly, CultureInfo) records the culture that was
                // asked for.
                m_cultureInfo = CultureInfo.InvariantCulture;
            }

            /// <summary>
            /// Returns false if any exception occurs while the resource set is created or read;
            /// otherwise it returns true, even when no matching entries were found.
            /// </summary>
            public bool Load(string basename, string directory, CultureInfo culture)
            {
                try
                {
                    // A file-based manager looks for .resources files whose names start with
                    // basename inside the given directory, instead of reading resources embedded
                    // in an assembly.
                    System.Resources.ResourceManager rm = System.Resources.ResourceManager.CreateFileBasedResourceManager(basename, directory, null);
                    if (rm != null)
                    {
                        // The two true arguments create the set if it is not cached yet and fall
                        // back to parent cultures, for example from de-DE to de.
                        ResourceSet rs = rm.GetResourceSet(culture, true, true);
                        this.Load(rs);
                    }
                }
                catch (Exception)
                {
                    return false;
                }

                return true;
            }

            /// <summary>
            /// Unlike the file-based overload, this one throws, with
            /// MissingManifestResourceException, when the assembly has no matching resource.
            /// </summary>
            public void Load(Assembly assembly, CultureInfo culture)
            {
                m_cultureInfo = culture;
                string resourceName = "";
                string[] names = assembly.GetManifestResourceNames();

                /* Find resource whose name contains '.uiobjects'. */
                foreach (string name in names)
                {
                    // The match ignores case, and if several names match, the last one in the list
                    // is used.
                    if (name.ToLower().Contains(".uiobjects"))
                    {
                        resourceName = name;
                    }
                }

                if (resourceName.Length == 0)
                {
                    throw new MissingManifestResourceException(
                        string.Format("No Cyvovo.Core.UI.uiobject resources available in file \"{0}\"", assembly.FullName));
                }

                /* Extract basename. */
                resourceName = resourceName.Substring(0, resourceName.Length - ".resources".Length);

                /* Create resourcemanager */
                System.Resources.ResourceManager rm =
                    new System.Resources.ResourceManager(resourceName, assembly);

                /* Create resourceset and load values */
                ResourceSet rs = rm.GetResourceSet(culture, true, true);                
                // Shares the entry matching in Load(ResourceSet) with the file-based overload.
                this.Load(rs);
            }

            /// <summary>
            /// Inject a set of UiObject parameters into the loaded objects
            /// </summary>
            /// <param name="resources">Resource set containing the new object values</param>
            public void Load(ResourceSet resources)
            {
                // A null set is ignored. A non-null set is closed after all its entries have been
                // walked.
                if (resources != null)
                {
                    IDictionaryEnumerator resourceEnumerator = resources.GetEnumerator();
                    UiItem uiObject = null;
                    while (resourceEnumerator.MoveNext())
                    {
                        // The fields are tried in a fixed order: text, tooltip, imagesmall,
                        // imagelarge. A later field is only checked when the earlier ones found no
                        // item for this entry.
                        if ((uiObject = FindUiObjectFromResource(resourceEnumerator, "text", typeof(string))) == null)
                        {
                            if ((uiObject = FindUiObjectFromResource(resourceEnumerator, "tooltip", typeof(string))) == null)
                            {
                                if ((uiObject = FindUiObjectFromResource(resourceEnumerator, "imagesmall", typeof(Image))) == null)
                                {
                                    uiObject = FindUiObjectFromResource(resourceEnumerator, "imagelarge", typeof(Image));
                                }
                            }
                        }
                    }

                    resources.Close();
                }
            }

            /// <summary>
            /// Returns the dictionary item for this entry only when the key ends in fieldname and
            /// the value's type, or its direct base type, is resourceType; otherwise it returns
            /// null.
            /// </summary>
            private UiItem FindUiObjectFromResource(IDictionaryEnumerator resourceEnumerator, string fieldname, Type resourceType)
            {
                UiItem uiObject = null;

                /* Fetch the resource string as lower-case */
                string resourceString = resourceEnumerator.Key.ToString().ToLower();
                // A key shorter than the field name cannot end with it, and the Substring below
                // would fail on a negative length.
                if (resourceString.Length < fieldname.Length)
                {
                    return null;
                }

                /* Split the resource string into its ID and Field parts. */
                string idString = resourceString.Substring(0, resourceString.Length - fieldname.Length);
                // For example, the key "SaveButtonText" with field "text" is lowercased to
                // "savebuttontext" and splits into the id "savebutton" and the field "text".
                string resourcefield = resourceString.Substring(idString.Length);

                /* Prepare 'fieldname' for comparison. */
                fieldname = fieldname.ToLower();

                /* If matching... */
                if ((resourcefield == fieldname) && (resourceEnumerator.Value != null))
                {
                    /* ... and a UI object with same ID exists ... */
                    if ((resourceEnumerator.Value.GetType() == resourceType) || resourceEnumerator.Value.GetType().BaseType == resourceType)
                    {
                        // The id part is the lowercased prefix, so the lookup only hits items
                        // whose ItemID equals that lowercased string.
                        ItemID itemId = new ItemID(idString);
                        if (this.ContainsKey(itemId))
                        {
                            /* Extract it. */
                            uiObject = this[itemId];
                        }
                    }
                }

                return uiObject;
            }

            /// <summary>
            /// A null list is ignored; otherwise each item is passed to the single-item overload in
            /// list order.
            /// </summary>
            internal void ApplyResources( List<UiItem> uiObjects )
            {
                if ( uiObjects == null )
                {
                    return;
                }

                foreach ( UiItem uiObject in uiObjects )
                {
                    ApplyResources( uiObject );
                }
            }

            internal bool ApplyResources(UiItem uiObject)
            {
                return false;
            }

            public CultureInfo Culture
            {
                get
                {
                    return m_cultureInfo;
                }
            }

            internal void VerifyValues( UiItem item )
            {
            }
        }
        /// <summary>
        /// Set only by LoadResource.
        /// </summary>
        ResourceLoader m_currentLoader;

        #endregion

        #region Public methods/properties
        /// <summary>
        /// Requires LoadResource to have run first, because m_currentLoader is null until then.
        /// </summary>
        internal void ApplyResources(UiItem uiObject)
        {
            m_currentLoader.ApplyResources(uiObject);
        }

        public bool GetResources(string id, out string text, out string tooltip, out Image imageSmall, out Image imageLarge)
        {
            text = null;
            tooltip = null;
            imageSmall = null;
            imageLarge = null;

            return false;
        }

        public CultureInfo Culture
        {
            get 
            {
                return m_cultureInfo;
            }
        }

        /// <summary>
        /// Must be called again after the application culture changes, because the value is copied
        /// rather than read on each use.
        /// </summary>
        public void RereadCulture()
        {
            m_cultureInfo = Core.UI.Culture.Instance.ApplicationCulture;
        }

        /// <summary>
        /// Returns a new list on each read, so changes to it do not affect m_supportedCultures.
        /// </summary>
        private List<CultureInfo> SupportedCultures
        {
            get
            {
                /* Build list of Supported cultures */
                List<CultureInfo> subset = new List<CultureInfo>();
                foreach (KeyValuePair<CultureInfo,CultureInfo> keyValuePair in m_supportedCultures)
                {
                    subset.Add(keyValuePair.Value);
                }
                return subset;
            }
        }
        #endregion
    }
}
