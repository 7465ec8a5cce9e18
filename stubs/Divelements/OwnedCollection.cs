// Stands in for Divelements: the base of the collections whose items learn their owner (cells, columns, rows, widgets).
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Divelements
{
    /// <summary>
    /// A list whose items are attached to its owner when they come in and detached when they
    /// leave; the owner is told after each change.
    /// </summary>
    public abstract class OwnedCollection<T> : Collection<T>
    {
        public void AddRange(T[] items)
        {
            foreach (var item in items)
                Add(item);
        }

        /// <summary>Gives the item its owner.</summary>
        internal abstract void Attach(T item);

        /// <summary>Takes the owner from the item.</summary>
        internal abstract void Detach(T item);

        /// <summary>Tells the owner that the items changed.</summary>
        internal abstract void Changed();

        protected override void InsertItem(int index, T item)
        {
            Attach(item);
            base.InsertItem(index, item);
            Changed();
        }

        protected override void SetItem(int index, T item)
        {
            Detach(this[index]);
            Attach(item);
            base.SetItem(index, item);
            Changed();
        }

        protected override void RemoveItem(int index)
        {
            Detach(this[index]);
            base.RemoveItem(index);
            Changed();
        }

        protected override void ClearItems()
        {
            foreach (var item in new List<T>(this))
                Detach(item);
            base.ClearItems();
            Changed();
        }
    }
}
