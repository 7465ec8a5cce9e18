using System.Collections.Generic;

namespace Cyvovo.Core.UI.Collections
{
    /// <summary>
    /// Should return whether the item matches the given words.
    /// </summary>
    public interface ITextFilterable
    {
        //interface for filtering texts

        bool ContainsWords(IEnumerable<string> words);
    }

}
