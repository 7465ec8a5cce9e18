namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// The rest of QuadriSubModelNotificationItem: the item that tells a model's listeners about a sub-model.
    /// </summary>
    public partial class QuadriSubModelNotificationItem
    {
        internal QuadriSubModelNotificationItem(QuadriSubModel subModel)
            : base(subModel.Model, subModel)
        {
            m_subModel = subModel;
        }

        protected override int GetLocalHashCode()
        {
            return m_subModel.GUID.GetHashCode();
        }
    }
}
