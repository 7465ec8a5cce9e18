/*
 * Builds and drives the ribbon panel of an open-file tool, letting the user pick local files, a
 * whole folder or files from configured connection services, and feeding each choice into the
 * tool's options for reading and preview. The constructor lays out the file and folder buttons,
 * and the first tool activation that finds connection service clients adds a split drop-down with
 * one sub-button for each recognised client type. Every route follows one path: resolve an import
 * adapter, unzip archives if needed, then hand the file list to EvaluateReadAndPreviewFiles, which
 * records it in OpenFileToolOptions and asks OpenFileTool to read and preview. The options object
 * is the shared state: option changes call back into UpdateUI, which rewrites the "(n)" file
 * counts on the button labels and enables or disables the WFS button by format. Deactivating the
 * tool cleans up its model and resets the per-activation flag, so the next activation runs its
 * first-time work again.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

using Cyvovo.Core;
using Cyvovo.Core.Actions;
using Cyvovo.Core.Application;
using Cyvovo.Core.IO.ConnectionModel;
using Cyvovo.Core.IO.ConnectionService;
using Cyvovo.Core.Log;
using Cyvovo.Core.Model;
using Cyvovo.Core.Tools;
using Cyvovo.Core.UI;

using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.Toolkits;
using Cyvovo.Novapoint.ImExNovapoint;
using Cyvovo.Novapoint.Properties;
using Cyvovo.Novapoint.TcConnect.TcService;
using Cyvovo.Novapoint.Toolkits;
using RibbonResources = Cyvovo.Beldalio.Properties.RibbonResources;

namespace Cyvovo.Novapoint.Tools
{
    /// <summary>
    /// Ribbon options control whose Options are expected to be OpenFileToolOptions and whose Tool
    /// is expected to be OpenFileTool; most members cast and return quietly when either cast fails.
    /// </summary>
    public class OpenFileToolOptionsRibbonControl : RibbonToolOptionsControl
    {

        #region variables


        /// <summary>
        /// Label carries a "(n)" suffix holding the number of files chosen through the file dialog;
        /// ReadFilesFromTask rewrites it.
        /// </summary>
        private UiRibbonButton m_OpenFilesButton;
        /// <summary>
        /// Added to the layout only when m_UseFileOnly is false, yet its text and Enabled state are
        /// still updated in every case.
        /// </summary>
        private UiRibbonButton m_OpenFolderButton;
        /// <summary>
        /// Vertical strip with 6 units between items; it becomes RibbonChunkItem, so every button
        /// added to it shows in the ribbon chunk.
        /// </summary>
        private UiStripLayout m_CheckBoxWithButtonStripLayout;

        /// <summary>
        /// This and the next two buttons are created only if a connection client of the matching
        /// type exists, so each stays null otherwise and only its own click handler uses it.
        /// </summary>
        private UiRibbonButton m_BrimetoConnectButton;
        private UiRibbonButton m_ViewpointButton;
        private UiRibbonButton m_ProjectWiseButton;
        /// <summary>
        /// Split drop-down parent of the connection sub-buttons; null until an activation finds at
        /// least one connection client, which is why ToolActionChanged and ReadFilesFromTask check
        /// it first.
        /// </summary>
        private UiRibbonButton m_FilesFromConnectionsButton;
        /// <summary>
        /// Not created here: it is looked up by ID among the sibling items of this control's parent
        /// chunk, so it stays null when no WFS client exists or the parent holds no such item.
        /// </summary>
        private UiRibbonButton m_WFSButton;
        /// <summary>
        /// Replaced on every connection click; the same instance is read again later in that
        /// handler for the selected filter, property updates and, in one handler, the ID path list.
        /// </summary>
        private ConnectAccessController m_FileAccessController;

        /// <summary>
        /// Set on the first OnToolActivated call and cleared by OnToolDeactivated, so the rerun
        /// file reload happens once per activation cycle.
        /// </summary>
        private bool m_HasBeenActivatedBefore;
        /// <summary>
        /// Guards the building of the connection buttons; nothing shown here sets it back to false
        /// after construction, so they are built at most once per control.
        /// </summary>
        private bool m_ActivatedFirstTime;
        /// <summary>
        /// When true, neither the folder button nor the connections drop-down is added to the
        /// layout.
        /// </summary>
        private bool m_UseFileOnly;

        private static readonly log4net.ILog m_Log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Filled lazily by the UserLog property on first use and shared by all instances.
        /// </summary>
        private static IUserLog m_UserLog;

        #endregion

        #region ctor
        /// <summary>
        /// The default form shows the folder button next to the file button.
        /// </summary>
        public OpenFileToolOptionsRibbonControl()
        {
            // Passing false keeps the folder and connection buttons.
            InitMainButtons(false);
        }

        /// <param name="useFileOnly">If button for selecting folders should be disabled</param>
        public OpenFileToolOptionsRibbonControl(bool useFileOnly)
        {
            // All layout work is shared with the parameterless constructor through
            // InitMainButtons.
            InitMainButtons(useFileOnly);
        }

        #endregion

        #region methods
        /// <param name="useFileOnly">If button for selecting folders should be disabled</param>
        protected void InitMainButtons(bool useFileOnly)
        {
            // Stored first because the layout step below and OnToolActivated both read it.
            m_UseFileOnly = useFileOnly;

            m_CheckBoxWithButtonStripLayout = new UiStripLayout();
            m_CheckBoxWithButtonStripLayout.ItemSpacing = 6;
            m_CheckBoxWithButtonStripLayout.LayoutDirection = UiLayoutDirection.Down;
            // Assigning the strip as the chunk item must happen before buttons are added so the
            // items land inside it; OnToolActivated later reaches the parent chunk through this
            // same item.
            RibbonChunkItem = m_CheckBoxWithButtonStripLayout;

            // Both labels start at "(0)"; ReadFilesFromTask replaces the count once options are
            // set.
            m_OpenFilesButton = new UiRibbonButton(RibbonResources.OpenFile_OpenFileButton + " (0)", "OpenFilesButton")
            {
                TextContentRelation = UiTextContentRelation.CombineHorizontally
            };
            m_OpenFilesButton.SuperToolTip = new SuperToolTip(RibbonResources.OpenFileButtonTooltip, RibbonResources.OpenFileButtonTooltipDescription);
            m_OpenFilesButton.Clicked += m_OpenFilesButton_Clicked;
            m_OpenFolderButton = new UiRibbonButton(RibbonResources.OpenFolder_OpenFolderButton + " (0)", "OpenFolderButton")
            {
                TextContentRelation = UiTextContentRelation.CombineHorizontally
            };
            m_OpenFolderButton.SuperToolTip = new SuperToolTip(RibbonResources.OpenFolderButtonTooltip, RibbonResources.OpenFolderButtonTooltipDescription);
            m_OpenFolderButton.Clicked += m_OpenFolderButton_Clicked;
            

            // A button cannot be added twice in UI, so it is important to hide some buttons depending on which tool that uses the tooloptioncontrol
            m_CheckBoxWithButtonStripLayout.RibbonChunkItems.Add(m_OpenFilesButton);
            // The file button is always added, the folder button only when folder selection is
            // allowed.
            if (!m_UseFileOnly) m_CheckBoxWithButtonStripLayout.RibbonChunkItems.Add(m_OpenFolderButton);

            // Leaves the connection buttons for the first OnToolActivated that finds connection
            // clients.
            m_ActivatedFirstTime = false;
        }

        /// <summary>
        /// Subscribed to the parent drop-down button; the actual imports run from the sub-button
        /// handlers.
        /// </summary>
        void m_FilesFromConnectionsButton_Clicked(object sender, EventArgs e)
        {
          
        }

        /// <summary>
        /// Runs the rerun reload on the first activation since the last deactivation, then builds
        /// the connection drop-down once, provided connection clients exist.
        /// </summary>
        public override void OnToolActivated()
        {
            // OnToolDeactivated clears this flag, so a reactivated tool repeats this block.
            if (!m_HasBeenActivatedBefore)
            {
                m_HasBeenActivatedBefore = true;

                // The rerun reload needs an OpenFileTool; returning here also skips the connection
                // buttons for this activation.
                var tool = Tool as OpenFileTool;
                if (tool == null)
                    return;

                var fileOptions = Options as OpenFileToolOptions;
                // Only a task rerun has files stored in the options that must be shown on the
                // buttons straight away.
                if (fileOptions != null && fileOptions.IsTaskReRun)
                {
                    ReadFilesFromTask();
                }
            }

            // With no connection clients the drop-down is not built; because m_ActivatedFirstTime
            // stays false, a later activation tries again.
            if (ApplicationBase.DataManager.ConnectionServiceClients.Count == 0)
            {
                return;
            }

            if (!m_ActivatedFirstTime)
            {            
                // Created even when m_UseFileOnly is true, but in that case never added to the
                // layout, so its sub-buttons exist without being shown.
                m_FilesFromConnectionsButton = new UiRibbonButton(RibbonResources.Connections_Button + " (0)", "FilesFromConnectionsButton")
                {
                    TextContentRelation = UiTextContentRelation.CombineHorizontally,
                    SvgImage = ConfigurationResources.ImportToolsConnections_svg,
                    Style = UiRibbonButton.ButtonStyle.SplitDropDown,
                    SuperToolTip = new SuperToolTip(RibbonResources.ConnectionsButton_ToolTip, RibbonResources.ConnectionsButton_ToolTipDescription),                    
                };
                if(!m_UseFileOnly) m_CheckBoxWithButtonStripLayout.RibbonChunkItems.Add(m_FilesFromConnectionsButton);
                m_FilesFromConnectionsButton.Clicked += m_FilesFromConnectionsButton_Clicked;
                // Each client type is matched in order by its ServiceClientType string, then by
                // ConnectionType for WFS; a client matching none is ignored, and two clients of
                // one type would each create a sub-button, the field keeping the last.
                foreach(IConnectionServiceClient cClient in ApplicationBase.DataManager.ConnectionServiceClients)
                {
                    if (cClient.ServiceClientType == "BrimetoConnect")
                    {
                        m_BrimetoConnectButton = new UiRibbonButton(
                            RibbonResources.BrimetoConnect_Button,
                            "BrimetoConnectButton")
                        {
                            TextContentRelation = UiTextContentRelation.CombineHorizontally,
                            SvgImage = ConfigurationResources.InsertTrimBIM_svg,
                            SvgDisabledImage = ConfigurationResources.InsertTrimBIM_inactive_svg,                        
                            SuperToolTip = new SuperToolTip(RibbonResources.BrimetoConnect_ButtonToolTip, RibbonResources.BrimetoConnect_ButtonToolTipDescription)
                        };

                        m_FilesFromConnectionsButton.RibbonChunkItems.Add(m_BrimetoConnectButton);
                        m_BrimetoConnectButton.Clicked += m_FilesFromConnectButton_Clicked;
                    }
                    else if(cClient.ServiceClientType == "ProjectWise")
                    {
                        m_ProjectWiseButton = new UiRibbonButton(
                             RibbonResources.ProjectWise_Button,
                             "ProjectWiseButton")
                        {
                             TextContentRelation = UiTextContentRelation.CombineHorizontally,
                             SvgImage = ConfigurationResources.ConnectorsProjectWise_svg,                       
                             SuperToolTip = new SuperToolTip(RibbonResources.ProjectWise_ButtonToolTip, RibbonResources.ProjectWise_ButtonToolTipDescription)
                        };

                        m_FilesFromConnectionsButton.RibbonChunkItems.Add(m_ProjectWiseButton);
                        m_ProjectWiseButton.Clicked += m_FilesFromProjectWiseButton_Clicked;
                    }
                    else if(cClient.ConnectionType == ConnectionType.Wfs)
                    {
                        // Looked up only once; later WFS clients reuse the found button.
                        if (m_WFSButton == null)
                        {
                            // Searches the parent chunk rather than this strip, because the WFS
                            // button belongs to another control; only its disabled image is set
                            // here.
                            m_WFSButton = RibbonChunkItem.ParentItem.RibbonChunkItems.FirstOrDefault(x => x.ID == "WFSButton") as UiRibbonButton;
                            if (m_WFSButton != null)
                            {
                                m_WFSButton.SvgDisabledImage = ConfigurationResources.InsertWFS_inactive_svg;                          
                            }
                        }
                    }
                    else if (cClient.ServiceClientType == "Viewpoint")
                    {
                        // Reuses the same images and tooltip resources as the first connection
                        // sub-button, but its own label and click handler.
                        m_ViewpointButton = new UiRibbonButton(
                            RibbonResources.ViewpointButton,
                            "ViewpointButton")
                        {
                            TextContentRelation = UiTextContentRelation.CombineHorizontally,
                            SvgImage = ConfigurationResources.InsertTrimBIM_svg,
                            SvgDisabledImage = ConfigurationResources.InsertTrimBIM_inactive_svg,
                            SuperToolTip = new SuperToolTip(RibbonResources.BrimetoConnect_ButtonToolTip, RibbonResources.BrimetoConnect_ButtonToolTipDescription)
                        };

                        m_FilesFromConnectionsButton.RibbonChunkItems.Add(m_ViewpointButton);
                        m_ViewpointButton.Clicked += m_FilesFromViewpointButton_Clicked;
                    }
                }
                m_FilesFromConnectionsButton.Clicked += m_FilesFromConnectionsButton_Clicked;

                // Set only after every client has been handled, so the drop-down is never rebuilt
                // on later activations.
                m_ActivatedFirstTime = true;
            }
        }

        /// <summary>
        /// Cleans up the tool's model and arms the automatic open-file dialog for the next use,
        /// then clears the per-activation flag.
        /// </summary>
        public override void OnToolDeactivated()
        {
            var tool = Tool as OpenFileTool;
            if (tool == null)
                return;

            var fileOptions = Options as OpenFileToolOptions;
            if (fileOptions != null)
            {
                // The model cleaned is the one held in the options, so it must run before anything
                // replaces fileOptions.Model.
                tool.CleanupModel(fileOptions.Model);
                fileOptions.AutomaticOpenFileDialog = true;
            }

            // Cleared even when the options cast fails, so the next OnToolActivated repeats its
            // first-time block.
            m_HasBeenActivatedBefore = false;
        }

        /// <summary>
        /// After base setup, listens for action changes to keep the buttons' Enabled state in step
        /// with the action, and sets default icons.
        /// </summary>
        protected override void InitToolAction(ToolAction toolAction)
        {
            base.InitToolAction(toolAction);

            var tool = toolAction.Tool as OpenFileTool;
            if (tool != null)
            {
                toolAction.Changed += ToolActionChanged;

                // Icons are assigned only when no bitmap Image is set, so an image given earlier
                // is kept.
                if (m_OpenFilesButton.Image == null) m_OpenFilesButton.SvgImage = ConfigurationResources.ImportToolsSelectFiles_svg; 
                if (m_OpenFolderButton.Image == null) m_OpenFolderButton.SvgImage = ConfigurationResources.ImportToolsSelectFromFolder_svg;
            }
        }

        /// <summary>
        /// Copies the action's Enabled value to the file, folder and connections buttons whenever a
        /// change carries the Status flag; other change kinds are ignored.
        /// </summary>
        private void ToolActionChanged(object sender, ActionChangedEventArgs e)
        {            
            var action = (ActionBase)sender;
            if (e.ChangeType.HasFlag(ActionChangeType.Status) && action != null)
            {
                m_OpenFilesButton.Enabled = action.Enabled;
                m_OpenFolderButton.Enabled = action.Enabled;
                // The connections button is null until an activation has built it, so only the
                // first two buttons are updated before then.
                if (m_FilesFromConnectionsButton == null) return;
                m_FilesFromConnectionsButton.Enabled = action.Enabled;
            }
        }

        /// <summary>
        /// Imports through the first connection type: either browse the service from scratch or
        /// reuse the stored selection, then resolve an adapter and read the files.
        /// </summary>
        private async void m_FilesFromConnectButton_Clicked(object sender, EventArgs e)
        {
            // Disabled for the whole operation; the finally block re-enables it on every exit
            // inside the try, including early returns and exceptions.
            m_BrimetoConnectButton.Enabled = false;
            var fileOptions = Options as OpenFileToolOptions;
            if (fileOptions == null)
                return;

            // Marks the options so ReadFilesFromTask counts the files on the connections button
            // rather than the file button.
            fileOptions.ImportFromConnection = true;
            if (fileOptions.DestinationModel == null)
            {
                // Falls back to the active model when no destination is set; the cast yields null
                // when that model is not a QuadriModel.
                fileOptions.DestinationModel = ApplicationBase.DataManager.ActiveModel as QuadriModel;
            }

            try
            {            
                var policy = new FileHandlingPolicies(ServiceManager.Instance);
                // The full adapter filter list is passed to the service browser or stored access
                // options so only supported formats can be chosen.
                var filter = policy.FileToolkit.GetAdapterFilters();
                List<SelectedFileInfo> selectedFiles = new List<SelectedFileInfo>();
                // HasPreSelectedFiles is true only with a connected project and at least one
                // filename, meaning a previous selection can be replayed.
                if (!HasPreSelectedFiles())
                {
                    var connectionToUse = ApplicationBase.DataManager.GetConnectionServiceClient("BrimetoConnect") as IFileConnectionServiceClient;
                    if (connectionToUse == null)
                    {
                        ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType).ErrorFormat(Resources.UnableToGetConnection, "BrimetoConnect");
                        return;
                    }

                    // A fresh controller without options makes the service browse anew.
                    m_FileAccessController = new ConnectAccessController(connectionToUse);

                    // Stored so a later replay can look up the same client by this type string.
                    fileOptions.ConnectedServiceProvider = connectionToUse.ServiceClientType;

                    selectedFiles = await m_FileAccessController.GetFilesFromTcAsync(filter, true);
                }
                else
                {
                    //Not first time Open File tool is used            
                    var accessOptions = ConnectOptionsHelper.SetAccessControllerOptions(filter, fileOptions);

                    // The client is found by the provider type saved on the first import, not by a
                    // fixed type string.
                    var connectionToUse = ApplicationBase.DataManager.GetConnectionServiceClient(fileOptions.ConnectedServiceProvider) as IFileConnectionServiceClient;
                    if (connectionToUse == null)
                    {
                        ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType).ErrorFormat(Resources.UnableToGetConnection, "BrimetoConnect");
                        return;
                    }

                    m_FileAccessController = new ConnectAccessController(connectionToUse, accessOptions);

                    selectedFiles = await m_FileAccessController.GetFilesToImportAsync();
                }

                // Archives are expanded first; a false result ends the import, otherwise the list
                // and options may now hold extracted files.
                if (!ZippedFileUtilities.UnZippIfZipped(ref selectedFiles, ref fileOptions)) return;
                // Nothing to import when the list is null or empty, including after unzipping.
                if (selectedFiles == null || !selectedFiles.Any()) return;

                // Both helpers write into the options, the second from the controller's state, and
                // must run before the adapter lookup reads fileOptions.Filenames.
                AccessControllerHelper.UpdatePropertiesWithSelectedFileInfo(ref fileOptions, selectedFiles);
                AccessControllerHelper.UpdateProperties(ref fileOptions, m_FileAccessController);

                // Instead of adding all filters to the OpenFile dialog it is better to restrict the file extension as it is from the Connection
                // Get the filter we are working with
                string selectedFilter = m_FileAccessController.GetSelectedFilter();
                ImExNovapointFormatAdapterBase adapter = null;
                // When the service reports the filter it used, the adapter is matched by that
                // filter; an unknown filter stops the import.
                if (!string.IsNullOrEmpty(selectedFilter))
                {
                    adapter = policy.FileToolkit.AdapterManager.FindAdapterWithFilter(selectedFilter) as ImExNovapointFormatAdapterBase;
                    if (adapter == null) return;

                    fileOptions.Adapter = adapter;
                    fileOptions.TemplateFilter = adapter.Filter;
                }
                else
                {                   
                    // Without a filter, the adapter is chosen from the extension of the first
                    // filename; for example "bridge.ifc" gives ".ifc" and the first adapter
                    // registered for it is used.
                    var adapters = policy.FileToolkit.AdapterManager.FindAdaptersForExtension(Path.GetExtension(fileOptions.Filenames.First()));
                    adapter = adapters.First() as ImExNovapointFormatAdapterBase;
                    if (adapter == null) return;

                    fileOptions.Adapter = adapter;
                    fileOptions.TemplateFilter = adapter.Filter;
                }

                // Only the local paths of the selected entries are passed on to reading.
                Collection<string> selectedFileCollection = new Collection<string>(selectedFiles.Select(item=>item.FilePath).ToList());
                EvaluateReadAndPreviewFiles(selectedFileCollection, adapter);
            }
            finally
            {
                m_BrimetoConnectButton.Enabled = true;
            }
        }

        /// <summary>
        /// Same flow as the first connection handler for the second client type, except that a
        /// missing selected filter stops the import instead of falling back to the file extension.
        /// </summary>
        private async void m_FilesFromProjectWiseButton_Clicked(object sender, EventArgs e)
        {
            // Disabled for the whole operation; the finally block re-enables it on every exit
            // inside the try.
            m_ProjectWiseButton.Enabled = false;
            var fileOptions = Options as OpenFileToolOptions;
            if (fileOptions == null)
                return;
            fileOptions.ImportFromConnection = true;
            if (fileOptions.DestinationModel == null)
            {
                fileOptions.DestinationModel = ApplicationBase.DataManager.ActiveModel as QuadriModel;
            }

            try
            {
                var policy = new FileHandlingPolicies(ServiceManager.Instance);
                var filter = policy.FileToolkit.GetAdapterFilters();
                List<SelectedFileInfo> selectedFiles;

                // A replayable earlier selection is reused; otherwise the service is browsed with
                // the adapter filter list.
                if (!HasPreSelectedFiles())
                {
                    var connectionToUse = ApplicationBase.DataManager.GetConnectionServiceClient("ProjectWise") as IFileConnectionServiceClient;
                    if (connectionToUse == null)
                    {
                        ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType).ErrorFormat(Resources.UnableToGetConnection, "ProjectWise");
                        return;
                    }

                    m_FileAccessController = new ConnectAccessController(connectionToUse);

                    // Saved for later replays, which look the client up by this type string.
                    fileOptions.ConnectedServiceProvider = connectionToUse.ServiceClientType;

                    selectedFiles = await m_FileAccessController.GetFilesFromTcAsync(filter, true);

                }
                else
                {
                    //Not first time Open File tool is used            
                    var accessOptions = ConnectOptionsHelper.SetAccessControllerOptions(filter, fileOptions);

                    var connectionToUse = ApplicationBase.DataManager.GetConnectionServiceClient(fileOptions.ConnectedServiceProvider) as IFileConnectionServiceClient;
                    if (connectionToUse == null)
                    {
                        ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType).ErrorFormat(Resources.UnableToGetConnection, "ProjectWise");
                        return;
                    }

                    m_FileAccessController = new ConnectAccessController(connectionToUse, accessOptions);

                    selectedFiles = await m_FileAccessController.GetFilesToImportAsync();
                }

                // A false result from unzipping ends the import; an empty list after unzipping
                // also ends it.
                if (!ZippedFileUtilities.UnZippIfZipped(ref selectedFiles, ref fileOptions)) return;
                if (selectedFiles == null || !selectedFiles.Any()) return;

                // These update the options from the selection and the controller before the filter
                // is read.
                AccessControllerHelper.UpdatePropertiesWithSelectedFileInfo(ref fileOptions, selectedFiles);
                AccessControllerHelper.UpdateProperties(ref fileOptions, m_FileAccessController);

                // Instead of adding all filters to the OpenFile dialog it is better to restrict the file extension as it is from the Connection
                // Get the filter we are working with
                string selectedFilter = m_FileAccessController.GetSelectedFilter();
                // This handler has no extension fallback: no filter means no adapter and no
                // import.
                if (string.IsNullOrEmpty(selectedFilter)) return;
                var adapter = policy.FileToolkit.AdapterManager.FindAdapterWithFilter(selectedFilter) as ImExNovapointFormatAdapterBase;
                if (adapter == null) return;

                fileOptions.Adapter = adapter;
                fileOptions.TemplateFilter = adapter.Filter;

                // Only the local paths of the selected entries are read.
                Collection<string> selectedFileCollection = new Collection<string>(selectedFiles.Select(item => item.FilePath).ToList());
                EvaluateReadAndPreviewFiles(selectedFileCollection, adapter);
            }
            finally
            {
                m_ProjectWiseButton.Enabled = true;
            }
        }

        /// <summary>
        /// Same flow as the first connection handler for the third client type, and additionally
        /// stores the controller's ID path list in the options.
        /// </summary>
        private async void m_FilesFromViewpointButton_Clicked(object sender, EventArgs e)
        {
            // Disabled for the whole operation; the finally block re-enables it on every exit
            // inside the try.
            m_ViewpointButton.Enabled = false;

            var fileOptions = Options as OpenFileToolOptions;
            if (fileOptions == null)
                return;
            fileOptions.ImportFromConnection = true;
            if (fileOptions.DestinationModel == null)
            {
                fileOptions.DestinationModel = ApplicationBase.DataManager.ActiveModel as QuadriModel;
            }

            try
            {         
                var policy = new FileHandlingPolicies(ServiceManager.Instance);
                var filter = policy.FileToolkit.GetAdapterFilters();
                List<SelectedFileInfo> selectedFiles;
                // A replayable earlier selection is reused; otherwise the service is browsed with
                // the adapter filter list.
                if (!HasPreSelectedFiles())
                {
                    var connectionToUse = ApplicationBase.DataManager.GetConnectionServiceClient("Viewpoint") as IFileConnectionServiceClient;
                    if (connectionToUse == null)
                    {
                        ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType).ErrorFormat(Resources.UnableToGetConnection, "Viewpoint");
                        return;
                    }

                    m_FileAccessController = new ConnectAccessController(connectionToUse);

                    // Saved for later replays, which look the client up by this type string.
                    fileOptions.ConnectedServiceProvider = connectionToUse.ServiceClientType;

                    selectedFiles = await m_FileAccessController.GetFilesFromTcAsync(filter, true);
                }
                else
                {
                    //Not first time Open File tool is used            
                    var accessOptions = ConnectOptionsHelper.SetAccessControllerOptions(filter, fileOptions);

                    var connectionToUse = ApplicationBase.DataManager.GetConnectionServiceClient(fileOptions.ConnectedServiceProvider) as IFileConnectionServiceClient;
                    if (connectionToUse == null)
                    {
                        ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType).ErrorFormat(Resources.UnableToGetConnection, "Viewpoint");
                        return;
                    }

                    m_FileAccessController = new ConnectAccessController(connectionToUse, accessOptions);

                    selectedFiles = await m_FileAccessController.GetFilesToImportAsync();
                }

                // A false result from unzipping ends the import; an empty list after unzipping
                // also ends it.
                if (!ZippedFileUtilities.UnZippIfZipped(ref selectedFiles, ref fileOptions)) return;
                if (selectedFiles == null || !selectedFiles.Any()) return;

                AccessControllerHelper.UpdatePropertiesWithSelectedFileInfo(ref fileOptions, selectedFiles);
                AccessControllerHelper.UpdateProperties(ref fileOptions, m_FileAccessController);
                // Only this handler keeps the ID path list, taken from the same controller that
                // produced the selection.
                fileOptions.ConnectedSelectionIdPathList = m_FileAccessController.GetIdPathList();

                // Instead of adding all filters to the OpenFile dialog it is better to restrict the file extension as it is from the Connection
                // Get the filter we are working with
                string selectedFilter = m_FileAccessController.GetSelectedFilter();
                ImExNovapointFormatAdapterBase adapter = null;
                // Adapter found by the service's filter when given, otherwise by the first
                // filename's extension, as in the first connection handler.
                if (!string.IsNullOrEmpty(selectedFilter))
                {
                    adapter = policy.FileToolkit.AdapterManager.FindAdapterWithFilter(selectedFilter) as ImExNovapointFormatAdapterBase;
                    if (adapter == null) return;

                    fileOptions.Adapter = adapter;
                    fileOptions.TemplateFilter = adapter.Filter;
                }
                else
                {
                    var adapters = policy.FileToolkit.AdapterManager.FindAdaptersForExtension(Path.GetExtension(fileOptions.Filenames.First()));
                    adapter = adapters.First() as ImExNovapointFormatAdapterBase;
                    if (adapter == null) return;

                    fileOptions.Adapter = adapter;
                    fileOptions.TemplateFilter = adapter.Filter;
                }

                // Only the local paths of the selected entries are read.
                Collection<string> selectedFileCollection = new Collection<string>(selectedFiles.Select(item => item.FilePath).ToList());
                EvaluateReadAndPreviewFiles(selectedFileCollection, adapter);
            }
            finally
            {
             m_ViewpointButton.Enabled = true;
            }
        }

        /// <summary>
        /// Local file route: clears the connection flag, lets the user pick files through
        /// SelectFiles, stores the adapter, unzips if needed and reads.
        /// </summary>
        void m_OpenFilesButton_Clicked(object sender, EventArgs e)
        {
            var tool = Tool as OpenFileTool;
            if (tool == null)
                return;

            var fileOptions = Options as OpenFileToolOptions;
            if (fileOptions != null)
            {
                // Cleared so ReadFilesFromTask counts these files on the file button instead of
                // the connections button.
                fileOptions.ImportFromConnection = false;

                if (fileOptions.DestinationModel == null)
                {
                    fileOptions.DestinationModel = ApplicationBase.DataManager.ActiveModel as QuadriModel;
                }

                ImExNovapointFormatAdapterBase adapter = null;

                // SelectFiles returns null when the dialog is cancelled or the selection is
                // rejected, which ends the click here.
                var files = SelectFiles(ref adapter);
                if (files == null)
                    return;

                // Stored before unzipping, so the options already hold the adapter that the unzip
                // step and reading may use.
                fileOptions.Adapter = adapter;

                if (!ZippedFileUtilities.UnZippIfZipped(ref files, ref fileOptions)) return;
                EvaluateReadAndPreviewFiles(files, adapter);
            }
        }

        /// <summary>
        /// Folder route: like the file route, but every matching file in the chosen folder is
        /// collected by SelectAllFilesFromFolder.
        /// </summary>
        void m_OpenFolderButton_Clicked(object sender, EventArgs e)
        {
            var tool = Tool as OpenFileTool;
            if (tool == null)
                return;

            var fileOptions = Options as OpenFileToolOptions;
            if (fileOptions != null)
            {
                fileOptions.ImportFromConnection = false;

                if (fileOptions.DestinationModel == null)
                {
                    fileOptions.DestinationModel = ApplicationBase.DataManager.ActiveModel as QuadriModel;
                }

                ImExNovapointFormatAdapterBase adapter = null;

                // Unlike the file route, the result is not checked for null before being stored
                // and unzipped.
                var files = SelectAllFilesFromFolder(ref adapter);
                fileOptions.Adapter = adapter;
                
                if (!ZippedFileUtilities.UnZippIfZipped(ref files, ref fileOptions)) return;
                
                EvaluateReadAndPreviewFiles(files, adapter);

            }
        }

        /// <summary>
        /// Imports one IFC file chosen through InterlinkFileImportForm, then records and reads it
        /// the same way EvaluateReadAndPreviewFiles does.
        /// </summary>
        void m_InterlinkButton_Clicked(object sender, EventArgs e)
        {
            var triggerButton = sender as UiRibbonButton;

            // Nothing happens without an active model.
            if (ApplicationBase.DataManager.ActiveModel != null)
            {
                var tool = Tool as OpenFileTool;
                if (tool == null)
                    return;

                var fileOptions = Options as OpenFileToolOptions;
                if (fileOptions == null)
                    return;

                if (fileOptions.DestinationModel == null)
                {
                    fileOptions.DestinationModel = ApplicationBase.DataManager.ActiveModel as QuadriModel;
                }

                var policy = new FileHandlingPolicies(ServiceManager.Instance);
                // Because this filter string is non-empty, the adapter is always found by filter;
                // the FindSelectedAdapter branch below is not taken.
                string selectedFilter = @"IFC (*.ifc;*.ifcXML)|*.ifc;*.ifcXML";
                var toolkit = policy.FileToolkit;
                var adapter =
                    !string.IsNullOrEmpty(selectedFilter) ?
                    toolkit.AdapterManager.FindAdapterWithFilter(selectedFilter) :
                    policy.FindSelectedAdapter();

                var ifcAdapter = adapter as ImExNovapointFormatAdapterBase;
                // An adapter whose SupportedFormatName is "QuadriModel" switches on the task check
                // box in the options.
                if (ifcAdapter != null &&
                    ifcAdapter.SupportedFormatName == "QuadriModel")
                {
                    fileOptions.EnableTaskCheckBox = true;
                }

                var frm = new InterlinkFileImportForm();
                Collection<string> files = new Collection<string>();
                // Only an OK result with a non-empty path continues; cancel or an empty path ends
                // the click.
                if (DialogResult.OK == frm.ShowDialog())
                {
                    var file = frm.getFile();
                    if (file != null && file.Length > 0)
                    {
                        files.Add(file);
                    }
                    else
                        return;
                }
                else
                    return;

                if (files == null)
                    return;

                // Clearing before AddRange replaces the original list rather than appending to it.
                fileOptions.OriginalFiles.Clear();
                fileOptions.IsOriginalFilesChanged = true;
                fileOptions.OriginalFiles.AddRange(files.ToList());

                fileOptions.Filenames.Clear();
                // Filenames is refilled only for task reruns or templates; otherwise it is left
                // empty here.
                if (fileOptions.IsTaskReRun || fileOptions.IsTemplate)
                {
                    foreach (var file in files)
                        fileOptions.Filenames.Add(file);
                }

                // With files not yet read, a rerun or template marks the files changed and
                // rebuilds ReaderOptions.Files from Filenames, using the first as the current
                // FileInfo.
                if (!fileOptions.AreFilesRead)
                {
                    if (fileOptions.IsTaskReRun || fileOptions.IsTemplate)
                    {
                        if (files.Count > 0)
                        {
                            fileOptions.IsFilesChanged = true;
                            if (fileOptions.ReaderOptions != null)
                            {
                                fileOptions.ReaderOptions.Files = fileOptions.Filenames
                                                                        .Select(file => new FileInfo(file))
                                                                        .ToList();
                                if (fileOptions.ReaderOptions.Files.Any())
                                {
                                    fileOptions.ReaderOptions.FileInfo = fileOptions.ReaderOptions.Files.First();
                                }
                            }
                        }
                    } 
                }
                else
                {
                    // In this branch AreFilesRead is already true, so any non-empty selection
                    // marks the files changed.
                    if (fileOptions.AreFilesRead || fileOptions.IsTaskReRun || fileOptions.IsTemplate)
                    {
                        if (files.Count > 0)
                        {
                            fileOptions.IsFilesChanged = true;
                        }
                    }                    
                }                   


                // A task rerun only records the file; reading and preview are skipped.
                if (fileOptions.IsTaskReRun)
                    return;

                // Reading uses the IFC adapter found above and the single chosen file.
                tool.EvaluateAndReadFiles(ifcAdapter, policy, files);

                // Is Preview is on then preview the feature.
                fileOptions.PreviewFeaturesIfRequested(null, fileOptions.GetDrawingRuleBasedOnAdapter());
            }
        }

        /// <summary>
        /// Shared final step for every route: replaces the recorded file list in the options,
        /// updates change flags and reader options, then reads and previews unless this is a task
        /// rerun. Does nothing without an active model, an OpenFileTool or OpenFileToolOptions.
        /// </summary>
        public void EvaluateReadAndPreviewFiles(Collection<string> files, ImExNovapointFormatAdapterBase adapter)
        {
            if (ApplicationBase.DataManager.ActiveModel != null)
            {
                var tool =Tool as OpenFileTool;
                if (tool == null)
                    return;

                var fileOptions = Options as OpenFileToolOptions;
                if (fileOptions == null)
                    return;

                var policy = new FileHandlingPolicies(ServiceManager.Instance);

                // An adapter whose SupportedFormatName is "QuadriModel" switches on the task check
                // box; other adapters leave it unchanged.
                if (adapter != null &&
                    adapter.SupportedFormatName == "QuadriModel")
                {
                    fileOptions.EnableTaskCheckBox = true;
                }

                // A null list leaves the options untouched, though the check box may already be
                // switched on above.
                if (files == null)
                    return;

                // OriginalFiles is cleared then refilled so it holds exactly this selection; the
                // flag tells consumers the list was replaced.
                fileOptions.OriginalFiles.Clear();
                fileOptions.IsOriginalFilesChanged = true;
                fileOptions.OriginalFiles.AddRange(files.ToList());

                // Filenames is emptied each time and refilled only for task reruns or templates,
                // so for a plain import it stays empty here.
                fileOptions.Filenames.Clear();
                if (fileOptions.IsTaskReRun || fileOptions.IsTemplate)
                {
                    foreach (var file in files)
                        fileOptions.Filenames.Add(file);
                }

                // For a rerun or template whose files are not yet read, a non-empty list marks the
                // files changed and rebuilds ReaderOptions.Files; for example two paths give two
                // FileInfo entries and FileInfo becomes the first.
                if (!fileOptions.AreFilesRead)
                {
                    if (fileOptions.IsTaskReRun || fileOptions.IsTemplate)
                    {
                        if (files.Count > 0)
                        {
                            fileOptions.IsFilesChanged = true;
                            if (fileOptions.ReaderOptions != null)
                            {
                                fileOptions.ReaderOptions.Files = fileOptions.Filenames
                                                                        .Select(file => new FileInfo(file))
                                                                        .ToList();
                                if (fileOptions.ReaderOptions.Files.Any())
                                {
                                    fileOptions.ReaderOptions.FileInfo = fileOptions.ReaderOptions.Files.First();
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Here AreFilesRead is already true, so the condition holds and any non-empty
                    // list only sets IsFilesChanged.
                    if (fileOptions.AreFilesRead || fileOptions.IsTaskReRun || fileOptions.IsTemplate)
                    {
                        if (files.Count > 0)
                        {
                            fileOptions.IsFilesChanged = true;
                        }
                    }
                }


                // A task rerun stops after updating the options; reading and preview do not run
                // from here.
                if (fileOptions.IsTaskReRun)
                    return;

               // Reading goes through the tool with a newly built policy and the adapter chosen by
               // the caller, which may be null.
               tool.EvaluateAndReadFiles(adapter, policy, files);

                // Is Preview is on then preview the feature.
                fileOptions.PreviewFeaturesIfRequested(null, fileOptions.GetDrawingRuleBasedOnAdapter());
            }
        }

        /// <summary>
        /// This is the method that picks the files to read or preview
        /// </summary>
        /// <returns></returns>
        private Collection<string> SelectFiles(ref ImExNovapointFormatAdapterBase adapter)
        {
            var policy = new FileHandlingPolicies(ServiceManager.Instance);
            var fileOptions = Options as OpenFileToolOptions;
            // Reads the options without a null check, so this method expects OpenFileToolOptions
            // to be set.
            var filter = fileOptions.TemplateFilter;
            
            string initialPath = null;
            // For the "DBS" format with earlier files, the dialog starts in the folder of the
            // first one; for example "C:\\data\\a.dbs" gives "C:\\data".
            if (fileOptions.Format == "DBS" && fileOptions.Filenames.Count > 0)
            {
                // Special case - Removal of DBS. Makes Open File Dialog to open in the location of the first file selected
                initialPath = Path.GetDirectoryName(fileOptions.Filenames[0]);
            }

            Collection<string> files = null;
            // The dialog helper fills files only on success; on cancel it stays null and the
            // adapter comes back unchanged from the options.
            adapter = DoOpenFileDialogue(RibbonResources.OpenFile_OpenDialogTitle, ref policy, ref files, filter, initialPath);

            return files;
        }

        /// <summary>
        /// This is the method that picks the files to read or preview
        /// </summary>
        /// <returns></returns>
        private Collection<string> SelectAllFilesFromFolder(ref ImExNovapointFormatAdapterBase adapter)
        {
            var policy = new FileHandlingPolicies(ServiceManager.Instance);
            var fileOptions = Options as OpenFileToolOptions;
            var filter = fileOptions.TemplateFilter;

            string initialPath = null;
            // Same "DBS" rule as SelectFiles: start in the folder of the first earlier file.
            if (fileOptions.Format == "DBS" && fileOptions.Filenames.Count > 0)
            {
                // Special case - Removal of DBS. Makes Open File Dialog to open in the location of the first file selected
                initialPath = Path.GetDirectoryName(fileOptions.Filenames[0]);
            }

            Collection<string> files = null;
            // files is filled once the dialog succeeds and an adapter is found, even if later
            // validation makes the adapter null.
            adapter = DoOpenFileDialogueForFolder(RibbonResources.OpenFolder_OpenFolderDialogTitle, ref policy, ref files, filter, initialPath);

            return files;
        }

        /// <summary>
        /// Do the actual Open file dialogue
        /// </summary>
        /// <param name="dlgTitle"></param>
        /// <param name="policy"></param>
        /// <param name="files"></param>
        /// <returns></returns>
        public ImExNovapointFormatAdapterBase DoOpenFileDialogue(string dlgTitle, ref FileHandlingPolicies policy, ref Collection<string> files, string filter = null, string initialPath = null)
        {
            var fileOptions = Options as OpenFileToolOptions;
            var adapter = fileOptions?.Adapter;
            // A template filter stored in the options overrides the filter passed in.
            if (!string.IsNullOrEmpty(fileOptions?.TemplateFilter))
            {
                filter = fileOptions.TemplateFilter;
            }
     
            var dialog = policy.CreateAndConfigureOpenDialogForFilesOnly(filter, true);
            dialog.Title = dlgTitle;
            // An initial folder is applied only when it exists on disk; otherwise the dialog keeps
            // its own default.
            if (!string.IsNullOrEmpty(initialPath) && Directory.Exists(initialPath))
            {
                dialog.InitialDirectory = initialPath;
            }            
            
            var toolkit = policy.FileToolkit;
            if (dialog.ShowDialog(ApplicationBase.Instance.MainForm) == DialogResult.OK)
            {
                // First check: every chosen file must have an extension listed by the filter in
                // use, else an error is logged and null returned.
                if (filter != null && !IsFileOfRequiredFormat(filter, dialog.FileNames))
                {
                    policy.FileArgs.ErrorLog.Error(Resources.InvalidFileFormatSelected);
                    return null;
                }

                Form mainForm = ApplicationBase.Instance.UI.MainForm;
                if (mainForm != null)
                {
                    // Repaints the main form after the dialog closes, before the slower adapter
                    // lookup and reading.
                    mainForm.Refresh();
                }

                policy.SaveRecentlyUsedInfo(dialog);

                // With a filter the adapter is matched by it; without one the policy picks the
                // adapter for the dialog's selection.
                var selectedAdapter = !string.IsNullOrEmpty(filter) ?
                                    toolkit.AdapterManager.FindAdapterWithFilter(filter) :
                                    policy.FindSelectedAdapter();

                adapter = selectedAdapter as ImExNovapointFormatAdapterBase;
                if (adapter == null)
                    return null;
                // The adapter's own filter is stored before the second check, so later dialogs
                // open with it.
                fileOptions.TemplateFilter = adapter.Filter;
                // Second check against the adapter's own filter, which can be narrower than the
                // one used for the dialog.
                if (adapter.Filter != null && !IsFileOfRequiredFormat(adapter.Filter, dialog.FileNames))
                {
                    policy.FileArgs.ErrorLog.Error(Resources.InvalidFileFormatSelected);
                    return null;
                }
                files = new Collection<string>(dialog.FileNames);

                // A task rerun that is not a multi-import from origin accepts one file only; for
                // example three files give a message and null adapter and files.
                if (fileOptions.IsTaskReRun && !fileOptions.IsMultiImportFromOrigin && files.Count > 1)
                {
                    // Can not select more than one file when reimporting
                    MessageBox.Show(Resources.MultipleFilesForSingleFileReImport,
                                    ApplicationBase.Instance.Title,
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Information);
                    adapter = null;
                    files = null;
                }

                // The adapter check matters because the block above may already have cleared both;
                // an adapter without multiselect support also rejects more than one file.
                if (adapter != null && !adapter.SupportMultiselect && files.Count > 1)
                {
                    // Dont allow multi select.
                    m_Log.WarnFormat("Adapter don't support multi select");
                    VnMessageBox.Show("Adapter don't support multi select", ApplicationBase.Instance.Title,
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Information);
                    adapter = null;
                    files = null;
                }
            }

            return adapter;
        }

        /// <summary>
        /// Do the actual Open file dialogue for select all from folder
        /// </summary>
        /// <param name="dlgTitle"></param>
        /// <param name="policy"></param>
        /// <param name="files"></param>
        /// <returns></returns>
        public ImExNovapointFormatAdapterBase DoOpenFileDialogueForFolder(string dlgTitle, ref FileHandlingPolicies policy, ref Collection<string> files, string filter = null, string initialPath = null)
        {
            var fileOptions = Options as OpenFileToolOptions;
            // Without OpenFileToolOptions nothing is shown and null is returned.
            if (fileOptions == null) return null;
            var adapter = fileOptions?.Adapter;
            if (!string.IsNullOrEmpty(fileOptions?.TemplateFilter))
            {
                filter = fileOptions.TemplateFilter;
            }

            // The folder dialog is configured from the same filter, which the options' template
            // filter may have replaced.
            var dialog = policy.CreateAndConfigureOpenDialogForFolder(filter, false);
            dialog.Title = dlgTitle;
            if (!string.IsNullOrEmpty(initialPath) && Directory.Exists(initialPath))
            {
                dialog.InitialDirectory = initialPath;
            }

            var toolkit = policy.FileToolkit;
           
            if (dialog.ShowDialog(ApplicationBase.Instance.MainForm) == DialogResult.OK)
            {
                Form mainForm = ApplicationBase.Instance.UI.MainForm;
                if (mainForm != null)
                {
                    mainForm.Refresh();
                }

                policy.SaveRecentlyUsedInfo(dialog);

                // Adapter from the filter when there is one, otherwise from the policy's
                // selection.
                var selectedAdapter = !string.IsNullOrEmpty(filter) ?
                                    toolkit.AdapterManager.FindAdapterWithFilter(filter) :
                                    policy.FindSelectedAdapter();

                adapter = selectedAdapter as ImExNovapointFormatAdapterBase;
                if (adapter == null)
                    return null;

                // Collects the files in the chosen folder that have one of the adapter's supported
                // export extensions.
                files = ReadFileHelper.GetFilesFromFolder(dialog.FileName, adapter.SupportedExportExtensions);

                // Every gathered file must also match the adapter's filter; if not, an error is
                // logged and null returned, while files keeps the gathered list.
                if (adapter.Filter != null &&
                    !IsFileOfRequiredFormat(adapter.Filter, files))
                {
                    policy.FileArgs.ErrorLog.Error(Resources.InvalidFileFormatSelected);
                    return null;
                }

                // The flag makes ReadFilesFromTask show the count on the folder button.
                fileOptions.SelectAllFromFolder = true;
                fileOptions.TemplateFilter = adapter.Filter;

                // An adapter without multiselect support accepts one file only; with more, the
                // adapter becomes null while files keeps the list.
                if (!adapter.SupportMultiselect && files.Count > 1)
                {
                    // Dont allow multi select.
                    m_Log.WarnFormat("Adapter don't support multi select");
                    MessageBox.Show("Adapter don't support multi select", ApplicationBase.Instance.Title,
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Information);
                    VnMessageBox.Show("Adapter don't support multi select", @"Multi select",
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Information);
                    adapter = null;
                }
            }

            return adapter;
        }

        /// <summary>
        /// Returns true when every file's extension, compared case-insensitively, appears in the
        /// pattern part of a filter; a pattern containing ".*" accepts everything, and an empty
        /// file list also gives true.
        /// </summary>
        private bool IsFileOfRequiredFormat(string filter, IEnumerable<string> files)
        {
            // Keeps the text after the first "|"; for "IFC (*.ifc;*.ifcXML)|*.ifc;*.ifcXML" this
            // is "*.ifc;*.ifcXML".
            var extension = filter.Substring(filter.IndexOf("|") + 1);
            if (extension.Contains(".*"))
                return true;

            var filterFileExtensions = new List<string>();
            // Peels one pattern per pass: strip the leading "*", then cut at ";"; the example
            // gives ".IFC" then ".IFCXML", and the loop ends once no "*" remains.
            while (extension.Contains("*"))
            {
                if (extension.Substring(0, 1) == "*")
                {
                    extension = extension.Substring(1);
                }

                if (extension.Contains(";"))
                {
                    filterFileExtensions.Add(extension.Substring(0, extension.IndexOf(";")).ToUpper());
                    extension = extension.Substring(extension.IndexOf(";") + 1);
                }
                else
                {
                    filterFileExtensions.Add(extension.ToUpper());
                }
            }

            foreach (var file in files)
            {
                // Path.GetExtension returns only the last extension, so "a.tar.gz" is compared as
                // ".GZ".
                var fileExtension = Path.GetExtension(file).ToUpper();
                var isValidExtension = false;
                foreach (var filterExtension in filterFileExtensions)
                {
                    if (fileExtension == filterExtension)
                    {
                        isValidExtension = true;
                    }
                }

                // One non-matching file rejects the whole set.
                if (!isValidExtension)
                    return false;
            }

            return true;
        }
        #endregion

        #region properties
        /// <summary>
        /// Tells the base class which options type this control works with.
        /// </summary>
        public override Type ToolOptionsType
        {
            get
            {
                return typeof(OpenFileToolOptions);
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// After the base stores the options, the button labels and WFS state are refreshed from
        /// them.
        /// </summary>
        protected override void OnOptionsSet(ToolOptions options)
        {
            base.OnOptionsSet(options);
            UpdateUI(options as OpenFileToolOptions);                       
        }

        /// <summary>
        /// Any options change refreshes the labels and WFS state after the base has handled it.
        /// </summary>
        protected override void Options_Changed(object sender, EventArgs e)
        {
            base.Options_Changed(sender, e);
            UpdateUI(Options as OpenFileToolOptions);
        }

        /// <summary>
        /// Ignores options of any other type; otherwise rewrites the button counts and then sets
        /// the WFS button state.
        /// </summary>
        private void UpdateUI(OpenFileToolOptions fileOptions)
        {
            if (fileOptions == null)
                return;
            ReadFilesFromTask();

            // Set wfs button enabled or disable depending on selected filter            
            EnableDisableWFS();
        }

        /// <summary>
        /// Rewrites the "(n)" counts on the file, folder, connections and WFS buttons so only the
        /// route that supplied the current files shows a non-zero count.
        /// </summary>
        private void ReadFilesFromTask()
        {
            var tool = Tool as OpenFileTool;
            if (tool != null)
            {
                var fileOptions = Options as OpenFileToolOptions;
                if (fileOptions != null)
                {

                    // The connections button shows the filename count only for connection imports;
                    // every other case resets it to "(0)".
                    if (fileOptions.ImportFromConnection && m_FilesFromConnectionsButton != null &&
                        fileOptions.Filenames != null && fileOptions.Filenames.Count > 0)
                    {
                        m_FilesFromConnectionsButton.Text = RibbonResources.Connections_Button + " (" + fileOptions.Filenames.Count + ")";
                    }
                    else if (m_FilesFromConnectionsButton != null)
                    {
                        m_FilesFromConnectionsButton.Text = RibbonResources.Connections_Button + " (0)";
                    }

                    // Unchanged local files: the file button shows Filenames.Count, for example
                    // "(3)" for three files, and the other buttons show "(0)".
                    if (fileOptions.Filenames != null && fileOptions.Filenames.Count > 0 &&
                       !fileOptions.IsFilesChanged && !fileOptions.ImportFromConnection && !fileOptions.IsFeatureService && !fileOptions.SelectAllFromFolder)
                    {
                        m_OpenFilesButton.Text = RibbonResources.OpenFile_OpenFileButton + " (" + fileOptions.Filenames.Count + ")";
                        m_OpenFolderButton.Text = RibbonResources.OpenFolder_OpenFolderButton + @" (0)";
                        if (m_WFSButton != null) m_WFSButton.Text = Resources.WFSButtonText + " (0)";
                    }
                    else if(fileOptions.ImportFromConnection || fileOptions.IsFeatureService)
                    {
                        m_OpenFilesButton.Text = RibbonResources.OpenFile_OpenFileButton + " (0)";
                        m_OpenFolderButton.Text = RibbonResources.OpenFolder_OpenFolderButton + @" (0)";
                        if (fileOptions.IsFeatureService && m_WFSButton != null)
                        {
                            // Check so we are using a QuadriModel
                            var quadri = fileOptions.Model as QuadriModel;
                            if (quadri != null || fileOptions.IsTaskReRun)
                            {
                                // if we have a model we have added a WFS Feature.
                                m_WFSButton.Text = Resources.WFSButtonText + " (1)";
                            }
                        }                       
                    }
                    else if(fileOptions.SelectAllFromFolder)
                    {
                        m_OpenFilesButton.Text = RibbonResources.OpenFile_OpenFileButton + " (0)";
                        m_OpenFolderButton.Text = RibbonResources.OpenFolder_OpenFolderButton + " (" + fileOptions?.Filenames?.Count + ")";
                        if (m_WFSButton != null) m_WFSButton.Text = Resources.WFSButtonText + " (0)";
                    }
                    else
                    {
                        m_OpenFilesButton.Text = RibbonResources.OpenFile_OpenFileButton + " (" + fileOptions.OriginalFiles.Count + ")";
                        m_OpenFolderButton.Text = RibbonResources.OpenFolder_OpenFolderButton + @" (0)";
                        if (m_WFSButton != null) m_WFSButton.Text = Resources.WFSButtonText + " (0)";
                    }
                }
            }
        }

        /// <summary>
        /// True when the options hold a connected project and at least one filename, letting the
        /// connection handlers replay that selection instead of browsing again.
        /// </summary>
        private bool HasPreSelectedFiles()
        {
            // Reads the options without a null check, so connection handlers call it only after
            // confirming the options type.
            var fileOptions = Options as OpenFileToolOptions;

            if (fileOptions.ConnectedProject == null)
                return false;

            if (fileOptions.Filenames.Count == 0)
                return false;

            return true;
        }

        /// <summary>
        /// Enables the WFS button when no format is set or the format is "GML" and disables it for
        /// any other format, for example "IFC".
        /// </summary>
        private void EnableDisableWFS()
        {

            var fileOptions = Options as OpenFileToolOptions;

            if (fileOptions == null)
                return;

            // Decativate wfs button
            if (m_WFSButton != null)
            {                                                                                  
                // A format must be non-empty and differ from "GML" to disable the button.
                if (!string.IsNullOrEmpty(fileOptions.Format) && fileOptions.Format != "GML")
                {
                    m_WFSButton.Enabled = false;
                }
                else
                {
                    m_WFSButton.Enabled = true;
                }
                    
            }
        }

        /// <summary>
        /// Creates the shared user logger on first access and reuses it afterwards.
        /// </summary>
        private static IUserLog UserLog
        {
            get
            {
                if (m_UserLog == null)
                    m_UserLog = ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType);

                return m_UserLog;
            }
        }
        #endregion
    }
}
