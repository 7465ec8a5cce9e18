/*
 * A rule that also exposes a Collection of child IRule items; because it is itself an IRule,
 * groups can nest inside groups.
 */
using System.Collections.ObjectModel;

namespace Cyvovo.Core.Validation
{
    public interface IGroupRule : IRule
    {
        Collection<IRule> Rules
        {
            get;
        }
    }
}
