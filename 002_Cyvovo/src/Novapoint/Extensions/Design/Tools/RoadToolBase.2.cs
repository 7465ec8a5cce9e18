using Cyvovo.Novapoint.Core;

namespace Cyvovo.Novapoint.Extensions.Design.Tools
{
    /// <summary>
    /// The rest of RoadToolBase: the upgrade of a task of an older version when the tool opens it.
    /// </summary>
    public abstract partial class RoadToolBase
    {
        /// <summary>
        /// When the task being edited asks for an upgrade (its version state), the design program upgrades
        /// it; a failed upgrade leaves the tool's actions disabled.
        /// </summary>
        private void UpgradeIfRequired()
        {
            QuadriTaskDefinition task = Helper.CurrentTaskDefinition;
            if (task == null || ReadOnly || task.GetTaskVersionState() != TaskVersionState.UpgradeRequired)
                return;
            m_UpgradeFailed = !CallForUpgrade();
        }
    }
}
