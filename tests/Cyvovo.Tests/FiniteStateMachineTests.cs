/*
 * Builds a small pick-points state machine and checks it at three levels: consuming events
 * directly, the built-in Cancel and Abort events, and a run started through the interaction
 * manager. TestApplication provides the ApplicationBase the managers live in. Application() reuses
 * ApplicationBase.Instance when one is already set and fills in debug settings if they are
 * missing. The states share PickMachine's Entered log and Picks counter by casting FSM. DoneState
 * hands the count on through OnResultReady, which reaches the controller's delegate when the
 * machine runs under the managers.
 */
using System.Collections.Generic;
using Cyvovo.Core.Application;
using Cyvovo.Core.Configuration;
using Cyvovo.Core.FSM;
using Cyvovo.Core.Interaction;
using Cyvovo.Core.IO;
using Cyvovo.Core.Model;
using Cyvovo.Novapoint;
using Cyvovo.Novapoint.Core.Licensing;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// Interactive tools: a tool's interaction controller becomes active, the state machine its
    /// handler makes takes the user's events, moves between the states the tool defines and ends
    /// in its final state, handing its result to the controller.
    /// </summary>
    public class FiniteStateMachineTests
    {
        /// <summary>The application the machines run in: its FSM and interaction managers.</summary>
        private sealed class TestApplication : ApplicationBase
        {
            /// <summary>As the viewer has from its start, the application has its environment: the actions ask its
            /// feature toggles on every idle update.</summary>
            public TestApplication()
            {
                Environment = new NovapointEnvironment(NovapointLicenseModeEnum.ViewerOnly, "0.0", "ENU", "Norway");
            }

            public override void OnStart(CommandLineInterpreter commandLine)
            {
            }

            public override CommandLineInterpreter OnInterpretArgs(string[] args)
            {
                return new NovapointCommandLineInterpreter();
            }

            /// <summary>
            /// Reports the configuration as initialised without loading any.
            /// </summary>
            public override bool OnInitConfiguration()
            {
                return true;
            }

            public override IDataManager OnCreateDataManager()
            {
                return new DataManager();
            }

            public override ConfigurationBase Configuration
            {
                // No configuration object; these machines are built in code.
                get { return null; }
            }

            protected override System.Windows.Forms.Form OnCreateMainForm()
            {
                return new System.Windows.Forms.Form();
            }
        }

        /// <summary>
        /// Carries the pick count from the final state out to whoever receives the result.
        /// </summary>
        private sealed class PointResult : InteractionResult
        {
            public int Picks;
        }

        /// <summary>A pick-points tool: pick points, then commit or abort.</summary>
        private sealed class PickMachine : FiniteStateMachine
        {
            /// <summary>
            /// Entered logs state names in the order they were entered; Picks counts entries into
            /// Picking since the last entry into Start.
            /// </summary>
            public readonly List<string> Entered = new List<string>();
            public int Picks;

            public PickMachine()
            {
                var start = new StartState();
                var picking = new PickingState();
                var done = new DoneState();
                // Start goes to Picking on Pick, Picking loops on Pick and goes to Done on Commit;
                // nothing leaves Done, and Cancel and Abort are not registered here, yet the
                // second test shows both work.
                Register(start, new FSMTransition("Pick", picking));
                Register(picking, new FSMTransition("Pick", picking));
                Register(picking, new FSMTransition("Commit", done));
                SetInitialAndFinalStates(start, done);
            }
        }

        private sealed class StartState : FSMStartState
        {
            public StartState() : base("Start") { }

            protected override void ExecuteAction(FSMStateArgs args)
            {
                var machine = (PickMachine)FSM;
                machine.Entered.Add(Name);
                // Resetting here is what makes Cancel restart the count: the second test asserts
                // Picks is 0 after it.
                machine.Picks = 0;
            }
        }

        private sealed class PickingState : FSMRegularState
        {
            public PickingState() : base("Picking") { }

            protected override void ExecuteAction(FSMStateArgs args)
            {
                var machine = (PickMachine)FSM;
                machine.Entered.Add(Name);
                // The self-transition re-enters Picking, so its action runs on every Pick: two
                // picks give 2.
                machine.Picks++;
            }
        }

        private sealed class DoneState : FSMFinalState
        {
            public DoneState() : base("Done") { }

            protected override void ExecuteAction(FSMStateArgs args)
            {
                var machine = (PickMachine)FSM;
                machine.Entered.Add(Name);
                // The result goes out on entering Done; the third test receives it through the
                // controller's delegate.
                machine.OnResultReady(new PointResult { Picks = machine.Picks });
            }
        }

        private sealed class PickController : InteractionController
        {
            /// <summary>
            /// The delegate receives each result the machine reports.
            /// </summary>
            public PickController(InteractionResultDelegate resultDelegate) : base(resultDelegate) { }

            public override InteractionResult CreateInteractionResult()
            {
                return new PointResult();
            }
        }

        private sealed class PickHandler : FSMInteractionHandlerBase
        {
            /// <summary>
            /// Kept so the test can check that the manager's current machine is the one this
            /// handler made.
            /// </summary>
            public PickMachine Machine;

            public override System.Type ControllerType
            {
                // Ties the handler to PickController: activating such a controller leads to
                // CreateFSM, as the third test shows.
                get { return typeof(PickController); }
            }

            protected override FiniteStateMachine CreateFSM(InteractionController interactionController)
            {
                Machine = new PickMachine();
                return Machine;
            }
        }

        private static ApplicationBase Application()
        {
            // ApplicationBase.Instance is static, so an instance already set, even by another test
            // class, is reused rather than replaced.
            ApplicationBase application = ApplicationBase.Instance ?? new TestApplication();
            // Filled in only when missing, so settings already present are kept.
            if (application.DebugSettings == null)
                application.DebugSettings = new NovapointDebugSettings(new NovapointCommandLineInterpreter(), new FeatureToggles());
            return application;
        }

        [Fact]
        public void TheMachineFollowsItsTransitionsAndEndsInItsFinalState()
        {
            Application();
            var machine = new PickMachine();
            var finished = new List<string>();
            // Records the event that led into the final state.
            machine.FSMFinished += (sender, e) => finished.Add(e.FSMEvent);

            Assert.True(machine.Consume("Pick", null));
            // Event names match regardless of case: "pick" and "COMMIT" are taken like "Pick" and
            // "Commit".
            Assert.True(machine.Consume("pick", null));
            // An event the current state has no transition for is discarded.
            Assert.False(machine.Consume("Undo", null));
            Assert.True(machine.Consume("COMMIT", null));

            // "Start" is logged before any event is consumed; "Picking" appears once for each of
            // the two picks.
            Assert.Equal(new[] { "Start", "Picking", "Picking", "Done" }, machine.Entered);
            Assert.Equal(FSMState.StateType.FinalState, machine.CurrentState.Type);
            Assert.Equal(new[] { "COMMIT" }, finished);
            // The final state has no way out.
            Assert.False(machine.Consume("Pick", null));
        }

        [Fact]
        public void CancelRestartsTheMachineAndAbortEndsItFromAnyState()
        {
            Application();
            var machine = new PickMachine();
            machine.Consume("Pick", null);

            // Cancel goes back to Start and re-runs its action, so "Start" is logged again.
            Assert.True(machine.Consume("Cancel", null));
            Assert.Equal("Start", machine.CurrentState.Name);
            Assert.Equal(0, machine.Picks);

            machine.Consume("Pick", null);
            // Abort leaves Picking for Done without a Commit transition being taken.
            Assert.True(machine.Consume("Abort", null));
            Assert.Equal("Done", machine.CurrentState.Name);
            Assert.Equal(new[] { "Start", "Picking", "Start", "Picking", "Done" }, machine.Entered);
        }

        [Fact]
        public void AnActiveControllerGetsItsHandlersMachineAndItsResult()
        {
            ApplicationBase application = Application();
            var handler = new PickHandler();
            // Registered before activation so the manager finds a handler for PickController.
            application.FsmInteractionManager.RegisterInteractionHandler(handler);
            var results = new List<InteractionResult>();
            var controller = new PickController(results.Add);
            try
            {
                application.InteractionManager.Activate(controller);

                Assert.Same(handler.Machine, application.FsmManager.Current);
                application.FsmManager.Current.Consume("Pick", null);
                application.FsmManager.Current.Consume("Pick", null);
                application.FsmManager.Current.Consume("Commit", null);

                // Exactly one result, a PointResult, with the two picks made before Commit.
                Assert.Equal(2, Assert.IsType<PointResult>(Assert.Single(results)).Picks);

                application.InteractionManager.Deactivate(controller);
                Assert.Null(application.FsmManager.Current);
                Assert.Null(application.InteractionManager.ActiveController);
            }
            finally
            {
                // Runs even when an assertion fails, so the shared application does not keep this
                // controller active or this handler registered.
                application.InteractionManager.Deactivate(controller);
                application.FsmInteractionManager.UnregisterInteractionHandler(handler);
            }
        }
    }
}
