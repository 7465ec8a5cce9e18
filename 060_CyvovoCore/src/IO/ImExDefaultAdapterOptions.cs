/*
 * Concrete adapter options with no settings of their own and an empty Dispose.
 */
namespace Cyvovo.Core.IO
{
    public class ImExDefaultAdapterOptions: ImExFormatAdapterOptionsBase
    {
        #region IDisposable implementation
        public override void Dispose()
        {
        }
        #endregion
    }
}
