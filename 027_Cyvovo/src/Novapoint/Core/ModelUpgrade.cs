namespace Cyvovo.Novapoint.Core
{
    using System;

    /// <summary>
    /// Asked whether a model of a binder that must be upgraded before it loads may be upgraded.
    /// </summary>
    public delegate bool ModelUpgrade(string modelName, string fileName, Exception exception);
}
