// Stand-in for the model server client library (QuadriBIMClientAPI): the server operation a transaction belongs to.
namespace QuadriBIMClientAPI.Model
{
    public enum ServerOperationEnum
    {
        None,
        Share
    }
}
