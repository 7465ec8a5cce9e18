namespace Cyvovo.Novapoint
{
    /// <summary>
    /// The head of a query result: the names of the variables each binding holds.
    /// </summary>
    public class Head
    {
        public string[] vars { get; set; }
    }
}
