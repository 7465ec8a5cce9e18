/*
 * Defines a geometry cleanup task type with two stored properties: a method list string and a
 * calculation-basis selection. It also provides typed accessors for both. InitializeDefinition
 * creates the two definitions, renders a 16 by 16 bitmap icon from an SVG resource, and returns a
 * definition tagged "GeometryCleanup". The accessors read the fields that InitializeDefinition
 * sets, so it must run before them.
 */
using System;
using System.Drawing;
using Cyvovo.Core.UI.Utils;
using Cyvovo.Novapoint.Core.IO.Properties;

namespace Cyvovo.Novapoint.Core.IO
{
    public class GeometryCleanupTaskSerializer : TaskSerializerBase
    {
        public const string TAG = "GeometryCleanup";
        
        private const string CALCBASIS_PROPERTY = "CALCBASIS";

        private const string METHOD_LIST_PROPERTY = "METHOD_LIST_PROPERTY";
        
        private readonly string NAME = Resources.GeometryCleanupTaskSerializer_NAME;
        
        private readonly string DESCRIPTION = Resources.GeometryCleanupTaskSerializer_DESCRIPTION;

        private TaskPropertyDefinition m_CalculationBasisPropertyDefinition;

        private TaskPropertyDefinition m_MethodListDefinition;

        protected override TaskTypeDefinition InitializeDefinition()
        {
            m_MethodListDefinition = new TaskPropertyDefinition(METHOD_LIST_PROPERTY, Resources.CLEANUP_METHOD_LIST_CAPTION,
                Resources.CLEANUP_METHOD_LIST_DESCRIPTION, TaskPropertyType.String);

            // Uses the shared "CALCBASIS" key and caption, but takes its description from a
            // cleanup-specific resource.
            m_CalculationBasisPropertyDefinition = new TaskPropertyDefinition(CALCBASIS_PROPERTY, Resources.CALCBASIS_PROPERTY_CAPTION,
                Resources.CALCBASIS_CLEANUP_PROPERTY_DESCRIPTION, TaskPropertyType.NormalInputQuery);

            // The rendered bitmap and the raw SVG resource are both passed to the task type
            // definition. The first string argument names the resource.
            Image icon = BaseSvgImageHelper.Create().ConvertSvgToBitmap_FromResource("ModelingGeometryCleanup_svg", ConfigurationResources.ModelingGeometryCleanup_svg, 16, 16);

            return new TaskTypeDefinition(
                TAG, NAME, DESCRIPTION, icon, ConfigurationResources.ModelingGeometryCleanup_svg,
                new[]
                {
                    m_MethodListDefinition,
                    m_CalculationBasisPropertyDefinition
                });
        }

        #region public properties

        public QuadriSelection CalcBasisSelection
        {
            get { return GetSelection(m_CalculationBasisPropertyDefinition); }
            set { SetSelection(m_CalculationBasisPropertyDefinition, value); }
        }

        /// <summary>
        /// The method list is held as one string. Its contents are not parsed or validated here.
        /// </summary>
        public string MethodList
        {
            get { return GetStringProperty(m_MethodListDefinition); }
            set { SetStringProperty(m_MethodListDefinition, value); }
        }

        #endregion
    }
}
