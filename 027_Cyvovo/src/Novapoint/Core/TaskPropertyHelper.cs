/*
 * Reads and writes the named properties of one TaskPropertyData store, taken from a native task
 * type or a native task execution by the two Create factories. Every call passes a name and a kind
 * tag to m_Data.Find or m_Data.Set, and a getter and its setter use the same tag. Getters built on
 * Get throw KeyNotFoundException when nothing is found. The TryGet and GetSelection-style methods
 * return null instead, and the Ensure methods store an empty selection and return it. Numbers are
 * converted with Convert, blob attachments are kept as strings, and the per-task objects
 * (statistics, report definition, report) use their own name as the kind.
 */
using System;
using System.Collections.Generic;
using nvdb;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// The named properties of a task definition or of one of its executions, as the native task keeps them: each
    /// property has a kind (text, number, date, attachment, selection, ...) and is read and written by that kind.
    /// </summary>
    public sealed class TaskPropertyHelper
    {
        /// <summary>
        /// Kind tags sent with each name to m_Data.Find and m_Data.Set, so the value written by a
        /// setter is the one its getter reads back.
        /// </summary>
        private const string KindString = "String";
        private const string KindInteger = "Integer";
        private const string KindChar = "Char";
        private const string KindBoolean = "Boolean";
        private const string KindDouble = "Double";
        private const string KindTime = "Time";
        private const string KindDate = "Date";
        private const string KindShortDate = "ShortDate";
        private const string KindAttachment = "Attachment";
        private const string KindAttachmentList = "AttachmentList";
        private const string KindBlobAttachment = "BlobAttachment";
        private const string KindBlobAttachmentList = "BlobAttachmentList";
        private const string KindSelection = "Selection";
        private const string KindNetElementSelection = "NetElementSelection";
        private const string KindExternalSelection = "ExternalSelection";
        /// <summary>
        /// Names of the object properties kept at most once per task; SetObject stores them with
        /// the name also as the kind.
        /// </summary>
        private const string NameStatistical = "_statistical";
        private const string NameReportDefinition = "_reportDefinition";
        private const string NameReport = "_report";
        /// <summary>
        /// Fixed names under which a feature result and a network element result are looked for by
        /// the ContainsSelectionPropertyFor methods.
        /// </summary>
        private const string NameResult = "RESULT";
        private const string NameNetElementResult = "NETELEMENT_RESULT";

        /// <summary>
        /// The store every method reads and writes; its Values are keyed by property name, which is
        /// what RemoveProperty and the result scan rely on.
        /// </summary>
        private readonly TaskPropertyData m_Data;

        /// <summary>
        /// Private, so the store can only come from one of the Create factories.
        /// </summary>
        private TaskPropertyHelper(TaskPropertyData data)
        {
            m_Data = data;
        }

        /// <summary>The properties of the native task definition <paramref name="taskType"/>.</summary>
        public static unsafe TaskPropertyHelper Create(TaskTypeSet* taskType)
        {
            // Wraps the Properties of the data NativeStore keeps for the native pointer, so writes
            // go to that store.
            return new TaskPropertyHelper(NativeStore.Get<TaskTypeData>(taskType).Properties);
        }

        /// <summary>The properties of the native task execution <paramref name="task"/>.</summary>
        public static unsafe TaskPropertyHelper Create(TaskSet* task)
        {
            return new TaskPropertyHelper(NativeStore.Get<TaskData>(task).Properties);
        }

        #region Contains

        /// <summary>
        /// Each Contains method checks its name under its own kind tag only.
        /// </summary>
        public bool ContainsStringProperty(string name) { return Contains(name, KindString); }
        public bool ContainsIntegerProperty(string name) { return Contains(name, KindInteger); }
        public bool ContainsCharProperty(string name) { return Contains(name, KindChar); }
        public bool ContainsBooleanProperty(string name) { return Contains(name, KindBoolean); }
        public bool ContainsDoubleProperty(string name) { return Contains(name, KindDouble); }
        public bool ContainsTimeProperty(string name) { return Contains(name, KindTime); }
        public bool ContainsDateProperty(string name) { return Contains(name, KindDate); }
        public bool ContainsShortDateProperty(string name) { return Contains(name, KindShortDate); }
        public bool ContainsAttachmentProperty(string name) { return Contains(name, KindAttachment); }
        public bool ContainsAttachmentListProperty(string name) { return Contains(name, KindAttachmentList); }
        public bool ContainsBlobAttachmentProperty(string name) { return Contains(name, KindBlobAttachment); }
        public bool ContainsBlobAttachmentListProperty(string name) { return Contains(name, KindBlobAttachmentList); }

        /// <summary>True when <paramref name="name"/> holds a feature or network element selection.</summary>
        public bool ContainsSelectionProperty(string name)
        {
            // Either kind counts, so a name written by set_NetElementSelectionProperties also
            // returns true here.
            return Contains(name, KindSelection) || Contains(name, KindNetElementSelection);
        }

        public bool ContainsStatisticalProperty()
        {
            // Checks only that an entry named _statistical exists, without passing a kind.
            return null != m_Data.Find(NameStatistical, null);
        }

        /// <summary>True when a feature result is held: the result of the execution, or a selection that is also a result.</summary>
        public bool ContainsSelectionPropertyForResult()
        {
            // The RESULT selection is checked first; if it is not there, every value is scanned
            // for a Selection entry whose QuadriSelection marks itself a result query.
            if (Contains(NameResult, KindSelection))
                return true;
            foreach (TaskPropertyValue value in m_Data.Values.Values)
            {
                QuadriSelection selection = value.Value as QuadriSelection;
                // A Selection entry holding a bare QuadriFeatureQuery, as set_SelectionProperties
                // writes it, is not a QuadriSelection, so the scan never counts it.
                if (KindSelection == value.Kind && null != selection && selection.IsResultQuery)
                    return true;
            }
            return false;
        }

        /// <summary>True when a network element result is held.</summary>
        public bool ContainsSelectionPropertyForNetElementResult()
        {
            return Contains(NameNetElementResult, KindNetElementSelection);
        }

        #endregion

        #region Get and set by kind

        /// <summary>
        /// Goes through Get, so a missing name throws KeyNotFoundException; TryGetStringProperty
        /// below is the form that returns null.
        /// </summary>
        public string get_StringProperties(string name) { return (string)Get(name, KindString); }
        public void set_StringProperties(string name, string value) { m_Data.Set(name, KindString, value); }

        /// <summary>The text of <paramref name="name"/>, or null when it holds none.</summary>
        public string TryGetStringProperty(string name)
        {
            TaskPropertyValue value = m_Data.Find(name, KindString);
            return null == value ? null : (string)value.Value;
        }

        /// <summary>
        /// Convert.ToInt32 turns the stored object into an int; a boxed long 5 gives 5, and a value
        /// outside the int range throws OverflowException.
        /// </summary>
        public int get_IntegerProperties(string name) { return Convert.ToInt32(Get(name, KindInteger)); }
        public void set_IntegerProperties(string name, int value) { m_Data.Set(name, KindInteger, value); }

        public char get_CharProperties(string name) { return Convert.ToChar(Get(name, KindChar)); }
        public void set_CharProperties(string name, char value) { m_Data.Set(name, KindChar, value); }

        public bool get_BooleanProperties(string name) { return Convert.ToBoolean(Get(name, KindBoolean)); }
        public void set_BooleanProperties(string name, bool value) { m_Data.Set(name, KindBoolean, value); }

        public double get_DoubleProperties(string name) { return Convert.ToDouble(Get(name, KindDouble)); }
        public void set_DoubleProperties(string name, double value) { m_Data.Set(name, KindDouble, value); }

        /// <summary>
        /// Time, Date and ShortDate are kept as ints just like Integer; only the kind tag differs.
        /// </summary>
        public int get_TimeProperties(string name) { return Convert.ToInt32(Get(name, KindTime)); }
        public void set_TimeProperties(string name, int value) { m_Data.Set(name, KindTime, value); }

        public int get_DateProperties(string name) { return Convert.ToInt32(Get(name, KindDate)); }
        public void set_DateProperties(string name, int value) { m_Data.Set(name, KindDate, value); }

        public int get_ShortDateProperties(string name) { return Convert.ToInt32(Get(name, KindShortDate)); }
        public void set_ShortDateProperties(string name, int value) { m_Data.Set(name, KindShortDate, value); }

        public string get_AttachmentProperties(string name) { return (string)Get(name, KindAttachment); }

        public void set_AttachmentProperties(string name, string value)
        {
            // The old entry is read before Set, so rewriting the file keeps the attachment type it
            // was marked with (for example Main); a new attachment gets no type, which reads back
            // as Normal.
            TaskPropertyValue old = m_Data.Find(name, KindAttachment);
            m_Data.Set(name, KindAttachment, value).AttachmentType = null == old ? null : old.AttachmentType;
        }

        public string[] get_AttachmentListProperties(string name) { return (string[])Get(name, KindAttachmentList); }
        public void set_AttachmentListProperties(string name, string[] value) { m_Data.Set(name, KindAttachmentList, value); }

        public TaskAttachmentFile get_BlobAttachmentProperties(string name)
        {
            // The blob is stored as a string and decoded back into a file by FromBlob.
            return TaskAttachmentFile.FromBlob((string)Get(name, KindBlobAttachment));
        }

        public void set_BlobAttachmentProperties(string name, TaskAttachmentFile value)
        {
            m_Data.Set(name, KindBlobAttachment, value.ToBlob());
        }

        public void set_BlobAttachmentListProperties(string name, TaskAttachmentFileList value)
        {
            // Each file is encoded to a blob string, and the array is stored under the list kind;
            // the indexer below decodes it.
            m_Data.Set(name, KindBlobAttachmentList, value.AttachmentFiles.ConvertAll(file => file.ToBlob()).ToArray());
        }

        /// <summary>The files kept under the blob attachment list <paramref name="name"/>.</summary>
        public TaskAttachmentFileList this[string name]
        {
            get
            {
                string[] blobs = (string[])Get(name, KindBlobAttachmentList);
                return new TaskAttachmentFileList(Array.ConvertAll(blobs, TaskAttachmentFile.FromBlob));
            }
        }

        /// <summary>The feature query held by the selection <paramref name="name"/>.</summary>
        public QuadriFeatureQuery get_SelectionProperties(string name)
        {
            // The Selection entry may hold a QuadriSelection (written by EnsureSelection) or a
            // bare QuadriFeatureQuery (written by set_SelectionProperties); both give a feature
            // query, and any other object fails the cast.
            object value = Get(name, KindSelection);
            QuadriSelection selection = value as QuadriSelection;
            return null != selection ? selection.FeatureQuery : (QuadriFeatureQuery)value;
        }

        public void set_SelectionProperties(string name, QuadriFeatureQuery value) { m_Data.Set(name, KindSelection, value); }

        public QuadriNetElementQuery get_NetElementSelectionProperties(string name) { return (QuadriNetElementQuery)Get(name, KindNetElementSelection); }
        public void set_NetElementSelectionProperties(string name, QuadriNetElementQuery value) { m_Data.Set(name, KindNetElementSelection, value); }

        /// <summary>The selection <paramref name="name"/>, or null when it holds none.</summary>
        public QuadriSelection GetSelection(string name)
        {
            TaskPropertyValue value = m_Data.Find(name, KindSelection);
            // Null both when the entry is missing and when it holds a bare QuadriFeatureQuery
            // rather than a QuadriSelection.
            return null == value ? null : value.Value as QuadriSelection;
        }

        /// <summary>The selection <paramref name="name"/>, made empty when it holds none.</summary>
        public QuadriSelection EnsureSelection(string name)
        {
            QuadriSelection selection = GetSelection(name);
            // When the entry holds a bare feature query, GetSelection returns null and the entry
            // is overwritten here by an empty selection.
            if (null == selection)
            {
                selection = new QuadriSelection();
                m_Data.Set(name, KindSelection, selection);
            }
            return selection;
        }

        /// <summary>The selection in another model held by <paramref name="name"/>, or null.</summary>
        public QuadriSelection GetExternalSelection(string name)
        {
            TaskPropertyValue value = m_Data.Find(name, KindExternalSelection);
            // A hard cast, unlike GetSelection, so a non-selection value under this kind throws
            // InvalidCastException.
            return null == value ? null : (QuadriSelection)value.Value;
        }

        /// <summary>The selection in another model held by <paramref name="name"/>, made empty when it holds none.</summary>
        public QuadriSelection EnsureExternalSelection(string name)
        {
            QuadriSelection selection = GetExternalSelection(name);
            if (null == selection)
            {
                selection = new QuadriSelection();
                m_Data.Set(name, KindExternalSelection, selection);
            }
            return selection;
        }

        /// <summary>The statistics of the task (one a task).</summary>
        public QuadriStatisticalFeatureType StatisticalProperties
        {
            // The as cast returns null both when the entry is missing and when it holds another
            // type; setting null removes the entry.
            get { return GetObject(NameStatistical) as QuadriStatisticalFeatureType; }
            set { SetObject(NameStatistical, value); }
        }

        /// <summary>The report definition of the task (one a task).</summary>
        public QuadriReportDefinition ReportDefinitionProperty
        {
            get { return GetObject(NameReportDefinition) as QuadriReportDefinition; }
            set { SetObject(NameReportDefinition, value); }
        }

        /// <summary>The report of the task (one a task).</summary>
        public QuadriReport ReportProperty
        {
            get { return GetObject(NameReport) as QuadriReport; }
            set { SetObject(NameReport, value); }
        }

        #endregion

        #region Attachments

        /// <summary>The kind of file held by the attachment <paramref name="name"/>.</summary>
        public AttachmentType GetTypeOfAttachmentProperty(string name)
        {
            TaskPropertyValue value = m_Data.Find(name, null);
            // A missing entry, or one never marked, both count as Normal.
            return null != value && value.AttachmentType.HasValue ? value.AttachmentType.Value : AttachmentType.Normal;
        }

        public void MarkAsMainAttachmentProperty(string name) { MarkAttachment(name, AttachmentType.Main); }
        public void MarkAsConversionFileAttachmentProperty(string name) { MarkAttachment(name, AttachmentType.ConversionFile); }
        public void MarkAsNormalAttachmentProperty(string name) { MarkAttachment(name, AttachmentType.Normal); }

        #endregion

        /// <summary>Removes <paramref name="name"/>; true when it was there.</summary>
        public bool RemoveProperty(string name)
        {
            // A null name returns false without touching the store.
            return null != name && m_Data.Values.Remove(name);
        }

        #region Private

        private bool Contains(string name, string kind)
        {
            return null != m_Data.Find(name, kind);
        }

        private object Get(string name, string kind)
        {
            // Shared by every throwing getter; the message names both the property and the kind
            // that was asked for.
            TaskPropertyValue value = m_Data.Find(name, kind);
            if (null == value)
                throw new KeyNotFoundException(string.Format("Task property '{0}' of kind {1} not found", name, kind));
            return value.Value;
        }

        private object GetObject(string name)
        {
            TaskPropertyValue value = m_Data.Find(name, null);
            return null == value ? null : value.Value;
        }

        private void SetObject(string name, object value)
        {
            // A null value removes the entry rather than storing null, so the matching getter then
            // returns null through GetObject.
            if (null == value)
                m_Data.Values.Remove(name);
            else
                m_Data.Set(name, name, value);
        }

        private void MarkAttachment(string name, AttachmentType attachmentType)
        {
            // Looks the name up without a kind, so any entry with this name can be marked; a
            // missing one throws, whereas GetTypeOfAttachmentProperty falls back to Normal.
            TaskPropertyValue value = m_Data.Find(name, null);
            if (null == value)
                throw new KeyNotFoundException(string.Format("Task attachment property '{0}' not found", name));
            value.AttachmentType = attachmentType;
        }

        #endregion
    }
}
