/*
 * Declares the "GOM" task type, which holds a rectangle given by its left-bottom and right-top
 * corners, a feature type id, and top and bottom surface selections. Unlike the static definitions
 * in sibling serializers, InitializeDefinition creates the property definitions per instance and
 * stores them in fields. Every property accessor reads those fields, so accessors work only after
 * InitializeDefinition has run. The corner properties split each Point2D into two double-valued
 * task properties and rebuild it on read.
 */
using System;
using Cyvovo.Core;
using Cyvovo.Novapoint.Core.IO.Properties;
using Cyvovo.Core.Math;

namespace Cyvovo.Novapoint.Core.IO
{
    /// <summary>
    /// Task serialiser to create a GOM.
    /// </summary>
    public class GOMTaskSerializer : TaskSerializerBase
    {
        public const string TAG = "GOM";

        /// <summary>
        /// Keys of the task properties; each is passed as the first argument of a
        /// TaskPropertyDefinition in InitializeDefinition.
        /// </summary>
        private const string LB_X = "LB_X";
        private const string LB_Y = "LB_Y";
        private const string RT_X = "RT_X";
        private const string RT_Y = "RT_Y";
        private const string GOM_FEATURE_TYPE_ID = "GOM_FEATURE_TYPE_ID";
        private const string TOP_SURFACE = "TOP_SURFACE";
        private const string BOTTOM_SURFACE = "BOTTOM_SURFACE";

        /// <summary>
        /// Set only by InitializeDefinition; until it runs these are null and the accessors below
        /// pass null to the base helpers.
        /// </summary>
        private TaskPropertyDefinition m_lbXProp;
        private TaskPropertyDefinition m_lbYProp;
        private TaskPropertyDefinition m_rtXProp;
        private TaskPropertyDefinition m_rtYProp;
        private TaskPropertyDefinition m_gomFtIdProp;
        private TaskPropertyDefinition m_topSurface;
        private TaskPropertyDefinition m_bottomSurface;

        /// <summary>
        /// Every call overwrites the seven fields with new definition objects, so accessors then
        /// use the latest set.
        /// </summary>
        protected override TaskTypeDefinition InitializeDefinition()
        {
            // The same resource string serves as both caption and description for each property
            // here.
            m_lbXProp = new TaskPropertyDefinition(LB_X,
                Cyvovo.Novapoint.Core.IO.Properties.Resources.GOM_LB_X,
                Cyvovo.Novapoint.Core.IO.Properties.Resources.GOM_LB_X,
                TaskPropertyType.Double);

            m_lbYProp = new TaskPropertyDefinition(LB_Y,
                Cyvovo.Novapoint.Core.IO.Properties.Resources.GOM_LB_Y,
                Cyvovo.Novapoint.Core.IO.Properties.Resources.GOM_LB_Y,
                TaskPropertyType.Double);

            m_rtXProp = new TaskPropertyDefinition(RT_X,
                Cyvovo.Novapoint.Core.IO.Properties.Resources.GOM_RT_X,
                Cyvovo.Novapoint.Core.IO.Properties.Resources.GOM_RT_X,
                TaskPropertyType.Double);

            m_rtYProp = new TaskPropertyDefinition(RT_Y,
                Cyvovo.Novapoint.Core.IO.Properties.Resources.GOM_RT_Y,
                Cyvovo.Novapoint.Core.IO.Properties.Resources.GOM_RT_Y,
                TaskPropertyType.Double);

            m_gomFtIdProp = new TaskPropertyDefinition(GOM_FEATURE_TYPE_ID,
                Cyvovo.Novapoint.Core.IO.Properties.Resources.GOM_FID,
                Cyvovo.Novapoint.Core.IO.Properties.Resources.GOM_FID,
                TaskPropertyType.Integer);
            
            m_topSurface = new TaskPropertyDefinition(TOP_SURFACE,
                Cyvovo.Novapoint.Core.IO.Properties.Resources.GOM_TopSurface,
                Cyvovo.Novapoint.Core.IO.Properties.Resources.GOM_TopSurface,
                TaskPropertyType.NormalInputQuery);

            m_bottomSurface = new TaskPropertyDefinition(BOTTOM_SURFACE,
                Cyvovo.Novapoint.Core.IO.Properties.Resources.GOM_BottomSurface,
                Cyvovo.Novapoint.Core.IO.Properties.Resources.GOM_BottomSurface,
                TaskPropertyType.NormalInputQuery);

            // The array holds the four corner coordinates and the feature type id; the two surface
            // definitions are kept only in their fields.
            return new TaskTypeDefinition(
                TAG,
                NAME,
                DESCRIPTION,
                new TaskPropertyDefinition[] {
                    m_lbXProp,
                    m_lbYProp,
                    m_rtXProp,
                    m_rtYProp,
                    m_gomFtIdProp });
        }

        public int GOMFeatureTypeId
        {
            // An absent value reads as 0, so callers cannot tell an unset id from an explicit 0.
            get { return GetIntegerProperty(m_gomFtIdProp) ?? 0; }
            set { SetIntegerProperty(m_gomFtIdProp, value); }
        }

        /// <summary>
        /// Each coordinate falls back to 0 on its own; with only LB_X stored as 10, the getter
        /// returns (10, 0).
        /// </summary>
        public Point2D LeftBottomCorner
        {
            get
            {
                double? x = GetDoubleProperty(m_lbXProp);
                double? y = GetDoubleProperty(m_lbYProp);
                return new Point2D(x ?? 0, y ?? 0);
            }

            // Stores X and Y as two separate double properties, which the getter recombines.
            set
            {
                SetDoubleProperty(m_lbXProp, value.X);
                SetDoubleProperty(m_lbYProp, value.Y);
            }
        }

        /// <summary>
        /// Same scheme as LeftBottomCorner, using the RT_X and RT_Y properties.
        /// </summary>
        public Point2D RightTopCorner
        {
            get
            {
                double? x = GetDoubleProperty(m_rtXProp);
                double? y = GetDoubleProperty(m_rtYProp);
                return new Point2D(x ?? 0, y ?? 0);
            }

            set
            {
                SetDoubleProperty(m_rtXProp, value.X);
                SetDoubleProperty(m_rtYProp, value.Y);
            }
        }

        /// <summary>
        /// Read and written through m_topSurface, which InitializeDefinition assigns.
        /// </summary>
        public QuadriSelection TopSurface
        {
            get { return GetSelection(m_topSurface); }
            set { SetSelection(m_topSurface, value); }
        }

        public QuadriSelection BottomSurface
        {
            get { return GetSelection(m_bottomSurface); }
            set { SetSelection(m_bottomSurface, value); }
        }

        /// <summary>
        /// Instance field initializers run before any constructor body, the base one included, so
        /// NAME and DESCRIPTION are already set whenever InitializeDefinition reads them.
        /// </summary>
        private readonly string NAME = Cyvovo.Novapoint.Core.IO.Properties.Resources.GOM_Name;
        private readonly string DESCRIPTION = Cyvovo.Novapoint.Core.IO.Properties.Resources.GOM_Desc;
    }
}
