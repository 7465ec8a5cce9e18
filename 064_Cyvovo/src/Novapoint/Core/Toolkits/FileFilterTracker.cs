using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Forms;

using Cyvovo.Core.IO;

namespace Cyvovo.Novapoint.Core.Toolkits
{

    /// <summary>
    /// Track the filter of file dialogs to set to the file dialog object.
    /// The list of filters must be setup in the correct order, for example:
    /// 1. Binder
    /// 2. Quadri model
    /// 3. Import adapters
    /// 4. All files
    /// </summary>
    public class FileFilterTracker
    {
        /// <summary>
        /// Each filter is a "Description|pattern" pair, as the FileDialog.Filter format expects.
        /// AssignFilters joins the pairs with another bar.
        /// </summary>
        public static string BINDER_FILTER = string.Format("Binder (*{0})|*{0}", ".npbinder");

        /// <summary>
        /// The legacy extension worksets were originally saved as
        /// </summary>
        public static string LEGACY_WORKSET_EXTENSION = ".nvdb";

        public static string QUADRI_MODEL_FILTER = string.Format("Quadri model (*{0})|*{0}", ".QuadriModel");

        public static string QUADRI_TASK_MODEL_FILTER = string.Format("Quadri task model (*{0})|*{0}", ".GDTasks");

        public static string ALL_FILES_FILTER = string.Format("All files (*.*)|*.*");

        private FileDialog m_FileDialog;
        private ImExAdapterManager m_AdapterManager;
        private List<string> m_Filters = new List<string>();

        /// <summary>
        /// FileFilterTracker constructor
        /// </summary>
        /// <param name="fileDialog">Save file dialog object, can't be null</param>
        /// <param name="adapterManager">Import adapter manager, can't be null</param>
        public FileFilterTracker(FileDialog fileDialog, ImExAdapterManager adapterManager)
        {
            m_FileDialog = fileDialog;
            m_AdapterManager = adapterManager;

            if (m_FileDialog == null)
            {
                // Both dependencies are stored before they are checked, so a failed construction
                // throws before any other member can use them.
                throw new ArgumentNullException("FileDialog can't be null");
            }

            if (m_AdapterManager == null)
            {
                throw new ArgumentNullException("Adapter manager can't be null");
            }
        }


        /// <summary>
        /// All files filter must always be added last
        /// </summary>
        public void BuildAllFilesFilter()
        {
            if (!m_Filters.Contains(ALL_FILES_FILTER))
            {
                m_Filters.Add(ALL_FILES_FILTER);
            }
        }

        /// <summary>
        /// True if this tracker has all files filter
        /// </summary>
        public bool HasAllFilesFilter
        {
            get
            {
                return m_Filters.Contains(ALL_FILES_FILTER);
            }
        }

        /// <summary>
        /// Binder filter must always be added first if other types of filters are to be added
        /// </summary>
        public void BuildBinderFilter()
        {
            if (!m_Filters.Contains(BINDER_FILTER))
            {
                // Inserting at index 0 keeps binder first no matter when this is called, so it can
                // be called after the adapter filters have been added.
                m_Filters.Insert(0, BINDER_FILTER);
            }
        }

        /// <summary>
        /// True if this tracker has binder filter
        /// </summary>
        public bool HasBinderFilter
        {
            get
            {
                return m_Filters.Contains(BINDER_FILTER);
            }
        }

        /// <summary>
        /// Quadri model filter is the second filter at which point other filters may be added
        /// </summary>
        public void BuildQuadriModelFilter()
        {
            if (!m_Filters.Contains(QUADRI_MODEL_FILTER))
            {
                // Index 1 is assumed to follow the binder filter. If the list holds only adapter
                // filters, the model filter still lands second, after the first adapter.
                if (m_Filters.Count > 0)
                {
                    m_Filters.Insert(1, QUADRI_MODEL_FILTER);
                }
                else
                {
                    m_Filters.Add(QUADRI_MODEL_FILTER);
                }
            }

            // The task model filter only appears in developer mode. It is appended, so it goes
            // after any all-files filter already present.
            if (Novapoint.ShowDeveloperInfo && !m_Filters.Contains(QUADRI_TASK_MODEL_FILTER))
            {
                m_Filters.Add(QUADRI_TASK_MODEL_FILTER);
            }
        }

        /// <summary>
        /// True if this tracker has Quadri model filter
        /// </summary>
        public bool HasQuadriModelFilter
        {
            get
            {
                return m_Filters.Contains(QUADRI_MODEL_FILTER);
            }
        }

