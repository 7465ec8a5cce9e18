/*
 * Severity levels run from Unknown (0, the default) to Error (4), so comparing them numerically
 * ranks them.
 */
namespace Cyvovo.Core.Validation
{
    public enum Level
    {
        Unknown,
        Info,
        Suggestion,
        Warning,
        Error
    }
}
