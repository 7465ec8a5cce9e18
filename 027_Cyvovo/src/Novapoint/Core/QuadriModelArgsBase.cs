using System;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// Class for passing creation arguments to <see cref="QuadriModel"/> subclasses
    /// </summary>
    public class QuadriModelArgsBase : Cyvovo.Core.Model.IModelArgs
    {
        /// <summary>
        /// Created eagerly, so ProjectArgs is never null and callers fill it in place.
        /// </summary>
        private QuadriProjectCreateArgs m_ProjectArgs = new QuadriProjectCreateArgs();

        /// <summary>
        /// Constructs a new <see cref="QuadriModelArgsBase"/>
        /// </summary>
        public QuadriModelArgsBase()
        {
        }

        /// <summary>
        /// Gets the arguments that will be passed to the next instance in the project
        /// </summary>
        public QuadriProjectCreateArgs ProjectArgs
        {
            get
            {
                return m_ProjectArgs;
            }
        }

        /// <summary>
        /// Gets the type of model that these args can use to create an instance of
        /// </summary>
        public virtual Type ModelType
        {
            get
            {
                // Subclasses override this so a factory can tell which model type the args belong
                // to.
                return typeof(QuadriModel);
            }
        }
    }

    /// <summary>
    /// Arguments for creating a meta model
    /// </summary>
    public class QuadriCreateMetaModelArgs : QuadriModelArgsBase
    {
		/// <summary>
		/// Stays null when the parameterless constructor is used.
		/// </summary>
		private string m_modelName;

        /// <summary>
        /// Constructs a new QuadriCreateMetaModelArgs instance
        /// </summary>
        /// <param name="modelName"></param>
        public QuadriCreateMetaModelArgs(string modelName)
        {
            // Goes through the property so any setter logic also applies at construction.
            ModelName = modelName;
        }

        /// <summary>
        /// Constructs a new <see cref="QuadriCreateMetaModelArgs"/> instance without a model name
        /// </summary>
        public QuadriCreateMetaModelArgs()
        {
        }

        /// <summary>
        /// Gets/Sets the name of the model
        /// </summary>
        public string ModelName
        {
            get
            {
                return m_modelName;
            }
            set
            {
                m_modelName = value;
            }
        }
    }
}
