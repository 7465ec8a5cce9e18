namespace Cyvovo.Novapoint.Core.LinearReferences
{
    /// <summary>
    /// A stretch of a reference link: its net element id and the relative positions it runs between (one position
    /// for a point).
    /// </summary>
    public class LinkExtent
    {
        public LinkExtent(int id, double start, double end)
        {
            Id = id;
            Start = start;
            End = end;
        }

        /// <summary>
        /// The point at <paramref name="position"/> on the link.
        /// </summary>
        public LinkExtent(int id, double position) : this(id, position, position)
        {
        }

        /// <summary>
        /// The net element id of the reference link.
        /// </summary>
        public int Id { get; private set; }

        public double Start { get; private set; }

        public double End { get; private set; }

        /// <summary>
        /// True for a point (the extent starts where it ends).
        /// </summary>
        public bool IsPoint
        {
            get { return Start == End; }
        }
    }
}
