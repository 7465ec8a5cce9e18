// Stand-in for the model server client library (QuadriBIMClientAPI): an object a change set adds, updates or deletes.
namespace QuadriBIMClientAPI.Model
{
    public class Feature
    {
        public Feature(int id, ChangeTypeEnum changeType)
        {
            Id = id;
            ChangeType = changeType;
        }

        public int Id { get; private set; }

        public ChangeTypeEnum ChangeType { get; private set; }
    }
}
