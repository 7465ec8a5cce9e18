using System;
using System.IO;
using System.Windows.Forms;
using Cyvovo.Novapoint.Extensions.EDS;
using Cyvovo.Novapoint.Extensions.EDS.Controls;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// External data sources: the cache options page shows how much of the size the user allows the map tools' cached
    /// tiles take, and warns when the cache has outgrown it.
    /// </summary>
    public class ExternalDataCacheTests
    {
        private static string CacheWith(long bytes)
        {
            string dir = Path.Combine(Path.GetTempPath(), "eds-cache-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(dir, "tiles"));
            using (var file = File.Create(Path.Combine(dir, "tiles", "0_0.png")))
            {
                file.SetLength(bytes);
            }
            return dir;
        }

        [Fact]
        public void TheCacheOptionsShowTheShareOfTheAllowedSizeTheCachedTilesTake()
        {
            FileCacheManager.Instance.CachePath = CacheWith(1024L * 1024 * 1024 / 20);
            FileCacheManager.Instance.CacheMaxSize = 1024;
            using (var control = new FileCacheOptionsControl())
            {
                Assert.Contains("5 %", control.Controls["usageLabel"].Text);
                Assert.Equal(FileCacheManager.Instance.CachePath, control.Controls["cachePathBox"].Text);
            }
        }

        [Fact]
        public void ACacheLargerThanItsAllowedSizeIsWarnedOf()
        {
            FileCacheManager.Instance.CachePath = CacheWith(600L * 1024 * 1024);
            FileCacheManager.Instance.CacheMaxSize = 512;
            using (var form = new Form())
            using (var control = new FileCacheOptionsControl())
            {
                form.Controls.Add(control);
                form.Show();
                Application.DoEvents();
                Assert.True(control.Controls["errorLabel"].Visible);
            }
        }
    }
}