        /// <summary>
        /// Build import and export adapter filters, wihtout sorting
        /// </summary>
        public void BuildAdapterFilters()
        {
            // This takes the import/export adapters grouped by FormatPriority and keeps whichever
            // built-in filters were present.
            BuildAdapterFilters(false);
        }

        /// <summary>
        /// Build import adapter filters, without sorting
        /// </summary>
        /// <param name="multiselect">Filter on adapters which supports multiple file selection</param>
        public void BuildImportAdapterFilters(bool multiselect = true)
        {
            BuildImportAdapterFilters(true, multiselect);
        }

        /// <summary>
        /// Build export adapter filters only, without sorting
        /// </summary>
        public void BuildExportAdapterFilters()
        {
            BuildExportAdapterFilters(true);
        }

        /// <summary>
        /// True if has import and/or export adapter filters
        /// </summary>
        public bool HasAdapterFilters
        {
            get
            {
                int internalCount = 0;
                if (HasAllFilesFilter)
                {
                    internalCount++;
                }
                if (HasBinderFilter)
                {
                    internalCount++;
                }
                if (HasQuadriModelFilter)
                {
                    internalCount++;
                }
                // The adapter count is whatever is left after removing the three built-in entries.
                // For example, binder, model and all files give 3, so 4 entries means at least one
                // adapter. The developer-only task model filter also counts as an adapter here.
                return (m_Filters.Count > internalCount);
            }
        }

        /// <summary>
        /// Sorts the filters (Note that in some cases filters order are important so this needs to be applied 
        /// only after all types of filters are added)
        /// </summary>
        public void SortFilters()
        {
            // This rebuilds the list from the import/export adapters in DisplayName order, then
            // restores the built-in filters around them.
            BuildAdapterFilters(true);
        }

        /// <summary>
        /// Assign the filters to the file dialog
        /// </summary>
        public void AssignFilters()
        {
            string totalFilter = "";
            foreach (string filter in Filters)
            {
                // Every filter gets a trailing bar, and the last one is trimmed below. An empty
                // list leaves an empty Filter string.
                totalFilter = totalFilter + filter + "|";
            }
            if (totalFilter.Length > 0)
            {
                totalFilter = totalFilter.Substring(0, totalFilter.Length - 1);
            }
            FileDialog.Filter = totalFilter;
        }

        /// <summary>
        /// Get/set the currently selected filter from the file dialog
        /// </summary>
        public string SelectedFilter
        {
            get
            {
                // FileDialog.FilterIndex is 1-based, so index 1 maps to m_Filters[0]. Out of
                // range, including 0, returns an empty string.
                int index = FileDialog.FilterIndex - 1;
                if ((index >= 0) && (index < m_Filters.Count))
                {
                    return m_Filters[index];
                }
                return "";
            }

            set
            {
                int index = 1;
                foreach (string filter in m_Filters)
                {
                    // The match ignores case. If nothing matches, the loop ends at Count + 1.
                    if (string.Compare(filter, value, true) == 0)
                    {
                        break;
                    }
                    index = index + 1;
                }
                if (index > m_Filters.Count)
                {
                    // An unknown or null value falls back to the first filter instead of an
                    // invalid index.
                    index = 1;
                }
                FileDialog.FilterIndex = index;
            }
        }

        /// <summary>
        /// Get the list of filters used by this tracker
        /// </summary>
        public ReadOnlyCollection<string> Filters
        {
            get
            {
                // This is a read-only view and not a copy, so it reflects every later rebuild.
                return m_Filters.AsReadOnly();
            }
        }

        internal FileDialog FileDialog
        {
            get
            {
                return m_FileDialog;
            }
        }

        internal ImExAdapterManager AdapterManager
        {
            get
            {
                return m_AdapterManager;
            }
        }

