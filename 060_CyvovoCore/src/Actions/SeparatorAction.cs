using System;

namespace Cyvovo.Core.Actions
{
    /// <summary>
    /// Represents a separator between groups of Actions.
    /// Useful for generating separators in Menus and Toolbars.
    /// </summary>
    public class SeparatorAction : ActionBase
    {
        /// <summary>
        /// Every separator shares this id, so they cannot be told apart by id.
        /// </summary>
        public const string ID = "-";

        /// <summary>
        /// Initializes a new instance of SeparatorAction.
        /// </summary>
        public SeparatorAction()
            : base(ID)
        {
        }

        /// <summary>
        /// Can not be executed, since this is a separator.
        /// </summary>
        public override void Execute()
        {
            Execute(null);
        }

        /// <summary>
        /// Can not be executed, since this is a separator.
        /// </summary>
        public override void Execute(object target)
        {
            throw new InvalidOperationException("Can not execute a SeparatorAction");
        }

        /// <summary>
        /// Never allowed to be executed, since this is a separator.
        /// </summary>
        /// <returns>False</returns>
        public override bool IsAllowedToRun(object target)
        {
            return false;
        }
    }
}
