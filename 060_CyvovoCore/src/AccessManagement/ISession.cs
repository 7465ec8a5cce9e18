
namespace Cyvovo.Core.AccessManagement
{
    /// <summary>A signed-in session: its user and tokens, and whether it is still valid.</summary>
    public interface ISession
    {
        string ID { get; set; }
        IUser User { get; set; }
        bool IsValid { get; }
        string Access_token { get; set; }
        string Id_token { get; set; }
        string Refresh_token { get; set; }
        string Token_type { get; set; }
        long Expires_in { get; set; }
    }
}
