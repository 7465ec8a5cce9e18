/*
 * An object that validates itself through RunValidation, which returns a bool, and exposes its
 * BrokenRules messages.
 */
namespace Cyvovo.Core.Validation
{
    public interface IValidatable
    {
        bool RunValidation();

        ValidationMessageCollection BrokenRules { get; }
    }
}
