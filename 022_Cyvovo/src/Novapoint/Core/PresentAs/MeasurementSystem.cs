namespace Cyvovo.Novapoint.Core.PresentAs
{
    /// <summary>
    /// The measurement system a drawing is written in.
    /// </summary>
    public enum MeasurementSystem
    {
        Metric,
        Imperial
    }
}
