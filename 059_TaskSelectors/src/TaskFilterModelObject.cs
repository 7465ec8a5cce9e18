/*
 * Holds the current task-filter settings as a bindable object: a flags value choosing the
 * reservation-status, selection and date filters, a text-filter kind, the search text with its
 * compiled regex, and a date-range object. The constructor creates the date range and subscribes
 * to it. FromDate and ToDate changes are then raised again as this object's own PropertyChanged,
 * under the same names, unless the date object has suspended them. SetTextSearchString is how text
 * and regex stay in step.
 */
using System;
using System.ComponentModel;
using System.Text.RegularExpressions;
using TaskSelectors.Utils;

namespace TaskSelectors
{
    /// <summary>
    /// Class implements observable object for direct binding to WPF controls 
    /// </summary>
    internal class TaskFilterModelObject : INotifyPropertyChanged
    {
        /// <summary>
        /// The flags can be combined. RESERVATION_STATUS_ALL (0x1F) covers bits 0 to 4, ALL (0x7F)
        /// covers bits 0 to 6, and ALL_RESERVED is 0x02 | 0x04 | 0x10, so it leaves out UNKNOWN and
        /// LOCKED.
        /// </summary>
        [FlagsAttribute]
        public enum ParamFilters
        {
            NONE = 0, // Nothing: used for TextStringFilter 
            RESERVATION_STATUS_0_UNKNOWN = 1 << 0, // 0x0000 0001
            RESERVATION_STATUS_1_ADDED = 1 << 1, // 0x0000 0002
            RESERVATION_STATUS_2_RESERVEDANDMODIFIED = 1 << 2, // 0x0000 0004
            RESERVATION_STATUS_3_LOCKED = 1 << 3, // 0x0000 0008
            RESERVATION_STATUS_4_RESERVED = 1 << 4, // 0x0000 0010
            RESERVATION_STATUS_ALL = 0x0000001F, // All reservation status options
            RESERVATION_STATUS_ALL_RESERVED = 0x00000016, // Added, reserved and modified, and reserved options
            TASK_IS_SELECTED = 1 << 5, // 0x0000 0020
            FROM_TO_DATE = 1 << 6, // 0x0000 0040
            ALL = 0x0000007F
        }

        #region Events
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        #region Data members
        /// <summary>
        /// With NONE, no parameter filter bit is set until ParamFilter is assigned.
        /// </summary>
        private ParamFilters m_filter = ParamFilters.NONE;

        private TaskTextStringFilter m_textStringFilter;

        private string m_textsearchString = String.Empty;

        private FromToDateModelObject m_fromToDate;

        /// <summary>
        /// This stays null until SetTextSearchString is called with a string that differs from the
        /// current text.
        /// </summary>
        private Regex m_regexFilter;
        #endregion

        #region Constructors
        public TaskFilterModelObject()
        {
            m_fromToDate = new FromToDateModelObject();
            m_fromToDate.PropertyChanged += new PropertyChangedEventHandler(FromToDate_PropertyChanged);
        }
        #endregion

        #region Properties
        public ParamFilters ParamFilter
        {
            get { return m_filter; }
            set 
            { 
                if (value == m_filter) return; 
                m_filter = value;
                NotifyPropertyChanged("ParamFilter");
            }
        }

        internal TaskTextStringFilter TextStringFilter
        {
            get { return m_textStringFilter; }
            set 
            { 
                if (value == m_textStringFilter) return; 
                m_textStringFilter = value;
                NotifyPropertyChanged("TextStringFilter");
            }
        }

        public string TextSearchString
        {
            get { return m_textsearchString; }
            set 
            { 
                if (value == m_textsearchString) return; 
                m_textsearchString = value;
                NotifyPropertyChanged("TextSearchString");
            }
        }

        public FromToDateModelObject FromToDate
        {
            get { return m_fromToDate; }
            set 
            {
                if (value == m_fromToDate) return; 
                m_fromToDate = value;
                NotifyPropertyChanged("FromToDate");
            }
        }

        /// <summary>
        /// This is read-only and is written only by SetTextSearchString. Setting TextSearchString
        /// directly changes the text without rebuilding the regex.
        /// </summary>
        public Regex RegexFilter
        {
            get { return m_regexFilter; }
        }
        #endregion

        #region Public support methods
        /// <summary>
        /// The regex is built before TextSearchString is assigned, so handlers of that property's
        /// change event already read the matching RegexFilter. An unchanged string returns early
        /// and keeps the existing regex.
        /// </summary>
        public void SetTextSearchString(string str)
        {
            if (str == m_textsearchString) return;
            m_regexFilter = RegexWildCard.CreateRegexObject(str);
            TextSearchString = str;
        }
        #endregion

        #region Private support methods
        #region INotifyPropertyChanged Members
        protected void NotifyPropertyChanged(String propertyName)
        {
            if (null != PropertyChanged)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion
        #endregion

        #region Private event handlers
        /// <summary>
        /// The date range's own name is kept, so listeners get "FromDate" or "ToDate" from this
        /// object. If the sender is not a FromToDateModelObject, the event is forwarded without
        /// checking suspension. Any other property name is ignored.
        /// </summary>
        private void FromToDate_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch(e.PropertyName)
            {
                case "FromDate":
                case "ToDate":
                    FromToDateModelObject fromToDate = sender as FromToDateModelObject;
                    if (fromToDate != null)
                    {
                        if(!fromToDate.IsPropertyChangeFilterTaskListSuspended)
                        {
                            NotifyPropertyChanged(e.PropertyName);
                        }
                    }
                    else
                    {
                        NotifyPropertyChanged(e.PropertyName);
                    }
                    break;
                default:
                    break;
            }
        }
        #endregion
    }
}
