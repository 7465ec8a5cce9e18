namespace Brimeto.Connect.WorkspaceApi.APIs
{
    /// <summary>
    /// A plane the viewer cuts the models with.
    /// </summary>
    public class SectionPlane
    {
    }
}
