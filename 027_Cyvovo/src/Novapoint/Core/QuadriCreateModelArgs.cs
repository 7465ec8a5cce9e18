#nullable disable annotations

using System;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// What a Quadri model is made or opened from: how (a new model of a category, or an existing model or
    /// database), its file, the arguments of its project and its area of interest.
    /// </summary>
    public class QuadriCreateModelArgs : IModelArgs
    {
        /// <summary>
        /// How the model is made.
        /// </summary>
        public enum CreationMethod
        {
            NewLocal = 0,
            NewServer,
            NewReference,
            FromExisting,
            FromExistingGDD,
            SingleUser = NewLocal
        }

        public QuadriCreateModelArgs(CreationMethod method, string modelFileName)
        {
            Method = method;
            ModelFileName = modelFileName;
            ProjectArgs = new QuadriProjectCreateArgs();
        }

        public Type ModelType
        {
            get
            {
                return typeof(QuadriModel);
            }
        }

        public CreationMethod Method { get; set; }

        /// <summary>
        /// The model file (.QuadriModel, or .GDD to make a model of an existing database).
        /// </summary>
        public string ModelFileName { get; set; }

        public QuadriProjectCreateArgs ProjectArgs { get; set; }

        public Polygon2D AreaOfInterest { get; set; }
    }
}
