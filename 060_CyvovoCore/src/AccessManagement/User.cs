
/*
 * Holds a user's id and names as plain auto-properties; any value, null included, is kept
 * unchecked.
 */
namespace Cyvovo.Core.AccessManagement
{
    /// <summary>The signed-in user.</summary>
    public class User : IUser
    {
        public string ID { get; set; }
        public string FullName { get; set; }
        public string SignInName { get; set; }
    }
}
