/*
 * An error that can write itself to an IUserLog through Dump.
 */
using Cyvovo.Core.Log;

namespace Cyvovo.Beldalio.Core.UI.SegmentEditor.Error
{
    public interface IErrorHandler
    {
        void Dump(IUserLog userLog);
    }
}
