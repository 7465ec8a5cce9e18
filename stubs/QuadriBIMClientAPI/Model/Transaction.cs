// Stand-in for the model server client library (QuadriBIMClientAPI): one change set shared to a project.
using System.Collections.Generic;

namespace QuadriBIMClientAPI.Model
{
    public class Transaction
    {
        public Transaction(string transactionDate, string userName, string taskDescription)
        {
            TransactionDate = transactionDate;
            UserName = userName;
            TaskDescription = taskDescription;
            TaskTypeList = new List<TaskTypeChange>();
            FeatureTypeList = new List<FeatureTypeChange>();
            NetElementTypeList = new List<NetElementTypeChange>();
        }

        /// <summary>When it was shared, as the server writes dates (round-trip, UTC).</summary>
        public string TransactionDate { get; private set; }

        public string UserName { get; private set; }

        public string TaskDescription { get; private set; }

        public List<TaskTypeChange> TaskTypeList { get; private set; }

        /// <summary>The objects changed, by feature type.</summary>
        public List<FeatureTypeChange> FeatureTypeList { get; private set; }

        /// <summary>The net elements changed, by net element type.</summary>
        public List<NetElementTypeChange> NetElementTypeList { get; private set; }

        public bool IsEmpty()
        {
            return TaskTypeList.Count == 0 && FeatureTypeList.Count == 0 && NetElementTypeList.Count == 0;
        }
    }
}
