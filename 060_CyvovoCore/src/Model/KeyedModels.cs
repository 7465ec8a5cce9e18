using System;
using System.Collections.ObjectModel;

namespace Cyvovo.Core.Model
{
    /// <summary>
    /// A pool of models, found by their model id; every change of the pool is reported.
    /// </summary>
    internal class KeyedModels : KeyedCollection<Guid, IModel>
    {
        /// <summary>Occurs when a model was added, removed or replaced, or the pool cleared.</summary>
        public event EventHandler<KeyedModelsChangedEventArgs> Changed;

        protected override Guid GetKeyForItem(IModel item)
        {
            return item.ModelId;
        }

        protected override void InsertItem(int index, IModel item)
        {
            base.InsertItem(index, item);
            OnChanged(new KeyedModelsChangedEventArgs(ChangeType.Added, item, null));
        }

        protected override void RemoveItem(int index)
        {
            IModel item = this[index];
            base.RemoveItem(index);
            OnChanged(new KeyedModelsChangedEventArgs(ChangeType.Removed, item, null));
        }

        protected override void SetItem(int index, IModel item)
        {
            IModel oldItem = this[index];
            base.SetItem(index, item);
            OnChanged(new KeyedModelsChangedEventArgs(ChangeType.Replaced, oldItem, item));
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            OnChanged(new KeyedModelsChangedEventArgs(ChangeType.Cleared, null, null));
        }

        private void OnChanged(KeyedModelsChangedEventArgs e)
        {
            EventHandler<KeyedModelsChangedEventArgs> handler = Changed;
            if (handler != null)
                handler(this, e);
        }
    }
}
