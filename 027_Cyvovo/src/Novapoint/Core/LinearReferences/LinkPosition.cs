namespace Cyvovo.Novapoint.Core.LinearReferences
{
    /// <summary>
    /// A point of the network: a reference link's net element id and a relative position on it.
    /// </summary>
    public class LinkPosition
    {
        public int Id { get; set; }

        public double Position { get; set; }
    }
}
