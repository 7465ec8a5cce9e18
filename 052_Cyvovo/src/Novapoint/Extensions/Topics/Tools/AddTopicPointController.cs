/*
 * Defines what the add-topic-point tool hands back: the picked point, the id of the feature it
 * lies on, the affected marker and whether the pick was an add, move or delete. The controller
 * overrides CreateInteractionResult so the framework builds this richer result type.
 */
using Cyvovo.Core.Interaction;
using Cyvovo.Core.Model;
using Cyvovo.Core.Math;
using Cyvovo.Core.Selection;
using Cyvovo.Novapoint.Extensions.Topics.Tools.AddTopicPointFSM;
using Cyvovo.Core.UI.Forms;

namespace Cyvovo.Novapoint.Extensions.Topics.Tools
{
    public enum InteractionMode
    {
        Add, Move, Delete
    }

    public class AddTopicPointResult : InteractionResult
    {
        /// <summary>
        /// A result built without setting Mode reports Add.
        /// </summary>
        public AddTopicPointResult()
        {
            Mode = InteractionMode.Add;
        }

        public Point3D Point { get; set; }
        public InteractionMode Mode { get; set; }
        public TopicItemMarker Marker { get; set; }
        /// <summary>
        /// Set only inside this assembly, by the FSM when it builds the result.
        /// </summary>
        public string FeatureId { get; internal set; }
    }

    public class AddTopicPointController : InteractionController
    {
        public AddTopicPointController(InteractionResultDelegate interactionResultDelegate) : base(interactionResultDelegate)
        {
        }

        public override InteractionResult CreateInteractionResult()
        {
            return new AddTopicPointResult();
        }
    }
}
