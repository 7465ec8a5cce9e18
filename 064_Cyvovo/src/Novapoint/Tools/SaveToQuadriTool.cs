/*
 * Provides a tool, its options and its ribbon control for saving to a Quadri model through a file
 * save dialog. The ribbon's select-model button calls SetFileName, which builds a new file
 * handling policy, switches it to manual mode and runs the tool's DoSaveFileDialogue. The returned
 * adapter and the first chosen file name are then stored in SaveToQuadriToolOptions, which raises
 * NotifyChange when its adapter or its file name collection changes. AutomaticSaveFileDialog
 * starts as true, and deactivation sets it back to true.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using log4net;
using System.Reflection;
using System.Windows.Forms;
using Cyvovo.Core.Actions;
using Cyvovo.Core.Application;
using Cyvovo.Core.IO;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Core.Properties;
using Cyvovo.Core.Selection;
using Cyvovo.Core.Tools;
using Cyvovo.Core.UI;
using Cyvovo.Core.UnitConfiguration;
using Cyvovo.Novapoint.Core.Toolkits;
using Cyvovo.Novapoint.ImExNovapoint;
using Cyvovo.Novapoint.Service;
using Cyvovo.Novapoint.Service.Server;
using Novapoint = Cyvovo.Novapoint.Novapoint;
using RibbonResources = Cyvovo.Beldalio.Properties.RibbonResources;

namespace Cyvovo.Novapoint.Tools
{
    /// <summary>
    /// The Tool
    /// </summary>
#pragma warning disable CA1303
    public class SaveToQuadriTool : ToolBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SaveToQuadriTool" /> class.
        /// </summary>
        public SaveToQuadriTool()
            : base(true, new SaveToQuadriToolOptions())
        {
        }

        /// <summary>
        /// Gets the SaveToQuadri tool options.
        /// </summary>
        public new SaveToQuadriToolOptions Options
        {
            get
            {
                // This hard cast of the options passed to the base constructor throws if the base
                // options are of another type.
                return (SaveToQuadriToolOptions)base.Options;
            }
        }

        public void SetOptionsForManualExport(ref FileHandlingPolicies policy)
        {
            // Manual mode is the one SetFileName selects before showing the dialog.
            policy.FileArgs.Mode = FileHandlingMode.Manual;
        }

        public void SetOptionsForAutomaticExport(ref FileHandlingPolicies policy)
        {
            policy.FileArgs.Mode = FileHandlingMode.Automatic;
        }

        public void SetSelectedAdapterArg(ref FileHandlingPolicies policy, ImExNovapointFormatAdapterBase adapter)
        {
            // Only the adapter is stored, in the tool options. The policy argument is not read.
            Options.SelectedAdapter = adapter;
        }

        public ReadOnlyCollection<ImExFormatAdapterBase> GetAdapters(ref FileHandlingPolicies policy)
        {
            // Adapters come from the policy's toolkit, which must be a FileHandlingToolkit for
            // this call to succeed.
            var fileToolkit = policy.FileToolkit as FileHandlingToolkit;
            return fileToolkit.GetAdapters();
        }

        public ImExFormatAdapterBase DoSaveFileDialogue(string dlgTitle, ref FileHandlingPolicies policy, ref System.Collections.ObjectModel.Collection<string> files)
        {
            ImExFormatAdapterBase adapter = null;
            // The policy creates and configures the dialog, and later uses it to find the adapter
            // for the chosen file type.
            var saveFileDialog = policy.CreateAndConfigureSaveDialogForFilesOnly();

            var fileToolkit = policy.FileToolkit as FileHandlingToolkit;

            saveFileDialog.Title = dlgTitle;

            var cancelAction = true;

            // Repeats until the user either picks at least one file or cancels. An OK with no file
            // names reopens the dialog.
            while (cancelAction)
            {
                if (saveFileDialog.ShowDialog(ApplicationBase.Instance.MainForm) == DialogResult.OK)
                {
                    var form = ApplicationBase.Instance.UI.MainForm;
                    // Refreshes the main form, if there is one, after the dialog closes with OK.
                    form?.Refresh();

                    // Recently used information is saved before the adapter is looked up.
                    policy.SaveRecentlyUsedInfo(saveFileDialog);
                    adapter = policy.FindSelectedSaveAdapter();
                    files = new Collection<string>(saveFileDialog.FileNames);
                    if (files.Count > 0)
                    {
                        cancelAction = false;
                    }
                }
                else
                {
                    // A cancel is written to the user log and ends the loop, and files keeps
                    // whatever the caller passed in.
                    ApplicationBase.GetUserLogger(MethodInfo.GetCurrentMethod().DeclaringType).Info(Properties.Resources.SaveFileCancelledText);
                    cancelAction = false;
                }
            }

            // Returns null when the first dialog is cancelled.
            return adapter;
        }

        public void CleanupModel(ObjectModel model)
        {
            if (model != null)
            {
                // Removes the model from the current binder's model list. A null model is ignored.
                Novapoint.CurrentBinder.Models.Remove(model);
            }
        }

        private static Novapoint EnsureNovapoint()
        {
            Novapoint novapoint = Novapoint.Instance;
            if (novapoint is null)
            {
                throw new InvalidOperationException("Novapoint application not initialized");
            }

            return novapoint;
        }
    }

    /// <summary>
    /// SaveToQuadriToolOptions
    /// </summary>
    public class SaveToQuadriToolOptions : ToolOptions
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SaveToQuadriToolOptions" /> class.
        /// </summary>
        public SaveToQuadriToolOptions()
        {
            // Any change to the file name collection raises NotifyChange through FileNamesChanged.
            m_SaveFileName.Changed += FileNamesChanged;
        }

        public override void Reset()
        {
            // Reset clears only the file names. The model, the adapter and the dialog flag keep
            // their values.
            m_SaveFileName.Clear();
        }

        /// <summary>
        /// Gets or sets the current model.
        /// </summary>
        public ObjectModel Model
        {
            get
            {
                return m_Model;
            }

            set
            {
                m_Model = value;
            }
        }

        /// <summary>
        /// Gets or sets the selected exchange format.
        /// </summary>
        public ImExNovapointFormatAdapterBase SelectedAdapter
        {
            get
            {
                return m_SelectedAdapter;
            }

            set
            {
                // NotifyChange fires only when the new adapter differs from the stored one.
                if (value != m_SelectedAdapter)
                {
                    m_SelectedAdapter = value;
                    NotifyChange();
                }
            }
        }

        /// <summary>
        /// Gets or sets the file names of the files to convert.
        /// </summary>
        public Cyvovo.Core.Collections.ObservableCollection<string> SaveFileName
        {
            get
            {
                return m_SaveFileName;
            }

            set
            {
                m_SaveFileName = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [automatic save file dialog].
        /// </summary>
        /// <value>
        /// <c>true</c> if [automatic save file dialog]; otherwise, <c>false</c>.
        /// </value>
        public bool AutomaticSaveFileDialog
        {
            get
            {
                return m_AutomaticSaveFileDialog;
            }

            set
            {
                m_AutomaticSaveFileDialog = value;
            }
        }

        private Cyvovo.Core.Model.ObjectModel m_Model;
        private ImExNovapointFormatAdapterBase m_SelectedAdapter;
        private Cyvovo.Core.Collections.ObservableCollection<string> m_SaveFileName = new Cyvovo.Core.Collections.ObservableCollection<string>();
        /// <summary>
        /// Defaults to true, so SetFileName shows the dialog even when it is not forced.
        /// </summary>
        private bool m_AutomaticSaveFileDialog = true;

        private void FileNamesChanged(object sender, Cyvovo.Core.Collections.ObservableCollectionEventArgs<string> e)
        {
            NotifyChange();
        }
    }

    /// <summary>
    /// SaveToQuadriToolOptionsRibbonControl.
    /// </summary>
    public class SaveToQuadriToolOptionsRibbonControl : RibbonToolOptionsControl
    {
        private readonly UiRibbonButton m_SelectQuadriModelButton;
        private readonly UiRibbonButton m_NewQuadriModelButton;
        private Core.Toolkits.FileHandlingPolicies m_FileHandlingPolicy;

        /// <summary>
        /// Initializes a new instance of the <see cref="SaveToQuadriToolOptionsRibbonControl" /> class.
        /// </summary>
        public SaveToQuadriToolOptionsRibbonControl()
        {
            RibbonChunkItem = new UiRibbonChunk(RibbonResources.SaveToQuadri_Chunk);
            m_NewQuadriModelButton = new UiRibbonButton(RibbonResources.SaveToQuadri_NewModelButton)
            {
                Image = Properties.Resources.Convert_lightgrey_32,
                TextContentRelation = UiTextContentRelation.RelativeToImage
            };
            m_NewQuadriModelButton.Clicked += new EventHandler(m_NewQuadriModelButton_Click);
            RibbonChunkItem.RibbonChunkItems.Add(m_NewQuadriModelButton);

            m_SelectQuadriModelButton = new UiRibbonButton(RibbonResources.SaveToQuadri_SelectModelButton)
            {
                Image = Properties.Resources.Convert_lightgrey_32,
                TextContentRelation = UiTextContentRelation.RelativeToImage
            };
            // A click forces the save dialog by calling SetFileName(true).
            m_SelectQuadriModelButton.Clicked += new EventHandler(m_SelectQuadriModelButton_Click);
            RibbonChunkItem.RibbonChunkItems.Add(m_SelectQuadriModelButton);
        }

        /// <summary>
        /// Handles Export process request.
        /// </summary>
        public override void OnToolActivated()
        {
            var logger = LogManager.GetLogger(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType);
            logger.Debug("Stepwise export clicked.");
        }

        /// <summary>
        /// Handles Export process request.
        /// </summary>
        public override void OnToolDeactivated()
        {
            SaveToQuadriToolOptions options = Options as SaveToQuadriToolOptions;
            ImExFormatAdapterBase adapter = options.SelectedAdapter;
            // Turns the automatic dialog back on for the next activation.
            options.AutomaticSaveFileDialog = true;
        }

        private void Export(ImExFormatAdapterBase adapter)
        {
            ImExFormatWriterBase writer = adapter.CreateWriter();

            List<System.IO.FileInfo> files = new List<System.IO.FileInfo>();
        }

        /// <summary>
        /// Getter for the tool options type.
        /// </summary>
        public override Type ToolOptionsType
        {
            get
            {
                return typeof(SaveToQuadriToolOptions);
            }
        }

        protected override void OnOptionsSet(ToolOptions options)
        {
            base.OnOptionsSet(options);
        }

        private void m_NewQuadriModelButton_Click(object sender, EventArgs e)
        {
        }

        private void m_SelectQuadriModelButton_Click(object sender, EventArgs e)
        {
            SetFileName(true);
        }

        /// <summary>
        /// Get the file names from user. m_SaveFileName is set in SaveToQuadriToolOptions.
        /// </summary>
        /// <param name="forceSaveFileDialog">if set to <c>true</c> [force dialog].</param>
        private void SetFileName(bool forceSaveFileDialog)
        {
            SaveToQuadriTool saveToQuadriTool = Tool as SaveToQuadriTool;
            if (saveToQuadriTool != null)
            {
                // Each call builds a fresh policy, which is switched to manual mode before the
                // dialog opens.
                m_FileHandlingPolicy = new Core.Toolkits.FileHandlingPolicies(Cyvovo.Core.ServiceManager.Instance);
                SaveToQuadriToolOptions options = Options as SaveToQuadriToolOptions;
                // The dialog opens when it is forced or when the options allow an automatic
                // dialog. With neither, nothing happens.
                if (forceSaveFileDialog || options.AutomaticSaveFileDialog)
                {
                    saveToQuadriTool.SetOptionsForManualExport(ref m_FileHandlingPolicy);
                    System.Collections.ObjectModel.Collection<string> files = null;
                    ImExFormatAdapterBase adapter = saveToQuadriTool.DoSaveFileDialogue(RibbonResources.SaveToQuadri_SaveDialogTitle, ref m_FileHandlingPolicy, ref files);
                    // A null adapter, as after a first cancel, leaves the options untouched.
                    if (adapter != null && options != null)
                    {
                        options.SelectedAdapter = adapter as ImExNovapointFormatAdapterBase;
                        // Only the first chosen file name is added, and the addition raises
                        // NotifyChange on the options. Names added earlier stay in the collection.
                        options.SaveFileName.Add(files[0]);
                    }
                }
            }
        }

        private void UpdateUI(ConvertModelToolOptions fileOptions)
        {
        }
    }
}
#pragma warning restore CA1303
