/*
 * Settings for the fix-nodes cleanup method: a single flag, AllowNodesBetweenRefLinkParts.
 */
namespace Cyvovo.Novapoint.Core.NetworkTools.CleanUp.Options
{
    internal class FixNodesWithWrongConnectionsAndPositionOptions : ICleanupParameters
    {
        public bool AllowNodesBetweenRefLinkParts
        {
            get;
            set;
        }
    }
}
