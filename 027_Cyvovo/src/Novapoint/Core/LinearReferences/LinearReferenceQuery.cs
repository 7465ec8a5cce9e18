namespace Cyvovo.Novapoint.Core.LinearReferences
{
    /// <summary>
    /// Looks for the place on the network of a stretch (or a point, when both offsets are equal) of the lines a line
    /// identifier query picks, in metres from the start of each line.
    /// </summary>
    public class LinearReferenceQuery
    {
        public LineIdentifierQuery LineIdentifierQuery { get; set; }

        public double FromOffset { get; set; }

        public double ToOffset { get; set; }
    }
}
