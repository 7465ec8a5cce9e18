using System;

namespace Cyvovo.Novapoint.Service.Commands
{
    /// <summary>
    /// Makes the design shape features of a corridor task (mode 1 recalculates its results).
    /// </summary>
    [Serializable]
    public class DesignShapeFeaturesCommand : Command
    {
        public DesignShapeFeaturesCommand()
            : base(CommandIds.DesignShapeFeatures, new DesignShapeFeaturesCommandResult())
        {
        }

        /// <summary>
        /// What the shape creator does; 1 recalculates the task's results.
        /// </summary>
        public int Mode { get; set; }

        /// <summary>
        /// The corridor task.
        /// </summary>
        public Guid TaskGUID { get; set; }
    }
}
