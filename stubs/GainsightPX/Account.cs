// Stand-in for the Gainsight PX analytics client library: the account a user belongs to (no member is read).
namespace GainsightPX.Model
{
    public class Account
    {
    }
}
