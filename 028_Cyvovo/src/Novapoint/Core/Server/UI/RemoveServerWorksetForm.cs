using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Cyvovo.Novapoint.Core.Server.UI
{
    /// <summary>
    /// Offers to remove the local copies of worksets downloaded from a server (the folders of the download folder that
    /// hold a workset with its server file) that the user no longer works on. "Remind me later" keeps the date, and the
    /// server actions show the form again only a while after it.
    /// </summary>
    public class RemoveServerWorksetForm : Form
    {
        private readonly CheckedListBox m_Worksets = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };

        public RemoveServerWorksetForm()
        {
            Text = "Remove worksets";
            ClientSize = new Size(460, 320);
            MinimizeBox = MaximizeBox = false;
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 34 };
            var remove = new Button { Text = "Remove", AutoSize = true };
            var later = new Button { Text = "Remind me later", AutoSize = true };
            remove.Click += (sender, e) =>
            {
                RemoveWorksets(m_Worksets.CheckedItems.Cast<string>());
                DialogResult = DialogResult.OK;
            };
            later.Click += (sender, e) =>
            {
                SaveRememberLaterDate(DateTime.Now.ToUniversalTime());
                DialogResult = DialogResult.Cancel;
            };
            buttons.Controls.AddRange(new Control[] { later, remove });
            Controls.Add(m_Worksets);
            Controls.Add(buttons);
            foreach (string workset in LocalWorksets())
            {
                m_Worksets.Items.Add(workset);
            }
        }

        private static string RememberLaterFile => Path.Combine(Utilities.ServerConnectionsFolder, "RemoveWorksets.RememberLater");

        /// <summary>When the user last chose to be reminded later (UTC); the earliest date when never.</summary>
        public static DateTime CurrentRememberLaterDate()
        {
            DateTime date;
            return File.Exists(RememberLaterFile) && DateTime.TryParse(File.ReadAllText(RememberLaterFile).Trim(), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out date)
                ? date : DateTime.MinValue;
        }

        internal static void SaveRememberLaterDate(DateTime date)
        {
            Directory.CreateDirectory(Utilities.ServerConnectionsFolder);
            File.WriteAllText(RememberLaterFile, date.ToString("o", CultureInfo.InvariantCulture));
        }

        /// <summary>The models of the download folder that are worksets of a server (a server file stands beside them).</summary>
        internal static List<string> LocalWorksets()
        {
            string root = ServerUI.FindQuadriDownloadFolderRoot().Replace('\\', Path.DirectorySeparatorChar);
            if (!Directory.Exists(root))
            {
                return new List<string>();
            }
            return Directory.GetFiles(root, "*" + QuadriModel.FileExtension, SearchOption.AllDirectories)
                .Where(model => File.Exists(Path.ChangeExtension(model, null) + QuadriModel.ServerFileExtension)).ToList();
        }

        /// <summary>
        /// Deletes each workset: its model with the files beside it named after it (server file, task file, backups) and
        /// its folder of the same name; a workset open now is kept.
        /// </summary>
        internal static void RemoveWorksets(IEnumerable<string> worksets)
        {
            var open = new HashSet<string>(Cyvovo.Core.Application.ApplicationBase.DataManager.Models.OfType<QuadriModel>().Select(model => Path.GetFullPath(model.FileName)));
            foreach (string workset in worksets.Where(workset => !open.Contains(Path.GetFullPath(workset))))
            {
                string name = Path.GetFileNameWithoutExtension(workset);
                foreach (string file in Directory.GetFiles(Path.GetDirectoryName(workset), name + ".*"))
                {
                    File.Delete(file);
                }
                string folder = Path.ChangeExtension(workset, null);
                if (Directory.Exists(folder))
                {
                    Utilities.DeletePathRecursiveWithCallback(folder, new List<string>());
                }
            }
        }
    }
}
