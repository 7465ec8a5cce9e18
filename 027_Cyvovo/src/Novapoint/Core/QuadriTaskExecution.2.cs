using System;
using log4net;
using nvdb;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// The native task an execution wraps: when it ran, and the check of its results.
    /// </summary>
    public partial class QuadriTaskExecution
    {
        internal unsafe QuadriTaskExecution(QuadriTaskDefinition definition, IWritableTaskIndex taskIndex, TaskSet* nativeTask, ObjectPool* objectPool, QuadriModel quadriModel)
            : base(objectPool, quadriModel, null)
        {
            if (null == nativeTask)
                throw new ArgumentNullException("nativeTask");
            m_Definition = definition;
            m_TaskIndex = taskIndex;
            m_NativeTask = nativeTask;
            m_TaskID = NativeStore.Get<TaskData>(nativeTask).Id;
            m_TaskIndex.Add(this);
        }

        /// <summary>
        /// The name the execution was made with; empty when it has none.
        /// </summary>
        public string Name
        {
            get { return Properties.get_StringProperties(QuadriTaskDefinition.PropertyNameExecutionName) ?? string.Empty; }
        }

        /// <summary>
        /// Whether the execution is not yet in the task file.
        /// </summary>
        public unsafe bool IsNew
        {
            get { return NativeStore.Get<TaskData>(EnsureNativeTaskSet()).IsNew; }
        }

        /// <summary>
        /// Whether a property of the execution, already in the task file, was set since the file was read or saved.
        /// </summary>
        public unsafe bool IsUpdated
        {
            get
            {
                TaskData task = NativeStore.Get<TaskData>(EnsureNativeTaskSet());
                return !task.IsNew && task.Properties.IsChanged;
            }
        }

        /// <summary>
        /// When the execution ran.
        /// </summary>
        public unsafe DateTime Time
        {
            get { return NativeStore.Get<TaskData>(EnsureNativeTaskSet()).Time; }
            set
            {
                NativeStore.Get<TaskData>(EnsureNativeTaskSet()).Time = value;
                OnChanged(EventArgs.Empty);
            }
        }

        private new QuadriModel Model
        {
            get { return m_Model; }
            set { m_Model = value; }
        }

        /// <summary>
        /// Checks that the features of the execution's result are of the feature types its result query selects;
        /// <paramref name="typeMismatch"/> tells whether one is not.
        /// </summary>
        public bool ValidateResultQueryTypesAndInstances(QuadriFeatureIdList featureIds, QuadriNetElementIdList netElementIds, out bool typeMismatch)
        {
            typeMismatch = false;
            QuadriFeatureQuery query = ResultQuery;
            if (null == query || null == Model)
                return true;
            if (0 == query.SelectedFeatureTypes.Count)
                return true;
            QuadriFeatureSet features = Model.Project.GetFeatures(query, true);
            foreach (int featureId in features.GetFeaturesIdList())
            {
                QuadriFeatureItem feature = features.GetItemFromID(featureId);
                if (!query.SelectedFeatureTypes.Contains(feature.FeatureTypeId))
                {
                    typeMismatch = true;
                    m_ExecutionLog.WarnFormat("Result of task '{0}' holds feature {1} of another type than its query", m_Definition, featureId);
                }
            }
            return true;
        }

        /// <summary>
        /// Checks the results of the execution, and logs those that do not fit its result query.
        /// </summary>
        public void ValidateTaskExecution()
        {
            bool typeMismatch;
            ValidateResultQueryTypesAndInstances(null, null, out typeMismatch);
        }

        private unsafe TaskSet* EnsureNativeTaskSet()
        {
            EnsureNotDisposed();
            return m_NativeTask;
        }

        private static readonly ILog m_ExecutionLog = LogManager.GetLogger(typeof(QuadriTaskExecution));
    }
}
