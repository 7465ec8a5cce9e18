
namespace Cyvovo.Core.AccessManagement
{
    /// <summary>The texts of the access button in the status bar, and whether it offers signing out.</summary>
    public class AccessUIStatusBar
    {
        public bool SupportSignOut { get; set; }
        public string SignInText { get; set; }
        public string SignOutText { get; set; }
        public string MyPageText { get; set; }
    }
}
