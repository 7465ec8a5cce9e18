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
    /// Edits a model as JSON (a developer's tool). The task tree's task definitions, or the data set's
    /// features and net elements, are written to a JSON file, one entry each, that the user edits in
    /// the program the system opens .json files with. When the user confirms, the file is read back:
    /// a task takes the name and description of its entry, and a task, feature or net element whose
    /// entry was removed is deleted. The file stays until it is read back, so edits survive a
    /// second start of the action.
    /// </summary>
    public class QuadriJsonHelperEdit
    {
        private static readonly log4net.ILog m_Log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private readonly QuadriModel m_Model;
        private readonly bool m_TaskTree;

        /// <param name="target">The model; the active model when none is given.</param>
        /// <param name="taskTree">True for the task tree, false for the data set.</param>
        public QuadriJsonHelperEdit(object target, bool taskTree)
        {
            m_Model = (target ?? ApplicationBase.DataManager.ActiveModel) as QuadriModel;
            m_TaskTree = taskTree;
        }

        /// <summary>
        /// The file the model is edited in, in the temporary folder.
        /// </summary>
        public string JsonFile => m_Model == null ? null : Path.Combine(Path.GetTempPath(), string.Format("QuadriModel{0}.{1}.json", m_Model.ModelId, m_TaskTree ? "TaskTree" : "DataSet"));

        /// <summary>
        /// Writes the file unless it is there from an earlier edit; false when there is no model.
        /// </summary>
        public bool ExportToJsonIfNotExists()
        {
            if (m_Model == null)
            {
                VnMessageBox.Show(ApplicationBase.Instance.MainForm, "There is no model to edit as JSON.", "Edit as JSON", MessageBoxButtons.OK);
                return false;
            }
            if (File.Exists(JsonFile))
                return true;

            var entries = new JArray();
            if (m_TaskTree)
            {
                foreach (QuadriTaskDefinition task in m_Model.TaskTree.GetAllTaskDefinitions())
                    entries.Add(JObject.Parse(task.GetAsJson()));
            }
            else
            {
                QuadriFeatureSet features = m_Model.Project.GetCompleteFeatureSet();
                for (int i = 0; i < features.Count; i++)
                    entries.Add(Entry("FeatureId", features.GetItem(i).FeatureId, features.GetItem(i).GetAsJson()));
                QuadriNetElementSet netElements = m_Model.Project.GetCompleteNetElementSet();
                for (int i = 0; i < netElements.Count; i++)
                    entries.Add(Entry("NetElementId", netElements.GetItem(i).NetElementId, netElements.GetItem(i).GetAsJson()));
            }
            File.WriteAllText(JsonFile, entries.ToString(Formatting.Indented));
            m_Log.InfoFormat("Model {0} written as JSON to '{1}'", m_Model, JsonFile);
            return true;
        }

        /// <summary>
        /// An object's entry: its id, and what the object tells of itself as JSON.
        /// </summary>
        private static JObject Entry(string idName, int id, string json)
        {
            JObject entry = string.IsNullOrEmpty(json) ? new JObject() : JObject.Parse(json);
            entry[idName] = id;
            return entry;
        }

        /// <summary>
        /// Opens the file in the program the system opens .json files with.
        /// </summary>
        public void OpenJsonFile()
        {
            try
            {
                Process.Start(new ProcessStartInfo(JsonFile) { UseShellExecute = true });
            }
            catch (System.ComponentModel.Win32Exception ex)
            {
                // No program on this machine opens .json files: the dialog that follows names the file to edit.
                m_Log.Warn("No program opens " + JsonFile, ex);
            }
        }

        /// <summary>
        /// Asks the user to edit the file and reads it back when the user confirms.
        /// </summary>
        public DialogResult ShowDialog()
        {
            DialogResult result = VnMessageBox.Show(ApplicationBase.Instance.MainForm,
                string.Format("Edit '{0}' and save it, then press OK to change the model as the file says. Cancel keeps the file for later.", JsonFile),
                "Edit as JSON", MessageBoxButtons.OKCancel);
            if (result == DialogResult.OK)
            {
                ImportFromJson();
                File.Delete(JsonFile);
            }
            return result;
        }

        /// <summary>
        /// Changes the model as the file says.
        /// </summary>
        public void ImportFromJson()
        {
            JArray entries = JArray.Parse(File.ReadAllText(JsonFile));
            if (m_TaskTree)
            {
                var edited = entries.OfType<JObject>().Where(e => e["TaskTypeID"] != null).ToDictionary(e => (int)e["TaskTypeID"]);
                foreach (QuadriTaskDefinition task in m_Model.TaskTree.GetAllTaskDefinitions())
                {
                    JObject entry;
                    if (!edited.TryGetValue(task.TaskTypeID, out entry))
                    {
                        m_Log.InfoFormat("Task '{0}' removed from the JSON file: deleted", task);
                        task.Delete();
                        continue;
                    }
                    string name = (string)entry["Name"];
                    if (name != null && name != task.Name)
                        task.Name = name;
                    string description = (string)entry["Description"];
                    if (description != null && description != task.Description)
                        task.Description = description;
                }
            }
            else
            {
                var featureIds = new HashSet<int>(entries.OfType<JObject>().Where(e => e["FeatureId"] != null).Select(e => (int)e["FeatureId"]));
                var netElementIds = new HashSet<int>(entries.OfType<JObject>().Where(e => e["NetElementId"] != null).Select(e => (int)e["NetElementId"]));
                QuadriFeatureSet features = m_Model.Project.GetCompleteFeatureSet();
                var removedFeatures = Enumerable.Range(0, features.Count).Select(i => features.GetItem(i)).Where(f => !featureIds.Contains(f.FeatureId)).ToList();
                QuadriNetElementSet netElements = m_Model.Project.GetCompleteNetElementSet();
                var removedNetElements = Enumerable.Range(0, netElements.Count).Select(i => netElements.GetItem(i).NetElementId).Where(id => !netElementIds.Contains(id)).ToList();
                foreach (QuadriFeatureItem feature in removedFeatures)
                    feature.Delete();
                foreach (int netElementId in removedNetElements)
                    m_Model.Project.DeleteNetElementById(netElementId);
                m_Log.InfoFormat("{0} features and {1} net elements removed from the JSON file: deleted", removedFeatures.Count, removedNetElements.Count);
            }
        }
    }
}
