/*
 * Remote connection whose connection string always reads as empty and ignores writes; only Args
 * holds state.
 */
namespace Cyvovo.Core.IO
{
    public class ServerConnection : IConnection
    {
        protected ConnectionArgs m_Args;

        #region Constructors

        public ServerConnection()
        {
        }

        #endregion


        #region IConnection implementation

        public string ConnectionString
        {
            // The setter discards the value, so assigning a connection string through IConnection
            // has no effect.
            get { return ""; }
            set { }
        }

        public ConnectionTypes ConnectionType
        {
            get { return ConnectionTypes.Remote; }
        }

        public ConnectionArgs Args
        {
            get { return m_Args; }
            set { m_Args = value; }
        }

        #endregion
    }
}
