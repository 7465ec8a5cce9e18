namespace Cyvovo.Core.UI
{
    /// <summary>
    /// Undefined is last, so it is not the default value zero; a default value means Activate.
    /// </summary>
    public enum FormChangeType
    {
        Activate,
        Deactivate,
        Undefined,

        // Files of other versions name some values by other names: those stand for the same value.
        Activated = Activate,
        ChangeToForeground = Activate,
        Changed = Activate,
        Close = Deactivate
    }
}
