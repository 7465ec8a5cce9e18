/*
 * Keeps the chosen document path for the project document tool and shows it in a ribbon group.
 * ProjectDocumentToolOptions stores the path and derives display text for the name, last write
 * date and size from the file on disk each time they are read. The ribbon control lays out three
 * labels and an open button, and the button's dialog writes the picked path into the options. The
 * labels are refreshed from the options when a file is picked, when the options report a change
 * and when the tool is activated, and they are blanked when it is deactivated.
 */
using System.IO;
using Cyvovo.Core.Actions;
using Cyvovo.Core.Tools;
using Cyvovo.Core.UI;
using Cyvovo.Beldalio.Core;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Properties;
using RibbonResources = Cyvovo.Beldalio.Properties.RibbonResources;

namespace Cyvovo.Novapoint.Tools
{
    /// <summary>
    /// Options for the <see cref="ProjectDocumentTool"/> class.
    /// </summary>
    public class ProjectDocumentToolOptions : ToolOptions
    {
        /// <summary>
        /// The display properties do not read this; Reset clears it along with the file name.
        /// </summary>
        public QuadriCompositeTaskDefinition ParentDocumentSet { get; set; }

        private string m_FileName;

        public string FileName
        {
            get
            {
                return m_FileName;
            }
            // Only a real change is stored and announced through NotifyChange, so reassigning the
            // current path raises nothing.
            set
            {
                if (string.Equals(m_FileName, value))
                {
                    return;
                }
                m_FileName = value;
                NotifyChange();
            }
        }

        /// <summary>
        /// Each display property builds a new FileInfo on every read, so values follow the file's
        /// current state on disk rather than a cached one; an unset path yields an empty string.
        /// </summary>
        public string DisplayFileLastWriteTime
        {
            get
            {
                if (string.IsNullOrEmpty(FileName))
                {
                    return string.Empty;
                }

                var fileInfo = new FileInfo(FileName);
                return fileInfo.LastWriteTime.ToShortDateString();
            }
        }

        public string DisplayFileSize
        {
            get
            {
                if (string.IsNullOrEmpty(FileName))
                {
                    return string.Empty;
                }

                var fileInfo = new FileInfo(FileName);
                // Integer division truncates: 1500 bytes show as 1 kb, and anything under 1024
                // bytes shows as 0 kb.
                return $"{fileInfo.Length / 1024} kb";
            }
        }

        public string DisplayFileName
        {
            get
            {
                if (string.IsNullOrEmpty(FileName))
                {
                    return string.Empty;
                }

                var fileInfo = new FileInfo(FileName);
                return fileInfo.Name;
            }
        }

        public bool FileExists
        {
            get
            {
                if (string.IsNullOrEmpty(FileName))
                {
                    return false;
                }

                var fileInfo = new FileInfo(FileName);
                return fileInfo.Exists;
            }
        }

        #region Activation Overridables

        /// <summary>
        /// Clearing FileName goes through the setter, so a change notification fires unless the
        /// name is already empty.
        /// </summary>
        public override void Reset()
        {
            FileName = string.Empty;
            ParentDocumentSet = null;
        }
        #endregion
    }

    public class ProjectDocumentToolOptionsRibbonControl : RibbonToolOptionsControl
    {
        private readonly UiStripLayout m_StripLayout;
        private readonly UiStripLayout m_StripLayout2;
        private readonly UiRibbonLabel m_DocumentName;
        private readonly UiRibbonLabel m_DocumentModified;
        private readonly UiRibbonLabel m_DocumentSize;

        private readonly UiRibbonButton m_OpenFilesButton;

