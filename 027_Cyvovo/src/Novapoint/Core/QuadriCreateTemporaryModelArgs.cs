#nullable disable annotations

using System;
using Cyvovo.Core.Model;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// What a temporary Quadri model (one in memory only) is made from: its name and the arguments of its project.
    /// </summary>
    public class QuadriCreateTemporaryModelArgs : IModelArgs
    {
        public QuadriCreateTemporaryModelArgs()
            : this(string.Empty)
        {
        }

        public QuadriCreateTemporaryModelArgs(string modelName)
        {
            ModelName = modelName;
            ProjectArgs = new QuadriProjectCreateArgs();
        }

        public Type ModelType
        {
            get
            {
                return typeof(QuadriModel);
            }
        }

        public string ModelName { get; set; }

        public QuadriProjectCreateArgs ProjectArgs { get; set; }
    }
}
