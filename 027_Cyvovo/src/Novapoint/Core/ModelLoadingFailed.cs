namespace Cyvovo.Novapoint.Core
{
    using System;

    /// <summary>
    /// Told that a model of a binder could not be loaded, with the model's name, its file and why (or null).
    /// </summary>
    public delegate void ModelLoadingFailed(string modelName, string fileName, Exception exception);
}
