using System.IO;
using System.Drawing;
using Cyvovo.Core.Math;
using Cyvovo.Core.UI.Utils;
using Cyvovo.Core.IO;
using Cyvovo.Novapoint.Core.IO.Properties;

namespace Cyvovo.Novapoint.Core.IO.TaskSerializers
{
    /// <summary>
    /// The serializer for the tool that connects classified features to a network.
    /// </summary>
    public class ClassificationConnectToNetworkTaskSerializer : TaskSerializerBase
    {
        #region Fields

        /// <summary>
        /// The only allowed value for the TYPE attribute in 'ACTION' elements in task files with this type.
        /// </summary>
        public const string TAG = "ClassificationConnectToNetwork";

        #endregion Fields

        #region Methods

        /// <summary>
        /// Returns a definition of the task type for tasks of this type.
        /// </summary>
        /// <returns>The created definition.</returns>
        protected override TaskTypeDefinition InitializeDefinition()
        {
            // The definitions are created here rather than as static fields, so the properties
            // below rely on this method having run before they are read or written.
            m_featuresToAttachTaskDef = new TaskPropertyDefinition(
                        "FEATURES_TO_ATTACH", Resources.FEATURES_TO_ATTACH_CAPTION, Resources.FEATURES_TO_ATTACH_DESCRIPTION,
                        TaskPropertyType.NormalInputQuery);

            m_linkSeqIdTaskDef = new TaskPropertyDefinition(
                        "LINKSEQ", Resources.LINKSEQ_ID_CAPTION, Resources.LINKSEQ_ID_DESCRIPTION,
                        TaskPropertyType.NormalInputQuery);

            // The bitmap is rendered at 16 by 16 from the same SVG resource that is also passed in
            // raw form to the definition.
            Image classifyormsturbinesImg = BaseSvgImageHelper.Create().ConvertSvgToBitmap_FromResource("ModelingLocateAlignNetwork_svg", ConfigurationResources.ModelingLocateAlignNetwork_svg, 16, 16);

            return new TaskTypeDefinition(
                TAG,
                Resources.ClassificationConnectToNetwork_NAME,
                Resources.ClassificationConnectToNetwork_DESCRIPTION,
                classifyormsturbinesImg,
                ConfigurationResources.ModelingLocateAlignNetwork_svg,
                new[] { m_featuresToAttachTaskDef, m_linkSeqIdTaskDef });
        }

        #endregion

        /// <summary>
        /// Selection of the features that the tool attaches to the network.
        /// </summary>
        public QuadriSelection FeaturesToAttach
        {
            get
            {
                return GetSelection(m_featuresToAttachTaskDef);
            }
            set
            {
                SetSelection(m_featuresToAttachTaskDef, value);
            }
        }

        /// <summary>
        /// Unlike FeaturesToAttach, this getter goes through the default-null variant of the
        /// selection reader.
        /// </summary>
        public QuadriSelection LinkSeqs
        {
            get
            {
                return GetSelectionDefaultNull(m_linkSeqIdTaskDef);
            }
            set
            {
                SetSelection(m_linkSeqIdTaskDef, value);
            }
        }

        private TaskPropertyDefinition m_featuresToAttachTaskDef;
        private TaskPropertyDefinition m_linkSeqIdTaskDef;
    }
}
