namespace Cyvovo.Novapoint.Core.Tools
{
    /// <summary>
    /// Options of a tool that reads its data from an address.
    /// </summary>
    public interface IUrlToolOptions
    {
        /// <summary>The address the data is read from.</summary>
        string Url { get; set; }
    }
}
