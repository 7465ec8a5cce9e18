/*
 * Wraps the base tool with its external delivery options, and exposes them typed through Options
 * by casting the base value.
 */
using Cyvovo.Core.Tools;

namespace Cyvovo.Novapoint.Tools
{
    public class ExternalDeliveryTool : ToolBase
    {

        public ExternalDeliveryTool() : base(true, new ExternalDeliveryToolOptions())
        {
        }

        public new ExternalDeliveryToolOptions Options   { get { return (ExternalDeliveryToolOptions)base.Options; } }
    }
}
