/*
 * Marks an enterprise node in the connection model. It adds three string constants to
 * ConnectedObject, and its copy constructor copies only the base part.
 */
namespace Cyvovo.Core.IO.ConnectionModel
{
    public class ConnectedEnterprise : ConnectedObject
    {
        public const string ENTERPRISE_FOLDER_LIST = "EnterpriseFolderList";
        public const string ENTERPRISE_SITE_LIST = "EnterpriseSiteList";
        public const string ENTERPRISE = "Enterprise";

        public ConnectedEnterprise() : base()
        {
        }

        public ConnectedEnterprise(ConnectedEnterprise other) : base(other)
        {
        }

    }
}
