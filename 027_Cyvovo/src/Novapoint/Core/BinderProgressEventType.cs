namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// What a binder is doing when it reports its progress.
    /// </summary>
    public enum BinderProgressEventType
    {
        /// <summary>Reading the binder's own file.</summary>
        LoadingBinderFile,

        /// <summary>Loading one of its models.</summary>
        LoadingModel,

        /// <summary>Opening one of its models (the same event as <see cref="LoadingModel"/>).</summary>
        OpeningModel = LoadingModel
    }
}
