/*
 * Records which parameter filters are switched on, as a flags value, together with a text-filter
 * kind, and raises PropertyChanged when either one changes. A static helper turns string keys into
 * single flags of the same enum.
 */
using System;
using System.ComponentModel;

namespace TaskSelectors
{
    /// <summary>
    /// Class implements observable object for object binding to DefaultFilterListView
    /// </summary>
    internal class TaskFiltersOnOffModelObject : INotifyPropertyChanged
    {
        #region Enums
        /// <summary>
        /// This bit layout differs from TaskFilterModelObject.ParamFilters, where TASK_IS_SELECTED
        /// is 0x20 and here it is 0x2, so values cannot be cast from one enum to the other.
        /// </summary>
        [FlagsAttribute]
        internal enum ParamFilter
        {
            UNDEFINED = 0,
            RESERVATION_STATUS = 1 << 0, // 0x0000 0001
            TASK_IS_SELECTED = 1 << 1, // 0x0000 0002
            FROM_TO_DATES = 1 << 2, // 0x0000 0004
        }
        #endregion

        #region Events
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        #region Member data
        private ParamFilter m_paramfilter = ParamFilter.UNDEFINED;
        private TaskTextStringFilter m_textStringFilter;
        #endregion

        #region Accessor properties
        internal ParamFilter OnOffParamFilter
        {
            get { return m_paramfilter; }
            set 
            { 
                if (value == m_paramfilter) return; 
                m_paramfilter = value;
                NotifyPropertyChanged("OnOffParamFilter");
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
        #endregion

        #region Static helper methods
        /// <summary>
        /// Matching is exact and case-sensitive, so "reservationstatus", null or whitespace all
        /// give UNDEFINED. Each call returns at most one flag, and callers combine the results with
        /// |.
        /// </summary>
        public static ParamFilter StringToOnOffParamFilter(string str)
        {
            if(String.IsNullOrWhiteSpace(str)) return ParamFilter.UNDEFINED;

            switch(str)
            {
                case "ReservationStatus":
                    return ParamFilter.RESERVATION_STATUS;
                case "TaskIsSelected":
                    return ParamFilter.TASK_IS_SELECTED;
                case "DateRange":
                    return ParamFilter.FROM_TO_DATES;
                default:
                    break;
            }
            return ParamFilter.UNDEFINED;
        }
        #endregion
        #region Private support methods
        protected void NotifyPropertyChanged(String propertyName)
        {
            if (null != PropertyChanged)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion
    }
}
