using System;
using System.Diagnostics.CodeAnalysis;

namespace Cyvovo.Novapoint.Core.IO
{
    /// <summary>
    /// Abstract base class for tasks with attached project files and a calculation basis that also keep references
    /// to conversion files
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "No reasonable way to reduce this further.")]
    public abstract class AttachedProjectAndConversionFileTaskSerializerBase : CalcBasisAndProjectFileTaskSerializerBase, IConversionFileSerializer
    {
        /// <summary>Keeps track of conversion file references.</summary>
        private readonly ConversionFileProperties m_ConversionFileProperties;

        /// <summary>Constructor for AttachedProjectAndConversionFileTaskSerializerBase.</summary>
        protected AttachedProjectAndConversionFileTaskSerializerBase(TaskTypeDefinition definition, bool processBasedCalcBasis)
            : base(SetupDefinition(definition), processBasedCalcBasis)
        {
            // Created after the base constructor has run, so the conversion file property
            // definitions are already on the type definition when this helper binds to the task.
            m_ConversionFileProperties = new ConversionFileProperties(this);
        }

        /// <summary>Returns the full file path of the conversion file, or string.Empty if none was applied.</summary>
        public string ConversionFileToMakeResult
            => m_ConversionFileProperties.ConversionFileToMakeResult;

        /// <summary>Sets a new conversion file, to alter how this Project should produce its result.</summary>
        /// <param name="fullFileName">Full path of the conversion file.</param>
        public void ApplyConversionFileToMakeResult(string fullFileName)
            => m_ConversionFileProperties.ApplyConversionFileToMakeResult(fullFileName);

        /// <summary>Returns the full file path of the conversion file, or string.Empty if none was applied.</summary>
        public string ConversionFileToGetInput
            => m_ConversionFileProperties.ConversionFileToGetInput;

        /// <summary>Sets a new conversion file, to alter how this Project should receive its input</summary>
        /// <param name="fullFileName">Full path of the conversion file.</param>
        public void ApplyConversionFileToGetInput(string fullFileName)
            => m_ConversionFileProperties.ApplyConversionFileToGetInput(fullFileName);

        /// <summary>Adds the properties specific to AttachedProjectAndConversionFileTaskSerializerBase to a given type
        /// definition.</summary>
        /// <param name="definition">The definition to add the properties to.</param>
        /// <returns>The given definition for reuse within the caller constructor.</returns>
        private static TaskTypeDefinition SetupDefinition(TaskTypeDefinition definition)
        {
            // Runs before any base constructor, so a null definition fails here with a clear
            // argument name instead of deeper in the chain.
            if (definition == null)
            {
                throw new ArgumentNullException("definition");
            }

            // Adds the conversion file properties before the definition reaches the calculation
            // basis and project file setup in the base constructors.
            ConversionFileProperties.SetupDefinitions(definition);

            // Returned unchanged so the call can sit inside the base constructor argument.
            return definition;
        }
    }
}
