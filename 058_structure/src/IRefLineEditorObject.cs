namespace structure
{
    /// <summary>
    /// An element of a reference line as the line's element list shows it: its kind, its native
    /// class name and the texts it is listed with.
    /// </summary>
    public interface IRefLineEditorObject
    {
        /// <summary>
        /// The element's kind within its class (0 for the base kind).
        /// </summary>
        int Type { get; }

        /// <summary>
        /// The native class of the element, e.g. "CBaseFreeSpace".
        /// </summary>
        string DetailedImplementationName { get; }

        /// <summary>
        /// The element's number on its reference line, unique among the line's elements.
        /// </summary>
        long ID { get; }

        double StartChainage { get; set; }

        double EndChainage { get; set; }

        string CrucialParameters { get; set; }

        string Description { get; set; }

        string Name { get; set; }
    }
}
