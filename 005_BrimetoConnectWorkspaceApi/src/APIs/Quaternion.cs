namespace Brimeto.Connect.WorkspaceApi.APIs
{
    /// <summary>
    /// A rotation as a quaternion.
    /// </summary>
    public class Quaternion
    {
        public double X { get; set; }

        public double Y { get; set; }

        public double Z { get; set; }

        public double W { get; set; }
    }
}
