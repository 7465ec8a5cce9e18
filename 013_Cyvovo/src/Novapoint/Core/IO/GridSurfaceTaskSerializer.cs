/*
 * Defines the grid surface design task type with the same two properties as the grid surface patch
 * serializer: a GEN string and a calculation-basis selection. Unlike that serializer, it derives
 * from SurfacePatchTaskSerializer rather than TaskSerializerBase. Its InitializeDefinition
 * override returns a definition tagged "GridSurfaceDesign", built only from its own two
 * definitions.
 */
using System;
using Cyvovo.Novapoint.Core.IO.Properties;

namespace Cyvovo.Novapoint.Core.IO
{
    public class GridSurfaceTaskSerializer : SurfacePatchTaskSerializer
    {
        public const string TAG = "GridSurfaceDesign";
        
        private const string CALCBASIS_PROPERTY = "CALCBASIS";

        private const string GEN_PROPERTY = "GEN";
        
        private readonly string NAME = Resources.GridSurfaceTaskSerializer_NAME;
       
        private readonly string DESCRIPTION = Resources.GridSurfaceTaskSerializer_DESCRIPTION;


        /// <summary>
        /// These fields are declared in this class and assigned only by its InitializeDefinition
        /// override, so the accessors below depend on that override having run.
        /// </summary>
        private TaskPropertyDefinition m_CalculationBasisPropertyDefinition;

        private TaskPropertyDefinition m_GenPropertyDefinition;

        protected override TaskTypeDefinition InitializeDefinition()
        {
            m_GenPropertyDefinition = new TaskPropertyDefinition(GEN_PROPERTY, Resources.GEN_PROPERTY_CAPTION,
                Resources.GEN_PROPERTY_DESCRIPTION, TaskPropertyType.String);

            m_CalculationBasisPropertyDefinition = new TaskPropertyDefinition(CALCBASIS_PROPERTY,
                Resources.CALCBASIS_PROPERTY_CAPTION, Resources.CALCBASIS_PROPERTY_DESCRIPTION, TaskPropertyType.NormalInputQuery);

            return new TaskTypeDefinition(TAG, NAME, DESCRIPTION, new[] {m_GenPropertyDefinition, m_CalculationBasisPropertyDefinition});
        }

        [Obsolete("Use CalcBasisSelection instead")]
        public QuadriFeatureQuery CalcBasis
        {
            get { return GetSelectionProperty(m_CalculationBasisPropertyDefinition); }
            set { SetSelectionProperty(m_CalculationBasisPropertyDefinition, value); }
        }

        public QuadriSelection CalcBasisSelection
        {
            get { return GetSelection(m_CalculationBasisPropertyDefinition); }
            set { SetSelection(m_CalculationBasisPropertyDefinition, value); }
        }

        /// <summary>
        /// Reads and writes the GEN property as plain text through the inherited string helpers.
        /// </summary>
        public string GenFile
        {
            get { return GetStringProperty(m_GenPropertyDefinition); }
            set { SetStringProperty(m_GenPropertyDefinition, value); }
        }
    }
}
