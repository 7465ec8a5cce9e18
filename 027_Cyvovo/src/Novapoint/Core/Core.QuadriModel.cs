/*
 * Managed wrappers over a native project database reached through nvdb pointers. QuadriDateTime
 * packs integer dates (year*10000+month*100+day) and times (hour*10000+minute*100+second) into a
 * UTC DateTime, with DateTime.MinValue meaning no value. QuadriAttributeTypeGroupCollection is a
 * read-only, id-sorted view of groups. QuadriProjectBase holds the native project pointer, the
 * group collections, the CRS and cached feature type dictionaries, and forwards short query,
 * validation and cleanup overloads to fuller ones. QuadriProject adds static open helpers and type
 * registry checks. Disposal first releases owned managed objects, then this_close_clear, then
 * always base.Dispose in a finally block.
 */
using log4net;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Threading;
using Cyvovo.Core;
using Cyvovo.Core.Collections;
using Cyvovo.Core.CoordinateOperations;
using Cyvovo.Core.Exceptions;
using Cyvovo.Core.Log;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Novapoint.Core
{
    public partial struct QuadriDateTime : IFormattable, IComparable, IComparable<QuadriDateTime>, IEquatable<QuadriDateTime>
    {
        /// <summary>
        /// Always held in UTC. DateTime.MinValue marks "no value", and default(QuadriDateTime) also
        /// holds MinValue because default(DateTime) is MinValue, so an unset struct reports
        /// HasValue false.
        /// </summary>
        System.DateTime m_DateTime;

        /// <summary>
        /// Reads date as decimal digits yyyymmdd and time as hhmmss, both taken as UTC. Only the
        /// pair (0, 0) gives the empty value. Any other zero or out-of-range part, such as date 0
        /// with a nonzero time (year 0) or month 13, makes the DateTime constructor throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        public QuadriDateTime(int date, int time)
        {
            if ((date == 0) && (time == 0))
            {
                m_DateTime = System.DateTime.MinValue;
            }
            else
            {
                // Peels two decimal digits per field: time 143005 gives seconds 143005 % 100 = 5,
                // minutes 1430 % 100 = 30, hours 143005 / 10000 = 14.
                int seconds = time % 100;
                int minutes = (time / 100) % 100;
                int hours = time / 10000;

                // The same split for the date: the last two digits are the day, the middle two the
                // month, and everything above 10000 the year.
                int day = date % 100;
                int month = ((date / 100) % 100);
                int year = date / 10000;

                m_DateTime = new System.DateTime(year, month, day, hours, minutes, seconds, 0, System.DateTimeKind.Utc);
            }
        }

        /// <summary>
        /// Converts to local time only when set. The empty value is returned as MinValue unchanged,
        /// so callers can still compare it against MinValue.
        /// </summary>
        public System.DateTime DateTime
        {
            get
            {
                if (this.HasValue)
                {
                    return m_DateTime.ToLocalTime();
                }
                else
                {
                    return m_DateTime;
                }
            }
        }

        /// <summary>
        /// The stored UTC value as is; used by Equals and CompareTo on the other operand.
        /// </summary>
        public System.DateTime DateTimeUtc
        {
            get
            {
                return m_DateTime;
            }
        }

        /// <summary>
        /// Inverse of the constructor's date split, built from the UTC parts, so passing this back
        /// together with Time rebuilds the same instant. Returns 0 when empty.
        /// </summary>
        public int Date
        {
            get
            {
                if (this.HasValue)
                {
                    return (m_DateTime.Year * 10000) + (m_DateTime.Month * 100) + m_DateTime.Day;
                }
                else
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Inverse of the constructor's time split from the UTC parts, e.g. 14:30:05 gives 14*10000
        /// + 30*100 + 5 = 143005. Returns 0 when empty, and also at midnight UTC.
        /// </summary>
        public int Time
        {
            get
            {
                if (this.HasValue)
                {
                    return (m_DateTime.Hour * 10000) + (m_DateTime.Minute * 100) + m_DateTime.Second;
                }
                else
                {
                    return 0;
                }
            }
        }

        public bool HasValue
        {
            get
            {
                return System.DateTime.MinValue != m_DateTime;
            }
        }

        /// <summary>
        /// Compares the stored UTC instants, the same basis CompareTo uses.
        /// </summary>
        public bool Equals(QuadriDateTime other)
        {
            return m_DateTime.Equals(other.DateTimeUtc);
        }

        /// <summary>
        /// Compares the local-time values from the DateTime property; empty values stay MinValue
        /// there, so two empty values are equal.
        /// </summary>
        public static bool operator ==(QuadriDateTime x, QuadriDateTime y)
        {
            return x.DateTime == y.DateTime;
        }

        public static bool operator !=(QuadriDateTime x, QuadriDateTime y)
        {
            return !(x == y);
        }

        /// <summary>
        /// Empty string when unset. When Time is 0 (midnight UTC) only the local short date is
        /// printed, otherwise the full local date and time in the current culture.
        /// </summary>
        public override string ToString()
        {
            if (!this.HasValue)
            {
                return string.Empty;
            }
            else
            {
                if (0 == Time)
                {
                    return this.DateTime.ToShortDateString();
                }
                else
                {
                    return this.DateTime.ToString();
                }
            }
        }

        /// <summary>
        /// Passes format and provider straight to the local DateTime; an empty value gives an empty
        /// string instead of formatting MinValue.
        /// </summary>
        public string ToString(string format, IFormatProvider formatProvider)
        {
            if (this.HasValue)
            {
                return this.DateTime.ToString(format, formatProvider);
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Null sorts before every instance (this is greater, so 1). The exact-type check means any
        /// other type, boxed or not, throws ArgumentException.
        /// </summary>
        int IComparable.CompareTo(object obj)
        {
            if (null == obj)
            {
                return 1;
            }

            if (obj.GetType() != typeof(QuadriDateTime))
            {
                throw new ArgumentException("obj is not the same type as this instance");
            }

            QuadriDateTime other = ((QuadriDateTime)obj);

            return this.CompareTo(other);
        }

        /// <summary>
        /// Orders by the UTC instant; empty values (MinValue) sort before all set values.
        /// </summary>
        public int CompareTo(QuadriDateTime other)
        {
            return m_DateTime.CompareTo(other.DateTimeUtc);
        }
    }

    public unsafe partial class QuadriAttributeTypeGroupCollection : QuadriBase, IEnumerable<QuadriAttributeTypeGroup>
    {
        /// <summary>
        /// Keyed by attribute type group id. The SortedList keeps ascending id order, so
        /// enumeration and the positional indexer both follow ids. Set to null on close, which is
        /// why every member first calls EnsureNotDisposed.
        /// </summary>
        private SortedList<int, QuadriAttributeTypeGroup> m_AttributeTypeGroups;

        /// <summary>
        /// Enumerates group values in ascending id order.
        /// </summary>
        public virtual IEnumerator<QuadriAttributeTypeGroup> GetEnumerator()
        {
            EnsureNotDisposed();
            return m_AttributeTypeGroups.Values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        public int Count
        {
            get
            {
                EnsureNotDisposed();
                return m_AttributeTypeGroups.Count;
            }
        }

        /// <summary>
        /// The index is a position in id order, not a group id; use TryGetGroup or Contains for
        /// ids. A position outside 0..Count-1 makes the Values list throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        public QuadriAttributeTypeGroup this[int index]
        {
            get
            {
                EnsureNotDisposed();
                return m_AttributeTypeGroups.Values[index];
            }
        }

        /// <summary>
        /// Looks up by group id, not by position.
        /// </summary>
        public bool Contains(int attributeTypeGroupId)
        {
            EnsureNotDisposed();
            return m_AttributeTypeGroups.ContainsKey(attributeTypeGroupId);
        }

        /// <summary>
        /// Returns false and sets group to null when the id is absent.
        /// </summary>
        public bool TryGetGroup(int attributeTypeGroupId, out QuadriAttributeTypeGroup group)
        {
            EnsureNotDisposed();
            return m_AttributeTypeGroups.TryGetValue(attributeTypeGroupId, out group);
        }

        /// <summary>
        /// Guarded by IsDisposed so a second close does not touch the list after it was set to
        /// null.
        /// </summary>
        private void this_close()
        {
            if (!this.IsDisposed())
            {
                m_AttributeTypeGroups.Clear();
                m_AttributeTypeGroups = null;
            }
        }

        /// <summary>
        /// On explicit disposal the list is cleared first; base.Dispose(true) sits in finally so
        /// base cleanup runs even if the close throws. The finalizer path leaves the managed list
        /// alone and only calls the base.
        /// </summary>
        [HandleProcessCorruptedStateExceptions()]
        protected unsafe override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    this.this_close();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }
    }

    public unsafe abstract partial class QuadriProjectBase : QuadriBase, IFeatureTypeIndex
    {
        /// <summary>
        /// Bit flags that can be combined, e.g. RemoveIncompletedObject | RemoveOutsideObject = 3
        /// asks for both removals in one Cleanup call.
        /// </summary>
        [Flags]
        public enum QuadriProjectCleanupFlag : uint
        {
            RemoveIncompletedObject = 1u,
            RemoveOutsideObject = 2u,
            RemoveInvalidAssociation = 4u,
            CleanupNetElements = 8u
        };

        /// <summary>
        /// Starts false; read and written only through AutomaticValidation.
        /// </summary>
        private bool m_AutomaticValidation = false; // Default setting for automaticly validate project when new data are changed/added.
        static ILog m_Log = LogManager.GetLogger(typeof(QuadriProjectBase));
        /// <summary>
        /// Disposes each owned object (feature type groups, attribute type groups, CRS) and sets
        /// its field to null, reading the field into a local first so the null check and Dispose
        /// act on the same reference. this_close_clear then runs last. Nothing happens once
        /// disposed.
        /// </summary>
        private void this_close()
        {
            if (!this.IsDisposed())
            {
                #region Dispose managed resources.
                QuadriFeatureTypeGroupCollection featureTypeGroups = m_FeatureTypeGroups;
                if (null != featureTypeGroups)
                {
                    featureTypeGroups.Dispose();
                    m_FeatureTypeGroups = null;
                }

                QuadriAttributeTypeGroupCollection attributeTypeGroups = m_AttributeTypeGroups;
                if (null != attributeTypeGroups)
                {
                    attributeTypeGroups.Dispose();
                    m_AttributeTypeGroups = null;
                }

                CoordinateSystemID crs = m_CRS;
                if (null != crs)
                {
                    crs.Dispose();
                    m_CRS = null;
                }
                #endregion
                this.this_close_clear();
            }
        }

        #region QuadriProjectBase.Properties

        /// <summary>
        /// Exposes the native project pointer as nint after the disposed check; it is the same
        /// address NativeProject returns.
        /// </summary>
        public nint ProjectPtr
        {
            get
            {
                this.EnsureNotDisposed();
                IntPtr ptr = (IntPtr)this.m_Project;
                return ptr;
            }
        }

        /// <summary>
        /// Built on first access from the complete feature type set, keyed by FeatureTypeId, and
        /// cached in m_ReadOnlyFeatureTypes; later calls return that dictionary while the field
        /// stays set. A repeated FeatureTypeId in the set would make Dictionary.Add throw
        /// ArgumentException.
        /// </summary>
        public virtual ReadOnlyDictionary<int, QuadriFeatureTypeItem> FeatureTypes
        {
            get
            {
                this.EnsureNotDisposed();
                if (null == this.m_ReadOnlyFeatureTypes)
                {
                    QuadriFeatureTypeSet completeFeatureTypeSet = GetCompleteFeatureTypeSet();
                    Dictionary<int, QuadriFeatureTypeItem> items = new Dictionary<int, QuadriFeatureTypeItem>(completeFeatureTypeSet.Count);
                    for (int x = 0; x < completeFeatureTypeSet.Count; x++)
                    {
                        QuadriFeatureTypeItem item = completeFeatureTypeSet.GetItem(x);
                        items.Add(item.FeatureTypeId, item);
                    }
                    this.m_ReadOnlyFeatureTypes = new ReadOnlyDictionary<int, QuadriFeatureTypeItem>(items);
                }

                return this.m_ReadOnlyFeatureTypes;
            }
        }

        /// <summary>
        /// The feature types whose features can be made and edited: all but those the engine derives and the abstract
        /// ones. Built on first access and cached, as <see cref="FeatureTypes"/> is.
        /// </summary>
        public virtual ReadOnlyDictionary<int, QuadriFeatureTypeItem> WritableFeatureTypes
        {
            get
            {
                this.EnsureNotDisposed();
                if (null == this.m_WritableFeatureTypes)
                {
                    Dictionary<int, QuadriFeatureTypeItem> items = new Dictionary<int, QuadriFeatureTypeItem>();
                    foreach (KeyValuePair<int, QuadriFeatureTypeItem> featureType in FeatureTypes)
                    {
                        // Keeps only types that are neither derived nor abstract; e.g. of 10 types
                        // with 2 derived and 1 abstract, 7 remain.
                        if (!featureType.Value.IsDerived && !featureType.Value.IsAbstract)
                        {
                            items.Add(featureType.Key, featureType.Value);
                        }
                    }
                    this.m_WritableFeatureTypes = new ReadOnlyDictionary<int, QuadriFeatureTypeItem>(items);
                }

                return this.m_WritableFeatureTypes;
            }
        }

        public bool AutomaticValidation
        {
            get
            {
                return m_AutomaticValidation;
            }

            set
            {
                m_AutomaticValidation = value;
            }
        }

        /// <summary>
        /// SelectAll false with one type in FullType mode limits the query to that type, across all
        /// locations. The fromMemory flag is passed on unchanged to GetFeatures.
        /// </summary>
        public QuadriFeatureSet GetFeaturesByType(int featureTypeId, bool fromMemory)
        {
            QuadriFeatureQuery query = new QuadriFeatureQuery(this.Model.ModelId);
            query.SelectAll = false;
            query.SelectAllLocations = true;
            query.SelectedFeatureTypes.Add(featureTypeId).SelectionMode = FeatureTypeSelectionMode.FullType;
            return this.GetFeatures(query, fromMemory);
        }

        /// <summary>
        /// Creates a fresh native object pool and asks for a set holding just this feature. A null
        /// native set returns null; otherwise the pool and set are wrapped in a QuadriFeatureSet
        /// and the item is looked up by the same id.
        /// </summary>
        public QuadriFeatureItem GetFeatureItemFromId(int featureId)
        {
            nvdb.ObjectPool* objectPool = nvdb.ObjectPool.Create();
            nvdb.FeatureSet* nativeFeatureSet = this.GetFeatureSetForSingleFeature(featureId, objectPool, true);

            if (null != nativeFeatureSet)
            {
                return new QuadriFeatureSet(this.Model, this, objectPool, nativeFeatureSet).GetItemFromID(featureId);
            }
            return null;
        }

        /// <summary>
        /// Same as GetFeatureCount(false).
        /// </summary>
        public int GetFeatureCount()
        {
            return GetFeatureCount(false);
        }

        public int GetFeatureTypeCount()
        {
            return 0;
        }

        public int GetPointCount()
        {
            return 0;
        }

        public int GetTaskTypeCount()
        {
            return 0;
        }

        public int GetSummaryTaskCount()
        {
            return 0;
        }

        /// <summary>
        /// Counts task definitions under the model's task root, so it depends on m_Model being set.
        /// </summary>
        public int GetTaskCount()
        {
            return m_Model.TaskRoot.CountDefinitions();
        }

        public int GetNetworkLinkCount()
        {
            return 0;
        }

        public int GetNetworkNodeCount()
        {
            return 0;
        }

        /// <summary>
        /// Forwards with true as the third argument.
        /// </summary>
        public void ExecuteCoordinateOperation(CoordinateOperation projectedCoordinateOperation, CoordinateOperation verticalCoordinateOperation)
        {
            this.ExecuteCoordinateOperation(projectedCoordinateOperation, verticalCoordinateOperation, true);
        }

        /// <summary>
        /// Forwards with true as the third argument and returns that overload's result.
        /// </summary>
        public int TryCoordinateOperation(CoordinateOperation projectedCoordinateOperation, CoordinateOperation verticalCoordinateOperation)
        {
            return this.TryCoordinateOperation(projectedCoordinateOperation, verticalCoordinateOperation, true);
        }

        /// <summary>
        /// Forwards with false for the fourth flag; foundFatal comes back from the full overload.
        /// </summary>
        public bool ValidateDataSet(bool dirtyOnly, bool updateFlags, bool includeUnchanged, out bool foundFatal)
        {
            return this.ValidateDataSet(dirtyOnly, updateFlags, includeUnchanged, false, out foundFatal);

        }

        /// <summary>
        /// Passes false for both extra flags and discards the fatal-error result.
        /// </summary>
        public bool ValidateDataSet(bool dirtyOnly, bool updateFlags)
        {
            return ValidateDataSet(dirtyOnly, updateFlags, false, false, out _);
        }

        /// <summary>
        /// Passes true for both extra flags, so unchanged and read-only objects are validated too;
        /// the fatal-error result is discarded.
        /// </summary>
        public bool ValidateDataSetIncludingUnchangedAndReadOnlyObjects(bool dirtyOnly, bool updateFlags)
        {
            return ValidateDataSet(dirtyOnly, updateFlags, true, true, out _);
        }

        /// <summary>
        /// Fetches the complete feature set and then the complete net element set, timing each with
        /// one stopwatch that is restarted between them. Counts and durations go to the debug log,
        /// and each set is disposed right after it is counted.
        /// </summary>
        public void RunDefaultQueries()
        {
            Stopwatch sw = Stopwatch.StartNew();

            using (QuadriFeatureSet featureSet = this.GetCompleteFeatureSet())
            {
                TimeSpan featureDuration = sw.Elapsed;
                m_Log.DebugFormat("DefaultQueries fetched {0} features in {1}", featureSet.Count, featureDuration);
            }

            sw.Restart();

            using (QuadriNetElementSet netSet = GetCompleteNetElementSet())
            {
                TimeSpan netElementDuration = sw.Elapsed;
                m_Log.DebugFormat("DefaultQueries fetched {0} net elements in {1}", netSet.Count, netElementDuration);
            }
        }

        /// <summary>
        /// Forwards with null for the two remaining arguments.
        /// </summary>
        public void Cleanup(QuadriProjectCleanupFlag projectCleanupFlag, bool cleanupReadOnlyObject)
        {
            Cleanup(projectCleanupFlag, cleanupReadOnlyObject, null, null);
        }

        #endregion QuadriProjectBase.Properties

        /// <summary>
        /// Raw native pointer for code in this assembly; it checks disposal first, while the field
        /// itself stays reachable after disposal.
        /// </summary>
        internal nvdb.Project* NativeProject
        {
            get
            {
                EnsureNotDisposed();
                return m_Project;
            }
        }

        /// <summary>
        /// Drops the set so it has to be filled again before its next use.
        /// </summary>
        internal void InvalidateFeatureTypesWithDirtyFeatures()
        {
            m_FeatureTypesWithDirtyFeatures = null;
        }

        /// <summary>
        /// Created on first access and kept for the life of the project.
        /// </summary>
        internal QuadriSubModelManager SubModelManager
        {
            get
            {
                if (null == m_subModelManager)
                {
                    m_subModelManager = new QuadriSubModelManager();
                }
                return m_subModelManager;
            }
        }

        internal Dictionary<int, String> m_IdToFeatureString; // string values
        protected HashSet<int> m_FeatureTypesWithDirtyFeatures = null;
        protected nvdb.Project* m_Project;
        protected BoundingBox3D m_BoundingBox;
        protected QuadriFeatureTypeGroupCollection m_FeatureTypeGroups;
        protected QuadriAttributeTypeGroupCollection m_AttributeTypeGroups;
        protected CoordinateSystemID m_CRS;
        protected QuadriSubModelManager m_subModelManager;
        /// <summary>
        /// Native observer pointer held next to m_ResumingNotifications.
        /// </summary>
        protected QuadriProjectObserver* m_QuadriProjectObserver;
        protected bool m_ResumingNotifications;

        /// <summary>
        /// Not reset by this_close.
        /// </summary>
        bool m_IsWritable;

        /// <summary>
        /// Cache behind FeatureTypes; null until first access.
        /// </summary>
        ReadOnlyDictionary<int, QuadriFeatureTypeItem> m_ReadOnlyFeatureTypes;
        /// <summary>
        /// Cache behind WritableFeatureTypes, built from the FeatureTypes dictionary.
        /// </summary>
        ReadOnlyDictionary<int, QuadriFeatureTypeItem> m_WritableFeatureTypes;

        private QuadriShapeAttributeTypeSet m_shapeAttributeTypes;

        /// <summary>
        /// An id of 0 is logged as the current registry without querying. Any other id is logged
        /// next to the id from GetTypeRegistryId, so a mismatch shows in the log.
        /// </summary>
        protected void logTypeRegistryId(int typeRegistryId)
        {
            if (typeRegistryId == 0)
                m_Log.InfoFormat("Setting typereg versionid: {0} [Current]", 0);
            else
            {
                int registryId = GetTypeRegistryId();
                m_Log.InfoFormat("Setting typereg versionid: {0}, actual typregistry versionid is: {1}.", typeRegistryId, registryId);
            }
        }

        /// <summary>
        /// Explicit disposal runs the full close; the finalizer path only runs this_close_clear and
        /// does not dispose the managed members. base.Dispose always runs because it sits in
        /// finally.
        /// </summary>
        [HandleProcessCorruptedStateExceptions()]
        protected unsafe override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    this.this_close();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                try
                {
                    this.this_close_clear();
                }
                finally
                {
                    base.Dispose(false);
                }
            }
        }
    }

    public unsafe partial class QuadriProject : QuadriProjectBase
    {
        /// <summary>
        /// Number of this project, shown in the close log line.
        /// </summary>
        int m_ProjectNum;
        static ILog m_Log = LogManager.GetLogger(typeof(QuadriProject));

        /// <summary>
        /// Static counter that starts at 1.
        /// </summary>
        static int m_NextProjectNum = 1;

        #region QuadriProject.Statics

        #region QuadriProject.Persistent workarea

        /// <summary>
        /// Each shorter OpenPersistent overload passes null for the arguments it lacks and forwards
        /// to the six-argument form.
        /// </summary>
        public static QuadriProject OpenPersistent(
            string projectName,
            QuadriModel quadriModel,
            bool purgeBeforeLoad,
            TypeRegistryNeededDelegate provideTypeRegistryCallback,
            string typeRegistryFileName)
        {
            return OpenPersistent(
                projectName,
                quadriModel,
                purgeBeforeLoad,
                provideTypeRegistryCallback,
                typeRegistryFileName,
                null);
        }

        public static QuadriProject OpenPersistent(
            string projectName,
            QuadriModel quadriModel,
            bool purgeBeforeLoad,
            TypeRegistryNeededDelegate provideTypeRegistryCallback)
        {
            return OpenPersistent(
                projectName,
                quadriModel,
                purgeBeforeLoad,
                provideTypeRegistryCallback,
                null,
                null);
        }

        /// <summary>
        /// Shortest form: purges before load and has no type registry callback or file.
        /// </summary>
        public static QuadriProject OpenPersistent(
            string projectName,
            QuadriModel quadriModel)
        {
            return OpenPersistent(
                projectName,
                quadriModel,
                true,
                null,
                null,
                null);
        }

        /// <summary>
        /// Forwards with null as the fourth argument.
        /// </summary>
        public static QuadriProject OpenReadPersistent(
            string projectName,
            QuadriModel quadriModel,
            TypeRegistryNeededDelegate provideTypeRegistryCallback)
        {
            return OpenReadPersistent(projectName, quadriModel, provideTypeRegistryCallback, null);
        }

        /// <summary>
        /// Forwards with null as the fifth argument.
        /// </summary>
        public static QuadriProject OpenAsReadOnlyPersistent(
            string projectName,
            QuadriModel quadriModel,
            TypeRegistryNeededDelegate provideTypeRegistryCallback,
            string typeRegistryFileName)
        {
            return OpenAsReadOnlyPersistent(projectName, quadriModel, provideTypeRegistryCallback, typeRegistryFileName, null);
        }

        public static QuadriProject OpenAsReadOnlyPersistent(
            string projectName,
            QuadriModel quadriModel,
            TypeRegistryNeededDelegate provideTypeRegistryCallback)
        {
            return OpenAsReadOnlyPersistent(projectName, quadriModel, provideTypeRegistryCallback, null, null);
        }

        /// <summary>
        /// Wraps an existing native project; the other two constructor arguments are null.
        /// </summary>
        public static QuadriProject OpenFromExistingNativeProjectPointer(nvdb.Project* project)
        {
            return new QuadriProject(null, project, null);
        }

        /// <summary>
        /// With a model and its Information, the result is true only when FeatureCatalogueFileName
        /// is set and that file exists in the model file's directory. With no model or Information,
        /// it is true only when typeRegistryFileName is non-empty and exists; typeRegistryFileName
        /// is ignored in the first case.
        /// </summary>
        public static bool UseStandAloneTypeRegistry(QuadriModel quadriModel, string typeRegistryFileName)
        {
            if (null != quadriModel && null != quadriModel.Information)
            {
                return (((null != quadriModel.Information.FeatureCatalogueFileName) &&
                    File.Exists(Path.Combine(Path.GetDirectoryName(quadriModel.FileName),
                    quadriModel.Information.FeatureCatalogueFileName))) ? true : false);
            }
            else
            {
                return (!string.IsNullOrEmpty(typeRegistryFileName) && File.Exists(typeRegistryFileName));
            }
        }

        #endregion

        #endregion QuadriProject.Statics

        #region QuadriProject.Methods

        public List<QuadriSubModel> GetAllSubModels()
        {
            EnsureNotDisposed();
            return SubModelManager.GetAllSubModels();
        }

        public QuadriSubModel GetSubModel(string subModelId)
        {
            EnsureNotDisposed();
            return SubModelManager.GetSubModel(subModelId);
        }

        /// <summary>
        /// A null or empty id returns false before the disposed check, so it does not throw even
        /// after disposal.
        /// </summary>
        public bool HasSubModel(string subModelId)
        {
            if (string.IsNullOrEmpty(subModelId))
            {
                return false;
            }

            EnsureNotDisposed();
            return SubModelManager.HasSubModel(subModelId);
        }

        /// <summary>
        /// Does nothing when the registry is installed. Otherwise it asks the callback, and a true
        /// reply returns at once without checking again. A missing callback or a false reply logs
        /// and throws QuadriModelException with code 12012 and the registry id under
        /// Data["TypeRegistry"].
        /// </summary>
        static void EnsureTypeRegistry(
            string projectName,
            Int32 typeRegId,
            string producer,
            string owner,
            TypeRegistryNeededDelegate provideTypeRegistryCallback)
        {
            if (!IsTypeRegistryInstalled(typeRegId, producer, owner))
            {
                m_Log.InfoFormat("Searhing for type registry [PID:{0} Owner:'{1}' Producer:'{2}']",
                    typeRegId,
                    owner,
                    producer);

                if (null != provideTypeRegistryCallback)
                {
                    var args = new RequiredTypeRegistryArgs(projectName, typeRegId, producer, owner);
                    if (provideTypeRegistryCallback(args))
                    {
                        return;
                    }
                }

                string message = string.Format(ErrorMessages.ERROR_TYPEREGISTRY_NOT_FOUND_ID, typeRegId);

                QuadriModelException exception = new QuadriModelException(12012u, message);
                exception.Data.Add("TypeRegistry", typeRegId);
                m_Log.Error(message, exception);

                throw exception;
            }
        }

        /// <summary>
        /// Reads the registry id, producer and owner stored for the named project, then runs the
        /// check above with them.
        /// </summary>
        static void EnsureTypeRegistry(
            string projectName,
            TypeRegistryNeededDelegate provideTypeRegistryCallback)
        {
            Int32 typeRegId = 0;
            string producer = null, owner = null;
            GetTypeRegistryInfo(projectName, ref typeRegId, ref producer, ref owner);
            EnsureTypeRegistry(projectName, typeRegId, producer, owner, provideTypeRegistryCallback);
        }

        /// <summary>
        /// Same pattern as the base: a full close when disposing, only this_close_clear from the
        /// finalizer, and base.Dispose always in finally.
        /// </summary>
        [HandleProcessCorruptedStateExceptions()]
        protected unsafe override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    this.this_close();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                try
                {
                    this.this_close_clear();
                }
                finally
                {
                    base.Dispose(false);
                }
            }
        }
        /// <summary>
        /// Writes the log line before the disposed check, so it is logged even on a repeat call. It
        /// disposes the feature type groups and the CRS, nulls their fields, then calls
        /// this_close_clear.
        /// </summary>
        private void this_close()
        {
            m_Log.DebugFormat("~QuadriProject [ProjectNum:{0}, IsDisposed:{1}]", m_ProjectNum, IsDisposed());
            if (!this.IsDisposed())
            {
                #region Dispose managed resources.
                QuadriFeatureTypeGroupCollection featureTypeGroups = m_FeatureTypeGroups;
                if (null != featureTypeGroups)
                {
                    featureTypeGroups.Dispose();
                    m_FeatureTypeGroups = null;
                }

                CoordinateSystemID crs = m_CRS;
                if (null != crs)
                {
                    crs.Dispose();
                    m_CRS = null;
                }
                #endregion
                this.this_close_clear();
            }
        }

        #endregion QuadriProject.Methods
    }

    /// <summary>
    /// Settings bundle; it can be filled through the checking constructor or through the unchecked
    /// property setters.
    /// </summary>
    public class QuadriConfigurationParams
    {
        /// <summary>
        /// For an object initializer: the values are set one by one and not checked.
        /// </summary>
        public QuadriConfigurationParams()
        {
        }

        /// <summary>
        /// Stores every argument first, then checks them. A null dataManager, applicationVersion,
        /// applicationName, taskPerformerRegistry or mainThread throws ArgumentNullException, so no
        /// half-filled instance reaches the caller.
        /// </summary>
        public QuadriConfigurationParams(
            IDataManager dataManager,
            Version applicationVersion,
            string applicationName,
            ITaskPerformerRegistry taskPerformerRegistry,
            bool readOnlyAccess,
            bool purgeDatabaseOnLoad,
            IUserLoggerProvider userLoggerProvider,
            Thread mainThread)
        {
            m_DataManager = dataManager;
            m_ApplicationVersion = applicationVersion;
            m_ApplicationName = applicationName;
            m_TaskPerformerRegistry = taskPerformerRegistry;
            m_ReadOnlyAccess = readOnlyAccess;
            m_PurgeDatabaseOnLoad = purgeDatabaseOnLoad;
            m_UserLoggerProvider = userLoggerProvider;
            m_MainThread = mainThread;

            if (null == dataManager)
            {
                throw new ArgumentNullException("dataManager");
            }

            if (null == applicationVersion)
            {
                throw new ArgumentNullException("applicationVersion");
            }

            if (null == applicationName)
            {
                throw new ArgumentNullException("applicationName");
            }

            if (null == taskPerformerRegistry)
            {
                throw new ArgumentNullException("taskPerformerRegistry");
            }

            // A null logger provider is not an error; it is replaced by an EmptyUserLogProvider so
            // UserLoggerProvider starts out non-null.
            if (null == userLoggerProvider)
            {
                m_UserLoggerProvider = new EmptyUserLogProvider();
            }

            if (null == mainThread)
            {
                throw new ArgumentNullException("mainThread");
            }
        }

        /// <summary>
        /// Setters here and below store values without the constructor's null checks.
        /// </summary>
        public IDataManager DataManager
        {
            get
            {
                return m_DataManager;
            }
            set
            {
                m_DataManager = value;
            }
        }

        public Version ApplicationVersion
        {
            get
            {
                return m_ApplicationVersion;
            }
            set
            {
                m_ApplicationVersion = value;
            }
        }

        public string ApplicationName
        {
            get
            {
                return m_ApplicationName;
            }
            set
            {
                m_ApplicationName = value;
            }
        }

        public ITaskPerformerRegistry TaskPerformerRegistry
        {
            get
            {
                return m_TaskPerformerRegistry;
            }
            set
            {
                m_TaskPerformerRegistry = value;
            }
        }

        public bool ReadOnlyAccess
        {
            get
            {
                return m_ReadOnlyAccess;
            }
            set
            {
                m_ReadOnlyAccess = value;
            }
        }

        public bool PurgeDatabaseOnLoad
        {
            get
            {
                return m_PurgeDatabaseOnLoad;
            }
            set
            {
                m_PurgeDatabaseOnLoad = value;
            }
        }

        public IUserLoggerProvider UserLoggerProvider
        {
            get
            {
                return m_UserLoggerProvider;
            }
            set
            {
                m_UserLoggerProvider = value;
            }
        }

        public Thread MainThread
        {
            get
            {
                return m_MainThread;
            }
            set
            {
                m_MainThread = value;
            }
        }

        /// <summary>Keep tasks in the SQLite task storage.</summary>
        public bool UseSqliteTaskStorage { get; set; }

        /// <summary>Keep the model itself in SQLite.</summary>
        public bool StoreQuadriModelInSqlite { get; set; }

        /// <summary>When task snapshots are made and let go.</summary>
        public QuadriTaskLoadingMethod TaskLoadingMethod { get; set; }

        IDataManager m_DataManager;
        Version m_ApplicationVersion;
        string m_ApplicationName;
        ITaskPerformerRegistry m_TaskPerformerRegistry;
        bool m_ReadOnlyAccess;
        bool m_PurgeDatabaseOnLoad;
        IUserLoggerProvider m_UserLoggerProvider;
        System.Threading.Thread m_MainThread;
    }
}
