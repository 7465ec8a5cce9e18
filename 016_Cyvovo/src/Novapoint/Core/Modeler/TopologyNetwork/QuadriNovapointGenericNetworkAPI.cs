using System;

namespace Cyvovo.Novapoint.Core.Modeler.TopologyNetwork
{
    /// <summary>
    /// Entry of the generic network module: its editing functions run only under a licence for it.
    /// </summary>
    public static class QuadriNovapointGenericNetworkAPI
    {
        /// <summary>
        /// The product the licence server hands the module's licence out under.
        /// </summary>
        private const string ProductId = "GenericNetwork";

        /// <summary>
        /// Asks the licence server for the module's licence.
        /// </summary>
        /// <exception cref="UnauthorizedAccessException">When the licence server refuses it.</exception>
        public static void checkLicense()
        {
            if (!new LicenseServer.LicenseServer().Checkout(0, ProductId, "0", System.Environment.MachineName,
                    System.Environment.UserName, out int daysRemaining, out string message))
            {
                throw new UnauthorizedAccessException(message);
            }
        }
    }
}
