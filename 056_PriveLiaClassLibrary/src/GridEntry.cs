using System;
using System.Collections.Generic;
using structure;
using System.Resources;

namespace PriveLiaClassLibrary
{
    namespace RockSupport
    {
        /// <summary>
        /// Represents a row in the Rock Support grid
        /// </summary>
        public abstract class GridEntry
        {
            private string m_ProcessCode;
            /// <summary>
            /// A new row is stamped with the UTC time at which it was created. Rows read from the
            /// register take the stored timestamp instead.
            /// </summary>
            private DateTime m_Timestamp = DateTime.UtcNow;
            private Dictionary<string, DateTime> m_ProcessDataTimestamps = new Dictionary<string, DateTime>();
            private string m_Surveyor;
            /// <summary>
            /// This one value is shared by every entry. It starts as the Windows user name, and
            /// then becomes the last non-null surveyor assigned to any row.
            /// </summary>
            private static string s_DefaultSurveyor = System.Windows.Forms.SystemInformation.UserName;
            private string m_Comment;
            private string m_DCMFeatureID = "";

            private Dictionary<String, String> m_PropertyErrorMessages;
            private List<String> m_ProcessCodesWithConflicts;

            private TextPosition m_TextPosition;
            private bool m_HasTextPosition;
            private BaseSupportWrapper m_BSW;
            /// <summary>
            /// Copies a Process Data name/value pair from the template to this object.
            /// </summary>
            /// <param name="processCodeName">The name used for Process Data.</param>
            /// <param name="template">The object to use as template.</param>
            public abstract void CopyProcessData(string processCodeName, GridEntry template);
            /// <summary>
            /// Constructor.
            /// </summary>
            public GridEntry()
            {
                // An empty user name leaves the surveyor null. InitializeModelObject then skips
                // it, and the model keeps its own surveyor.
                if(s_DefaultSurveyor != "")
                    m_Surveyor = s_DefaultSurveyor;

                m_BSW = null;
            }

            /// <summary>
            /// Copy constructor
            /// </summary>
            public GridEntry(GridEntry other)
            {
                // The timestamp, process data timestamps, error messages and conflict list are not
                // copied. The copy gets a fresh UTC timestamp.
                m_ProcessCode = other.m_ProcessCode;
                m_Surveyor = other.m_Surveyor;
                m_Comment = other.m_Comment;
                m_HasTextPosition = other.m_HasTextPosition;
                m_DCMFeatureID = other.m_DCMFeatureID;
                // The TextPos setter always sets the has-position flag, so the copy ends up with
                // an explicit position. If the source had none, the copy pins the source's default
                // position.
                TextPos = other.TextPos;
                m_BSW = other.m_BSW;
            }

            /// <summary>
            /// Constructor. Initializes this GridEntry from a BaseSupport object.
            /// </summary>
            /// <param name="other">The BaseSupport object.</param>
            public GridEntry(BaseSupportWrapper other)
            {
                m_Timestamp = other.GetTimestamp();
                m_ProcessCode = other.GetProcessCode();
                m_Comment = other.GetComment();
                m_Surveyor = other.GetSurveyor();
                // Assigning through the setter marks the position as explicit for every row read
                // from the register.
                TextPos = other.GetTextPosition();
                m_DCMFeatureID = other.GetDCMFeatureID();
                m_BSW = other;
            }


            /// <summary>
            /// Gets names of this entry's properties defining ProcessCodes.
            /// </summary>
            public virtual String[] ProcessCodePropertyNames
            {
                get
                {
                    return new String[] { "ProcessCode" };
                }
            }

            /// <summary>
            /// Gets or sets the property: Timestamp.
            /// </summary>
            public DateTime Timestamp
            {
                get { return m_Timestamp; }
                set { m_Timestamp = value; }
            }

