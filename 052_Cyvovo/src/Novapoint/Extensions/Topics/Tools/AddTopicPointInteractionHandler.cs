/*
 * Connects the add-topic-point tool to the interaction framework: the handler builds the FSM from
 * the AddTopicPointFSM.gv graph under the application path and names AddTopicPointController as
 * its controller type. Callers start a pick with StartPickPoint, keep the returned controller, and
 * pass it to FinishPickPoint to stop.
 */
using System;
using Cyvovo.Core.Application;
using Cyvovo.Core.Interaction;
using Cyvovo.Core.FSM;
using Cyvovo.Novapoint.Extensions.Topics.Tools.AddTopicPointFSM;

namespace Cyvovo.Novapoint.Extensions.Topics.Tools
{
    public class AddTopicPointInteractionHandler : FSMInteractionHandlerBase
    {
        protected override FiniteStateMachine CreateFSM(InteractionController interactionController)
        {
            FSM fsm = new FSM(EnvironmentBase.AppPath + @"\Configuration\FSMs\AddTopicPointFSM.gv");
            fsm.SetProperty("ResultType", "InteractionResult");

            return fsm;
        }

        public override Type ControllerType
        {
            get { return typeof(AddTopicPointController); }
        }

        /// <summary>
        /// The delegate goes to the controller, whose results are AddTopicPointResult objects.
        /// </summary>
        public static AddTopicPointController StartPickPoint(InteractionResultDelegate _delegate)
        {
            AddTopicPointController controller = new AddTopicPointController(_delegate);
            ApplicationBase.Instance.InteractionManager.Activate(controller);

            return controller;
        }

        /// <summary>
        /// A null controller is ignored.
        /// </summary>
        public static void FinishPickPoint(AddTopicPointController controller)
        {
            if (controller != null)
            {
                ApplicationBase.Instance.InteractionManager.Deactivate(controller);
            }
        }
    }
}
