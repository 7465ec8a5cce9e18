namespace Cyvovo.Novapoint.ImportExport.GML
{
    /// <summary>An application schema of a GML export: its address (a file or a web address).</summary>
    public class SchemaHolder
    {
        public string Schema { get; set; }

        public override string ToString()
        {
            return Schema;
        }
    }
}
