using System.Collections.ObjectModel;

namespace Cyvovo.Core.Model
{
    /// <summary>
    /// The objects a model change is about (added, removed or updated objects).
    /// </summary>
    public class ObjectCollection : Collection<IObjectBase>
    {
        /// <summary>
        /// Adds the objects of another collection that this one does not hold yet.
        /// </summary>
        /// <param name="other">The other collection.</param>
        public void Merge(ObjectCollection other)
        {
            if (other == null)
                return;

            foreach (IObjectBase objectItem in other)
            {
                if (!Contains(objectItem))
                    Add(objectItem);
            }
        }
    }
}
