using System;
using System.Drawing;

namespace Cyvovo.Novapoint.Service.Commands
{
    /// <summary>
    /// The answer to a GetMapCommand.
    /// </summary>
    [Serializable]
    public class GetMapCommandResult : CommandResult
    {
        /// <summary>
        /// The map.
        /// </summary>
        public Bitmap Image { get; set; }
    }
}
