namespace Cyvovo.Novapoint.Core.Toolkits
{
    /// <summary>
    /// The arguments a toolkit is made with (file handling or conversion); each toolkit takes the kind it knows.
    /// </summary>
    public interface IProcessArgs
    {
    }
}
