
namespace Cyvovo.Core.AccessManagement
{
    /// <summary>What the sign-in shows; automatic sign-in can be chosen unless it is hidden.</summary>
    public class AccessUIConfiguration : IAccessUIConfiguration
    {
        public bool AutoLoginVisible { get; set; } = true;
        public string ProductText { get; set; }
        public int ProductID { get; set; }
    }
}
