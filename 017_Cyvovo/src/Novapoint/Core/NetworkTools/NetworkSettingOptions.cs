/*
 * Settings shared by the network tools: option groups for topology, geometry, merge, new road
 * objects, completion, quality codes and feature control, plus the current model and the object
 * create date. The model and the date are kept in step with the model's project. Setting a model
 * pushes a known date to the project or adopts the project's date, and setting a date writes it to
 * the project. Each change calls NotifyChange, which forwards to ParentOptions when one is set.
 */
using Cyvovo.Novapoint.Core.NetworkTools.Topology.Options;


namespace Cyvovo.Novapoint.Core.NetworkTools
{
    public class NetworkSettingOptions
    {
        private QuadriModel m_CurrentModel;

        /// <summary>
        /// Gets the Feature control option settings.
        /// </summary>
        public FeatureControlOptions FeatureControlOption { get; } = new FeatureControlOptions();

        /// <summary>
        /// The option group objects are created once and never replaced; Assign and Reset change
        /// their contents in place, so the objects returned by the properties below stay valid.
        /// </summary>
        protected TopologyOptions m_topologyOption = new TopologyOptions();
        protected GeometryOptions m_geometryOption = new GeometryOptions();
        protected MergeOptions m_mergeOption = new MergeOptions();
        protected NewRoadobjectOptions m_newRoadobjectOption = new NewRoadobjectOptions();
        protected CompletionOptions m_completionOption = new CompletionOptions();
        protected QualityCodesOptions m_qualityCodesOption = new QualityCodesOptions();
        private QuadriDateTime m_CurrentDate = new QuadriDateTime(0, 0);

        public NetworkSettingOptions() { }

        public NetworkSettingOptions(NetworkSettingOptions other) { Assign(other); }

        /// <summary>
        /// Copies every option group and the model reference but leaves the date field as it is.
        /// Setting CurrentModel can then fill the date from the model's project when this instance
        /// has no date and the model differs from the current one.
        /// </summary>
        public virtual void Assign(NetworkSettingOptions other)
        {
            m_topologyOption.Assign(other.m_topologyOption);
            m_geometryOption.Assign(other.m_geometryOption);
            m_mergeOption.Assign(other.m_mergeOption);
            m_newRoadobjectOption.Assign(other.m_newRoadobjectOption);
            m_completionOption.Assign(other.m_completionOption);
            m_qualityCodesOption.Assign(other.m_qualityCodesOption);
            FeatureControlOption.Assign(other.FeatureControlOption);
            CurrentModel = other.CurrentModel;

            NotifyChange();
        }

        public void Reset()
        {
            m_topologyOption.Reset();
            m_geometryOption.Reset();
            m_mergeOption.Reset();
            m_newRoadobjectOption.Reset();
            m_completionOption.Reset();
            m_qualityCodesOption.Reset();
            FeatureControlOption.Reset();

            // Restores the initial date value; clearing the model afterwards touches no project
            // because a null model skips the project branch.
            m_CurrentDate = new QuadriDateTime(0, 0);
            CurrentModel = null;

            NotifyChange();
        }

        public TopologyOptions TopologyOption { get { return m_topologyOption; } }

        public GeometryOptions GeometryOption { get { return m_geometryOption; } }

        public MergeOptions MergeOption { get { return m_mergeOption; } }

        public NewRoadobjectOptions NewRoadobjectOption { get { return m_newRoadobjectOption; } }

        public CompletionOptions CompletionOption { get { return m_completionOption; } }

        public QualityCodesOptions QualityCodesOption { get { return m_qualityCodesOption; } }

        public QuadriModel CurrentModel
        {
            get { return m_CurrentModel; }
            set
            {
                // Assigning the same model again returns early without notifying.
                if (value == m_CurrentModel)
                    return;
                m_CurrentModel = value;
                if (m_CurrentModel != null)
                {
                    var proj = m_CurrentModel.Project;
                    // A date already held takes priority over the project's: for example, a date
                    // picked before any model was set is written to the new model's project.
                    // Otherwise the project's date is adopted if it has one.
                    if (m_CurrentDate.HasValue)
                    {
                        proj.SetObjectCreateDate(CurrentDate);
                    }
                    else
                    {
                        var time = proj.GetObjectCreateDate();
                        if (time.HasValue)
                        {
                            m_CurrentDate = time;
                        }
                    }
                }

                NotifyChange();
            }
        }

        public QuadriDateTime CurrentDate
        {
            get { return m_CurrentDate; }
            set
            {
                // With a model, only a date that has a value is written to the project and stored,
                // and a valueless date is not stored. Without a model, any value is stored. A
                // notification is raised in every case.
                if (CurrentModel != null && value.HasValue)
                {
                    CurrentModel.Project.SetObjectCreateDate(value);
                }

                if (CurrentModel == null || value.HasValue)
                {
                    m_CurrentDate = value;
                }

                NotifyChange();
            }
        }

        public ObjectEditToolOptions ParentOptions { get; set; }

        /// <summary>
        /// Does nothing when no parent is attached, as for a copy made by the copy constructor.
        /// </summary>
        public void NotifyChange()
        {
            if (ParentOptions != null)
                ParentOptions.NotifyUpdate();
        }

    }
}
