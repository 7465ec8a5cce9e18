// Stand-in for the model server client library (QuadriBIMClientAPI): a net element a change set adds, updates or deletes.
namespace QuadriBIMClientAPI.Model
{
    public class NetElement
    {
        public NetElement(int id, ChangeTypeEnum changeType)
        {
            Id = id;
            ChangeType = changeType;
        }

        public int Id { get; private set; }

        public ChangeTypeEnum ChangeType { get; private set; }
    }
}
