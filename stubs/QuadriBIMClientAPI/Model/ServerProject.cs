// Stand-in for the model server client library (QuadriBIMClientAPI): a project on the server.
namespace QuadriBIMClientAPI.Model
{
    /// <summary>A project of a model on the server: the task type at the top of its task tree.</summary>
    public class ServerProject : TaskType
    {
    }
}
