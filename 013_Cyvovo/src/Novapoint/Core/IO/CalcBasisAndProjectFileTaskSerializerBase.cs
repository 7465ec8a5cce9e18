/*
 * Adds calculation-basis selections to a task that already has attached project files. The
 * constructor first registers the calculation-basis property definitions on the given type
 * definition, then the base constructor adds the attachment properties, and then a
 * CalculationBasisProperties helper bound to this instance is created; both selection properties
 * only forward to that helper.
 */
using System;

namespace Cyvovo.Novapoint.Core.IO
{
    /// <summary>
    /// Base class for task serializers that have a <see cref="AttachedProjectFileTaskSerializerBase"/> plus
    /// a calculation basis
    /// </summary>
    public abstract class CalcBasisAndProjectFileTaskSerializerBase : AttachedProjectFileTaskSerializerBase, ICalculationBasisSerializer
    {
        private readonly CalculationBasisProperties m_CalculationBasisProperties;

        /// <summary> Constructor for CalcBasisAndProjectFileTaskSerializerBase.</summary>
        protected CalcBasisAndProjectFileTaskSerializerBase(TaskTypeDefinition definition, bool processBasedCalcBasis)
            : base(SetupDefinition(definition, processBasedCalcBasis))
        {
            // Created only after all base constructors have finished, so it exists before any
            // selection property can be used.
            m_CalculationBasisProperties = new CalculationBasisProperties(this);
        }

        private static TaskTypeDefinition SetupDefinition(TaskTypeDefinition definition, bool processBasedCalcBasis)
        {
            // Runs in the constructor initializer, before any base-class constructor, so a null
            // definition fails here first.
            if (definition == null)
                throw new ArgumentNullException(nameof(definition));

            CalculationBasisProperties.SetupDefinitions(definition, processBasedCalcBasis);

            return definition;
        }


        #region IDesignTaskSerializer members

        /// <inheritdoc />
        public QuadriSelection CalculationBasisSelection
        {
            // No selection state is kept in this class; reads and writes pass straight through to
            // the helper.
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
    }
}
