// Stand-in for the model server client library (QuadriBIMClientAPI): the change sets a workset has not received yet.
using System.Collections.Generic;
using System.Linq;

namespace QuadriBIMClientAPI.Model
{
    public class ServerUpdates
    {
        public ServerUpdates()
        {
            TransactionList = new List<Transaction>();
        }

        public List<Transaction> TransactionList { get; private set; }

        /// <summary>True when no change set holds a change: the workset is up to date.</summary>
        public bool IsEmpty()
        {
            return TransactionList.All(transaction => transaction.IsEmpty());
        }
    }
}
