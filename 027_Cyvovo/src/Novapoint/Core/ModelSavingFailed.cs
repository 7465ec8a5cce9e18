namespace Cyvovo.Novapoint.Core
{
    using System;

    /// <summary>
    /// Told that a model of a binder could not be saved, with the model's name, its file and why.
    /// </summary>
    public delegate void ModelSavingFailed(string modelName, string fileName, Exception exception);
}
