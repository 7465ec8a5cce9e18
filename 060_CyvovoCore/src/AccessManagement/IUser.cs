
/*
 * Declares the signed-in user's id, full name and sign-in name, all settable.
 */
namespace Cyvovo.Core.AccessManagement
{
    /// <summary>The signed-in user.</summary>
    public interface IUser
    {
        string ID { get; set; }
        string FullName { get; set; }
        string SignInName { get; set; }
    }
}
