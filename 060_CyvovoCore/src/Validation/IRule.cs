/*
 * A rule checks an object through Apply, which returns a bool, and exposes its messages through
 * BrokenRules.
 */
namespace Cyvovo.Core.Validation
{

    public interface IRule
    {
        bool Apply(object item);
        ValidationMessageCollection BrokenRules { get; }
    }

}
