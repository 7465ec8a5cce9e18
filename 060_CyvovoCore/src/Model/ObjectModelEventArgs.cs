using System;
using System.Linq;

namespace Cyvovo.Core.Model
{
    /// <summary>
    /// Tells which objects of a model were added, removed or updated.
    /// </summary>
    public class ObjectModelEventArgs : EventArgs
    {
        /// <summary>Initializes a new instance of the <see cref="ObjectModelEventArgs"/> class.</summary>
        /// <param name="objectCollection">The objects that changed.</param>
        public ObjectModelEventArgs(ObjectCollection objectCollection)
        {
            ObjectCollection = objectCollection ?? new ObjectCollection();
            PermanentChange = true;
        }

        /// <summary>Initializes a new instance of the <see cref="ObjectModelEventArgs"/> class.</summary>
        /// <param name="objectItem">The object that changed.</param>
        public ObjectModelEventArgs(IObjectBase objectItem) : this(new ObjectCollection { objectItem })
        {
        }

        /// <summary>Gets the objects that changed.</summary>
        public ObjectCollection ObjectCollection { get; private set; }

        /// <summary>Gets the objects that changed and can be selected.</summary>
        public ObjectCollection SelectableObjectCollection
        {
            get
            {
                var selectable = new ObjectCollection();
                foreach (IObjectBase objectItem in ObjectCollection.OfType<ISelectableObject>())
                    selectable.Add(objectItem);
                return selectable;
            }
        }

        /// <summary>
        /// Gets or sets whether the change is for good; false for a passing change, such as an
        /// object being dragged.
        /// </summary>
        public bool PermanentChange { get; set; }
    }
}
