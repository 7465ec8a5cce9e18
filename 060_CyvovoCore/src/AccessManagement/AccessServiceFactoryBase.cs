
namespace Cyvovo.Core.AccessManagement
{
    /// <summary>
    /// Base of the factories the access manager loads by type name: each is made with the
    /// configuration of its service.
    /// </summary>
    public abstract class AccessServiceFactoryBase : IAccessServiceFactory
    {
        protected readonly IAccessServiceConfiguration m_Configuration;

        protected AccessServiceFactoryBase(IAccessServiceConfiguration configuration)
        {
            m_Configuration = configuration;
        }

        public abstract string Library { get; }
        public abstract IAccessService CreateAccessService(IAccessManager manager);
        public abstract IAccessServiceRepository CreateAccessServiceRepository();
    }
}
