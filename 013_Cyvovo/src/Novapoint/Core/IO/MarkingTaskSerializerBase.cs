using System;
using System.Collections.Generic;

namespace Cyvovo.Novapoint.Core.IO
{
    /// <summary>
    /// Abstract base class for all types of marking serializers
    /// </summary>
    public abstract class MarkingTaskSerializerBase : AttachedProjectAndConversionFileTaskSerializerBase
    {
        #region Private static fields
        /// <summary>The task property definition for Real World Object Guids Mapping list</summary>
        private static readonly TaskPropertyDefinition m_realWorlObjIdObjIdPairList
            = new TaskPropertyDefinition("RealWorlObjIdObjIdPairList",
            "RealWorlObjIdObjIdPairList",
            "This property is temporary save mapping for one transaction, it will be reset when user convert data to Active model.",
            TaskPropertyType.String, false);
        #endregion
        /// <summary>
        /// Constructor for MarkingTaskSerializerBase
        /// </summary>
        protected MarkingTaskSerializerBase(TaskTypeDefinition definition)
            : base(SetupDefinition(definition), false)
        {
        }

        /// <summary>
        /// Adds the mapping dictionary first, then the conversion file, calculation basis and
        /// project file setups run in the base chain.
        /// </summary>
        private static TaskTypeDefinition SetupDefinition(TaskTypeDefinition definition)
        {
            // There is no null check, so a null definition fails here with a
            // NullReferenceException instead of an ArgumentNullException.
            definition.AddProperty(m_realWorlObjIdObjIdPairList);
            // Marking tasks always pass false for processBasedCalcBasis to the base constructor.
            return definition;
        }
    }
}
