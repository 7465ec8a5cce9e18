using System;
using System.IO;
using System.Reflection;
using Cyvovo.Novapoint.Extensions.EDS.Properties;
using log4net;

namespace Cyvovo.Novapoint.Extensions.EDS
{
    /// <summary>
    /// The folder the map tools cache their tiles and pictures in: its usage against the size the
    /// user allows, and the deletion of files not read for a while.
    /// </summary>
    public class FileCacheManager
    {
        private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private static readonly Lazy<FileCacheManager> m_Instance = new Lazy<FileCacheManager>(() => new FileCacheManager());

        private long m_UsedBytes;

        private FileCacheManager()
        {
            string path = FileCacheSettings.Default.CachePath;
            if (string.IsNullOrEmpty(path))
            {
                // No folder chosen yet: the user's local application data holds the cache.
                path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Cyvovo", "EDS", "Cache");
                Directory.CreateDirectory(path);
            }
            CachePath = path;
            CacheMaxSize = FileCacheSettings.Default.CacheSize;
        }

        public static FileCacheManager Instance
        {
            get { return m_Instance.Value; }
        }

        /// <summary>
        /// The cache folder.
        /// </summary>
        public string CachePath { get; set; }

        /// <summary>
        /// The size the cache may take, in MB.
        /// </summary>
        public int CacheMaxSize { get; set; }

        /// <summary>
        /// The part of <see cref="CacheMaxSize"/> the cached files took at the last scan, in percent
        /// (above 100 when the cache has outgrown it).
        /// </summary>
        public double CacheUsage
        {
            get { return CacheMaxSize > 0 ? m_UsedBytes * 100.0 / (CacheMaxSize * 1024.0 * 1024.0) : 0; }
        }

        public bool isValidCachePath()
        {
            return !string.IsNullOrEmpty(CachePath) && Directory.Exists(CachePath);
        }

        /// <summary>
        /// Sums the sizes of the files in the cache folder and its subfolders.
        /// </summary>
        public void scanCacheFolder()
        {
            long used = 0;
            if (isValidCachePath())
            {
                foreach (string file in Directory.EnumerateFiles(CachePath, "*", SearchOption.AllDirectories))
                {
                    used += new FileInfo(file).Length;
                }
            }
            m_UsedBytes = used;
        }

        /// <summary>
        /// Deletes the cached files not read for the given number of days; with 0 days every
        /// cached file.
        /// </summary>
        public DeleteResult deleteUnAccessedFiles(int days)
        {
            var result = new DeleteResult();
            if (!isValidCachePath())
            {
                return result;
            }

            DateTime limit = DateTime.Now.AddDays(-days);
            foreach (string file in Directory.EnumerateFiles(CachePath, "*", SearchOption.AllDirectories))
            {
                var info = new FileInfo(file);
                if (days > 0 && info.LastAccessTime > limit)
                {
                    continue;
                }
                try
                {
                    long size = info.Length;
                    info.Delete();
                    result.DeletedSize += (int)size;
                    result.NumDeletedFiles++;
                }
                catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
                {
                    m_Log.Warn("Could not delete " + file, e);
                    result.HasAccessProblems = true;
                }
            }
            return result;
        }
    }
}
