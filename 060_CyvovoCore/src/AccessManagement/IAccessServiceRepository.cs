
namespace Cyvovo.Core.AccessManagement
{
    /// <summary>What an access service keeps between runs.</summary>
    public interface IAccessServiceRepository
    {
        bool LoadAutoSignIn();
        void SaveAutoSignIn(bool autoSignIn);
    }
}
