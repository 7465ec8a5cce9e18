/*
 * Defines the LIFE_CYCLE_STATUS task type, which pairs a result query that picks features with a
 * string holding the status to give them. InitializeDefinition builds both definitions into
 * instance fields and wraps them in the task type. FeaturesToSetStatusFor and Status read and
 * write through base helpers keyed by those fields, so InitializeDefinition must have run before
 * they are used.
 */
#region Includes

using Cyvovo.Novapoint.Core.IO.Properties;

#endregion Includes


namespace Cyvovo.Novapoint.Core.IO
{
    public class LifeCycleStatusTaskSerializer : TaskSerializerBase
    {
        #region Public Fields

        public const string TAG = "LIFE_CYCLE_STATUS";

        #endregion Public Fields

        #region Private Fields

        /// <summary>
        /// Key under which the feature query is stored.
        /// </summary>
        private const string FEATURESTOSETSTATUSFOR_PROPERTY = "FEATURESTOSETSTATUSFOR";

        private TaskPropertyDefinition m_FeaturesPropertyDefinition;

        private TaskPropertyDefinition m_StatusPropertyDefinition;

        private const string STATUS_PROPERTY = "STATUS";

        #endregion Private Fields

        #region Protected Methods

        protected override TaskTypeDefinition InitializeDefinition()
        {
            m_FeaturesPropertyDefinition = new TaskPropertyDefinition(FEATURESTOSETSTATUSFOR_PROPERTY, Cyvovo.Novapoint.Core.IO.Properties.Resources.FEATURESTOSETSTATUSFOR_PROPERTY_CAPTION, Cyvovo.Novapoint.Core.IO.Properties.Resources.FEATURESTOSETSTATUSFOR_PROPERTY_DESCRIPTION, TaskPropertyType.ResultQuery);
            m_StatusPropertyDefinition = new TaskPropertyDefinition(STATUS_PROPERTY, Cyvovo.Novapoint.Core.IO.Properties.Resources.STATUS_PROPERTY_CAPTION, Cyvovo.Novapoint.Core.IO.Properties.Resources.STATUS_PROPERTY_DESCRIPTION, TaskPropertyType.String);
            // NAME and DESCRIPTION are declared further down. Instance field initializers all run
            // before any constructor body, base ones included, so both already hold their resource
            // text whenever this method runs.
            return new TaskTypeDefinition(TAG, NAME, DESCRIPTION, new TaskPropertyDefinition[] { m_FeaturesPropertyDefinition, m_StatusPropertyDefinition });
        }

        #endregion Protected Methods

        #region Public Constructors

        /// <summary>
        /// Empty constructor: setup happens in the field initializers and in InitializeDefinition.
        /// </summary>
        public LifeCycleStatusTaskSerializer()
        {

        }

        #endregion Public Constructors

        #region Private Fields

        private readonly string NAME = Cyvovo.Novapoint.Core.IO.Properties.Resources.LifeCycleStatusTaskSerializer_NAME;

        private readonly string DESCRIPTION = Cyvovo.Novapoint.Core.IO.Properties.Resources.LifeCycleStatusTaskSerializer_DESCRIPTION;

        #endregion Private Fields

        #region Public Properties

        public QuadriFeatureQuery FeaturesToSetStatusFor
        {
            get { return GetSelectionProperty(m_FeaturesPropertyDefinition); }
            set { SetSelectionProperty(m_FeaturesPropertyDefinition, value); }
        }

        public string Status
        {
            // The status is plain text, and this class applies no check against a set of allowed
            // values.
            get { return GetStringProperty(m_StatusPropertyDefinition); }
            set { SetStringProperty(m_StatusPropertyDefinition, value); }
        }

        #endregion Public Properties
    }
}
