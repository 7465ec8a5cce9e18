using System.Collections.ObjectModel;

namespace Cyvovo.Core.Validation
{
    // EXPLANATION:
    // Standard interface defining validators. A validator is a collection of rules agregating
    // (maybe different) rule instances based on a certain object.


    public interface IValidator
    {
        /// <summary>
        /// Name identifies the validator.
        /// </summary>
        string Name
        {
            get;
            set;
        }
        /// <summary>
        /// Applies the rules to the item; the failures are in BrokenRules.
        /// </summary>
        bool Validate(object item);
        ValidationMessageCollection BrokenRules { get; }
        Collection<IRule> Rules
        {
            get;
        }
    }
}
