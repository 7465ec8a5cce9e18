using System.Collections.Generic;

namespace Cyvovo.Core.Collections
{
    /// <summary>
    /// A read-only view of a dictionary: it follows the changes of the dictionary it wraps but cannot change it.
    /// </summary>
    /// <typeparam name="TKey">The type of the keys.</typeparam>
    /// <typeparam name="TValue">The type of the values.</typeparam>
    public class ReadOnlyDictionary<TKey, TValue> : System.Collections.ObjectModel.ReadOnlyDictionary<TKey, TValue>
    {
        /// <summary>Initializes a new instance of the <see cref="ReadOnlyDictionary{TKey, TValue}"/> class.</summary>
        /// <param name="dictionary">The dictionary to wrap.</param>
        public ReadOnlyDictionary(IDictionary<TKey, TValue> dictionary)
            : base(dictionary)
        {
        }
    }
}
