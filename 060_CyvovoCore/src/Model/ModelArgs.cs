using System;

namespace Cyvovo.Core.Model
{
    /// <summary>
    /// The arguments to create a model with: the type of model a factory must make.
    /// </summary>
    public class ModelArgs : IModelArgs
    {
        /// <summary>Initializes a new instance of the <see cref="ModelArgs"/> class.</summary>
        /// <param name="modelType">The type of model to create.</param>
        public ModelArgs(Type modelType)
        {
            ModelType = modelType;
        }

        /// <summary>Gets the type of model to create.</summary>
        public Type ModelType { get; private set; }
    }
}
