/*
 * Holds one project member, of the kind GetMembers returns: id, names, email, status, language,
 * role, time zone, thumbnail and Tiduuid.
 */
namespace Brimeto.Connect.WorkspaceApi.APIs
{
    /// <summary>
    /// A member of the project.
    /// </summary>
    public class UserDetails
    {
        public string Id { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string Email { get; set; }

        /// <summary>
        /// Each field except this one is a string; UserStatus.Active is sent by its EnumMember
        /// value, "Active".
        /// </summary>
        public UserStatus Status { get; set; }

        public string Language { get; set; }

        public string Role { get; set; }

        public string TimeZone { get; set; }

        public string Thumbnail { get; set; }

        public string Tiduuid { get; set; }
    }
}
