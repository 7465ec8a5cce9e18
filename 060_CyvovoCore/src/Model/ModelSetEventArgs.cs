using System;

namespace Cyvovo.Core.Model
{
    /// <summary>
    /// Tells which model of a model set an event is about (added, removed, made active).
    /// </summary>
    public class ModelSetEventArgs : EventArgs
    {
        /// <summary>Initializes a new instance of the <see cref="ModelSetEventArgs"/> class.</summary>
        /// <param name="model">The model; null when a model set's active model is cleared.</param>
        public ModelSetEventArgs(IModel model)
        {
            Model = model;
        }

        /// <summary>Gets the model.</summary>
        public IModel Model { get; private set; }
    }
}
