/*
 * Carries two TIN settings as an extension to a task serializer: a switch that removes triangles
 * with long edges, and the maximum edge length. SetupPropertyDefinitions adds the static
 * definitions to a task type. An instance then wraps a serializer to read and write the values,
 * and the getters supply defaults when nothing is stored.
 */
#region Includes

using System;
using Cyvovo.Core.UnitTransformationWrapper;
using Cyvovo.Novapoint.Core.IO.Properties;

#endregion Includes

namespace Cyvovo.Novapoint.Core.IO
{
    public class RemoveTriangleProperties :PropertiesBase
    {
        #region Public Constructors

        /// <summary>
        /// The serializer is checked for null and kept by PropertiesBase.
        /// </summary>
        public RemoveTriangleProperties(TaskSerializerBase serializer) 
            :
            base(serializer)
        { }

        #endregion Public Constructors

        #region Private Fields

        /// <summary>
        /// Both keys share the performance-settings prefix used by PerformanceProperties, so they
        /// have to stay distinct from its keys.
        /// </summary>
        private const string MAXLENGTHOFEDGE_PROPERTY = "SURFACEPATCHSETTINGS.TINSETTINGS.PERFORMANCESETTINGS.MAXLENGTHOFEDGE";

        private const string REMOVETRIANGLEWITHLONGEDGE_PROPERTY = "SURFACEPATCHSETTINGS.TINSETTINGS.PERFORMANCESETTINGS.REMOVETRIANGLEWITHLONGEDGE";

		#endregion Private Fields

        #region Public Methods

        /// <summary>
        /// Adds the on/off switch before the length, using the same static instances on every call.
        /// A null taskTypeDefinition throws before anything is added.
        /// </summary>
        internal static void SetupPropertyDefinitions(TaskTypeDefinition taskTypeDefinition)
        {
            if (taskTypeDefinition == null)
            {
                throw new ArgumentNullException("taskTypeDefinition");
            }

			taskTypeDefinition.AddProperty(m_RemoveTriangleWithLongEdgePropertyDefinition);
			taskTypeDefinition.AddProperty(m_MaxLengthOfEdgePropertyDefinition);
        }

        #endregion Public Methods

        #region Public Properties

        public double MaxLengthOfEdge
		{
			get
			{
				double? createSpline = Serializer.GetDoubleProperty(m_MaxLengthOfEdgePropertyDefinition);
				// An unset length reads as 50, while a stored 12.5 reads back as 12.5.
				return !createSpline.HasValue ? 50 : createSpline.Value;
			}
			set { Serializer.SetDoubleProperty(m_MaxLengthOfEdgePropertyDefinition, value); }
		}

        public bool RemoveTriangleWithLongEdge
		{
			get
			{
				bool? createSpline = Serializer.GetBooleanProperty(m_RemoveTriangleWithLongEdgePropertyDefinition);
				// Removal stays off unless true has been stored, since null gives false.
				return createSpline.HasValue && createSpline.Value;
			}
			set { Serializer.SetBooleanProperty(m_RemoveTriangleWithLongEdgePropertyDefinition, value); }
		}

        #endregion Public Properties

        #region Private Fields

        /// <summary>
        /// The edge length uses the MeasurementType.General constructor, as the horizontal and
        /// vertical values in PerformanceProperties do.
        /// </summary>
        private static readonly TaskPropertyDefinition m_MaxLengthOfEdgePropertyDefinition = new TaskPropertyDefinition(MAXLENGTHOFEDGE_PROPERTY, Cyvovo.Novapoint.Core.IO.Properties.Resources.TinEdgeRemovalMaxLength_PROPERTY_CAPTION, Cyvovo.Novapoint.Core.IO.Properties.Resources.TinEdgeRemovalMaxLength_PROPERTY_DESCRIPTION, MeasurementType.General, true, true);

        private static readonly TaskPropertyDefinition m_RemoveTriangleWithLongEdgePropertyDefinition = new TaskPropertyDefinition(REMOVETRIANGLEWITHLONGEDGE_PROPERTY, Cyvovo.Novapoint.Core.IO.Properties.Resources.RemoveLongEdgedTriangles_PROPERTY_CAPTION, Cyvovo.Novapoint.Core.IO.Properties.Resources.RemoveLongEdgedTriangles_PROPERTY_DESCRIPTION, TaskPropertyType.Boolean);
        #endregion Private Fields
    }
}
