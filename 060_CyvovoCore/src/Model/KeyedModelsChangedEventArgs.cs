using System;

namespace Cyvovo.Core.Model
{
    /// <summary>
    /// Tells how a <see cref="KeyedModels"/> pool changed.
    /// </summary>
    internal class KeyedModelsChangedEventArgs : EventArgs
    {
        /// <summary>Initializes a new instance of the <see cref="KeyedModelsChangedEventArgs"/> class.</summary>
        /// <param name="changeType">How the pool changed.</param>
        /// <param name="changedItem">The model added, removed or replaced; null when cleared.</param>
        /// <param name="replacedWith">The model put in the place of the replaced one.</param>
        public KeyedModelsChangedEventArgs(ChangeType changeType, IModel changedItem, IModel replacedWith)
        {
            ChangeType = changeType;
            ChangedItem = changedItem;
            ReplacedWith = replacedWith;
        }

        /// <summary>Gets how the pool changed.</summary>
        public ChangeType ChangeType { get; private set; }

        /// <summary>Gets the model added, removed or replaced.</summary>
        public IModel ChangedItem { get; private set; }

        /// <summary>Gets the model put in the place of the replaced one.</summary>
        public IModel ReplacedWith { get; private set; }
    }
}
