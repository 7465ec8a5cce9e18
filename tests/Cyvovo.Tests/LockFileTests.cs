using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Cyvovo.Core;
using Cyvovo.Novapoint.Forms;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// The locked file dialog: one row per holder of a lock on the file, read from the lock file beside it; a
    /// removed lock leaves the lock file, and with the last one the lock file goes.
    /// </summary>
    public class LockFileTests
    {
        [Fact]
        public void TheLockedFileDialogListsEachHolderAndARemovedLockLeavesTheLockFile()
        {
            string folder = Path.Combine(Path.GetTempPath(), "LockFileTests_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string model = Path.Combine(folder, "Roads.qmodel");
            try
            {
                File.WriteAllLines(model + ".lock", new[]
                {
                    "PC1\tanna\tW\t2026-03-01T10:15:00.0000000\tediting the roads",
                    "not a lock",
                    "PC2\tbob\tR\t2026-03-01T11:00:00.0000000\t",
                });
                var lockFile = new LockFile(model);
                using (var form = new LockFileForm(lockFile, "The model is locked"))
                {
                    Assert.Equal(model, form.Controls.Find("labelLockedFileName", true).Single().Text);
                    var rows = ((ListView)form.Controls.Find("listViewLockInfo", true).Single()).Items.Cast<ListViewItem>()
                        .Select(item => string.Join("|", item.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text).Where((s, i) => i != 3)))
                        .ToList();
                    // The malformed line holds no lock.
                    Assert.Equal(new[] { "anna|PC1|Write|editing the roads", "bob|PC2|Read|" }, rows);
                }

                lockFile.RemoveUser("PC1", "anna");
                Assert.Equal("bob", new LockFile(model).UserData.Values.Single().m_User);
                lockFile.RemoveUser("pc2", "BOB");
                Assert.False(File.Exists(model + ".lock"));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
