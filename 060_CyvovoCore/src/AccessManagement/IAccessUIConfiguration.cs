
namespace Cyvovo.Core.AccessManagement
{
    /// <summary>What the sign-in shows: the product and whether automatic sign-in can be chosen.</summary>
    public interface IAccessUIConfiguration
    {
        bool AutoLoginVisible { get; set; }
        string ProductText { get; set; }
        int ProductID { get; set; }
    }
}
