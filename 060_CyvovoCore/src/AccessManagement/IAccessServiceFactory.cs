
namespace Cyvovo.Core.AccessManagement
{
    /// <summary>Makes the access service and repository of one library, named by its tag.</summary>
    public interface IAccessServiceFactory
    {
        string Library { get; }
        IAccessService CreateAccessService(IAccessManager manager);
        IAccessServiceRepository CreateAccessServiceRepository();
    }
}
