using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO;

namespace Cyvovo.Novapoint.Extensions.Design.Tools
{
    /// <summary>
    /// Tool for Creating Road Marking Tasks.
    /// </summary>
    public class RoadMarkingTool : MarkingToolBase
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public RoadMarkingTool()
            : base(TaskSerializer)
        {
        }

        /// <summary>
        /// Returns the RoadmarkingTaskSerializer
        /// </summary>
        protected override TaskSerializerBase CreateTaskSerializer()
        {
            // A new serializer is created on every call, so each caller gets its own instance
            // rather than sharing one with the constructor.
            return TaskSerializer;
        }

        /// <summary>
        /// Returns the RoadmarkingTaskSerializer
        /// </summary>
        private static MarkingTaskSerializerBase TaskSerializer
        {
            // The property builds a fresh RoadMarkingTaskSerializer each time it is read.
            get { return new RoadMarkingTaskSerializer(); }
        }
    }
}
