using System.Runtime.Serialization;

namespace Brimeto.Connect.WorkspaceApi.APIs
{
    /// <summary>
    /// Membership state of a project member (sent by the value of its EnumMember).
    /// </summary>
    public enum UserStatus
    {
        [EnumMember(Value = "Active")]
        Active
    }
}