        //-----------------------------------------
        // Private methods
        //-----------------------------------------
        private void BuildAdapterFilters(bool sort)
        {
            // The presence flags must be captured before the Clear below wipes them. They decide
            // which built-in filters are restored.
            bool binderFilter = HasBinderFilter;
            bool quadriModelFilter = HasQuadriModelFilter;
            bool allFilesFilter = HasAllFilesFilter;

            // Get only import and export adapters
            List<ImExFormatAdapterBase> importExportAdapters = AdapterManager.Adapters.Where(adapter => adapter.AdapterType == ImExType.File).ToList();

            // Sort adapters if requested
            if (sort)
            {
                // Sorting uses the culture-sensitive default string comparer on DisplayName.
                // Without sorting, the adapter manager's order is kept.
                importExportAdapters.Sort(
                    (a1, a2) => Comparer<string>.Default.Compare(a1.DisplayName, a2.DisplayName)
                );
            }

            // Populate filters
            m_Filters.Clear();
            // Three passes group the adapters by priority: First, then Second, then all the rest.
            // Order within each group follows the list above. Adapters marked Ignore are left out.
            foreach (ImExFormatAdapterBase adapter in importExportAdapters)
            {
                if (adapter.FormatPriority == "First")
                {
                    m_Filters.Add(adapter.Filter);
                }
            }
            foreach (ImExFormatAdapterBase adapter in importExportAdapters)
            {
                if (adapter.FormatPriority == "Second")
                {
                    m_Filters.Add(adapter.Filter);
                }
            }
            foreach (ImExFormatAdapterBase adapter in importExportAdapters)
            {
                if ((adapter.FormatPriority != "First") &&
                    (adapter.FormatPriority != "Second") &&
                    (adapter.FormatPriority != "Ignore"))
                {
                    m_Filters.Add(adapter.Filter);
                }
            }


            // Put first binder filter back first
            if (binderFilter)
            {
                // The restore order matters. Binder must go back in before the model filter, so
                // that the model's Insert(1) lands it second. All files goes last so that it ends
                // the list.
                BuildBinderFilter();
            }

            // Put Quadri model filter back second
            if (quadriModelFilter)
            {
                BuildQuadriModelFilter();
            }

            // Put all files filter back last
            if (allFilesFilter)
            {
                BuildAllFilesFilter();
            }
        }

        /// <summary>
        /// This mirrors BuildAdapterFilters, but it selects adapters by ReadEnabled instead of
        /// FormatPriority.
        /// </summary>
        private void BuildImportAdapterFilters(bool sort, bool multiselect = true)
        {
            bool binderFilter = HasBinderFilter;
            bool quadriModelFilter = HasQuadriModelFilter;
            bool allFilesFilter = HasAllFilesFilter;

            // Get only import and export adapters
            List<ImExFormatAdapterBase> importExportAdapters = AdapterManager.Adapters.Where(adapter => adapter.AdapterType == ImExType.File).ToList();

            // Sort adapters if requested
            if (sort)
            {
                importExportAdapters.Sort(
                    (a1, a2) => Comparer<string>.Default.Compare(a1.DisplayName, a2.DisplayName)
                );
            }

            // Populate filters
            m_Filters.Clear();
      
            foreach (ImExFormatAdapterBase adapter in importExportAdapters)
            {
                if (adapter.ReadEnabled)
                {
                   
                    // When multiselect is false, only adapters that report SupportMultiselect are
                    // listed. When it is true, every read-enabled adapter is listed.
                    if (!multiselect)
                    {
                        if (adapter.SupportMultiselect)
                        {
                            m_Filters.Add(adapter.Filter);
                        }

                    }
                    else
                    {
                        m_Filters.Add(adapter.Filter);
                    }
                }
            }
 

            // Put binder filter back first
            if (binderFilter)
            {
                // Built-in filters are restored in the same order as in BuildAdapterFilters, so
                // that binder and model keep slots 0 and 1.
                BuildBinderFilter();
            }

            // Put Quadri model filter back second
            if (quadriModelFilter)
            {
                BuildQuadriModelFilter();
            }

            // Put all files filter back last
            if (allFilesFilter)
            {
                BuildAllFilesFilter();
            }
        }

        /// <summary>
        /// The export list takes every adapter, whatever its AdapterType, and keeps the
        /// write-enabled ones. Binder, model and all-files filters are not restored here.
        /// </summary>
        private void BuildExportAdapterFilters(bool sort)
        {
            // Get all adapters
            List<ImExFormatAdapterBase> importExportAdapters = new List<ImExFormatAdapterBase>(AdapterManager.Adapters);

            // Sort adapters if requested
            if (sort)
            {
                importExportAdapters.Sort(
                    (a1, a2) => Comparer<string>.Default.Compare(a1.DisplayName, a2.DisplayName)
                );
            }

            // Populate filters
            m_Filters.Clear();
            foreach (ImExFormatAdapterBase adapter in importExportAdapters)
            {
                if (adapter.WriteEnabled)
                {
                    m_Filters.Add(adapter.Filter);
                }
            }
        }

        //----------------------------------------
        // Public methods
        //----------------------------------------
        public void SetExportPreselectedAdapterFilter(string filter)
        {
            // Clear all filters since the filter will be preselected and won't allow a new selection
            m_Filters.Clear();

            // Add the file filter
            m_Filters.Add(filter);
        }
    }
}
