namespace Cyvovo.Core.UI
{
    /// <summary>
    /// Undefined is last, so it is not the default value zero; a default value means Activate.
    /// </summary>
    public enum FormChangeType
    {
        Activate,
        Deactivate,
        Undefined
    }
}
