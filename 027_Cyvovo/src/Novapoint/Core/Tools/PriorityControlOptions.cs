using System.Collections.Generic;
using Cyvovo.Novapoint.Core.Tools.Controls;

namespace Cyvovo.Novapoint.Core.Tools
{
    /// <summary>
    /// The priority of overlapping input of a design task: the user's order of the input tasks
    /// and of the feature instances, and whether that order is used instead of the default one.
    /// </summary>
    public class PriorityControlOptions
    {
        public PriorityControlOptions()
        {
            Reset();
        }

        /// <summary>True when the tasks are taken in the user's order.</summary>
        public bool RepriotizeFeatureListTask { get; set; }

        /// <summary>True when the feature instances are taken in the user's order.</summary>
        public bool RepriotizeFeatureListInstance { get; set; }

        /// <summary>True when the order is chosen per instance rather than per task.</summary>
        public bool PrioritySelectionType { get; set; }

        public List<TaskDependency> UserDefinedOrderForOverlappingTask { get; set; }

        public List<QuadriFeatureItem> UserDefinedOrderForOverlappingInstances { get; set; }

        /// <summary>The features the order is chosen among.</summary>
        public QuadriFeatureSet SearchFeatures { get; set; }

        /// <summary>The input features of the task, as its tool verified them, that the order is set from.</summary>
        public QuadriFeatureSet InputFeatures { get; set; }

        public void Reset()
        {
            RepriotizeFeatureListTask = false;
            RepriotizeFeatureListInstance = false;
            PrioritySelectionType = false;
            UserDefinedOrderForOverlappingTask = new List<TaskDependency>();
            UserDefinedOrderForOverlappingInstances = new List<QuadriFeatureItem>();
            SearchFeatures = null;
            InputFeatures = null;
        }
    }
}
