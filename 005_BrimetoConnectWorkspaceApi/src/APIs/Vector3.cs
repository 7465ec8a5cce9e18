namespace Brimeto.Connect.WorkspaceApi.APIs
{
    /// <summary>
    /// A point or direction in model coordinates.
    /// </summary>
    public class Vector3
    {
        public double X { get; set; }

        public double Y { get; set; }

        public double Z { get; set; }
    }
}
