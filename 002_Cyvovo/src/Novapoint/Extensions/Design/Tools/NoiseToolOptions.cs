/*
 * Attached project and conversion file options used by the noise tool, adding nothing of their
 * own.
 */
using Cyvovo.Novapoint.Core.Tools;

namespace Cyvovo.Novapoint.Extensions.Design.Tools
{
    public class NoiseToolOptions : AttachedProjectAndConversionFileToolOptions
    {  
        #region constructor/destructor

        public NoiseToolOptions()
        {
        }

        #endregion constructor/destructor
    }
}
