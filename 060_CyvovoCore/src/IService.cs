namespace Cyvovo.Core
{
    /// <summary>
    /// Marks a class whose instances are handed out by a service manager
    /// (<see cref="IServiceSupplier"/>), looked up by the type they were added under.
    /// </summary>
    public interface IService
    {
    }
}
