/*
 * Plain holder with public setters and no checks, so any field left unset stays null.
 */
namespace Brimeto.Connect.WorkspaceApi.APIs
{
    /// <summary>
    /// The signed-in user.
    /// </summary>
    public class ConnectUser
    {
        public string Id { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string Email { get; set; }
    }
}
