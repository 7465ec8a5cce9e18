/*
 * Holds the state of a file-selection view and reports changes through PropertyChanged, which
 * carries a property name, and AnyFilesChecked, which carries whether any file is checked. Setters
 * compare the new value with the stored one. The list and text properties notify only when
 * DoNotifyChanges is set, while FileControlOpen and FileControlCancel notify whenever they turn
 * true, and the dialog closes on those two names. Row checkboxes edit SelectedFiles,
 * CheckedCounter and SelectedFile in place, finding their file by index in DisplayFileList.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Cyvovo.Core.Application;
using Cyvovo.Core.IO;
using Cyvovo.Core.IO.ConnectionModel;
using Cyvovo.Novapoint.Properties;
using Cyvovo.Beldalio.TcConnect.TcUi;

namespace Cyvovo.Novapoint.TcConnect.TcUi
{
    public class SelectFileViewModel : object
    {
        Collection<ConnectedFile> m_FileList;
        Collection<ConnectedFile> m_DisplayFileList;
        Collection<ConnectedFile> m_SelectedFiles;
        int m_CheckedCounter;
        String m_SelectedFile;
        String m_FileDescription;
        bool m_FileControlOpen;
        bool m_FileControlCancel;
        bool m_DoSelectOutputFile;
        bool m_DoNotifyChanges;

        #region Constructor 
        /// <summary>
        /// FileList, DisplayFileList, SelectedFiles and FileDescription start null. SelectedFiles
        /// must be assigned before any row checkbox changes, because rows add to it and remove from
        /// it directly.
        /// </summary>
        public SelectFileViewModel(bool doNotifyChanges, bool allowMultiselect)
        {
            m_DoNotifyChanges = doNotifyChanges;
            m_FileControlOpen = false;
            m_FileControlCancel = false;
            m_SelectedFile = String.Empty;
            this.AllowMultiselect = allowMultiselect;
        }

        /// <summary>
        /// Copies only the notify flag, the two closing flags, SelectedFile and AllowMultiselect,
        /// writing to fields so no event fires. The file lists, counter, output mode, filters and
        /// description keep their defaults.
        /// </summary>
        public SelectFileViewModel(SelectFileViewModel selectFileViewModel)
        {
            m_DoNotifyChanges = selectFileViewModel.DoNotifyChanges;
            m_FileControlOpen = selectFileViewModel.FileControlOpen;
            m_FileControlCancel = selectFileViewModel.FileControlCancel;
            m_SelectedFile = selectFileViewModel.SelectedFile;
            this.AllowMultiselect = selectFileViewModel.AllowMultiselect;
        }
        #endregion

        #region Properties 
        public Collection<ConnectedFile> FileList
        {
            get
            {
                return m_FileList;
            }
            // Setting null over a list clears it and notifies. Any value set over null is stored
            // and notified, including null over null. Otherwise SequenceEqual compares element by
            // element, and only a different sequence is stored. The given collection reference is
            // kept as it is.
            set
            {
                if (value == null && m_FileList != null)
                {
                    m_FileList = value;
                    if (m_DoNotifyChanges) NotifyPropertyChanged("FileList");
                }
                else if (m_FileList == null ||
                    (m_FileList != null && !m_FileList.SequenceEqual(value)))
                {
                    m_FileList = value;
                    if (m_DoNotifyChanges) NotifyPropertyChanged("FileList");
                }
            }
        }
        public Collection<ConnectedFile> DisplayFileList
        {
            get
            {
                return m_DisplayFileList;
            }
            // Non-null input is copied without files whose Name is null or empty, so row indices
            // count only named files. The test compares the stored, filtered list with the
            // unfiltered input. For input [a, unnamed] the stored [a] never matches, so every such
            // set rebuilds the list and notifies again. Setting null over null is stored silently.
            set
            {
                List<ConnectedFile> list = null;
                if (value == null && m_DisplayFileList != null)
                {
                    m_DisplayFileList = value;
                    if (m_DoNotifyChanges) NotifyPropertyChanged("DisplayFileList");
                }
                else if (value == null)
                {
                    m_DisplayFileList = value;
                }
                else if (m_DisplayFileList == null && value != null)
                {
                    list = value.Where(file => !String.IsNullOrEmpty(file.Name)).ToList();
                    m_DisplayFileList = new Collection<ConnectedFile>(list);
                    if (m_DoNotifyChanges) NotifyPropertyChanged("DisplayFileList");
                }
                else if (!m_DisplayFileList.SequenceEqual(value))
                {
                    list = value.Where(file => !String.IsNullOrEmpty(file.Name)).ToList();
                    m_DisplayFileList = new Collection<ConnectedFile>(list);
                    if (m_DoNotifyChanges) NotifyPropertyChanged("DisplayFileList");
                }
            }
        }
        public Collection<ConnectedFile> SelectedFiles
        {
            get
            {
                return m_SelectedFiles;
            }
            // No notification is raised; row controls change this collection in place.
            set
            {
                m_SelectedFiles = value;
            }
        }
        public String SelectedFile
        {
            get
            {
                return m_SelectedFile;
            }
            set
            {
                if (m_SelectedFile != value)
                {
                    m_SelectedFile = value;
                    if (m_DoNotifyChanges) NotifyPropertyChanged("SelectedFile");
                }
            }
        }
        public String FileDescription
        {
            get
            {
                return m_FileDescription;
            }
            set
            {
                if (m_FileDescription != value)
                {
                    m_FileDescription = value;
                    if (m_DoNotifyChanges) NotifyPropertyChanged("FileDescription");
                }
            }
        }
        public Boolean FileControlOpen
        {
            get
            {
                return m_FileControlOpen;
            }
            // Notifies only on a change to true and ignores DoNotifyChanges. Resetting to false is
            // silent, which lets the flag be raised again later.
            set
            {
                if (m_FileControlOpen != value)
                {
                    m_FileControlOpen = value;
                    if (m_FileControlOpen) NotifyPropertyChanged("FileControlOpen");
                }
            }
        }
        public Boolean FileControlCancel
        {
            get
            {
                return m_FileControlCancel;
            }
            // Follows the same rule as FileControlOpen: only a switch to true notifies.
            set
            {
                if (m_FileControlCancel != value)
                {
                    m_FileControlCancel = value;
                    if (m_FileControlCancel) NotifyPropertyChanged("FileControlCancel");
                }
            }
        }

        // counts the amount of selected files
        public int CheckedCounter
        {
            get
            {
                return m_CheckedCounter;
            }
            // AnyFilesChecked fires only when the count crosses between 0 and 1: 0→1 reports true,
            // 1→0 reports false, and a jump such as 0→2 reports nothing. The event is raised
            // before the new value is stored, so handlers that read CheckedCounter still see the
            // old count.
            set
            {
                if (m_CheckedCounter == 0 && value == 1)
                {
                    NotifyAnyFilesChecked("AnyFilesChecked",true);
                }
                if (value == 0 && m_CheckedCounter == 1)
                {
                    NotifyAnyFilesChecked("AnyFilesChecked", false);
                }
                m_CheckedCounter = value;
            }
        }

        public bool DoNotifyChanges
        {
            get { return m_DoNotifyChanges; }
            set { m_DoNotifyChanges = value; }
        }

        public bool DoSelectOutputFile
        {
            get { return m_DoSelectOutputFile; }
            set { m_DoSelectOutputFile = value; }
        }

        public bool AllowMultiselect { get; set; }

        public string AdapterFilter { get; set; }

        public List<string> AdapterFilterList { get; set; }

        public string SelectedFilter { get; set; }
        #endregion

        #region Event handling

        public event FileCheckedEventHandler AnyFilesChecked;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Public, so other code can raise a change by name. Does nothing when no handler is
        /// subscribed.
        /// </summary>
        public void NotifyPropertyChanged(String propertyName)
        {
            // we use PropertyChanged to trigger an event if some property of the viewmodel has been changed
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// The event is invoked without a null check, so a handler must be attached to
        /// AnyFilesChecked before CheckedCounter moves between 0 and 1.
        /// </summary>
        public void NotifyAnyFilesChecked(String propertyName, bool isChecked)
        {
            AnyFilesChecked(this, new FileCheckedEventArgs(propertyName, isChecked));
        }
        #endregion
    }
}
