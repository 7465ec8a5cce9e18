/*
 * Supplies the built-in network cleanup methods, each paired with an options editor, or with null
 * when the method has no settings.
 */
namespace Cyvovo.Novapoint.Core.NetworkTools.CleanUp
{
    using System.Collections.Generic;

    using Cyvovo.Novapoint.Core.NetworkTools.CleanUp.NetworkMethodExecuters;
    using Cyvovo.Novapoint.Core.NetworkTools.CleanUp.Options;



    public class NetworkMethodExecuterFactory : MethodExecuterFactory
    {
        /// <summary>
        /// Returns ten new instances on every call, in this fixed order; only the fix-nodes,
        /// point-reduction and split-at-intersection methods get an editor, and the other seven get
        /// null.
        /// </summary>
        public override List<CleanupMethodInfo> CreateAvailableMethods()
        {
            return new List<CleanupMethodInfo>(new CleanupMethodInfo[]
            {
                new CleanupMethodInfo(null, new RemoveUnecessaryRefLinkPartsMethodExecuter()),
                new CleanupMethodInfo(null, new SplitHistoricalRefLinkPartsMethodExecuter()),
                new CleanupMethodInfo(new FixNodesWithWrongConnectionsAndPositionOptionsEditor(), new FixNodesWithWrongConnectionsAndPositionMethodExecuter()),
                new CleanupMethodInfo(null, new CreateMissingNodesMethodExecuter()),
                new CleanupMethodInfo(null, new RemoveNullPortsOnNodeMethodExecuter()),
                new CleanupMethodInfo(null, new SplitRefLinkPartsOnNodeMethodExecuter()),
                new CleanupMethodInfo(null, new RemoveShortRefLinkPartsMethodExecuter()),
                new CleanupMethodInfo(null, new RemoveIllegalPortConnectionsMethodExecuter()),
                new CleanupMethodInfo(new PointReductionOptionsEditor(), new PointReductionMethodExecuter()),
                new CleanupMethodInfo(new SplitRefLinkPartsAtIntersectionOptionsEditor(), new SplitRefLinkPartsAtIntersectionMethodExecuter()),
            });
        }
    }
}
