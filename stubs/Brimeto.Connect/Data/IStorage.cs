// Stand-in for the Brimeto Connect data library: a local folder that keeps copies of Connect files.
namespace Brimeto.Connect.Data
{
    public interface IStorage
    {
        /// <summary>The local folder.</summary>
        string Path { get; }
    }
}
