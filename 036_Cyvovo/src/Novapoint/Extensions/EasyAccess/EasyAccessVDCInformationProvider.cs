/*
 * Holds VDC credentials given at construction for IEasyAccessVDCInformationProvider; the adapter
 * factory reads both to build a VDC adapter.
 */
namespace Cyvovo.Novapoint.Extensions.EasyAccess
{
    internal class EasyAccessVDCInformationProvider : IEasyAccessVDCInformationProvider
    {
        public EasyAccessVDCInformationProvider(string username, string password)
        {
            VDCUsername = username;
            VDCPassword = password;
        }

        public string VDCUsername { get; set; }
        public string VDCPassword { get; set; }
    }
}
