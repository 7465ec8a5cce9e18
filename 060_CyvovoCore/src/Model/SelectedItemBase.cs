namespace Cyvovo.Core.Model
{
    /// <summary>
    /// An object in a selection set. Derived items tell more about what part of the object was
    /// picked (a point on it, a segment of it).
    /// </summary>
    public class SelectedItemBase
    {
        /// <summary>Initializes a new instance of the <see cref="SelectedItemBase"/> class.</summary>
        /// <param name="objectItem">The selected object.</param>
        public SelectedItemBase(IObjectBase objectItem)
        {
            ObjectItem = objectItem;
        }

        /// <summary>Gets the selected object.</summary>
        public IObjectBase ObjectItem { get; private set; }

        public override string ToString()
        {
            return ObjectItem == null ? string.Empty : ObjectItem.ToString();
        }
    }
}
