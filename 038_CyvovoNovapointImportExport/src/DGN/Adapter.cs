/*
 * Supplies the DGN import adapter. It builds and reuses one reader-options object, reports that
 * only reading is supported, and drives the reader settings dialog. ShowReaderUserInterface
 * expects the ReadOptions that CreateReaderOptions returned. Before the dialog opens, LoadDgnInfo
 * fills that object's level, view and model lists from the first input file and reconciles them
 * with earlier choices. Accepting the dialog serializes the options back into the same object and
 * stores them as the last settings for the "DGN" format.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Cyvovo.Core.IO;
using Cyvovo.Novapoint.ImExNovapoint;
using Cyvovo.Novapoint.ImportExport.DGN.Properties;
using Cyvovo.Novapoint.Tools;

namespace Cyvovo.Novapoint.ImportExport.DGN
{
    public class Adapter : ImExNovapointFormatAdapterBase
    {
        /// <summary>
        /// A single ReadOptions is reused across calls: each CreateReaderOptions call resets it
        /// instead of allocating a new one, so any caller still holding the earlier reference sees
        /// the new state.
        /// </summary>
        private ReadOptions m_readOpt = null;

        public override ImExFormatAdapterOptionsBase CreateReaderOptions(string serializedAdapterOptions = "")
        {
            if (m_readOpt == null)
            {
                m_readOpt = new ReadOptions();
            }
            else
            {
                m_readOpt.Reset();
            }

            m_readOpt.SerializedAdapterSpecificOptions = serializedAdapterOptions;
            // An empty or null string means no task-specific options were given, so the last
            // stored reader settings are loaded; otherwise the string is deserialized over the
            // freshly reset defaults.
            if (string.IsNullOrEmpty(serializedAdapterOptions))
            {
                m_readOpt.GetLastReaderSettings();
            }
            else
            {
                m_readOpt.Deserialize(serializedAdapterOptions);
            }

            return m_readOpt;
        }

        /// <summary>
        /// Writing DGN is not offered: both writer-option factories return null, consistent with
        /// HasWriterUserInterface returning false.
        /// </summary>
        public override ImExNovapointWriterOptions CreateWriterOptions()
        {
            return null;
        }
        public override ImExNovapointWriterOptions CreateWriterOptions(string serializedAdapterOptions)
        {
            return null;
        }

        public override List<string> SupportedExtensions { get { return base.FormatExtensionsString("dgn"); } }

        public override string SupportedFormatName { get { return "DGN"; } }

        public override bool HasWriterUserInterface() { return false; }
        public override bool HasReaderUserInterface() { return true; }
        public override bool AllowSwitchXY() { return true; }
        public override bool CanPreReadCrs() { return true; }

        public override bool ShowWriterUserInterface(ImExNovapointWriterOptions imExOptions) { return false; }
        /// <summary>
        /// Returns true only when the user closes the editor with OK; cancelling leaves
        /// SerializedAdapterSpecificOptions and the stored settings as they were.
        /// </summary>
        public override bool ShowReaderUserInterface(ImExFormatAdapterOptionsBase options)
        {
            ShapeAttributeValueLists lists = readValueLists();
            ReadOptions readOptions = options as ReadOptions;
            // Level, view and model lists are refreshed from the file before the editor is built,
            // so its pages show the file's current contents.
            LoadDgnInfo(readOptions);
            var editor = new DgnReaderSettingsEditor(readOptions, lists);
            if (editor.ShowDialog() == DialogResult.OK)
            {
                // Re-serializing after the dialog keeps SerializedAdapterSpecificOptions in step
                // with the edits, and StoreReaderSettings saves them under the format name so a
                // later empty-string CreateReaderOptions call can restore them.
                readOptions.SerializedAdapterSpecificOptions = readOptions.Serialize();
                readOptions.StoreReaderSettings(SupportedFormatName);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Only the first entry in readOptions.Files is read, because the loop body ends with
        /// break; with no files the lists are left unchanged.
        /// </summary>
        private void LoadDgnInfo(ReadOptions readOptions)
        {
            foreach(var file in readOptions.Files)
            {
                ulong selectedModel = 0;
                // On the first load there are no earlier user choices to keep, so the loader fills
                // the lists directly.
                if (readOptions.LevelInfos.Count == 0)
                {
                    //load for the first.
                    PreImportInfoLoader.LoadLayerInfo(file.FullName, readOptions.LevelInfos, readOptions.ViewInfos, readOptions.ModelInfos, out selectedModel);
                }
                else 
                {
                    // User flags are remembered by EntryId before reloading; Dictionary.Add throws
                    // if two existing levels share an EntryId.
                    Dictionary<uint, LevelInfo> cachedInfos = new Dictionary<uint, LevelInfo>();
                    foreach (var level in readOptions.LevelInfos)
                    {
                        cachedInfos.Add(level.EntryId, level);
                    }
                    PreImportInfoLoader.LoadLayerInfo(file.FullName, readOptions.LevelInfos, readOptions.ViewInfos, readOptions.ModelInfos, out selectedModel);
                    // Reloaded levels whose EntryId was known get their earlier IsMerge and
                    // IsInclude back, while new levels keep the loader's values.
                    foreach (var level in readOptions.LevelInfos)
                    {
                        LevelInfo old;
                        if(cachedInfos.TryGetValue(level.EntryId, out old))
                        {
                            level.IsMerge = old.IsMerge;
                            level.IsInclude = old.IsInclude;
                        }
                    }
                }
                ModelInfo model = null;
                bool isConfigured = false;
                // The model saved in DngImportOptions.SelectedModel takes precedence over the
                // loader's selectedModel. Example: the loader reports handle 5 and the options
                // hold 7, so the model with handle 7 is marked selected and the loop stops; if no
                // model has handle 7, the model with handle 5 is marked instead.
                foreach (ModelInfo modelInfo in readOptions.ModelInfos)
                {
                    if (modelInfo.Handle == selectedModel)
                    {
                        model = modelInfo;
                    }
                    if ((ulong)modelInfo.Handle == (ulong)readOptions.DngImportOptions.SelectedModel)
                    {
                        modelInfo.IsSelected = true;
                        isConfigured = true;
                        break;
                    }
                }
                if (!isConfigured && model != null)
                {
                    model.IsSelected = true;
                }


                break;
            }
        }
    }
}
