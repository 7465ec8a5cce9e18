namespace Cyvovo.Novapoint
{
    /// <summary>
    /// A typed literal of a query result binding: its data type, kind and value.
    /// </summary>
    public class DataElement
    {
        public string datatype { get; set; }
        public string type { get; set; }
        public string value { get; set; }
    }
}
