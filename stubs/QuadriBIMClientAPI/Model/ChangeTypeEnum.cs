// Stand-in for the model server client library (QuadriBIMClientAPI): what a change set did to an item.
namespace QuadriBIMClientAPI.Model
{
    public enum ChangeTypeEnum
    {
        Add,
        Update,
        Delete
    }
}
