/*
 * A ribbon panel for an orthophoto tool that shows the folder list held in OrthophotoToolOptions
 * as gallery labels, and offers buttons to add and remove folders. Each label carries an icon and
 * tooltip saying whether the folder exists. When the host sets or changes the options,
 * ReadValuesFromOptions rebuilds the gallery from Paths. The add button appends a folder to the
 * gallery, Paths and AddedPaths together. The remove button hands the list to
 * OrthophotoRemovePathsForm and rebuilds the gallery from its result, while the remove button
 * stays enabled only while Paths has entries.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using log4net;
using Cyvovo.Core.Actions;
using Cyvovo.Core.Math;
using Cyvovo.Core.Tools;
using Cyvovo.Core.UI;
using Cyvovo.Core.Application;
using Cyvovo.Novapoint.Extensions.EDS.Properties;
using Cyvovo.Novapoint.Extensions.EDS.Tools;

namespace Cyvovo.Novapoint.Extensions.EDS.Controls

{
    /// <summary>
    /// Every member reads Options through a cast to OrthophotoToolOptions, which is the type
    /// ToolOptionsType reports.
    /// </summary>
    public class OrthophotoSourceRibbonControl : RibbonToolOptionsControl
    {
        #region Ribbon Items
        private UiRibbonGallery m_SourcePathGallery;
        private UiRibbonButton m_BrowseButton;
        private UiRibbonButton m_RemoveButton;
        #endregion

        /// <summary>
        /// Set only while ReadValuesFromOptions refills the gallery; WriteValuesToOptions returns
        /// early while it is true, so refilling from the options never writes back into them.
        /// </summary>
        private bool m_Updating = false;

        // Keeps track of last path selected
        private string m_lastPath;
        
        /// <summary>
        /// Builds the panel: the folders the orthophotos are read from (each marked whether it is there), the button
        /// that adds a folder and the one that removes folders.
        /// </summary>
        public OrthophotoSourceRibbonControl()
        {
            // Children are added in the order gallery, add button, remove button, which sets their
            // order in the horizontal strip.
            RibbonChunkItem = new UiStripLayout { LayoutDirection = UiLayoutDirection.Horizontal, ItemSpacing = 4 };
            m_SourcePathGallery = new UiRibbonGallery(Resources.OrthophotoPathsPropertyCaption);
            m_BrowseButton = new UiRibbonButton("Add folder...");
            m_BrowseButton.Clicked += m_BrowseButton_Clicked;
            m_RemoveButton = new UiRibbonButton("Remove folders...");
            m_RemoveButton.Clicked += m_RemoveButton_Clicked;
            RibbonChunkItem.RibbonChunkItems.Add(m_SourcePathGallery);
            RibbonChunkItem.RibbonChunkItems.Add(m_BrowseButton);
            RibbonChunkItem.RibbonChunkItems.Add(m_RemoveButton);
        }

        public override Type ToolOptionsType
        {
            get { return typeof(OrthophotoToolOptions); }
        }

        /// <summary>
        /// Removes only the UiRibbonLabel children and then re-adds one label per path in Paths
        /// order. The ToList copy lets items be removed without changing the collection that is
        /// being enumerated.
        /// </summary>
        private void UpdateGallery()
        {
            foreach (UiRibbonLabel child in m_SourcePathGallery.RibbonChunkItems.OfType<UiRibbonLabel>().ToList())
            {
                m_SourcePathGallery.RibbonChunkItems.Remove(child);
            }

            foreach (var path in (Options as OrthophotoToolOptions).Paths)
            {
                AddToGallery(path);
            }
            SetRemoveButton();
        }
        
        /// <summary>
        /// New options replace whatever the gallery showed, so it is rebuilt and the remove button
        /// state is refreshed.
        /// </summary>
        protected override void OnOptionsSet(ToolOptions options)
        {
            base.OnOptionsSet(options);
            ReadValuesFromOptions();
            SetRemoveButton();
        }

        /// <summary>
        /// Runs on any change to the bound options, keeping the gallery in step with Paths.
        /// </summary>
        protected override void Options_Changed(object sender, EventArgs e)
        {
            base.Options_Changed(sender, e);
            ReadValuesFromOptions();
            SetRemoveButton();
        }
        
        /// <summary>
        /// Enabled only for OrthophotoToolOptions with at least one path; null options or options
        /// of another type disable it.
        /// </summary>
        private void SetRemoveButton()
        {
            OrthophotoToolOptions opt = Options as OrthophotoToolOptions;
            if (opt != null)
            {
                m_RemoveButton.Enabled = opt.Paths.Count > 0;
                return;
            }
            m_RemoveButton.Enabled = false;
        }

        /// <summary>
        /// Clears every gallery item, not just labels, and adds one label per path. With null
        /// options, or options of another type, it returns and the gallery is left untouched. The
        /// finally block resets m_Updating even if adding a label throws.
        /// </summary>
        private void ReadValuesFromOptions()
        {
            if (Options == null)
            {
                return;
            }
            OrthophotoToolOptions opt = Options as OrthophotoToolOptions;
            if (opt == null)
            {
                return;
            }

            m_Updating = true;

            try
            {
                m_SourcePathGallery.RibbonChunkItems.Clear();
                foreach (string path in opt.Paths)
                {
                    AddToGallery(path);
                }

            }
            finally
            {
                m_Updating = false;
            }
            SetRemoveButton();
        }

        private void WriteValuesToOptions()
        {
            if (Options == null)
            {
                return;
            }
            OrthophotoToolOptions opt = Options as OrthophotoToolOptions;
            if (opt == null)
            {
                return;
            }

            if (m_Updating)
            {
                return;
            }

            opt.BeginUpdate();

            opt.EndUpdate();
        }

        /// <summary>
        /// Only re-enables the controls and does not refill the gallery; the labels come back when
        /// options are set or changed.
        /// </summary>
        public override void OnToolActivated()
        {
            SetRemoveButton();
            
            m_SourcePathGallery.Enabled = true;
            m_BrowseButton.Enabled = true;
        }

        public override void OnToolDeactivated()
        {
            // Empties the gallery; Paths itself is not touched.
            m_SourcePathGallery.RibbonChunkItems.Clear();
        }
        
        /// <summary>
        /// Paths longer than 45 characters are shortened to the first 20 characters, then "....",
        /// then the last 20, giving 44 characters. For example, a 60-character path keeps
        /// characters 0–19 and 40–59. The full path stays in Tooltip and SuperToolTip, and each
        /// label gets a fresh Guid name, so two labels never share a name.
        /// </summary>
        private void AddToGallery(string selectedPath)
        {
            string tmp = selectedPath;
            if (selectedPath.Length > 45)
            {
                tmp = selectedPath.Substring(0, 20) + "...." +
                      selectedPath.Substring(selectedPath.Length - 20);
            }

            UiRibbonLabel newPath = new UiRibbonLabel(tmp, Guid.NewGuid().ToString())
            {
                ShowText = true, Stretch = true, Tooltip = selectedPath
            };

            // Checked once, when the label is built; a folder created or deleted later shows its
            // old state until the gallery is rebuilt.
            if (PathIsAccessible(selectedPath))
            {
                newPath.Image = Resources.Accessible;
                newPath.SuperToolTip = new SuperToolTip(selectedPath,
                    Resources.PathAccessibleTooltipDescription);
            }
            else
            {
                newPath.Image = Resources.NonAccessible;
                newPath.SuperToolTip = new SuperToolTip(selectedPath,
                    Resources.PathNonAccessibleTooltipDescription);
            }

            m_SourcePathGallery.RibbonChunkItems.Add(newPath);
        }

        /// <summary>
        /// Directory.Exists returns false for null, empty, missing or unreadable paths, rather than
        /// throwing.
        /// </summary>
        private bool PathIsAccessible(string path)
        {
            return Directory.Exists(path);
        }

        #region Button methods

        private void m_BrowseButton_Clicked(object sender, EventArgs e)
        {
            if (Options == null)
            {
                return;
            }

            var folderDialog = new System.Windows.Forms.FolderBrowserDialog();
            // m_lastPath is null until a folder has been added, and Directory.Exists(null) is
            // false, so the first dialog opens at its default location.
            if (Directory.Exists(m_lastPath))
            {
                folderDialog.SelectedPath = m_lastPath;
            }

            var dialogResult = folderDialog.ShowDialog();
            if (dialogResult == System.Windows.Forms.DialogResult.OK)
            {
                string selectedPath = folderDialog.SelectedPath;
                if (selectedPath != null && selectedPath.Length > 0)
                {
                    OrthophotoToolOptions opt = Options as OrthophotoToolOptions;

                    // Check if directory already exists in SearchPath
                    if (opt.Paths.Contains(selectedPath))
                    {
                        ((ILog)ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType)).Info(String.Format(
                            Resources.DuplicateSearchPathText,
                            selectedPath));
                        
                        // A duplicate is only logged; nothing is added, m_lastPath keeps its
                        // value, and SetRemoveButton is skipped.
                        return;
                    }
                    // The gallery, Paths and AddedPaths are updated together, so the gallery
                    // matches Paths without a rebuild.
                    AddToGallery(selectedPath);
                    opt.Paths.Add(selectedPath);
                    opt.AddedPaths.Add(selectedPath);

                    // Remember selected path
                    m_lastPath = selectedPath;
                }
            }
            // Also reached when the dialog is cancelled or returns an empty path.
            SetRemoveButton();
        }

        private void m_RemoveButton_Clicked(object sender, EventArgs e)
        {
            RemovePaths();
        }

        private void RemovePaths()
        {
            OrthophotoToolOptions opt = Options as OrthophotoToolOptions;
            
            List<string> pathRemoved = null;
            // This copy is taken before the form sees opt.Paths, so that Cancel can put the
            // original list back.
            List<string> oldPaths = new List<string>(opt.Paths);

            OrthophotoRemovePathsForm form = new OrthophotoRemovePathsForm(opt.Paths);
            var dialogResult = form.ShowDialog();
            if (dialogResult == System.Windows.Forms.DialogResult.OK)
            {
                pathRemoved = form.RemovedPaths;
                // On OK, Paths is replaced by the form's remaining list and the gallery is rebuilt
                // from it.
                opt.Paths = form.SearchPaths;
                UpdateGallery();
            }
            else if (dialogResult == System.Windows.Forms.DialogResult.Cancel)
            {
                opt.Paths = oldPaths;
                pathRemoved = null;
            }

            // Removed paths that are not in AddedPaths are left alone. For example, if X is added
            // and then removed, X is also dropped from AddedPaths.
            if (pathRemoved != null)
            {
                foreach (string path in pathRemoved)
                {
                    // If a path is added and then removed without applying, then it should not be in AddedPaths.
                    // Remove it from the added paths
                    if (opt.AddedPaths.Contains(path))
                    {
                        opt.AddedPaths.Remove(path);
                    }
                }
            }
            
        }
        #endregion
    }
}
