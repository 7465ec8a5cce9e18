using System;

namespace Cyvovo.Novapoint.Core.IO
{
    /// <summary>
    /// A special base class for some design oriented types using SketchPlanes
    /// </summary>
    public abstract class DesignTaskSerializerBase : TaskSerializerBase
    {
        /// <summary>
        /// The definition always comes from the subclass constructor.
        /// </summary>
        protected DesignTaskSerializerBase(TaskTypeDefinition definition) : base(definition)
        {
        }

        /// <summary>
        /// Sealed so subclasses cannot use lazy definition setup. The definition must be passed to
        /// the constructor, and this method throws if it is ever called.
        /// </summary>
        protected sealed override TaskTypeDefinition InitializeDefinition()
        {
            throw new InvalidOperationException("InitializeDefinition should never be called on DesignTaskSerializerBase");
        }
    }
}
