// Stand-in for the licence server that hands out the program's licences. There is no licence
// server on this machine: every request is refused, whatever key, user or date it carries.
namespace LicenseServer
{
    /// <summary>The licence server: refuses every licence asked for.</summary>
    public class LicenseServer
    {
        /// <summary>Asks for a licence of a product for a machine and user; always refused.</summary>
        public bool Checkout(int applicationId, string productId, string productItemId, string hardwareId, string user,
            out int daysRemaining, out string message)
        {
            daysRemaining = 0;
            message = $"No licence for product {productId} (application {applicationId}) is available from this licence server.";
            return false;
        }

        /// <summary>Gives a licence back; as none is ever handed out, there is nothing to release.</summary>
        public void Checkin(int applicationId, string productId, string hardwareId)
        {
        }
    }
}
