// Stand-in for the presentation engine's tunnel volume report program (another program, not this
// product's code): started by the tunnel designer's Tools > Volume report ("[no3d] <task>"), it
// shows the task's reference lines from the local model (the tunnel task's structure file) with
// their chainage ranges and lengths; it works out no volumes (no 3D model of the tunnel here).
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;
using Microsoft.Win32;

namespace TunnelVolumeReportApp
{
    public static class Program
    {
        [STAThread]
        public static void Main(string[] args)
        {
            bool no3d = args.Length > 0 && args[0] == "no3d";
            string task = args.Length > (no3d ? 1 : 0) ? args[no3d ? 1 : 0] : "";
            var text = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical, Dock = DockStyle.Fill, Text = Report(task, no3d) };
            var form = new Form { Text = "Tunnel volume report", ClientSize = new Size(480, 320) };
            form.Controls.Add(text);
            Application.Run(form);
        }

        /// <summary>
        /// The report of the task (its folder "{task}" in the model that CurrentModelPath names): its
        /// name and each reference line's chainages and length.
        /// </summary>
        public static string Report(string task, bool no3d)
        {
            var report = new StringBuilder("Tunnel volume report" + (no3d ? " (without 3D)" : "") + Environment.NewLine);
            string model;
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(@"Software\Brimeto\Novapoint\0.0\Tunnel"))
                model = key == null ? "" : (string)key.GetValue("CurrentModelPath", "");
            string folder = task == "" || string.IsNullOrEmpty(model) ? "" : Path.Combine(model, "{" + task + "}");
            if (folder == "" || !File.Exists(Path.Combine(folder, "task.xml")))
                return report.Append("No tunnel task in the model: " + task).ToString();
            report.AppendLine("Task: " + (string)XElement.Load(Path.Combine(folder, "task.xml")).Attribute("Name"));
            string structure = Path.Combine(folder, "structure.xml");
            if (!File.Exists(structure))
                return report.Append("The task has no tunnel geometry.").ToString();
            foreach (XElement line in XElement.Load(structure).Descendants("Lines").Elements("Record"))
            {
                double from = Value(line, "FromChainage"), to = Value(line, "ToChainage");
                report.AppendLine(string.Format(CultureInfo.InvariantCulture, "Reference line {0}: chainage {1:0.000} - {2:0.000}, length {3:0.000} m",
                    (string)line.Attribute("Key"), from, to, to - from));
            }
            return report.ToString();
        }

        private static double Value(XElement record, string name)
        {
            XElement value = record.Elements("Value").FirstOrDefault(v => (string)v.Attribute("Name") == name);
            return value == null ? 0.0 : double.Parse(value.Value, CultureInfo.InvariantCulture);
        }
    }
}
