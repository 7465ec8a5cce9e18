using System;
using Cyvovo.Beldalio.Core.IO.Properties;
using Resources = Cyvovo.Novapoint.Core.IO.Properties.Resources;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO;

namespace Cyvovo.Beldalio.Core.IO
{
    /// <summary>
    /// The trench calculation basis properties.
    /// </summary>
    internal class TrenchCalculationBasisProperties : CalculationBasisPropertiesBase
    {
        #region Properties
       
        /// <summary>
        /// Calculation basis definition for the trench task, stored under the fixed key
        /// "CALCBASIS_TRENCH". Renaming the key would stop previously stored values from being
        /// found.
        /// </summary>
        private static readonly TaskPropertyDefinition m_CalculationBasisPropDef = new TaskPropertyDefinition(
            "CALCBASIS_TRENCH",
           Resources.CALCBASIS_TRENCH_PROPERTY_CAPTION,
           Resources.CALCBASIS_TRENCH_PROPERTY_DESCRIPTION,
            TaskPropertyType.NormalInputQuery, true);

        /// <summary>
        /// Illustration objects definition, stored under "ILLUSTRATIONOBJECTS_TRENCH". It is a
        /// single Selection, whereas the calculation basis is a MultiSelection.
        /// </summary>
        private static readonly TaskPropertyDefinition m_IllustrationObjectsPropDef = new TaskPropertyDefinition(
            "ILLUSTRATIONOBJECTS_TRENCH",
            Resources.ILLUSTRATIONOBJECTS_TRENCH_PROPERTY_CAPTION,
            Resources.ILLUSTRATIONOBJECTS_TRENCH_PROPERTY_DESCRIPTION,
            TaskPropertyType.NormalInputQuery, true);
        #endregion

        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="TrenchCalculationBasisProperties"/> class.
        /// </summary>
        /// <param name="serializer">The serializer.</param>
        public TrenchCalculationBasisProperties(TaskSerializerBase serializer)
            : base(serializer,
                   GetCalcBasisPropDef(serializer),
                   GetIllustrationObjectsPropDef(serializer))
        {
        }
        #endregion

        #region Static methods

        /// <summary>
        /// Sets up the definitions.
        /// </summary>
        /// <param name="taskTypeDefinition">The task type.</param>
        public static void SetupDefinitions(TaskTypeDefinition taskTypeDefinition)
        {
            // SetupDefinitions must run on the task type before a TrenchCalculationBasisProperties
            // is built with a serializer for that type. Otherwise the lookups below throw.
            if (taskTypeDefinition == null) { throw new ArgumentNullException("taskTypeDefinition"); }

            taskTypeDefinition.AddProperty(m_CalculationBasisPropDef);
            taskTypeDefinition.AddProperty(m_IllustrationObjectsPropDef);
        }

        /// <summary>
        /// Get the calc basis prop def in serializer
        /// </summary>
        /// <param name="serializer">The serializer</param>
        /// <returns>The calc basis prop def in serializer</returns>
        private static TaskPropertyDefinition GetCalcBasisPropDef(TaskSerializerBase serializer)
        {
            // Both lookups run as arguments to the base constructor, so this check fires before
            // the base class ever sees the serializer.
            if (serializer == null) { throw new ArgumentNullException("serializer"); }

            // The serializer's definition must already hold this exact static definition. A
            // serializer whose task type skipped SetupDefinitions is rejected here with an
            // ArgumentException.
            if (!serializer.Definition.Properties.Contains(m_CalculationBasisPropDef))
            {
                throw new ArgumentException("No valid CalculationBasis property definition set up in serializer", "serializer");
            }

            // Always the shared static instance, so every trench properties object refers to the
            // same definition that was registered.
            return m_CalculationBasisPropDef;
        }

        /// <summary>
        /// Get the illustration objects prop def in serializer
        /// </summary>
        /// <param name="serializer">The serializer</param>
        /// <returns>The illustration objects prop def in serializer</returns>
        private static TaskPropertyDefinition GetIllustrationObjectsPropDef(TaskSerializerBase serializer)
        {
            if (serializer == null) { throw new ArgumentNullException("serializer"); }

            // Same precondition as for the calculation basis. The illustration objects definition
            // must already be registered on the serializer's task type.
            if (!serializer.Definition.Properties.Contains(m_IllustrationObjectsPropDef))
            {
                throw new ArgumentException("No valid IllustrationObjects property definition set up in serializer", "serializer");
            }
            return m_IllustrationObjectsPropDef;
        }

        #endregion
    }
}
