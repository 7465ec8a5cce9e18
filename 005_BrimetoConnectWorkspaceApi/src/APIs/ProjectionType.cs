using System.Runtime.Serialization;

namespace Brimeto.Connect.WorkspaceApi.APIs
{
    /// <summary>
    /// How the camera projects the view (sent by the value of its EnumMember).
    /// </summary>
    public enum ProjectionType
    {
        [EnumMember(Value = "orthogonal")]
        orthogonal
    }
}
