// Stand-in for the model server client library (QuadriBIMClientAPI): the question for a user name and
// password the library asks when it logs on to a server.
namespace QuadriBIMClientAPI.Model
{
    /// <summary>Gives the user name and password to log on with; null ones cancel the log on.</summary>
    public delegate void CredentialsRequiredDelegate(ref string username, ref string password);
}
