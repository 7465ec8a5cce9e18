
namespace Cyvovo.Core.AccessManagement
{
    /// <summary>
    /// One access service: its factory class and the registry key that holds its data.
    /// </summary>
    public class AccessServiceConfiguration : IAccessServiceConfiguration
    {
        public AccessServiceConfiguration(string factoryClassID, string registryRoot)
        {
            FactoryClassID = factoryClassID;
            RegistryRoot = registryRoot;
        }

        public string FactoryClassID { get; }
        public string RegistryRoot { get; }
        public IAccessLinkInfo ForgottenPasswordLink { get; set; }
        public IAccessLinkInfo SignInIssuesLink { get; set; }
    }
}
