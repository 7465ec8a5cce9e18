/*
 * Attached project and conversion file options with a Phase string for the intersection tool.
 */
using Cyvovo.Core.IO;
using Cyvovo.Novapoint.Core.Tools;
using Cyvovo.Novapoint.Extensions.Design.TaskPerformers;

namespace Cyvovo.Novapoint.Extensions.Design.Tools
{
    public sealed class IntersectionToolOptions : AttachedProjectAndConversionFileToolOptions
    {
        #region constructor/destructor

        public IntersectionToolOptions()
        {
        }

        #endregion constructor/destructor

        public string Phase { get; set; }

        /// <summary>
        /// ConversionFiles is reset again after base.Reset, and Phase is left as it is. EndUpdate
        /// runs in finally, so it stays paired even if a reset throws.
        /// </summary>
        public override void Reset()
        {
            BeginUpdate();
            try
            {
                base.Reset();
                ConversionFiles?.Reset();
            }
            finally
            {
                EndUpdate();
            }
        }
    }
}
