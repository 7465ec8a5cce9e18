using System;
using System.Collections.Generic;
using System.Linq;

namespace Cyvovo.Core.Model
{
    /// <summary>
    /// What the objects of a selection have in common: their type and their model.
    /// </summary>
    public static class SelectionExtensions
    {
        /// <summary>Tells whether every selected object is a <paramref name="type"/> (or derives from or implements it).</summary>
        /// <param name="items">The selected items.</param>
        /// <param name="type">The class or interface.</param>
        public static bool IsAllOfType(this IEnumerable<SelectedItemBase> items, Type type)
        {
            return items.All(item => type.IsInstanceOfType(item.ObjectItem));
        }

        /// <summary>Tells whether the selected objects are all of one class.</summary>
        /// <param name="items">The selected items.</param>
        public static bool IsAllOfSameType(this IEnumerable<SelectedItemBase> items)
        {
            return items.Select(item => item.ObjectItem == null ? null : item.ObjectItem.GetType()).Distinct().Count() <= 1;
        }

        /// <summary>Tells whether every selected object belongs to <paramref name="model"/>.</summary>
        /// <param name="items">The selected items.</param>
        /// <param name="model">The model.</param>
        public static bool IsAllFromModel(this IEnumerable<SelectedItemBase> items, IModel model)
        {
            return items.All(item => item.ObjectItem is IModelBasedObject && Equals(((IModelBasedObject)item.ObjectItem).Model, model));
        }
    }
}
