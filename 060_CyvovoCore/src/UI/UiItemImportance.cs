namespace Cyvovo.Core.UI
{
    /// <summary>
    /// Ordered from lowest to highest, so comparisons on the underlying value follow importance.
    /// </summary>
    public enum UiItemImportance
    {
        Lowest,
        Low,
        Medium,
        High,
        Highest,

        // Files of other versions name some values by other names: those stand for the same value.
        Huge = Highest,
    }
}
