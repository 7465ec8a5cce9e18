using System;
using System.Collections.ObjectModel;

namespace Cyvovo.Core.Model
{
    /// <summary>
    /// Tells which models an event is about, such as the models whose batch updates ended.
    /// </summary>
    public class ModelListEventArgs : EventArgs
    {
        /// <summary>Initializes a new instance of the <see cref="ModelListEventArgs"/> class.</summary>
        /// <param name="models">The models.</param>
        public ModelListEventArgs(ReadOnlyCollection<IModel> models)
        {
            Models = models;
        }

        /// <summary>Gets the models.</summary>
        public ReadOnlyCollection<IModel> Models { get; private set; }
    }
}
