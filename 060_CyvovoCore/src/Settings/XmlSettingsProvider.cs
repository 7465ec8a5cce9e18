/*
 * Stores .NET application settings in a shared SettingsXmlStorage singleton rather than the
 * default configuration files. Each settings class is filed under a category taken from its
 * CategoryAttribute, or "Main" if it has none. Reads and writes go to the current storage, and
 * every write is saved straight away. GetPreviousVersion and Upgrade read from a previous-version
 * store when one exists, and Upgrade copies the values it reads into current storage. Reset only
 * logs a message.
 */
namespace Cyvovo.Core.Settings
{
    using System;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Configuration;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Windows.Forms;
    using log4net;

    public class XmlSettingsProvider : SettingsProvider, IApplicationSettingsProvider
    {
        private static readonly ILog m_Log = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Gets or sets the name of the currently running application.
        /// </summary>
        /// <returns>A <see cref="T:System.String" /> that contains the application's short name.</returns>
        public override string ApplicationName
        {
            // The name comes from the executable's file name, so "C:\apps\Tool.exe" yields "Tool";
            // the setter discards whatever is assigned.
            get { return Path.GetFileNameWithoutExtension(Application.ExecutablePath); }
            set { }
        }
                                                                

        public override SettingsPropertyValueCollection GetPropertyValues(SettingsContext context, SettingsPropertyCollection settingsCollection)
        {
            // If the context has no "SettingsClassType" entry, or it is not a Type, the cast gives
            // null and the category falls back to "Main".
            string categoryName = GetCategoryAttribute(context["SettingsClassType"] as Type);
            return SettingsXmlStorage.Instance().GetPropertyValues(settingsCollection, categoryName);
        }

        public override void Initialize(string name, NameValueCollection col)
        {
            // The base class is initialized with the executable-derived name instead of the name
            // the configuration system passes in.
            base.Initialize(ApplicationName, col);
        }

        public override void SetPropertyValues(SettingsContext context, SettingsPropertyValueCollection settingsCollection)
        {
            string categoryName = GetCategoryAttribute(context["SettingsClassType"] as Type);
            SettingsXmlStorage.Instance().SetPropertyValues(settingsCollection, categoryName);
            // Every call persists the whole storage, so there is no separate flush step.
            SettingsXmlStorage.Instance().Save();
        }

        public static void ReLoad()
        {
            m_Log.Debug("in ReLoad");
            SettingsXmlStorage.Instance().ReLoad();
            var dummy = SettingsXmlStorage.Instance(); //Must have some access for a new load.
        }

        private static string GetCategoryAttribute(MemberInfo type)
        {
            // This is the category used when no type or CategoryAttribute is available.
            const String category = "Main";
            if (type != null)
            {
                var attrs = Attribute.GetCustomAttributes(type);
                // Only the first CategoryAttribute found is used, because the loop returns on its
                // first pass.
                foreach (var catAttr in attrs.OfType<CategoryAttribute>())
                {
                    return catAttr.Category;
                }
            }
            return category;
        }

        #region IApplicationSettingsProvider Members

        public SettingsPropertyValue GetPreviousVersion(SettingsContext context, SettingsProperty property)
        {
            SettingsXmlStorage previousStore = SettingsXmlStorage.GetStorageForPreviousVersion();
            if (previousStore == null)
            {
                m_Log.Debug("GetPreviousVersion: No previous version settings found.");
                // When there is no previous-version store, callers get a value for the property
                // with a null PropertyValue rather than null itself.
                return new SettingsPropertyValue(property) { PropertyValue = null };
            }
            var spc = new SettingsPropertyCollection { property };
            string categoryName = GetCategoryAttribute(context["SettingsClassType"] as Type);
            m_Log.Debug("GetPreviousVersion: [owner: " + categoryName + ", property: " + property.Name + "]");
            SettingsPropertyValueCollection values = previousStore.GetPropertyValues(spc, categoryName);
            // The indexer looks the value up by property name in the collection the previous store
            // returned.
            return values[property.Name];
        }

        public void Reset(SettingsContext context)
        {
            m_Log.Debug("Reset: No implementation");
        }

        public void Upgrade(SettingsContext context, SettingsPropertyCollection properties)
        {
            SettingsXmlStorage previousStore = SettingsXmlStorage.GetStorageForPreviousVersion();
            if (previousStore == null)
            {
                m_Log.Debug("Upgrade: No previous version settings found.");
                return;
            }
            var props = new SettingsPropertyCollection();
            foreach (SettingsProperty setting in properties)
            {
                // Properties marked with NoSettingsVersionUpgradeAttribute are left out of the
                // filtered set.
                if (!(setting.Attributes[typeof(NoSettingsVersionUpgradeAttribute)] is NoSettingsVersionUpgradeAttribute))
                {
                    props.Add(setting);
                }
            }
            string categoryName = GetCategoryAttribute(context["SettingsClassType"] as Type);
            // If every property carries that attribute, Upgrade returns without reading or writing
            // anything.
            if (props.Count == 0)
            {
                m_Log.Debug("Upgrade: No properties allows upgrade [Context:" + categoryName + "]");
                return;
            }
            m_Log.Debug(String.Format("Upgrade: Upgrading {0} properties for owner {1} [{2}]", props.Count, categoryName, GetHashCode()));
            SettingsPropertyValueCollection values = previousStore.GetPropertyValues(properties, categoryName);
            m_Log.Debug("Upgrade: Values for owner " + categoryName + " set" + Environment.NewLine
                + String.Join(Environment.NewLine, values.Cast<SettingsPropertyValue>().Select(spv => String.Format("{0}={1}", spv.Name, spv.SerializedValue))));

            // Writing through SetPropertyValues files the values under the same category and saves
            // them immediately.
            SetPropertyValues(context, values);
        }

        #endregion
    }
}