        /// <summary>
        /// One chunk holds two vertical strips: the first carries the name, date and size labels,
        /// and the second the open button.
        /// </summary>
        public ProjectDocumentToolOptionsRibbonControl()
        {
            RibbonChunkItem = new UiRibbonChunk(RibbonResources.ProjectDocumentTool_DocumentChunk);
            m_StripLayout = new UiStripLayout
                            {
                                ItemSpacing = 6, LayoutDirection = UiLayoutDirection.Vertical, ItemJustification = UiItemJustification.Near,
                            };
            m_StripLayout2 = new UiStripLayout
                             {
                                 ItemSpacing = 6, LayoutDirection = UiLayoutDirection.Vertical,
                             };

            RibbonChunkItem.RibbonChunkItems.Add(m_StripLayout);
            RibbonChunkItem.RibbonChunkItems.Add(m_StripLayout2);

            m_DocumentName = new UiRibbonLabel(RibbonResources.ProjectDocumentTool_FileName) {TextSpace = 150};
            m_DocumentModified = new UiRibbonLabel(RibbonResources.ProjectDocumentTool_Date) {LabelAlignment = UiLabelAlignment.Left};
            m_DocumentSize = new UiRibbonLabel(RibbonResources.ProjectDocumentTool_Size) {LabelAlignment = UiLabelAlignment.Left};

            m_StripLayout.RibbonChunkItems.Add(m_DocumentName);
            m_StripLayout.RibbonChunkItems.Add(m_DocumentModified);
            m_StripLayout.RibbonChunkItems.Add(m_DocumentSize);

            m_OpenFilesButton = new UiRibbonButton(RibbonResources.ProjectDocumentTool_OpenBtn_Text)
                                {
                                    SvgImage = ConfigurationResources.ImportToolsSelectFiles_svg,
                                    TextContentRelation = UiTextContentRelation.SeparateLine,
                                    SuperToolTip = new SuperToolTip(RibbonResources.ProjectDocumentTool_OpenBtn_TooltipText, RibbonResources.ProjectDocumentTool_OpenBtn_TooltipDesc),
                                };
            m_OpenFilesButton.Clicked += OpenFilesButtonClicked;
            m_StripLayout2.RibbonChunkItems.Add(m_OpenFilesButton);
        }

        /// <summary>
        /// Does nothing unless both the active tool and its options are the project document types.
        /// Cancelling the dialog leaves the current file unchanged.
        /// </summary>
        private void OpenFilesButtonClicked(object sender, System.EventArgs e)
        {
            if (!(Tool is ProjectDocumentTool projectPdfTool))
            {
                return;
            }

            if (!(Options is ProjectDocumentToolOptions options))
            {
                return;
            }

            var openFileDlg = new System.Windows.Forms.OpenFileDialog();
            if (openFileDlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                options.FileName = openFileDlg.FileName;
                UpdateUI(options);
            }
        }

        /// <summary>
        /// Options of another type reach UpdateUI as null, which shows the no-file text.
        /// </summary>
        protected override void Options_Changed(object sender, System.EventArgs e)
        {
            base.Options_Changed(sender, e);

            var options = Options as ProjectDocumentToolOptions;
            UpdateUI(options);
        }

        public override void OnToolActivated()
        {
            base.OnToolActivated();

            if (Options is ProjectDocumentToolOptions options)
            {
                UpdateUI(options);
            }
        }

        
        /// <summary>
        /// Passing null blanks the labels while the tool is inactive.
        /// </summary>
        public override void OnToolDeactivated()
        {
            base.OnToolDeactivated();

            UpdateUI(null);
        }

        /// <summary>
        /// Null options and an unset path both show the no-file text for the name. Date and size
        /// fall back to empty only for null options, because the display properties already return
        /// empty for an unset path.
        /// </summary>
        private void UpdateUI(ProjectDocumentToolOptions options)
        {
            m_DocumentName.Text = string.IsNullOrEmpty(options?.DisplayFileName) ? Resources.No_file_selected : options.DisplayFileName;
            m_DocumentModified.Text = options?.DisplayFileLastWriteTime ?? string.Empty;
            m_DocumentSize.Text = options?.DisplayFileSize ?? string.Empty;
        }
    }
}
