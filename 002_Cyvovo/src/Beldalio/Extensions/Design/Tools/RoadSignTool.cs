/*
 * Tool built on AttachedProjectAndConversionFileToolBase with default options. It creates a
 * RoadSignTaskSerializer for its task data and reports that its calculation basis is not process
 * based.
 */
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.Tools;
using Cyvovo.Beldalio.Core.IO;
using Cyvovo.Core;
using Cyvovo.Novapoint.Extensions.Design.Tools;

namespace Cyvovo.Beldalio.Extensions.Design.Tools
{
    public class RoadSignTool : AttachedProjectAndConversionFileToolBase
    {
        public RoadSignTool()
            : base(new AttachedProjectAndConversionFileToolOptions(), true)
        {
        }
        protected override TaskSerializerBase CreateTaskSerializer()
        {
            return new RoadSignTaskSerializer();
        }

        protected override bool IsCalculationBasisProcessBased()
        {
            return false;
        }
    }
}
