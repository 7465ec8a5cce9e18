// Stand-in for the model server client library (QuadriBIMClientAPI): how a server operation ended.
namespace QuadriBIMClientAPI.Model
{
    public enum ServerOperationStatusCodeEnum
    {
        SUCCESS,
        NOT_CONNECTED,
        PROJECT_NOT_FOUND,
        FAILED
    }
}
