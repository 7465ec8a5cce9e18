namespace Cyvovo.Novapoint.Extensions.EasyAccess
{
    /// <summary>
    /// Gives the credentials the VDC exporter adapter publishes with.
    /// </summary>
    public interface IEasyAccessVDCInformationProvider
    {
        string VDCUsername { get; }

        string VDCPassword { get; }
    }
}
