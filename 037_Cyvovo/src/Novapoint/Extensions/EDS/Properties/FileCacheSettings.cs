using System.Configuration;

namespace Cyvovo.Novapoint.Extensions.EDS.Properties
{
    /// <summary>
    /// The user's settings of the map tile cache: its folder, its size in MB and the index of the
    /// period files are kept unread before they may be deleted.
    /// </summary>
    internal sealed class FileCacheSettings : ApplicationSettingsBase
    {
        private static readonly FileCacheSettings m_Default = (FileCacheSettings)Synchronized(new FileCacheSettings());

        public static FileCacheSettings Default
        {
            get { return m_Default; }
        }

        /// <summary>
        /// The cache folder; empty until the user chooses one.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string CachePath
        {
            get { return (string)this["CachePath"]; }
            set { this["CachePath"] = value; }
        }

        /// <summary>
        /// The cache size in MB.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("1024")]
        public int CacheSize
        {
            get { return (int)this["CacheSize"]; }
            set { this["CacheSize"] = value; }
        }

        /// <summary>
        /// The index of the chosen period in the cache options' period list.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("3")]
        public int MaxLivingTime
        {
            get { return (int)this["MaxLivingTime"]; }
            set { this["MaxLivingTime"] = value; }
        }
    }
}
