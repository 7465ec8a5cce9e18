namespace Cyvovo.Beldalio.ImExBeldalio
{
    /// <summary>
    /// The TIN surface an export's pre-process (<see cref="IExportPreProcess"/>) makes of the model it is handed,
    /// kept for its post-process (<see cref="IExportPostProcess"/>).
    /// </summary>
    public class TinSurfaceWrapper
    {
    }
}
