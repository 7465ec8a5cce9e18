/*
 * Supplies the web variants of the access components: each new AccessService receives this
 * factory's stored configuration plus the caller's manager. The repository is registry-backed and
 * rooted at the configured registry root.
 */
using System.ComponentModel.Design;
using System.Net.Http;
using Cyvovo.Core.AccessManagement;
using Cyvovo.Core.UI.Utils;

namespace Cyvovo.Novapoint.Core.AccessManagement.Web
{
    public class AccessServiceFactory : AccessServiceFactoryBase
    {
        /// <summary>
        /// Returned by Library; being a mutable static, changing it affects every instance.
        /// </summary>
        internal static string LIBRARY_TAG = "Web";

        public AccessServiceFactory(IAccessServiceConfiguration config) : base(config)
        {
        }

        public override IAccessService CreateAccessService(IAccessManager manager)
        {
            return new AccessService(m_Configuration, manager);
        }

        public override IAccessServiceRepository CreateAccessServiceRepository()
        {
            return new AccessServiceRegistryRepository(m_Configuration.RegistryRoot);
        }

        public override string Library { get { return LIBRARY_TAG; } }
    }
}
