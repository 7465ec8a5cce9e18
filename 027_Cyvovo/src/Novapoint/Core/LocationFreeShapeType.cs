namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// How a free location shape takes features: those inside it (Area), or those nearest its line.
    /// </summary>
    public enum LocationFreeShapeType
    {
        Area = 0,
        NearestNeighbour
    }
}
