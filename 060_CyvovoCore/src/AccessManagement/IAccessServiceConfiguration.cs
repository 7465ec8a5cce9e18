
namespace Cyvovo.Core.AccessManagement
{
    /// <summary>
    /// One access service: the factory class that makes it (an assembly-qualified type name),
    /// where it keeps its data in the registry, and the links shown in its sign-in.
    /// </summary>
    public interface IAccessServiceConfiguration
    {
        string FactoryClassID { get; }
        string RegistryRoot { get; }
        IAccessLinkInfo ForgottenPasswordLink { get; set; }
        IAccessLinkInfo SignInIssuesLink { get; set; }
    }
}
