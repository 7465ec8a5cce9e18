#pragma warning disable 1591
namespace Cyvovo.Core.Configuration
{
    /// <summary>Defines drawing rule item types.
    /// </summary>
    public enum DrawingRuleItemType
    {
        /// <summary>Drawing rule.
        /// </summary>
        DrawingRule,

        /// <summary>Theme.</summary>
        Theme,
    }
}
#pragma warning restore 1591
