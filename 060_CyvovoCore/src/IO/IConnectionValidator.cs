namespace Cyvovo.Core.IO
{
    /// <summary>
    /// Interface specification to validate, confirm, verify the existance or availability of the data item referenced.
    /// It also holds the name and location name of the item handled.
    /// </summary>
    public interface IConnectionValidator
    {
        /// <summary>
        /// Whether the data item actually exists.
        /// </summary>
        /// <returns>True if the data item definitely exists.</returns>
        bool Exists();

        /// <summary>
        /// The name of the data item.
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// The name of the location of the item.
        /// </summary>
        string LocationName { get; set; }

        /// <summary>
        /// The connection of the data item.
        /// </summary>
        IConnection Connection { get; set; }
    }
}
