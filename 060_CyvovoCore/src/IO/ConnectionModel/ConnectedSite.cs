/*
 * Represents a site node. Its second constructor builds a site from a ConnectedEnterprise through
 * the base copy constructor.
 */
namespace Cyvovo.Core.IO.ConnectionModel
{
    public class ConnectedSite : ConnectedObject
    {
        public const string SITE = "Site";

        public ConnectedSite() : base()
        {
        }

        public ConnectedSite(ConnectedEnterprise other) : base(other)
        {
        }

    }
}
