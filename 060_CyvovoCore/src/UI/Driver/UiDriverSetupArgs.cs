
/*
 * Empty abstract base; only subclasses can be created, through its protected constructor.
 */
namespace Cyvovo.Core.UI.Driver
{
    public abstract class UiDriverSetupArgs
    {
        protected UiDriverSetupArgs()
        {
        }
    }
}
