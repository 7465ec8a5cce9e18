using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Cyvovo.Core.UnitTransformationWrapper;

namespace Cyvovo.Novapoint.Core.IO
{
    /// <summary>
    /// Abstract base class for all tasks that need a Calculation Basis.
    /// </summary>
    public abstract class CalculationBasisTaskSerializerBase : DesignTaskSerializerBase, ICalculationBasisSerializer, IPrioritationBasisTask
    {
        /// <summary>
        /// Definition for Undefined overlapping tasks Ecpression variable
        /// </summary>
        private static readonly TaskPropertyDefinition m_UserDefinedOrderForOverlappingTaskBasis =
            new TaskPropertyDefinition(
                "USERDEFINEDORDERFOROVERLAPPINGTASKSBASIS",
                Properties.Resources.OverlappingSurfacesOrder_PROPERTY_CAPTION,
                Properties.Resources.OverlappingSurfacesOrder_PROPERTY_DESCRIPTION,
                TaskPropertyType.String);

        /// <summary>
        /// Definition for editlist for planar basis calculation object
        /// </summary>
        private static readonly TaskPropertyDefinition m_RepriotizeFeatureListPropertyBasisTaskDefinition = new TaskPropertyDefinition(
            "EDITLIST_BASE_TASK_PROPERTY",
            Properties.Resources.EditList_PROPERTY_CAPTION_BASIS_TASK,
            Properties.Resources.EditList_PROPERTY_DESCRIPTION,
            TaskPropertyType.Boolean);

        /// <summary>
        /// Created only after SetupDefinition has registered its properties on the definition.
        /// </summary>
        private readonly CalculationBasisProperties m_CalculationBasisProperties;

        /// <summary>
        /// Unlike the project file bases, this setup does not check for a null definition first.
        /// </summary>
        protected CalculationBasisTaskSerializerBase(TaskTypeDefinition definition, bool processBasedCalcBasis)
            : base(SetupDefinition(definition, processBasedCalcBasis))
        {
            m_CalculationBasisProperties = new CalculationBasisProperties(this);
        }

        /// <summary>
        /// String with Priorited Ecpression Indicies of Calculation Basis Feature Definitions List for overlapping
        /// surfaces that are not supposed to be supressed .
        /// String with the values for priorited indicies "7,2,1"
        /// </summary>
        public string UserDefinedOrderForOverlappingTaskBasis
        {
            // A missing value reads as an empty string, meaning no order for overlapping surfaces
            // has been given.
            get => GetStringProperty(m_UserDefinedOrderForOverlappingTaskBasis) ?? "";
            set => SetStringProperty(m_UserDefinedOrderForOverlappingTaskBasis, value);
        }

        /// <summary>
        /// Gets or sets the flag that tells System that definition should be sorted in the priority order (form Task Base list)
        /// </summary>
        public bool RepriotizeFeatureListTaskBasis
        {
            // A missing value reads as false, so the feature list keeps its order unless the flag
            // was stored.
            get => GetBooleanProperty(m_RepriotizeFeatureListPropertyBasisTaskDefinition).GetValueOrDefault();
            set => SetBooleanProperty(m_RepriotizeFeatureListPropertyBasisTaskDefinition, value);
        }

        #region IDesignTaskSerializer members

        /// <inheritdoc />
        public QuadriSelection CalculationBasisSelection
        {
            get => m_CalculationBasisProperties.CalculationBasisSelection;
            set => m_CalculationBasisProperties.CalculationBasisSelection = value;
        }

        /// <inheritdoc />
        public QuadriSelection IllustrationObjectSelection
        {
            get => m_CalculationBasisProperties.IllustrationObjectSelection;
            set => m_CalculationBasisProperties.IllustrationObjectSelection = value;
        }

        #endregion

        /// <summary>
        /// The calculation basis properties are added before the two overlap properties, which
        /// fixes their order on the definition.
        /// </summary>
        private static TaskTypeDefinition SetupDefinition(TaskTypeDefinition definition,
            bool processBasedCalcBasis)
        {
            // processBasedCalcBasis is passed straight through to choose which calculation basis
            // properties are added.
            CalculationBasisProperties.SetupDefinitions(definition, processBasedCalcBasis);

            // Overlaped areas
            definition.AddProperty(m_UserDefinedOrderForOverlappingTaskBasis);
            // Shown as the edit list flag that drives RepriotizeFeatureListTaskBasis.
            definition.AddProperty(m_RepriotizeFeatureListPropertyBasisTaskDefinition);

            // Returned so the call can sit inside the base constructor argument.
            return definition;
        }
    }
}
