/*
 * Landscape design tool that uses plain attached-project and conversion-file options with a
 * LandscapeTaskSerializer and a calculation basis that is not process based.
 */
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO;

namespace Cyvovo.Novapoint.Extensions.Design.Tools
{
    public class LandscapeTool : AttachedProjectAndConversionFileToolBase
    {
        public LandscapeTool() : base(new AttachedProjectAndConversionFileToolOptions())
        {
        }

        protected override TaskSerializerBase CreateTaskSerializer()
        {
            return new LandscapeTaskSerializer();
        }

        protected override bool IsCalculationBasisProcessBased()
        {
            return false;
        }
    }
}
