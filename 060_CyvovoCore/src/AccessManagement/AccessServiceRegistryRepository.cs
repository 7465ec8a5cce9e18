using Microsoft.Win32;

namespace Cyvovo.Core.AccessManagement
{
    /// <summary>
    /// Keeps what an access service needs between runs under its key in the current user's
    /// registry.
    /// </summary>
    public class AccessServiceRegistryRepository : IAccessServiceRepository
    {
        private const string AutoSignInValue = "AutoSignIn";
        private readonly string m_RegistryRoot;

        public AccessServiceRegistryRepository(string registryRoot)
        {
            m_RegistryRoot = registryRoot;
        }

        /// <summary>True unless automatic sign-in has been turned off.</summary>
        public bool LoadAutoSignIn()
        {
            using (var key = Registry.CurrentUser.OpenSubKey(m_RegistryRoot, false))
            {
                return key?.GetValue(AutoSignInValue) is not int value || value != 0;
            }
        }

        public void SaveAutoSignIn(bool autoSignIn)
        {
            using (var key = Registry.CurrentUser.CreateSubKey(m_RegistryRoot))
            {
                key?.SetValue(AutoSignInValue, autoSignIn ? 1 : 0, RegistryValueKind.DWord);
            }
        }
    }
}
