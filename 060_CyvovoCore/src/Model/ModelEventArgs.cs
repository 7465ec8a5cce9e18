using System;

namespace Cyvovo.Core.Model
{
    /// <summary>
    /// Tells which model an event is about.
    /// </summary>
    public class ModelEventArgs : EventArgs
    {
        /// <summary>Initializes a new instance of the <see cref="ModelEventArgs"/> class.</summary>
        /// <param name="model">The model.</param>
        public ModelEventArgs(IModel model)
        {
            Model = model;
        }

        /// <summary>Gets the model.</summary>
        public IModel Model { get; private set; }
    }
}