            /// <summary>
            /// Gets or sets the property: ProcessCode.
            /// </summary>
            public string ProcessCode
            {
                get { return m_ProcessCode; }
                set { m_ProcessCode = value; }
            }
            /// <summary>
            /// Gets or sets the property: Surveyor.
            /// </summary>
            public string Surveyor
            {
                get { return m_Surveyor; }
                // Every non-null value also becomes the default surveyor for rows created later,
                // across all grids.
                set { if ((value != null) && (value != s_DefaultSurveyor)) s_DefaultSurveyor = value; m_Surveyor = value; }
            }
            /// <summary>
            /// Gets or sets the property: Comment.
            /// </summary>
            public string Comment
            {
                get { return m_Comment; }
                set { m_Comment = value; }
            }
            /// <summary>
            /// Gets or sets the property: TextPos.
            /// </summary>
            public TextPosition TextPos
            {
                get
                {
                    // Until a position is set, the subclass default is used. For cast lining this
                    // is the lower right corner; otherwise it is automatic.
                    return m_HasTextPosition ? m_TextPosition : DefaultTextPosition;
                }
                set
                {
                    m_HasTextPosition = true;
                    m_TextPosition = value;
                }
            }

            /// <summary>
            /// The returned value will be used for new grid entries that include any support for this RefLine.
            /// </summary>
            public virtual TextPosition DefaultTextPosition
            {
                get
                {
                    return TextPosition.AutomaticPosition;
                }
            }

            /// <summary>
            /// Gets the timestamp for Process Data with a specific name.
            /// </summary>
            /// <param name="processCodeName">The name used for Process Data.</param>
            /// <returns>The timestamp for the name, or MinValue if no timestamp found. (Not defined or not an entry with process codes.)</returns>
            public DateTime GetProcessDataTimestamp(String processCodeName)
            {
                DateTime timestamp;
                // A missing name gives MinValue, not an exception.
                if (!m_ProcessDataTimestamps.TryGetValue(processCodeName, out timestamp))
                {
                    return DateTime.MinValue;
                }

                return timestamp;
            }

            /// <summary>
            /// Sets the timestamp for Process Data with a specific name.
            /// </summary>
            /// <param name="processCodeName">The name used for Process Data.</param>
            /// <param name="timestamp">The timestamp to set for the name.</param>
            public void SetProcessDataTimestamp(String processCodeName, DateTime timestamp)
            {
                // Setting the timestamp again for the same name replaces the earlier one.
                m_ProcessDataTimestamps[processCodeName] = timestamp;
            }

            /// <summary>
            /// Sets values in a BaseSupport object from values in this Entry
            /// </summary>
            /// <param name="other">The BaseSupport object to write values into.</param>
            public void InitializeModelObject(BaseSupportWrapper other)
            {
                // Null process code, surveyor and comment are skipped, so the model keeps whatever
                // values it already holds.
                other.SetTimestamp(m_Timestamp);
                if (m_ProcessCode != null)
                    other.SetProcessCode(m_ProcessCode);
                if(m_Surveyor != null)
                    other.SetSurveyor(m_Surveyor);
                if (m_Comment != null)
                    other.SetComment(m_Comment);
                other.SetDCMFeatureID(DCMFeatureIDManaged);
                // This writes the default position when none was set explicitly.
                other.SetTextPosition(TextPos);
            }

            /// <summary>
            /// Gets total number of detected erros for this entry.
            /// </summary>
            public int NumberOfErrors
            {
                get
                {
                    if (m_PropertyErrorMessages != null)
                    {
                        // This counts properties with errors, not individual errors. Two errors on
                        // one property count once.
                        return m_PropertyErrorMessages.Count;
                    }

                    return 0;
                }
            }

            /// <summary>
            /// Clears all detected errors for this entry.
            /// </summary>
            public void ClearErrorMessages()
            {
                // Null means no errors. NumberOfErrors and GetErrorMessageForProperty both handle
                // that case.
                m_PropertyErrorMessages = null;
                ClearProcessCodesWithConflicts();
            }

            /// <summary>
            /// Gets the error message for a specified property.
            /// </summary>
            /// <param name="propertyName">The name of the property.</param>
            /// <returns>The error message or null if there is no error for that property.</returns>
            public String GetErrorMessageForProperty(String propertyName)
            {
                String errorMsg;
                if (m_PropertyErrorMessages == null || !m_PropertyErrorMessages.TryGetValue(propertyName, out errorMsg))
                {
                    return null;
                }

                return errorMsg;
            }

