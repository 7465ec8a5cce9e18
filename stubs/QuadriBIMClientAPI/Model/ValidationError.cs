// Stand-in for the model server client library (QuadriBIMClientAPI): a change the server's database refused.
namespace QuadriBIMClientAPI.Model
{
    public class ValidationError
    {
        public ValidationError(string oracleErrorMessage)
        {
            OracleErrorMessage = oracleErrorMessage;
        }

        /// <summary>The database's message.</summary>
        public string OracleErrorMessage { get; private set; }
    }
}
