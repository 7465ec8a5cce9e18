// Stand-in for the model server client library (QuadriBIMClientAPI): a model schema the server holds.
namespace QuadriBIMClientAPI.Model
{
    public class ModelSchemaInfo
    {
        public ModelSchemaInfo(string modelName, string comments)
        {
            ModelName = modelName;
            Comments = comments;
        }

        /// <summary>The name the schema's model is shown with.</summary>
        public string ModelName { get; private set; }

        /// <summary>What the server says of the schema.</summary>
        public string Comments { get; private set; }
    }
}
