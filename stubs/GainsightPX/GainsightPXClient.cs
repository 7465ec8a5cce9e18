// Stand-in for the Gainsight PX analytics client library: keeps the user, context and tracked events in memory.
namespace GainsightPX.Model
{
    using System.Collections.Generic;

    /// <summary>
    /// In-memory client: tracked events wait in Pending until Flush hands them to Sent
    /// (nothing leaves the process).
    /// </summary>
    public class GainsightPXClient : IGainsightPXClient
    {
        public GainsightPXClient(string productKey)
        {
            ProductKey = productKey;
            Context = new Dictionary<string, string>();
            Pending = new List<KeyValuePair<string, Dictionary<string, object>>>();
            Sent = new List<KeyValuePair<string, Dictionary<string, object>>>();
        }

        public string ProductKey { get; }

        /// <summary>
        /// Id of the identified user; null until Identify.
        /// </summary>
        public string UserId { get; private set; }

        public User User { get; private set; }

        public Account Account { get; private set; }

        public Dictionary<string, string> Context { get; }

        public List<KeyValuePair<string, Dictionary<string, object>>> Pending { get; }

        public List<KeyValuePair<string, Dictionary<string, object>>> Sent { get; }

        public void Identify(User user, Account account)
        {
            User = user;
            UserId = user?.Id;
            Account = account;
        }

        public void Identify(string userId, Account account)
        {
            Identify(new User(userId), account);
        }

        public IGainsightPXClient SetContext(string key, string value)
        {
            Context[key] = value;
            return this;
        }

        public void Track(string eventName, Dictionary<string, object> properties)
        {
            Pending.Add(new KeyValuePair<string, Dictionary<string, object>>(eventName, new Dictionary<string, object>(properties)));
        }

        public void Flush()
        {
            Sent.AddRange(Pending);
            Pending.Clear();
        }
    }
}
