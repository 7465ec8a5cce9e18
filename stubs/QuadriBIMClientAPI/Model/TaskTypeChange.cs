// Stand-in for the model server client library (QuadriBIMClientAPI): a task a change set added, updated or deleted.
namespace QuadriBIMClientAPI.Model
{
    public class TaskTypeChange
    {
        public TaskTypeChange(string name, ChangeTypeEnum changeType)
        {
            Name = name;
            ChangeType = changeType;
        }

        public string Name { get; private set; }

        public ChangeTypeEnum ChangeType { get; private set; }
    }
}
