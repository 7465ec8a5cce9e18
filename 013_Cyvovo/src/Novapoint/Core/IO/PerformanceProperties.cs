/*
 * Groups four TIN performance settings that a task serializer carries as an extension instead of
 * declaring them itself. SetupPropertyDefinitions adds the shared static definitions to a
 * TaskTypeDefinition. An instance built around a serializer then reads and writes the values
 * through that serializer's helpers. All four keys share the
 * SURFACEPATCHSETTINGS.TINSETTINGS.PERFORMANCESETTINGS prefix, and each getter replaces a missing
 * value with a fixed default.
 */
#region Includes

using System;
using Cyvovo.Core.UnitTransformationWrapper;
using Cyvovo.Novapoint.Core.IO.Properties;

#endregion Includes

namespace Cyvovo.Novapoint.Core.IO
{
    public class PerformanceProperties :PropertiesBase
    {
        #region Public Constructors

        /// <summary>
        /// The serializer is kept by PropertiesBase, which rejects null, and every property below
        /// reads and writes through it.
        /// </summary>
        public PerformanceProperties(TaskSerializerBase serializer)
            : base(serializer) { }

        #endregion Public Constructors

        #region Private Fields

        /// <summary>
        /// Full dotted keys. RemoveTriangleProperties uses the same prefix for its own settings, so
        /// a new key here has to stay distinct from those.
        /// </summary>
        private const string FILTERFACTOR_PROPERTY = "SURFACEPATCHSETTINGS.TINSETTINGS.PERFORMANCESETTINGS.FILTERFACTOR";

        private const string FILTERPOINTALONGLINE_PROPERTY = "SURFACEPATCHSETTINGS.TINSETTINGS.PERFORMANCESETTINGS.FILTERPOINTALONGLINE";

        private const string HORIZONTALVALUE_PROPERTY = "SURFACEPATCHSETTINGS.TINSETTINGS.PERFORMANCESETTINGS.HORIZONTALVALUE";

        private const string VERTICALVALUE_PROPERTY = "SURFACEPATCHSETTINGS.TINSETTINGS.PERFORMANCESETTINGS.VERTICALVALUE";

        #endregion Private Fields

        #region Public Methods

        /// <summary>
        /// Adds the four definitions in a fixed order: point-along-line filter, filter factor,
        /// horizontal value, vertical value. Each call adds the same static instances, so every
        /// task type set up here shares them. A null taskTypeDefinition throws
        /// ArgumentNullException before anything is added.
        /// </summary>
        internal static void SetupPropertyDefinitions(TaskTypeDefinition taskTypeDefinition)
        {
            if (taskTypeDefinition == null)
            {
                throw new ArgumentNullException("taskTypeDefinition");
            }

            taskTypeDefinition.AddProperty(m_FilterPointAlongLinePropertyDefinition);
            taskTypeDefinition.AddProperty(m_FilterFactorPropertyDefinition);
            taskTypeDefinition.AddProperty(m_HorizontalValuePropertyDefinition);
            taskTypeDefinition.AddProperty(m_VerticalValuePropertyDefinition);
        }

        #endregion Public Methods

        #region Public Properties

        public double FilterFactor
        {
            get
            {
                // An unset value reads as 0, while a stored 0.3 reads back as 0.3.
                double? createSpline = Serializer.GetDoubleProperty(m_FilterFactorPropertyDefinition);
                return !createSpline.HasValue ? 0 : createSpline.Value;
            }
            set { Serializer.SetDoubleProperty(m_FilterFactorPropertyDefinition, value); }
        }

        public bool FilterPointAlongLine
        {
            get
            {
                bool? createSpline = Serializer.GetBooleanProperty(m_FilterPointAlongLinePropertyDefinition);
                // Null and false both yield false, so the filter is off until true is stored.
                return createSpline.HasValue && createSpline.Value;
            }
            set { Serializer.SetBooleanProperty(m_FilterPointAlongLinePropertyDefinition, value); }
        }

        public double HorizontalValue
        {
            get
            {
                double? createSpline = Serializer.GetDoubleProperty(m_HorizontalValuePropertyDefinition);
                // An unset value reads as 5, not 0 as FilterFactor does.
                return !createSpline.HasValue ? 5 : createSpline.Value;
            }
            set { Serializer.SetDoubleProperty(m_HorizontalValuePropertyDefinition, value); }
        }

        public double VerticalValue
        {
            get
            {
                double? createSpline = Serializer.GetDoubleProperty(m_VerticalValuePropertyDefinition);
                // Same default of 5 as HorizontalValue. The == null test means the same as
                // !HasValue for a nullable.
                return createSpline == null ? 5 : createSpline.Value;
            }
            set { Serializer.SetDoubleProperty(m_VerticalValuePropertyDefinition, value); }
        }

        #endregion Public Properties

        #region Private Fields

        /// <summary>
        /// The key constants are compile-time values, so they are in place when these static
        /// readonly fields initialize in textual order.
        /// </summary>
        private static readonly TaskPropertyDefinition m_FilterFactorPropertyDefinition = new TaskPropertyDefinition(FILTERFACTOR_PROPERTY, Cyvovo.Novapoint.Core.IO.Properties.Resources.FILTERFACTOR_PROPERTY_CAPTION, Cyvovo.Novapoint.Core.IO.Properties.Resources.FILTERFACTOR_PROPERTY_DESCRIPTION, TaskPropertyType.Double);

        private static readonly TaskPropertyDefinition m_FilterPointAlongLinePropertyDefinition = new TaskPropertyDefinition(FILTERPOINTALONGLINE_PROPERTY, Cyvovo.Novapoint.Core.IO.Properties.Resources.FILTERPOINTALONGLINE_PROPERTY_CAPTION, Cyvovo.Novapoint.Core.IO.Properties.Resources.FILTERPOINTALONGLINE_PROPERTY_DESCRIPTION, TaskPropertyType.Boolean);

        /// <summary>
        /// The horizontal and vertical values use the constructor that takes
        /// MeasurementType.General instead of a plain TaskPropertyType.
        /// </summary>
        private static readonly TaskPropertyDefinition m_HorizontalValuePropertyDefinition = new TaskPropertyDefinition(HORIZONTALVALUE_PROPERTY, Cyvovo.Novapoint.Core.IO.Properties.Resources.HORIZONTALVALUE_PROPERTY_CAPTION, Cyvovo.Novapoint.Core.IO.Properties.Resources.HORIZONTALVALUE_PROPERTY_DESCRIPTION, MeasurementType.General, true, true);

        private static readonly TaskPropertyDefinition m_VerticalValuePropertyDefinition = new TaskPropertyDefinition(VERTICALVALUE_PROPERTY, Cyvovo.Novapoint.Core.IO.Properties.Resources.VERTICALVALUE_PROPERTY_CAPTION, Cyvovo.Novapoint.Core.IO.Properties.Resources.VERTICALVALUE_PROPERTY_DESCRIPTION, MeasurementType.General, true, true);

        #endregion Private Fields
    }
}
