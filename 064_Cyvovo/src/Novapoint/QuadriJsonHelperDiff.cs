using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Cyvovo.Core.Application;
using Cyvovo.Core.UI;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Novapoint
{
    /// <summary>
    /// Compares two models as JSON (a developer's tool): the two chosen models, or the chosen one and
    /// the active one, are each written to a JSON file (their task definitions, features and net
    /// elements, one entry each), and the lines that differ are shown by the system's diff program.
    /// Without states, the entries leave out what tells an object's state or flags (keys named Is...,
    /// ...State or ...Flags); sorted by GUID, the entries are in the order of their GUIDs.
    /// </summary>
    public class QuadriJsonHelperDiff
    {
        private static readonly log4net.ILog m_Log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private readonly List<QuadriModel> m_Models;
        private readonly bool m_WithoutStates;
        private readonly bool m_SortedByGuid;
        private readonly List<string> m_Files = new List<string>();

        /// <param name="target">Two models, or one to compare with the active model.</param>
        /// <param name="withoutStates">Leave out the states and flags of the entries.</param>
        /// <param name="sortedByGuid">Sort the entries by their GUID.</param>
        public QuadriJsonHelperDiff(object target, bool withoutStates, bool sortedByGuid)
        {
            IEnumerable<object> targets = target as IEnumerable<object> ?? new[] { target, ApplicationBase.DataManager.ActiveModel };
            m_Models = targets.OfType<QuadriModel>().Distinct().ToList();
            m_WithoutStates = withoutStates;
            m_SortedByGuid = sortedByGuid;
        }

        /// <summary>
        /// Writes the two models' files; false when there are not two models to compare.
        /// </summary>
        public bool ExportToJson()
        {
            if (m_Models.Count != 2)
            {
                VnMessageBox.Show(ApplicationBase.Instance.MainForm, "Choose two models to compare as JSON.", "Diff as JSON", MessageBoxButtons.OK);
                return false;
            }

            m_Files.Clear();
            foreach (QuadriModel model in m_Models)
            {
                List<JObject> entries = Entries(model);
                if (m_WithoutStates)
                {
                    foreach (JObject entry in entries)
                        foreach (JProperty property in entry.Properties().Where(p => IsStateOrFlag(p.Name)).ToList())
                            property.Remove();
                }
                if (m_SortedByGuid)
                    entries = entries.OrderBy(e => (string)(e["GUID"] ?? e["Guid"]), StringComparer.Ordinal).ToList();

                string file = Path.Combine(Path.GetTempPath(), string.Format("QuadriModel{0}.json", model.ModelId));
                File.WriteAllText(file, new JArray(entries).ToString(Formatting.Indented));
                m_Files.Add(file);
            }
            return true;
        }

        private static bool IsStateOrFlag(string name)
        {
            return name.StartsWith("Is", StringComparison.Ordinal) || name.EndsWith("State", StringComparison.Ordinal) || name.EndsWith("Flags", StringComparison.Ordinal);
        }

        private static List<JObject> Entries(QuadriModel model)
        {
            var entries = new List<JObject>();
            foreach (QuadriTaskDefinition task in model.TaskTree.GetAllTaskDefinitions())
                entries.Add(JObject.Parse(task.GetAsJson()));
            QuadriFeatureSet features = model.Project.GetCompleteFeatureSet();
            for (int i = 0; i < features.Count; i++)
                entries.Add(Entry("FeatureId", features.GetItem(i).FeatureId, features.GetItem(i).GetAsJson()));
            QuadriNetElementSet netElements = model.Project.GetCompleteNetElementSet();
            for (int i = 0; i < netElements.Count; i++)
                entries.Add(Entry("NetElementId", netElements.GetItem(i).NetElementId, netElements.GetItem(i).GetAsJson()));
            return entries;
        }

        private static JObject Entry(string idName, int id, string json)
        {
            JObject entry = string.IsNullOrEmpty(json) ? new JObject() : JObject.Parse(json);
            entry[idName] = id;
            return entry;
        }

        /// <summary>
        /// Shows the lines that differ between the two files, as the system's diff program gives them,
        /// in the program the system opens text files with (where there is none, a message names the file).
        /// </summary>
        public void Diff()
        {
            var diff = new ProcessStartInfo("diff", string.Format("-u \"{0}\" \"{1}\"", m_Files[0], m_Files[1]))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                CreateNoWindow = true
            };
            string differences;
            using (Process process = Process.Start(diff))
            {
                differences = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
            }
            m_Log.InfoFormat("JSON of {0} and {1} compared: {2}", m_Models[0], m_Models[1], differences.Length == 0 ? "no differences" : "differences found");

            string file = Path.ChangeExtension(m_Files[0], ".diff.txt");
            File.WriteAllText(file, differences.Length == 0 ? "The models are the same as JSON." : differences);
            try
            {
                Process.Start(new ProcessStartInfo(file) { UseShellExecute = true });
            }
            catch (System.ComponentModel.Win32Exception ex)
            {
                // No program on this machine opens text files: the message names the file of the differences.
                m_Log.Warn("No program opens " + file, ex);
                VnMessageBox.Show(ApplicationBase.Instance.MainForm, string.Format("The differences are in '{0}'.", file), "Diff as JSON", MessageBoxButtons.OK);
            }
        }
    }
}