            /// <summary>
            /// Sets the error messsage for a specified property.
            /// </summary>
            /// <param name="propertyName">The name of the property.</param>
            /// <param name="errorMsg">The error message.</param>
            public virtual void SetErrorMessageForProperty(String propertyName, String errorMsg)
            {
                if (m_PropertyErrorMessages == null)
                {
                    m_PropertyErrorMessages = new Dictionary<String, String>();
                }

                // A later error for the same property replaces the earlier message.
                m_PropertyErrorMessages[propertyName] = errorMsg;
            }

            /// <summary>
            /// Removes the error for a specified property.
            /// </summary>
            /// <param name="propertyName">The name of the property.</param>
            public void RemoveErrorMessageForProperty(String propertyName)
            {
                if (m_PropertyErrorMessages != null)
                    m_PropertyErrorMessages.Remove(propertyName);
            }

            /// <summary>
            /// Determines if a named process code has conflicts.
            /// </summary>
            /// <param name="name">The process code name.</param>
            /// <returns>true if the named process code has conflicts; otherwise false.</returns>
            public bool IsProcessCodeWithConflicts(String name)
            {
                return m_ProcessCodesWithConflicts != null && m_ProcessCodesWithConflicts.Contains(name);
            }

            /// <summary>
            /// Adds a named process code to the list of process codes with conflicts.
            /// </summary>
            /// <param name="name">The name of the process code.</param>
            public void AddProcessCodeWithConflicts(String name)
            {
                if (m_ProcessCodesWithConflicts == null)
                {
                    m_ProcessCodesWithConflicts = new List<String>();
                }

                // Each name is kept once, however many errors name it.
                if (!m_ProcessCodesWithConflicts.Contains(name))
                {
                    m_ProcessCodesWithConflicts.Add(name);
                }
            }

            /// <summary>
            /// Determines if this entry has any process codes with conflicts.
            /// </summary>
            /// <returns>true if any process code has conflicts; otherwise false.</returns>
            public bool HasProcessCodesWithConflicts()
            {
                return m_ProcessCodesWithConflicts != null && m_ProcessCodesWithConflicts.Count != 0;
            }

            /// <summary>
            /// Clears the list of process codes with conflicts.
            /// </summary>
            public void ClearProcessCodesWithConflicts()
            {
                if (m_ProcessCodesWithConflicts != null)
                {
                    m_ProcessCodesWithConflicts.Clear();
                }
            }

            /// <summary>
            /// Gets or sets the property: DCMFeatureIDManaged.
            /// </summary>
            public string DCMFeatureIDManaged
            {
                get { return m_DCMFeatureID; }
                set { m_DCMFeatureID = value; }
            }
            /// <summary>
            ///  Gets the value of the specific property.
            /// </summary>
            /// <param name="propertyName">Name of the property.</param>
            /// <returns>The value of the property with the specifed name, if found.</returns>
            public object GetPropertyValue(String propertyName)
            {
                // This looks up public instance properties only. An unknown name gives null rather
                // than an exception.
                System.Reflection.PropertyInfo propertyInfo = this.GetType().GetProperty(propertyName);
                return propertyInfo == null ? null : propertyInfo.GetValue(this, null);
            }

            /// <summary>
            ///  Gets or sets the property: BaseWrapper. This value may contain null, 
            ///  so properties of this object may not exist on all objects in the list.
            /// </summary>
            public BaseSupportWrapper BaseWrapper
            {
                get { return m_BSW; }
                set { m_BSW = value; }
            }

            /// <summary>
            /// Helper function to construct a DateTime from separately provided full
            /// date and time of day (which should be set to Date.MinValue).
            /// </summary>
            /// <param name="date">Date with The year, month, and day</param>
            /// <param name="time">Time of day with the hour, month and second.</param>
            /// <returns>The new DateTime</returns>
            public static DateTime CombineDateAndTime(DateTime date, DateTime time)
            {
                // The result is precise to the second, and milliseconds from either input are
                // dropped. Year 1, month 1, day 1 with 08:00:00 gives 08:00:00 on the first day of
                // year 1.
                return new DateTime(date.Year, date.Month, date.Day, time.Hour, time.Minute, time.Second);
            }
        }
    }
}
