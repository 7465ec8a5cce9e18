namespace Cyvovo.Novapoint.Core
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.ExceptionServices;
    using log4net;
    using Cyvovo.Core.Model;
    using Cyvovo.Core.CoordinateOperations;

    /// <summary>
    /// A Quadri selection
    /// </summary>
    /// <remarks>References a QuadriSelection object in the Quadri API. An instance of this QuadriSelection is passed around as a read only state object. <para/>Internally it contains two queries:
    /// <list type="bullet">
    /// <term><see cref="FeatureQuery"/></term>
    /// <term><see cref="NetElementQuery"/></term>
    /// </list>
    /// <para/>Only one of these can be performed at a time. The <see cref="IsNetElementQuery"/> property indicate the type. <para/>
    /// Furthermore the selection can filter objects according to task type e.g., construction or operation using the <see cref="ChoosenTaskDefinitionIds"/> and further can filter objects according to feature types groups e.g pavement using the <see cref="ChoosenFeatureTypeGroupIds"/>.
    /// </remarks>
    public sealed partial class QuadriSelection : QuadriBaseQuery, ISubtractableQuery, IQueryOkToSubtract
    {
        private static readonly ILog m_Log = LogManager.GetLogger(typeof(QuadriSelection));

        /// <summary>
        /// ProvideSelectionProperty, takes the name of this selection and the <see cref="ObjectPool">QuadriObjectPool</see> of the Quadri API as parameters.
        /// </summary>
        public unsafe delegate nvdb.SelectionProperty* ProvideSelectionProperty(string name, nvdb.ObjectPool* objectPool);

        internal class SelectionFeatureQuery : QuadriFeatureQuery
        {
            private unsafe nvdb.SelectionProperty* m_SelectionProperty;

            internal unsafe SelectionFeatureQuery(nvdb.SelectionProperty* selectionProperty)
            {
                this.m_SelectionProperty = selectionProperty;
                // If UpdateManaged throws, the query is disposed before the exception propagates,
                // so no half-initialised query is kept.
                bool flag = false;
                try
                {
                    base.UpdateManaged();
                    flag = true;
                }
                finally
                {
                    if (!flag)
                    {
                        base.Dispose(true);
                    }
                }
            }
        }

        internal class SelectionNetElementQuery : QuadriNetElementQuery
        {
            private unsafe nvdb.SelectionProperty* m_SelectionProperty;

            internal unsafe SelectionNetElementQuery(nvdb.SelectionProperty* selectionProperty)
            {
                this.m_SelectionProperty = selectionProperty;
                // The same dispose-on-failure pattern as SelectionFeatureQuery.
                bool flag = false;
                try
                {
                    this.UpdateManaged();
                    flag = true;
                }
                finally
                {
                    if (!flag)
                    {
                        base.Dispose(true);
                    }
                }
            }
        }

        private QuadriSelection.SelectionFeatureQuery m_FeatureQuery;
        private QuadriSelection.SelectionNetElementQuery m_NetElementQuery;
        private unsafe nvdb.SelectionProperty* m_SelectionProperty;
        private unsafe nvdb.TaskTypeSelectionProperty* m_TaskTypeSelection;
        private unsafe nvdb.FeatureTypeGroupSelectionProperty* m_FeatureTypeGroupSelection;
        private ChoosenIdSet m_ChoosenTaskDefinitionIds;
        private ChoosenIdSet m_ChoosenFeatureTypeGroupIds;
        private QuadriSelection.ProvideSelectionProperty m_ProvideSelectionProperty = null;
        private string m_Name;
        private bool m_IsNetElement = false;

        internal QuadriSelection(QuadriSelection.ProvideSelectionProperty provideSelectionProperty, string name, Guid modelId)
            : base(modelId)
        {
            this.m_ProvideSelectionProperty = provideSelectionProperty;
            this.m_Name = name;
            // If the null check or InitManaged throws, the finally block disposes the partly built
            // instance before the exception leaves the constructor.
            bool flag = false;
            try
            {
                // The provider is stored before this check. On a null provider the object is
                // disposed, not left half-initialised.
                if (null == provideSelectionProperty)
                    throw new ArgumentNullException("provideSelectionProperty");

                this.InitManaged();
                flag = true;
            }
            finally
            {
                if (!flag)
                {
                    base.Dispose(true);
                }
            }
        }
        internal QuadriSelection(QuadriSelection.ProvideSelectionProperty provideSelectionProperty)
        {
            this.m_ProvideSelectionProperty = provideSelectionProperty;
            // This overload has no name. The name passed to the provider is null.
            this.m_Name = null;
            bool flag = false;
            try
            {
                if (null == provideSelectionProperty)
                    throw new ArgumentNullException("provideSelectionProperty");

                this.InitManaged();
                flag = true;
            }
            finally
            {
                if (!flag)
                {
                    base.Dispose(true);
                }
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public QuadriSelection(Guid modelId)
            : base(modelId)
        {
            // The same dispose-on-failure pattern as the other constructors, but without a
            // property provider.
            bool flag = false;
            try
            {
                this.InitManaged();
                flag = true;
            }
            finally
            {
                if (!flag)
                {
                    base.Dispose(true);
                }
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public QuadriSelection()
        {
            bool flag = false;
            try
            {
                this.InitManaged();
                flag = true;
            }
            finally
            {
                if (!flag)
                {
                    base.Dispose(true);
                }
            }
        }

        /// <summary>
        /// Create an instance from Xml string.
        /// </summary>
        /// <returns>An instance of the <see cref="QuadriSelection"/>.</returns>
        public static unsafe QuadriSelection CreateFromXml(string xml)
        {
            if (null == xml)
                throw new ArgumentNullException("xml");

            // The XML is read by the factory's callback, which supplies the native selection
            // property.
            return new QuadriSelection(new ProvideSelectionProperty(new QuadriSelectionXmlFactory(xml).ProvideSelectionProperty));
        }

        /// <summary>
        /// This class containts a set of <see cref="int">ID's</see> which limits the features which are found by the query. These ID's refers to task type ID's in the underlying model representation. This set shall only contain objects added using the EditTaskTypeIds list, but can otherwise be freely manipulated.
        /// </summary>
        public ChoosenIdSet ChoosenTaskDefinitionIds
        {
            get { EnsureNotDisposed(); return m_ChoosenTaskDefinitionIds; }
        }

        /// <summary>
        /// This class containts a set of <see cref="int">ID's</see> which limits the features which are found by the query. The ID's refer to feature type group ID's in the underlying model representation.
        /// </summary>
        public ChoosenIdSet ChoosenFeatureTypeGroupIds
        {
            get { EnsureNotDisposed(); return m_ChoosenFeatureTypeGroupIds; }
        }

        /// <summary>
        /// The <see cref="QuadriFeatureQuery">query object</see> finds <see cref="QuadriFeatureItem">features</see> within a geographic area (geofencing) in the Quadri model.
        /// </summary>
        public unsafe QuadriFeatureQuery FeatureQuery
        {
            get
            {
                EnsureNotDisposed();
                // The feature query is created on first use from the current selection property.
                // Its Changed event is forwarded so that any edit to it raises this selection's
                // own change notification.
                if (null == this.m_FeatureQuery)
                {
                    this.m_FeatureQuery = new QuadriSelection.SelectionFeatureQuery(this.m_SelectionProperty);
                    this.m_FeatureQuery.Changed += new EventHandler(this.FeatureQueryChanged);
                }
                return this.m_FeatureQuery;
            }
            set
            {
                // Assign copies what the other selection's query picks into this selection's own query.
                CopyFeatureQuery(value);
            }
        }

        /// <summary>
        /// The <see cref="QuadriNetElementQuery">query object</see> yields a sequence of <see cref="QuadriNetElement">network elements</see> within a geographic area (geofencing) in the Quadri model.
        /// </summary>
        public unsafe QuadriNetElementQuery NetElementQuery
        {
            get
            {
                EnsureNotDisposed();
                if (null == this.m_NetElementQuery)
                {
                    // This follows the same lazy pattern as FeatureQuery. Both queries share the
                    // one selection property and the one forwarding handler.
                    this.m_NetElementQuery = new QuadriSelection.SelectionNetElementQuery(this.m_SelectionProperty);
                    this.m_NetElementQuery.Changed += new EventHandler(this.FeatureQueryChanged);
                }
                return this.m_NetElementQuery;
            }
            set
            {
                CopyNetElementQuery(value);
            }
        }

        /// <summary>
        /// True if the search is for a net element, i.e if the query is a QuadriNetElementQuery.
        /// </summary>
        public bool IsNetElementQuery
        {
            get
            {
                return this.m_IsNetElement;
            }
            set
            {
                this.m_IsNetElement = value;
            }
        }

        /// <summary>
        /// Provide a managed pointer to this <see cref="QuadriSelection"/>.
        /// </summary>
        public unsafe IntPtr SelectionPropertyPtr
        {
            get
            {
                // The pointer is read through NativeSelectionProperty, so this throws on a
                // disposed selection instead of returning a stale pointer.
                IntPtr returnValue = new IntPtr(this.NativeSelectionProperty);
                return returnValue;
            }
        }

        /// <summary>
        /// If this selection contains a filter (featuretype, layer, date etc.)
        /// </summary>
        public bool ContainsFilter
        {
            get
            {
                EnsureNotDisposed();
                // The single & evaluates both SelectAll and SelectAllLocations. Reading
                // FeatureQuery also creates the query lazily if it does not exist yet. The
                // selection has no filter only when everything and every location is selected and
                // both id sets are empty.
                return !(FeatureQuery.SelectAll & FeatureQuery.SelectAllLocations
                    && (ChoosenTaskDefinitionIds.Count == 0) && (ChoosenFeatureTypeGroupIds.Count == 0));
            }
        }

        /// <summary>
        /// Assign another <see cref="QuadriSelection"/> to this instance.
        /// </summary>
        /// <param name="source"><see cref="QuadriSelection"/> instance to assign from.</param>
        public void Assign(QuadriSelection source)
        {
            if (null == source)
                throw new ArgumentNullException("source");

            source.EnsureNotDisposed();
            this.EnsureNotDisposed();
            // The finally block keeps BeginUpdate and EndUpdate paired even when copying throws.
            // NotifyChange is raised inside the update bracket.
            this.BeginUpdate();
            try
            {
                // Both sides are checked for disposal first, because every step reads from the
                // source and writes to this instance.
                this.ModelId = source.ModelId;
                this.FeatureQuery = source.FeatureQuery;
                this.NetElementQuery = source.NetElementQuery;
                this.IsNetElementQuery = source.IsNetElementQuery;
                this.m_ChoosenFeatureTypeGroupIds.Assign(source.m_ChoosenFeatureTypeGroupIds);
                this.m_ChoosenTaskDefinitionIds.Assign(source.m_ChoosenTaskDefinitionIds);
                this.NotifyChange();
            }
            finally
            {
                this.EndUpdate();
            }
        }

        /// <summary>
        /// Clone this selection.
        /// </summary>
        /// <remarks>Performs a deep copy of this selection by ID and path search queries.</remarks>
        /// <returns>A cloned <see cref="IQuery">query object</see>.</returns>
        public sealed override IQuery Clone()
        {
            EnsureNotDisposed();
            // The clone is built for the same model, and every filter is then copied over by
            // Assign.
            QuadriSelection newselection = new QuadriSelection(this.ModelId);
            newselection.Assign(this);
            return newselection;
        }

        /// <summary>
        /// Subtract another query from this selection
        /// </summary>
        /// <param name="query">The sub tracted query from this query</param>
        /// <returns>A SubtractResult </returns>
        public SubtractResult Subtract(IQuery query)
        {
            // The result stays UNABLE_TO_SUBSTRACT unless at least one task definition id is
            // actually removed from this selection.
            SubtractResult returnValue = SubtractResult.UNABLE_TO_SUBSTRACT;

            QuadriSelection subQuery = query as QuadriSelection;

            if (null != subQuery)
            {
                // check if any of these objects exits in subQuery
                if ((subQuery.ChoosenFeatureTypeGroupIds != null && subQuery.ChoosenFeatureTypeGroupIds.Count > 0) ||
                    (subQuery.FeatureQuery != null && subQuery.FeatureQuery.SelectedFeatureTypes.Count > 0) ||
                    (subQuery.IsNetElementQuery == true))
                {
                    // cannot subtract
                    return SubtractResult.UNABLE_TO_SUBSTRACT;
                }
                // Only ChoosenTaskDefinitionIds exits in sub query
                if (null != subQuery.ChoosenTaskDefinitionIds && subQuery.ChoosenTaskDefinitionIds.Count > 0)
                {
                    // remove each id from this query
                    foreach (int id in subQuery.ChoosenTaskDefinitionIds)
                    {
                        // Ids that are not in this selection are skipped. Removing only some of
                        // the ids still counts as CLOSE_TO_EQUAL.
                        if (this.ChoosenTaskDefinitionIds.Contains(id))
                        {
                            returnValue = this.ChoosenTaskDefinitionIds.Remove(id) ? SubtractResult.CLOSE_TO_EQUAL : returnValue;
                        }
                    }
                    if (returnValue == SubtractResult.CLOSE_TO_EQUAL)
                    {
                        // When the last task id is removed, SelectAll is switched off so the
                        // emptied selection does not fall back to selecting everything. The result
                        // is then reported as NO_CHANGE.
                        if (this.ChoosenTaskDefinitionIds.Count == 0)
                        {
                            this.FeatureQuery.SelectAll = false;
                            returnValue = SubtractResult.NO_CHANGE;
                        }
                    }
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Is it ok to subtract from this query
        /// </summary>
        /// <returns>true if it is ok to subtract from this query</returns>
        public bool QueryOkToSubtract()
        {
            // check if either of these objects exits
            if (null != ChoosenFeatureTypeGroupIds && ChoosenFeatureTypeGroupIds.Count > 0)
            {
                // Any feature type group filter rules out subtraction, the same as in Subtract.
                return false;
            }
            if (null != FeatureQuery && FeatureQuery.SelectedFeatureTypes.Count > 0)
            {
                return false;
            }
            // Only ChoosenTaskDefinitionIds exits
            if (null != ChoosenTaskDefinitionIds && ChoosenTaskDefinitionIds.Count > 0)
            {
                // Subtraction is allowed only when task definition ids are the sole filter. A
                // selection with no filters at all returns false.
                return true;
            }
            return false;
        }

        /// <summary>
        /// Is there anything selected
        /// </summary>
        /// <returns>True if nothing is selected</returns>
        /// <remarks>Nothing is selected if there is no ChoosenFeatureTypeGroupIds, no ChoosenTaskDefinitionIds, the FeatureQuery is not SelectAll and the <see cref="SelectionList"/> don't have any effective selections</remarks>
        public bool IsEmpty()
        {
            EnsureNotDisposed();
            // Reading FeatureQuery here can create the feature query as a side effect.
            return ((0 == m_ChoosenFeatureTypeGroupIds.Count)
               && (0 == m_ChoosenTaskDefinitionIds.Count)
               && !FeatureQuery.SelectAll
               && !FeatureQuery.SelectedFeatureTypes.ContainsEffectiveSelection());
        }

        internal unsafe nvdb.SelectionProperty* NativeSelectionProperty
        {
            get { EnsureNotDisposed(); return this.m_SelectionProperty; }
        }

        private protected sealed override unsafe void DisposeNative()
        {
            // The native pointers are only cleared here, not released. Any later access to them
            // goes through the EnsureNotDisposed checks.
            this.m_SelectionProperty = null;
            this.m_TaskTypeSelection = null;
            this.m_FeatureTypeGroupSelection = null;
            base.DisposeNative();
        }

        private protected sealed override void DisposeManaged()
        {
            // Handlers are detached before the objects are dropped, so late Changed events cannot
            // reach a disposed selection.
            if (null != this.m_ChoosenTaskDefinitionIds)
            {
                this.m_ChoosenTaskDefinitionIds.Changed -= new EventHandler<IdSetChangedEventArgs>(this.ChoosenTaskDefinitionIdsChanged);
                this.m_ChoosenTaskDefinitionIds = null;
            }
            if (null != this.m_ChoosenFeatureTypeGroupIds)
            {
                this.m_ChoosenFeatureTypeGroupIds.Changed -= new EventHandler<IdSetChangedEventArgs>(this.ChoosenFeatureTypeGroupIdsChanged);
                this.m_ChoosenFeatureTypeGroupIds = null;
            }
            if (null != this.m_FeatureQuery)
            {
                // The handler is detached before Dispose, so disposing the query does not raise a
                // change notification on this selection.
                this.m_FeatureQuery.Changed -= new EventHandler(this.FeatureQueryChanged);
                ((IDisposable)this.m_FeatureQuery).Dispose();
                this.m_FeatureQuery = null;
            }
            if (null != this.m_NetElementQuery)
            {
                this.m_NetElementQuery.Changed -= new EventHandler(this.FeatureQueryChanged);
                ((IDisposable)this.m_NetElementQuery).Dispose();
                this.m_NetElementQuery = null;
            }
            // The base class is cleaned up last, after every child object owned by this selection
            // is gone.
            base.DisposeManaged();
        }

        private void FeatureQueryChanged(object sender, EventArgs e)
        {
            // Every change to a child query is reported as a change to the whole selection.
            this.NotifyChange();
        }
    }

    /// <summary>
    /// A CoordinateSystemID identifies a coordinate reference system by its projected, vertical and compound CRS ids.
    /// </summary>
    public partial class CoordinateSystemID : ICrsData
    {
        /// <summary>
        /// This event is raised when the corresponding CrsData object has been changed
        /// </summary>
        public event EventHandler<EventArgs> CrsChanged;

        /// <summary>
        /// Makes this <see cref="CoordinateSystemID">CrsData</see> equal to the given <see cref="ICrsData">CrsData</see>.
        /// </summary>
        /// <param name="other">The given crsdata object that this crsdata object should be equal to.</param>
        public virtual void SetEqual(ICrsData other)
        {
            // The Library is copied too, but IsEqual ignores it. Two ids that differ only in
            // Library therefore compare as equal.
            this.ProjectedCrsId = other.ProjectedCrsId;
            this.VerticalCrsId = other.VerticalCrsId;
            this.CompoundCrsId = other.CompoundCrsId;
            this.Library = other.Library;
        }

        /// <summary>
        /// A check if this crsdata object is equal to the given crsdata object.
        /// </summary>
        /// <param name="other">The given crsdata object to check for equality against.</param>
        /// <returns>True if they are otherwise it returns false.</returns>
        public virtual bool IsEqual(ICrsData other)
        {
            return this.ProjectedCrsId == other.ProjectedCrsId
                && this.VerticalCrsId == other.VerticalCrsId
                && this.CompoundCrsId == other.CompoundCrsId;
        }
        unsafe private nvdb.WorldReferenceSystem* m_worldReferenceSystem;
        unsafe private nvdb.ObjectPool* m_objectPool;

        /// <summary>
        /// Initializes a new instance of the <see cref="CoordinateSystemID"/> class.
        /// </summary>
        public unsafe CoordinateSystemID(nvdb.WorldReferenceSystem* worldReferenceSystem, nvdb.ObjectPool* objectPool)
        {
            this.m_worldReferenceSystem = worldReferenceSystem;
            this.m_objectPool = objectPool;
        }

        /// <summary>
        /// Tells if the CrsData indicates an undefined coordinate system.
        /// </summary>
        /// <value>True if the CrsData indicates an undefined coordinate system, otherwise false.</value>
        public virtual bool IsUndefined
        {
            // An id counts as undefined only when all three ids are 0. Any single non-zero id
            // makes it defined.
            get { return 0 == ProjectedCrsId && 0 == VerticalCrsId && 0 == CompoundCrsId; }
        }

        /// <summary>
        /// Raises the CrsChanged event.
        /// </summary>
        /// <param name="e">A <see cref="EventArgs"/> containing complementary args for this event.</param>
        protected virtual void OnCrsChanged(EventArgs e)
        {
            // The null check avoids invoking the event when no handler is attached.
            if (null != this.CrsChanged)
                this.CrsChanged(this, e);
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing)
        {
            // Both the managed path and the finalizer path end in ReleaseNative.
            if (disposing)
            {
                this.ReleaseManaged();
            }
            else
            {
                this.ReleaseNative();
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            // The finalizer is suppressed because Dispose(true) has already released the native
            // state.
            GC.SuppressFinalize(this);
        }

        private void ReleaseManaged()
        {
            this.ReleaseNative();
        }
    }

    public partial class QuadriSubModel : QuadriProjectBase, ISelectableObject
    {
        private bool m_isDeleted = false;

        /// <summary>
        /// Compares this <see cref="QuadriSubModel"/> to another.
        /// </summary>
        /// <param name="other">The other item to compare to.</param>
        /// <returns>An <see cref="int"/> indicating whether this object is greater than, equal to or less than
        /// the <paramref name="other"/> object.</returns>
        public virtual int CompareTo(Cyvovo.Core.Model.IObjectBase other)
        {
            QuadriSubModel queryObj = other as QuadriSubModel;
            if (queryObj != null)
            {
                // The ordering depends only on the GUID. Any object that is not a QuadriSubModel
                // sorts as smaller than this one.
                return queryObj.GUID.CompareTo(this.GUID);
            }
            return 1;
        }

        /// <summary>
        /// Determines if this <see cref="QuadriSubModel"/> is equal to another.
        /// </summary>
        /// <param name="other">The other instance to compare to.</param>
        /// <returns>True if the object properties are equal, otherwise false.</returns>
        public virtual bool Equals(Cyvovo.Core.Model.IObjectBase other)
        {
            QuadriSubModel queryObj = other as QuadriSubModel;
            if (queryObj != null)
            {
                // Identity is the GUID alone. Name, description and the other properties are not
                // compared.
                return queryObj.GUID.Equals(this.GUID);
            }
            return false;
        }

        /// <summary>
        /// Overridden ToString method
        /// </summary>
        /// <returns><see cref="string"/> representation of the sub model name</returns>
        public override string ToString()
        {
            return this.Name;
        }

        /// <summary>
        ///  Check if the <see cref="QuadriSubModel"/> is deleted.
        /// </summary>
        public bool IsAlive()
        {
            return !m_isDeleted;
        }

        internal void CopyContents(QuadriSubModel fromSubModel)
        {
            // The mother feature is copied only when both submodels belong to the same model and
            // the source actually has one. Otherwise this submodel keeps its own mother feature.
            if (fromSubModel.Model == this.Model)
            {
                var mMotherFeature = fromSubModel.MotherFeature;
                if (null != mMotherFeature)
                    this.MotherFeature = mMotherFeature;
            }

            this.Name = fromSubModel.Name;
            this.Description = fromSubModel.Description;
            this.URI = fromSubModel.URI;
            this.InsertionPoint = fromSubModel.InsertionPoint;

            // The deleted state is copied too, so copying from a deleted submodel makes this one
            // report IsAlive as false.
            this.m_isDeleted = fromSubModel.m_isDeleted;
        }
    }

    public partial class QuadriSubModelManager
    {

        /// <summary>
        /// The dictionary is keyed by the submodel id string.
        /// </summary>
        private Dictionary<string, QuadriSubModel> m_quadriSubModels;

        internal QuadriSubModelManager()
        {
            m_quadriSubModels = new Dictionary<string, QuadriSubModel>();
        }

        internal void RemoveWrapper(string guid)
        {
            // Removing an id that is not present does nothing.
            if (m_quadriSubModels.ContainsKey(guid))
            {
                m_quadriSubModels.Remove(guid);

            }
        }

        internal List<QuadriSubModel> GetAllSubModels()
        {
            // The caller gets a snapshot copy, so changing the returned list never touches the
            // manager's dictionary.
            return new List<QuadriSubModel>(m_quadriSubModels.Values);
        }

        internal bool HasSubModel(string subModelId)
        {
            return m_quadriSubModels.ContainsKey(subModelId);
        }

        internal QuadriSubModel GetSubModel(string subModelId)
        {
            if (m_quadriSubModels.ContainsKey(subModelId) == false)
            {
                // An unknown id throws ArgumentException. Call HasSubModel first when a missing id
                // is expected.
                throw new ArgumentException(string.Format("There is no submodel with id {0}", subModelId));
            }
            return m_quadriSubModels[subModelId];
        }
    }

    public partial class QuadriSubModelNotificationItem : QuadriBaseObjectItem
    {
        private QuadriSubModel m_subModel;

        public override bool IsInsideQuery(IQuery query)
        {
            // A submodel notification is never inside any query.
            return false;
        }

        protected override int LocalCompareTo(IObjectBase other)
        {
            if (null == other)
            {
                return 0;
            }

            QuadriSubModelNotificationItem otherSubModelItem = other as QuadriSubModelNotificationItem;

            if (null == otherSubModelItem)
            {
                return 0;
            }

            QuadriSubModel otherSubModel = otherSubModelItem.SubModel;

            // Two notification items are ordered by their submodel GUIDs.
            return this.SubModel.GUID.CompareTo(otherSubModel.GUID);
        }

        protected override bool LocalEquals(IObjectBase other)
        {
            return 0 == this.LocalCompareTo(other);
        }

        public override Cyvovo.Core.Math.BoundingBox3D BoundingBox
        {
            get { return m_subModel.BoundingBox; }
        }

        public override ulong RuntimeId
        {
            // The signed hash is cast to ulong without a range check, so a negative hash turns
            // into a very large id.
            get { return (ulong)this.GetLocalHashCode(); }
        }

        public QuadriSubModel SubModel
        {
            get
            {
                return m_subModel;
            }
        }
    }

    /// <summary>
    /// A QuadriDate contains a date in the ISO 8601 format.
    /// </summary>
    public struct QuadriDate : IFormattable, IComparable, IComparable<QuadriDate>, IEquatable<QuadriDate>
    {
        private DateTime m_DateTime;

        /// <summary>
        /// Initializes a new instance of the <see cref="QuadriDate"/> class.
        /// </summary>
        /// <param name="date"><see cref="int">ISO 8601 date</see> to set this <see cref="QuadriDate"/> instance to.</param>
        public QuadriDate(int date)
        {
            unchecked
            {
                // Zero is the marker for "no date" and is stored as DateTime.MinValue, so it never
                // reaches the DateTime constructor, which would reject month 0 and day 0.
                if (0 == date)
                {
                    m_DateTime = DateTime.MinValue;
                    return;
                }

                // The integer is read as yyyymmdd. For example, 20240315 gives year 2024, month 3
                // and day 15. An impossible month or day, such as 20241341, makes the DateTime
                // constructor throw ArgumentOutOfRangeException.
                int year = date / 10000;
                int month = (date / 100) % 100;
                int day = date % 100;

                m_DateTime = new DateTime(year, month, day);
            }
        }

        /// <summary>
        /// Gets the <see cref="QuadriDate"/> as a <see cref="System.DateTime"/> object.
        /// </summary>
        public DateTime DateTime
        {
            get { return m_DateTime; }
        }

        /// <summary>
        /// Gets the <see cref="QuadriDate"/> as an <see cref="int">ISO 8601</see> date.
        /// </summary>
        public int Date
        {
            get
            {
                int returnValue = 0;
                if (this.HasValue)
                {
                    // This is the reverse of the constructor: (2024 * 100 + 3) * 100 + 15 =
                    // 20240315. An empty date returns 0, so new QuadriDate(0).Date is 0 again.
                    returnValue = (m_DateTime.Year * 100 + m_DateTime.Month) * 100 + m_DateTime.Day;
                }
                return returnValue;
            }
        }

        /// <summary>
        /// Returns a flag that denotes whether or not this <see cref="QuadriDate"/> instance hold and actual date.
        /// </summary>
        public bool HasValue
        {
            // DateTime.MinValue is the empty marker. The input 00010101 also produces MinValue, so
            // it reads back as having no value and as Date 0.
            get { return DateTime.MinValue != m_DateTime; }
        }

        /// <summary>
        /// Determines wheter this <see cref="QuadriDate"/> is equal to <paramref name="other"/>.
        /// </summary>
        /// <param name="other"><see cref="QuadriDate"/> to compare this instance with.</param>
        /// <returns>True if the two instances are equal, false otherwise.</returns>
        public bool Equals(QuadriDate other)
        {
            DateTime otherDate = other.DateTime;
            // Equality compares the whole DateTime. The constructor always sets midnight, so two
            // dates built from the same yyyymmdd value are always equal.
            return m_DateTime.Equals(otherDate);
        }

        /// <summary>
        /// Compares two <see cref="QuadriDate"/> objects.
        /// </summary>
        /// <param name="x">First <see cref="QuadriDate"/> to compare..</param>
        /// <param name="y">Second <see cref="QuadriDate"/> to compare.</param>
        /// <returns>True if the <paramref name="x"/> and <paramref name="y"/> are equal; otherwise false.</returns>
        public static bool operator ==(QuadriDate x, QuadriDate y)
        {
            var otherDate = y.DateTime;
            return x.DateTime == otherDate;
        }

        /// <summary>
        /// Compares two <see cref="QuadriDate"/> objects.
        /// </summary>
        /// <param name="x">First <see cref="QuadriDate"/> to compare</param>
        /// <param name="y">Second <see cref="QuadriDate"/> to compare</param>
        /// <returns>True if <paramref name="x"/> and <paramref name="y"/> are not equal; otherwise false.</returns>
        public static bool operator !=(QuadriDate x, QuadriDate y)
        {
            return !(x == y);
        }

        /// <summary>
        /// The overridden ToString method. Returns <see cref="string.Empty"/> if the <see cref="QuadriDate"/> object is initialized to default value, otherwise returns a formatted string.
        /// </summary>
        /// <returns>The <see cref="QuadriDate"/> object formatted as a string.</returns>
        public override string ToString()
        {
            // An empty date has Date 0, so it formats as an empty string instead of as the
            // MinValue date.
            if (0 == this.Date)
            {
                return string.Empty;
            }

            // The short date pattern comes from the current culture, so the text differs between
            // machines. Use the IFormattable overload for fixed output.
            return m_DateTime.ToShortDateString();
        }

        /// <summary>
        /// A custom implementation of the ToString method with the option to specify a format and providing an <see cref="IFormatProvider"/>. Returns <see cref="string.Empty"/> if the <see cref="QuadriDate"/> object is initialized to default value, otherwise returns a formatted string.
        /// </summary>
        /// <param name="format">The format to use.</param>
        /// <param name="formatProvider">The provider to use to format the value.</param>
        /// <returns>The <see cref="QuadriDate"/> object formatted as a string.</returns>
        public string ToString(string format, IFormatProvider formatProvider)
        {
            if (this.HasValue)
            {
                return m_DateTime.ToString(format, formatProvider);
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Compares this instance with <paramref name="obj"/>.
        /// </summary>
        /// <param name="obj">Object to compare against.</param>
        /// <returns>0 if this instance equals <paramref name="obj"/>; less than 0 if this instance precedence <paramref name="obj"/>; greater than 0 if this instance succeeds <paramref name="obj"/>.</returns>
        int IComparable.CompareTo(Object obj)
        {
            // A null object sorts before every QuadriDate, including an empty one.
            if (obj == null) return 1;

            // The type must match exactly. A boxed DateTime or an int throws instead of being
            // compared.
            if (obj.GetType() != typeof(QuadriDate)) throw new ArgumentException("obj is not the same type as this instance");

            var quadriDateObj = (QuadriDate)obj;

            return this.CompareTo(quadriDateObj);
        }

        /// <summary>
        /// Compares this instance with <paramref name="other"/>.
        /// </summary>
        /// <param name="other">Object to compare against.</param>
        /// <returns>0 if this instance equals <paramref name="other"/>; less than 0 if this instance precedence <paramref name="other"/>; greater than 0 if this instance succeeds <paramref name="other"/>.</returns>
        public int CompareTo(QuadriDate other)
        {
            DateTime otherDate = other.DateTime;
            // Empty dates hold MinValue, so they sort before every real date.
            return m_DateTime.CompareTo(otherDate);
        }
    }

    public class QuadriRefLinkToFeature : QuadriPooledObject
    {
        public enum Representation_t
        {
            REPRESENTATION_NULL_T,
            STARTASPOINT_T,
            ENDASPOINT_T,
            MIDASPOINT_T,
            NODEASPOINT_T,
        };

        public enum BreakType_t
        {
            BREAKTYPE_NULL_T,
            POINT_T,
            START_T,
            END_T,
            TURN_T,
        };

        unsafe private nvdb.RefLinkToFeature* m_RefLinkToFeaure = null;
    }

    /// <summary>
    /// A wrapper class of the native Report implementation class.
    /// </summary>
    public partial class QuadriReport : QuadriPooledObject
    {
        unsafe private nvdb.ReportProperty* m_nativeReportProperty;
        private string m_printerName;

        /// <summary>
        /// Determines whether the specified <see cref="QuadriReport">QuadriReport</see> is equal to the current <see cref="QuadriReport">QuadriReport</see>.
        /// </summary>
        /// <param name="other">The QuadriReport to compare with the current <see cref="QuadriReport">QuadriReport</see>.</param>
        /// <returns>true if the specified object is equal to the current <see cref="QuadriReport">QuadriReport</see>; otherwise, false.</returns>
        public bool Equals(QuadriReport other)
        {
            // Equality looks only at destination, printer name and format. The native property
            // pointer is not compared.
            return Destination      == other.Destination
                && PrinterName      == other.PrinterName
                && ReportFormat     == other.ReportFormat;
        }

        unsafe internal QuadriReport(nvdb.ReportProperty* reportProp, nvdb.ObjectPool* objPool) : base(objPool)
        {
            bool succeeded = false;
            try
            {
                m_nativeReportProperty = reportProp;
                // The printer name starts as an empty string, not null, so string comparisons in
                // Equals work before a name is ever set.
                m_printerName = string.Empty;
                succeeded = true;
            }
            finally
            {
                if (!succeeded)
                    base.Dispose(true);
            }
        }

        /// <summary>
        /// Copy properties from another <see cref="QuadriReport"/> instance to this instance.
        /// </summary>
        internal void CopyFrom(QuadriReport other)
        {
            Destination = other.Destination;
            // The printer name is copied only for printer output. For any other destination this
            // instance keeps its current printer name.
            if (other.Destination == ReportDestination.Printer)
            {
                PrinterName = other.PrinterName;
            }
            ReportFormat = other.ReportFormat;
        }
    }

    public enum ReportFieldFunctionType
    {
        /**
         * Undefined value
         */
        FUNCTIONTYPE_NULL = 0,

        /**
         * Segmentation to one line per feature item
         */
        SEGMENTATION = 1,

        /**
         * Minimum value
         */
        MIN = 2,

        /**
         * Maximum value
         */
        MAX = 3,

        /**
         * Count of number of feature items or refecent operations
         * depending of context.
         */
        NUMB = 4,

        /**
         * Mid value
         */
        MID = 5,

        /**
         * Name of start road node
         */
        START_NAME = 6,

        /**
         * Name of end road node
         */
        END_NAME = 7,

        /**
         * Name of road where the feature belongs to.
         */
        ROAD_NAME = 8,

        /**
         * Housenumber at line start
         */
        START_HP = 9,

        /**
         * Housenumber at line end
         */
        END_HP = 10,

        /**
         * Field with the possible set of placements in traffic-area
         */
        LANE = 11,

        /**
         * Field with relative vertical position (start to end) for the feature
         */
        SIDEPOS = 12,

        /**
         * The GUID of the point-feature that is nearest the start
         * on the line-feature.
         *
         * Used by the ReportFormat.
         * Internal usage in the ReportInterface only.
         */
        POINT_ELEMENT = 13,

        /**
         * A field of one or more space-separated words that is used during the
         * parsing of a Report-file that has been opened. The parsing maps the
         * content of the field to the required setting of a ReportDefinition
         * object.
         *
         * Used by the ReportFormat.
         * Internal usage in the ReportInterface only.
         */
        SYSTEM_INTERNAL = 14,

        /**
         * Estimate value for a numeric field
         */
        ESTIMATE_VALUE = 15,
    };

    /// <summary>
    /// A QuadriReportFieldItem defines a report's field.
    /// </summary>
    public class QuadriReportFieldItem
    {
        private ReportFieldFunctionType m_functionType;
        private int m_featureTypeId;
        private int m_attributeTypeId;

        /// <summary>
        /// Constructor.
        /// </summary>
        public QuadriReportFieldItem()
        {
        }

        /// <summary>
        /// Function type for the field.
        /// </summary>
        public ReportFieldFunctionType FunctionType
        {
            get { return this.m_functionType; }
            set { this.m_functionType = value; }
        }

        /// <summary>
        /// Feature type ID for the field.
        /// </summary>
        public int FeatureTypeId
        {
            get { return this.m_featureTypeId; }
            set { this.m_featureTypeId = value; }
        }

        /// <summary>
        /// Attribute type ID for the field.
        /// </summary>
        public int AttributeTypeId
        {
            get { return this.m_attributeTypeId; }
            set { this.m_attributeTypeId = value; }
        }

        /// <summary>
        /// Determines whether the specified <see cref="QuadriReportFieldItem"/> is equal to the current <see cref="QuadriReportFieldItem"/>.
        /// </summary>
        /// <param name="other">The reportFieldItem to compare with the current <see cref="QuadriReportFieldItem"/>.</param>
        /// <returns>true if the specified object is equal to the current <see cref="QuadriReportFieldItem"/>; otherwise, false.</returns>
        public virtual bool Equals(QuadriReportFieldItem other)
        {
            // All three settings must match: attribute type, feature type and function type.
            if (other.AttributeTypeId != this.AttributeTypeId)
                return false;

            if (other.FeatureTypeId != this.FeatureTypeId)
                return false;

            return other.FunctionType == this.FunctionType;
        }

        #region [ Private method(s) ]
        /// <summary>
        /// Convert a <see cref="ReportFieldFunctionType"/> to native nvdb::FunctionType.
        /// </summary>
        /// <param name="functionType">The function type to convert.</param>
        /// <returns>The native <see cref="nvdb.FunctionType"/>.</returns>
        /// <exception cref="System.ArgumentException">Thrown if unable to convert from the <see cref="ReportFieldFunctionType"/> to native nvdb::FunctionType.</exception>
        internal nvdb.FunctionType ToNativeFunctionType(ReportFieldFunctionType functionType)
        {
            // This is a one-to-one mapping by name. A value cast from an integer outside the enum
            // throws ArgumentException.
            switch (functionType)
            {
                case ReportFieldFunctionType.FUNCTIONTYPE_NULL: return nvdb.FunctionType.FUNCTIONTYPE_NULL;
                case ReportFieldFunctionType.SEGMENTATION: return nvdb.FunctionType.SEGMENTATION;
                case ReportFieldFunctionType.MIN: return nvdb.FunctionType.MIN;
                case ReportFieldFunctionType.MAX: return nvdb.FunctionType.MAX;
                case ReportFieldFunctionType.NUMB: return nvdb.FunctionType.NUMB;
                case ReportFieldFunctionType.MID: return nvdb.FunctionType.MID;
                case ReportFieldFunctionType.START_NAME: return nvdb.FunctionType.START_NAME;
                case ReportFieldFunctionType.END_NAME: return nvdb.FunctionType.END_NAME;
                case ReportFieldFunctionType.ROAD_NAME: return nvdb.FunctionType.ROAD_NAME;
                case ReportFieldFunctionType.START_HP: return nvdb.FunctionType.START_HP;
                case ReportFieldFunctionType.END_HP: return nvdb.FunctionType.END_HP;
                case ReportFieldFunctionType.LANE: return nvdb.FunctionType.LANE;
                case ReportFieldFunctionType.SIDEPOS: return nvdb.FunctionType.SIDEPOS;
                case ReportFieldFunctionType.POINT_ELEMENT: return nvdb.FunctionType.POINT_ELEMENT;
                case ReportFieldFunctionType.SYSTEM_INTERNAL: return nvdb.FunctionType.SYSTEM_INTERNAL;
                case ReportFieldFunctionType.ESTIMATE_VALUE: return nvdb.FunctionType.ESTIMATE_VALUE;
                default: throw new ArgumentException("Unknown ReportFieldFunctionType enum");
            }
        }

        /// <summary>
        /// Convert a native nvdb::FunctionType to <see cref="ReportFieldFunctionType"/>.
        /// </summary>
        /// <param name="nativeFunctiontype">The native function type to convert.</param>
        /// <returns>The <see cref="ReportFieldFunctionType"/>.</returns>
        /// <exception cref="System.ArgumentException">Thrown if unable to convert from native nvdb::FunctionType to <see cref="ReportFieldFunctionType"/>.</exception>
        internal ReportFieldFunctionType ToQuadriFunctionType(nvdb.FunctionType nativeFunctiontype)
        {
            // This is the reverse of ToNativeFunctionType and follows the same throwing rule.
            switch (nativeFunctiontype)
            {
                case nvdb.FunctionType.FUNCTIONTYPE_NULL: return ReportFieldFunctionType.FUNCTIONTYPE_NULL;
                case nvdb.FunctionType.SEGMENTATION: return ReportFieldFunctionType.SEGMENTATION;
                case nvdb.FunctionType.MIN: return ReportFieldFunctionType.MIN;
                case nvdb.FunctionType.MAX: return ReportFieldFunctionType.MAX;
                case nvdb.FunctionType.NUMB: return ReportFieldFunctionType.NUMB;
                case nvdb.FunctionType.MID: return ReportFieldFunctionType.MID;
                case nvdb.FunctionType.START_NAME: return ReportFieldFunctionType.START_NAME;
                case nvdb.FunctionType.END_NAME: return ReportFieldFunctionType.END_NAME;
                case nvdb.FunctionType.ROAD_NAME: return ReportFieldFunctionType.ROAD_NAME;
                case nvdb.FunctionType.START_HP: return ReportFieldFunctionType.START_HP;
                case nvdb.FunctionType.END_HP: return ReportFieldFunctionType.END_HP;
                case nvdb.FunctionType.LANE: return ReportFieldFunctionType.LANE;
                case nvdb.FunctionType.SIDEPOS: return ReportFieldFunctionType.SIDEPOS;
                case nvdb.FunctionType.POINT_ELEMENT: return ReportFieldFunctionType.POINT_ELEMENT;
                case nvdb.FunctionType.SYSTEM_INTERNAL: return ReportFieldFunctionType.SYSTEM_INTERNAL;
                case nvdb.FunctionType.ESTIMATE_VALUE: return ReportFieldFunctionType.ESTIMATE_VALUE;
                default: throw new ArgumentException("Unknown nvdb::FunctionType enum");
            }
        }
        #endregion
    }

    public partial class QuadriReportDefinition : QuadriPooledObject /* quadri report definitions name&type */
    {
        /**
         * The native ReportTypeProperty instance to wrap.
         */
        unsafe private nvdb.ReportTypeProperty* m_nativeReportTypeProperty = null;

        /// <summary>
        /// Determines whether the specified <see cref="QuadriReportDefinition">QuadriReportDefinition</see> is equal to the current <see cref="QuadriReportDefinition">QuadriReportDefinition</see>.
        /// </summary>
        /// <param name="other">The QuadriReportDefinition to compare with the current <see cref="QuadriReportDefinition">QuadriReportDefinition</see>.</param>
        /// <returns>true if the specified object is equal to the current <see cref="QuadriReportDefinition">QuadriReportDefinition</see>; otherwise, false.</returns>
        public override bool Equals(object other)
        {
            // A null value or any other type is unequal. Matching instances go on to the typed
            // overload.
            QuadriReportDefinition queryObj = other as QuadriReportDefinition;

            if (queryObj == null)
            {
                return false;
            }

            return this.Equals(queryObj);
        }

        /// <summary>
        /// Determines whether the specified <see cref="QuadriReportDefinition">QuadriReportDefinition</see> is equal to the current <see cref="QuadriReportDefinition">QuadriReportDefinition</see>.
        /// </summary>
        /// <param name="other">The QuadriReportDefinition to compare with the current <see cref="QuadriReportDefinition">QuadriReportDefinition</see>.</param>
        /// <returns>true if the specified object is equal to the current <see cref="QuadriReportDefinition">QuadriReportDefinition</see>; otherwise, false.</returns>
        public bool Equals(QuadriReportDefinition other)
        {
            if (other.TypeOfReport != this.TypeOfReport)
                return false;

            if (other.DoesIncludeSectionLength != this.DoesIncludeSectionLength)
                return false;

            if (other.ExampleFile != this.ExampleFile)
                return false;

            if (other.FixedLength != this.FixedLength)
                return false;
            
            if (other.FixedLevel != this.FixedLevel)
                return false;

            if (other.ReportLayout != this.ReportLayout)
                return false;

            if (other.TypeOfReport != this.TypeOfReport)
                return false;

            // Fields are compared position by position, so the same fields in a different order
            // make two definitions unequal.
            if (other.ReportFields.Count != this.ReportFields.Count)
                return false;

            for (int i = 0; i < this.ReportFields.Count; i++)
            {
                if (!this.ReportFields[i].Equals(other.ReportFields[i]))
                    return false;
            }

            return true;
        }

        unsafe internal QuadriReportDefinition(nvdb.ReportTypeProperty* reportTypeProp, nvdb.ObjectPool* objPool) : base(objPool)
        {
            bool succeeded = false;
            try
            {
                // Only the native pointer is stored. If anything in the try block fails, the
                // pooled base object is disposed.
                m_nativeReportTypeProperty = reportTypeProp;
                succeeded = true;
            }
            finally
            {
                if (!succeeded)
                    base.Dispose(true);
            }
        }
    }
}
