using Cyvovo.Core.Model;

namespace Cyvovo.Novapoint.Core.Network
{
    /// <summary>
    /// A picked object as an item of a selection: two items of the same object are equal, so the objects picked
    /// several times under the mouse are gathered once.
    /// </summary>
    public class SelectionObjectItem : SelectedItemBase
    {
        public SelectionObjectItem(IObjectBase objectItem) : base(objectItem)
        {
        }

        public override bool Equals(object obj)
        {
            SelectedItemBase other = obj as SelectedItemBase;
            return null != other && (null == ObjectItem ? null == other.ObjectItem : ObjectItem.Equals(other.ObjectItem));
        }

        public override int GetHashCode()
        {
            return null == ObjectItem ? 0 : ObjectItem.GetHashCode();
        }
    }
}
