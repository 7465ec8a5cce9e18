using System;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// What changed in a ChoosenIdSet: nothing, or its ids (Updated is the name the selected feature types use).
    /// </summary>
    [Flags]
    public enum IdSetChangeFlags
    {
        None = 0,
        IdSet = 1,
        Updated = IdSet
    }
}
