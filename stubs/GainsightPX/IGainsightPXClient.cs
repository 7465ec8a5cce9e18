// Stand-in for the Gainsight PX analytics client library: the client interface the program calls.
namespace GainsightPX.Model
{
    using System.Collections.Generic;

    /// <summary>
    /// Client that identifies the user, keeps global context and tracks events.
    /// </summary>
    public interface IGainsightPXClient
    {
        void Identify(User user, Account account);

        void Identify(string userId, Account account);

        IGainsightPXClient SetContext(string key, string value);

        void Track(string eventName, Dictionary<string, object> properties);

        void Flush();
    }
}
