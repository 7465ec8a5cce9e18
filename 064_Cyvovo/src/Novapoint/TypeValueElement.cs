namespace Cyvovo.Novapoint
{
    /// <summary>
    /// A value of a query result binding and its kind (uri or literal).
    /// </summary>
    public class TypeValueElement
    {
        public string type { get; set; }
        public string value { get; set; }
    }
}
