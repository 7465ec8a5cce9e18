/*
 * Marking tool whose task serializer is an AirportMarkingTaskSerializer; all other behaviour comes
 * from MarkingToolBase.
 */
using Cyvovo.Core;
using Cyvovo.Core.Model;
using Cyvovo.Beldalio.Core.IO;
using Cyvovo.Novapoint.Core.IO.ConversionFileDomain;
using Cyvovo.Novapoint.Core.Tools;
using Cyvovo.Novapoint.Core.IO;
using Cyvovo.Novapoint.Extensions.Design.Tools;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Beldalio.Extensions.Design.Tools
{
    public class AirportMarkingTool : MarkingToolBase
    {
        public AirportMarkingTool() : base(TaskSerializer)
        {
        }

        protected override TaskSerializerBase CreateTaskSerializer()
        {
            return TaskSerializer;
        }

        /// <summary>
        /// Each read builds a new serializer, so the base constructor and CreateTaskSerializer get
        /// separate instances.
        /// </summary>
        private static MarkingTaskSerializerBase TaskSerializer
        {
            get { return new AirportMarkingTaskSerializer(); }
        }
    }
}
