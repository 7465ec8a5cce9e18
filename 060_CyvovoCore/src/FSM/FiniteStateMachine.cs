using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Text;
using log4net;
using log4net.Config;
using Cyvovo.Core.Application;
using Cyvovo.Core.Collections;
using Cyvovo.Core.UI.Tooltip;
using Cyvovo.Core.Interaction;

namespace Cyvovo.Core.FSM
{
    /// <summary>
    /// A finite state machine graph consists of states and directed transitions between the states.
    /// Each transitions is identified by a unique "signal" event.
    /// On creation of the FSM, first a set of states are created and registered through the FSM.Register() calls.
    /// Before starting the FSM, exactly one state needs to be set as the start state, by using the FSM.SetInitialState method.
    /// The machine can then be started by calling the FSM.Reset() method.
    /// Failing to call the FSM.SetInitialState method will leave the FSM in an undefined state. 
    /// 
    /// Life for the FSM is initiated as a new FSM "event" is signalled. It could be that of an abort signal, as a user presses the ESC-key, 
    /// a user gesture, or through the Consume() method.
    /// 
    /// The FSM can be interrupted by other FSMs through ActivateSubFSM(), leaving the parent to continue when the sub FSM has finished.
    /// </summary>
    public abstract class FiniteStateMachine : IDisposable
    {
        /// <summary>
        /// The tooltip is static, so every machine shows and hides the same window; hiding it in
        /// one machine hides help shown by any other.
        /// </summary>
        private static readonly MovingToolTip m_ToolTip = new MovingToolTip();
        private readonly Dictionary<FSMState, FSMTransitionCollection> m_States = new Dictionary<FSMState, FSMTransitionCollection>();
        private FSMState m_CurrentState;
        private FSMState m_PrevState;
        private FSMState m_InitialState;
        private FSMFinalState m_FinalState;

        private Dictionary<string, object> m_Properties;
        private FSMStateArgs m_CurrentArgs;

        private readonly ILog m_Log;
        private static bool m_LogConsumeDebugMessages;
        /// <summary>Measures how log it took to consume a particular state event.</summary>
        private readonly Stopwatch m_Stopwatch;

        //Used to restore environment when cancelling next interactions
        private FSMEnvironmentMemento m_Memento;
        private InteractionResult m_Result;

        /// <summary>Initializes a new instance of the <see cref="FiniteStateMachine" /> class.</summary>
        protected FiniteStateMachine()
        {
            m_Result = null;

            m_Log = LogManager.GetLogger(GetType());
            // This flag is static, so the most recently constructed machine decides debug logging
            // for all machines, including ones built earlier.
            m_LogConsumeDebugMessages = ApplicationBase.Instance.DebugSettings.ShowDeveloperInfo;

            // Called from the base constructor, so an override runs before the derived constructor
            // body has set any of its own fields.
            m_Memento = CreateEnvironmentMemento();

            EnableToolTip(true);

            // The stopwatch exists only when the flag was set at this construction. If a later
            // machine turns the static flag on, Consume on this instance dereferences a null
            // stopwatch.
            if (m_LogConsumeDebugMessages)
                m_Stopwatch = new Stopwatch();
        }

        /// <summary>Initializes a new instance of the <see cref="FiniteStateMachine"/> class.</summary>
        /// <param name="gvPath">The gv path.</param>
        public FiniteStateMachine(string gvPath) : this()
        {
            LoadFromGv(gvPath);
        }

        /// <summary>
        /// Gets a useful EnvironmentMemento, if the FSM performs interaction 
        /// that change the host environment.
        /// </summary>
        protected virtual FSMEnvironmentMemento CreateEnvironmentMemento()
        {
            return null;
        }

        /// <summary>Gets a value indicating whether this instance is active.</summary>
        /// <returns>the active state of the FSM.
        /// True, if the current FSM is the active one; otherwise, false.
        /// </returns>
        public bool IsActive
        {
            get { return Manager.Current == this; }
        }

        /// <summary>Current context that the FSM is operating</summary>
        /// <returns>the context of the FSM.</returns>
        public virtual FSMStateArgs CurrentArgs
        {
            get { return m_CurrentArgs; }
            set { m_CurrentArgs = value; }
        }

        /// <summary>
        /// Reset state machine to a consistent state.
        /// </summary>
        public virtual void Reset()
        {
            Reset(null);
        }
        
        /// <summary>
        /// Resets the FSM to its initial state.
        /// This resets the FSM by executing the <see cref="FSMState.ExecuteAction"/> of the initial State.
        /// </summary>
        /// <param name="envArgs">The strongly typed object to pass to the FSM. </param>
        /// <exception cref="NullReferenceException">If no initial state has been set.</exception>
        public virtual void Reset(FSMStateArgs envArgs)
        {
            // The environment is restored before the initial state runs, so the initial action
            // sees the host as it was before the interaction started.
            if (m_Memento != null)
            {
                m_Memento.Restore();
                m_Memento.Forget();                
            }

            m_Log.Debug(string.Format("Reseting FSM {0}", GetType()));

            // Checked after the memento restore, so a machine without an initial state still
            // restores its environment before throwing.
            if (InitialState == null)
                throw new NullReferenceException("Initial state can not be null!");

            CurrentArgs = envArgs;

            // The current state is moved before the initial action runs, as Consume does, so an
            // initial action that consumes an event continues from the initial state.
            m_CurrentState = m_InitialState;
            m_InitialState.Execute(envArgs);
        }

        /// <summary>
        /// Registers state and event handler to the state machine
        /// </summary>
        /// <param name="fromState">The from state.</param>
        /// <param name="transition">The transition.</param>
        public void Register(FSMState fromState, FSMTransition transition)
        {
            if (fromState == null)
                throw new ArgumentNullException("fromState");

            if (transition == null)
                throw new ArgumentNullException("transition");

            FSMTransitionCollection transitions;
            // A state is keyed by reference equality unless FSMState overrides Equals, so two
            // instances of the same state class are separate nodes.
            if (m_States.ContainsKey(fromState))
                transitions = m_States[fromState];
            else
            {
                transitions = new FSMTransitionCollection();
                m_States[fromState] = transitions;
            }

            // Uniqueness is decided by FSMTransitionCollection.Contains; a second transition from
            // the same state that it treats as equal is rejected so that the event lookup stays
            // deterministic.
            if (!transitions.Contains(transition))
                transitions.Add(transition);
            else
            {
                // You're trying to register a double transition fromState and EventEvent pair.
                // That means that the behavior on different transitions are non-deterministic.
                throw new ArgumentException("The state - Transition pair has already been registered");
            }

            // Only after a successful add does the state point back to this machine, so a rejected
            // registration leaves the state unchanged.
            fromState.FSM = this; // Do this last, to avoid messing up the FSM in case of any exception
        }


        /// <summary>
        /// Consumes the specified FSM event.
        /// Looks up the transition registered for the current state and the
        ///  supplied event (<see cref="String"/> ), moves to its destination state and executes it.
        ///  An "abort" event without a registered transition moves to the final state, if one is set.
        /// </summary>
        /// <param name="fsmEvent">The FSM event.</param>
        /// <param name="args">The strongly typed object to pass to the FSM.</param>
        /// <returns>Returns true when the supplied signal has been interpreted; otherwise false.</returns>
    
        [HandleProcessCorruptedStateExceptions]
        public bool Consume(string fsmEvent, FSMStateArgs args)
        {

            // The stopwatch is restarted before the early returns, so the timing also covers
            // events that are discarded.
            if(m_LogConsumeDebugMessages)
                m_Stopwatch.Restart();

            if (string.IsNullOrEmpty(fsmEvent))
                return false;

            if (m_CurrentState == null)
                return false;

            CurrentArgs = args;
            // Events are matched in lower case, so "Abort", "ABORT" and "abort" all select the
            // same transition.
            string envt = fsmEvent.ToLower();
            CurrentEvent = envt;

            // "cancel" never looks at the transition table: it restores the environment and
            // returns to the initial state, whatever the current state is.
            if (envt.Equals("cancel"))
            {
                // Compatibility
                Reset(args);
                ShowToolTip();
                OnStateExecuted(new StateExecutedEventArgs() { FSMEvent = fsmEvent, StateArgs = args });
                return true;
            }


            // A state with no outgoing transitions, such as a final state, has no entry here;
            // reaching a non-final state like that is logged as a dead end.
            if (!m_States.ContainsKey(m_CurrentState))
            {
                if (m_CurrentState is FSMFinalState == false)
                    m_Log.Error(string.Format("Current state {0} is not in the FSM {1}. This means this is a Dead-End!!", m_CurrentState, this));

                return false;
            }


            FSMTransitionCollection transitions = m_States[m_CurrentState];
            FSMTransition transition;
            FSMState nextState = null;
            bool isBouncing = false;

            if (transitions != null && transitions.TryGetValue(envt, out transition))
            {
                nextState = transition.NextState;
                isBouncing = transition.IsBouncing;
            }
            else if ("abort" == envt && m_FinalState != null)
            {
                nextState = m_FinalState;
            }
            

            if (nextState == null)
            {
                if (m_LogConsumeDebugMessages)
                {
                    m_Log.DebugFormat("{0}@{1} Consuming Event: {2}. No transition registered. Event discarded.",
                    m_CurrentState.FSM.GetType(), m_CurrentState.Name, envt);
                }
                return false;
            }

            if (m_LogConsumeDebugMessages)
            {
                m_Log.Info(
                   string.Format("{0}@{1} Consumes Event: {2}. {1} --> {2} --> {3} ",
                                       m_CurrentState.FSM.GetType(), m_CurrentState.Name, envt, nextState.Name));
            }
            // This entry is written whether or not debug logging is on. The buffer is static and
            // holds the last 50 entries from all machines together.
            AddLogMessage(string.Format("{5} [{0}] {1} --> {2} --> {3}, Args:{4}", m_CurrentState.FSM.GetType(), m_CurrentState.Name, envt, nextState.Name, args, DateTime.Now.ToString("HH:mm:ss.fff")));            


            FSMState prevState = m_CurrentState;

            //Set the FSM property before calling execute on the state.
            //This makes FSM work as when passed to the state when created above.
            nextState.FSM = this;
            // The current state is moved before the action runs, so an action that calls Consume
            // again continues from the new state.
            CurrentState = nextState;           

                //The frontend user may break the app when the application
                //is terminated by other external reason.
                //In this case the FSM is reseted and the error is thrown  


            bool isFinalState = nextState.Type == FSMState.StateType.FinalState;

            if(m_LogConsumeDebugMessages)
            {
                m_Log.InfoFormat("       BEFORE executing state {0} ticks {1} millis", m_Stopwatch.ElapsedTicks, m_Stopwatch.ElapsedMilliseconds);
                m_Stopwatch.Restart();
            }

            // Calls RememberState before each action, so a later Restore can undo what the action
            // changed.
            try
            {
                if(args!= null && m_Memento != null)
                    m_Memento.RememberState(this, args.Source);

                nextState.Execute(args);
            }
            catch (System.Exception ex)
            {
                //Once Abort is called, the current frame must be the same as
                //when the FSM is active
                Consume("Abort", args);
                m_Log.ErrorFormat("Exception while executing state {0}@{1}. Reseting fsm.\n{2}", m_CurrentState.FSM.GetType(), nextState.GetType().Name, ex);
                Reset(args);
                throw;
            }

            if (m_LogConsumeDebugMessages)
            {
                m_Log.InfoFormat("       {0} executed in {1} ticks {2} millis", nextState.GetType().Name, m_Stopwatch.ElapsedTicks, m_Stopwatch.ElapsedMilliseconds);
                m_Stopwatch.Restart();
            }

            // Both branches test the state reached before the action ran; a bouncing transition
            // into a final state is not sent back.
            if (isFinalState)
            {
                //Restore the environment if someone call abort before ending the FSM.
                if (m_Memento != null)
                {
                    m_Memento.Restore();
                    m_Memento.Forget();
                }

                //if the interaction finished fine return the result
                if(m_Result != null)
                {
                    // The handler is copied to a local so that an unsubscribe during the null
                    // check cannot leave a null delegate to call.
                    EventHandler<InteractionResultEventArgs> handlers = ResultReady;
                    if (handlers != null)
                        handlers(this, new InteractionResultEventArgs { InteractionResult = m_Result });
                }

                m_Result = null;
                // FSMFinished is raised after m_Result is cleared, so the result is never
                // delivered twice. A parent machine listening here may already have been consumed
                // again by the time this returns.
                OnFinalStateExecuted(new StateExecutedEventArgs() { FSMEvent = fsmEvent, StateArgs = args });                
            }
            else if (isBouncing)
            {
                //Go back here before showing the tooltip, this avoid
                // the need to recompute the tooltip text from the transitions.
                //We now compute it from the Firing state
                CurrentState = prevState;
            }

            if (m_LogConsumeDebugMessages)
            {
                m_Log.InfoFormat("       after executing state {0} ticks {1} millis", m_Stopwatch.ElapsedTicks, m_Stopwatch.ElapsedMilliseconds);
                m_Stopwatch.Restart();
            }

            ShowToolTip();

            if (m_LogConsumeDebugMessages)
            {
                m_Log.InfoFormat("       ShowTooltip: {0} ticks {1} millis", m_Stopwatch.ElapsedTicks, m_Stopwatch.ElapsedMilliseconds);
                m_Stopwatch.Restart();
            }

            OnStateExecuted(new StateExecutedEventArgs() { FSMEvent = fsmEvent, StateArgs = args });

            //if the interaction finished fine return the result
            if (m_Result != null)
            {
                EventHandler<InteractionResultEventArgs> handlers = ResultReady;
                if (handlers != null)
                    handlers(this, new InteractionResultEventArgs { InteractionResult = m_Result });
            }
            m_Result = null;

            if (m_LogConsumeDebugMessages)
            {
                m_Log.InfoFormat("       OnStateExecuted: {0} ticks {1} millis", m_Stopwatch.ElapsedTicks, m_Stopwatch.ElapsedMilliseconds);                
            }

            return true;
        }

        /// <summary>
        /// Consumes the specified FSM event with the arguments of the event consumed last, as a
        /// state does when it moves the machine on by itself.
        /// </summary>
        /// <param name="fsmEvent">The FSM event.</param>
        /// <returns>Returns true when the supplied signal has been interpreted; otherwise false.</returns>
        public bool Consume(string fsmEvent)
        {
            return Consume(fsmEvent, CurrentArgs);
        }

        /// <summary>
        /// Activates the sub FSM.
        /// </summary>
        /// <param name="subFsm">The SUB FSM.</param>
        public void ActivateSubFSM(FiniteStateMachine subFsm)
        {
            if (subFsm == null)
                throw new ArgumentNullException("subFsm");

            m_Log.DebugFormat("(sub)FSM activated: {0}", subFsm.GetType());
            // The parent listens for the child's finish; the handler is removed again on abort or
            // on deactivation so that it does not fire twice.
            subFsm.FSMFinished += SubFSMFinished;

            //hide the parent tip
            m_ToolTip.Hide();

            // The manager's current machine decides IsActive, so after this call the child is
            // active and the parent is not.
            Manager.AddFSM(subFsm);
        }

        /// <summary>Occurs when the FSM has finished.</summary>
        /// <param name="sender">The sub fsm</param>
        /// <param name="e">The event args.</param>
        protected virtual void SubFSMFinished(object sender, StateExecutedEventArgs e)
        {
            if (sender == null)
                throw new ArgumentNullException("sender");

            FiniteStateMachine subFsm = (FiniteStateMachine)sender;


            // The event text is compared as it was given to Consume, so only the lower-case
            // "abort" from Abort() matches here; a child aborted with "Abort" is handled as a
            // normal finish.
            if (e.FSMEvent == "abort")
            {
                //if the sub fsm has aborted make sure the parent fsm is notified to return
                subFsm.FSMFinished -= SubFSMFinished;

                //Let the state decide to Abort or Continue after the Subfsm aborted
                return;
            }

            // Deactivation already sends ContinueAfterSubFSM to the machine that is current
            // afterwards; the extra Consume below makes the parent receive the event a second time
            // unless it is not the current one.
            DeactivateSubFSM(subFsm);

            // then ask the current fsm to continue instead
            Consume("ContinueAfterSubFSM", subFsm.CurrentArgs);         
        }

        /// <summary>
        /// The sub FSM has some results to be sent to the parent.
        /// </summary>
        /// <param name="subFsm">The SUB FSM.</param>
        public void DeactivateSubFSM(FiniteStateMachine subFsm)
        {
            if (subFsm == null)
                throw new ArgumentNullException("subFsm");

            m_Log.DebugFormat("(sub)FSM deactivated: {0}", subFsm.GetType());
            subFsm.FSMFinished -= SubFSMFinished;
            Manager.RemoveFSM(subFsm);

            //  first notify the sub fsm that it's ok to move on.
            subFsm.Consume("ContinueAfterSubFSM", subFsm.CurrentArgs);

            FiniteStateMachine us = Manager.Current;
            if (us != null)
                us.Consume("ContinueAfterSubFSM", subFsm.CurrentArgs);
        }

        /// <summary>
        /// When a user presses ESC, we call this method to abort the FSM.
        /// This is because the FSM has multiple states, and we want all of them to go to the final state.
        /// </summary>
        protected internal bool Abort()
        {
            bool abortCalled = false;
            m_ToolTip.Hide();

            // A machine that is already final, or was never started, gets no abort event, but
            // OnAbort and the memento restore still run.
            if (m_CurrentState != null && m_CurrentState.Type != FSMState.StateType.FinalState)
                abortCalled = Consume("abort", m_CurrentArgs);

            OnAbort();

            // Restore is called without Forget, unlike in Reset and in the final-state path, so
            // the remembered environment stays available.
            if(m_Memento != null)
                m_Memento.Restore(); 

            return abortCalled;
        }


        /// <summary>Provides help beside the cursor.</summary>
        private void ShowToolTip()
        {
            if (m_CurrentState == null)
                return;

            if (m_States.ContainsKey(m_CurrentState))
            {
                FSMTransitionCollection temp = m_States[m_CurrentState];
                var temp1 = new StringBuilder();
                foreach (var helpText in temp)
                {
                    // Transitions with no help text add nothing, so a state with only such
                    // transitions leaves the previous tooltip on screen.
                    if (!string.IsNullOrEmpty(helpText.HelpText)) //the two other transition types (restart and selfTransition) do not add a string.
                    {
                        // The help lines are joined as "first\nor second\nor third", one line per
                        // transition in collection order.
                        if (temp1.ToString() == string.Empty)
                            temp1.Append(helpText.HelpText);
                        else
                            temp1.Append(string.Format("{0}or {1}", Environment.NewLine, helpText.HelpText));
                    }
                }
                string text = temp1.ToString();

                if (!string.IsNullOrEmpty(text))
                {
                    m_Log.DebugFormat("HelpText: {0}", text);
                    ShowToolTip(text);
                }
            }
        }

        /// <summary>
        /// Sets the initial state (the state to start from).
        /// </summary>
        /// <param name="initialState">The start state.</param>
        public void SetInitialState(FSMState initialState)
        {
            if (initialState == null)
                throw new ArgumentNullException("initialState");

            if (!initialState.IsInitial)
                throw new ArgumentException("Trying to set a starting state that is not allowed to be a starting state");

            // The state must already have a transition registered from it, so Register has to be
            // called before this method.
            if (m_States.ContainsKey(initialState) == false)
                throw new ArgumentException("Trying to set a starting state that is not registered in the state machine");


            m_InitialState = initialState;
            m_Log.Debug(string.Format("{0} SetInitialState ", GetType()));
            // Setting the initial state also starts the machine, which runs the initial action
            // right away.
            Reset();
        }

        /// <summary>
        /// Sets the fsm to start from the start state and end from the given end state.
        /// The initial state must be of type <see cref="FSMStartState"/> .
        /// The final state must be of the type <see cref="FSMFinalState"/> .
        /// If the state machine is lacking these states the FSM will not function correctly and lead to errors
        /// </summary>
        /// <param name="initialState">The initial <see cref="FSMState"/> .</param>
        /// <param name="finalState">The end state.</param>
        public void SetInitialAndFinalStates(FSMStartState initialState, FSMFinalState finalState)
        {
            if (initialState == null) throw new ArgumentNullException("initialState");
            if (finalState == null) throw new ArgumentNullException("finalState");


            // The final state is stored before SetInitialState, which can throw; if it does, the
            // final state stays set with no initial state.
            finalState.FSM = this;
            m_FinalState = finalState;
            SetInitialState(initialState);
        }

        /// <summary>
        /// Gets the name of the state machine.
        /// </summary>
        /// <returns>The last namespace part and type name of the FSM.</returns>
        [Category("FSM")]
        [ReadOnly(true)]
        public virtual string Name
        {
            get
            {
                Type type = GetType();

                string ns = type.Namespace;
                // For a type in namespace "A.B.Tools" named "Move" this gives "Tools.Move"; if
                // there is no namespace it gives just the type name.
                if (ns != null) //The Namespace property returns the namespace of a type or null for generic parameters.
                    ns = ns.Substring(ns.LastIndexOf('.') + 1) + ".";

                return ns + type.Name;
            }
        }

        /// <summary>Gets or sets the current state.</summary>
        /// <returns>The state the FSM is currently in.</returns>
        [Category("FSM")]
        [Description("The state that the Finite State Machine is currently in")]
        public FSMState CurrentState
        {
            get { return m_CurrentState; }
            set
            {
                // Every assignment moves the old value into PrevState, including the temporary
                // move and the move back on a bouncing transition.
                m_PrevState = m_CurrentState;
                m_CurrentState = value;
            }
        }

        /// <summary>
        /// Gets the previous state.
        /// </summary>
        /// <returns>The state the FSM was in before the current one.</returns>
        [Category("FSM")]
        [ReadOnly(true)]
        [Description("The previous state that the Finite State Machine was in")]
        public FSMState PrevState
        {
            get { return m_PrevState; }
        }

        /// <summary>Gets the initial state.</summary>
        /// <returns>The initial state enables easy recognition of where to go when calling FSM.Reset()</returns>
        [ReadOnly(true)]
        [Description("The start state of the Finite State Machine")]
        public FSMState InitialState
        {
            get { return m_InitialState; }
        }

        /// <summary>
        /// Gets the states.
        /// </summary>
        /// <returns>An enumerable that references the FSM states.</returns>
        public ICollection<FSMState> States
        {
            get { return m_States.Keys; }
        }

        /// <summary>
        /// Gets the property.
        /// </summary>
        /// <param name="propName">Name of the property.</param>
        /// <returns></returns>
        public object GetProperty(string propName)
        {
            if (Properties.ContainsKey(propName))
                return Properties[propName];

            return null;
        }

        /// <summary>
        /// Gets the property as an int.
        /// </summary>
        /// <param name="propName">Name of the property.</param>
        /// <returns></returns>
        public int GetPropertyAsInt(string propName)
        {
            object args = GetProperty(propName);

            // int.MinValue stands for a missing property, so a property whose stored value is
            // int.MinValue looks the same as one that is absent.
            if (args == null)
                return int.MinValue;

            // Try to return the value as an int
            try
            {
                // Only a boxed int unboxes here; a boxed long or short also fails the cast and
                // then returns int.MinValue, because it is not a string.
                return (int)args;
            }
            catch (InvalidCastException)
            {
                // Return the key as int
                var key = args as string;
                if (key == null)
                    return int.MinValue;

                // A string value that is not a number throws FormatException to the caller.
                return int.Parse(key);
            }
        }

        /// <summary>
        /// Sets the property.
        /// </summary>
        /// <param name="propName">Name of the property.</param>
        /// <param name="propValue">The property value.</param>
        public void SetProperty(string propName, object propValue)
        {
            if (propName == null)
                return; // Invalid property name

            // A null value removes the key, and OnPropertyChanged is called with null even if the
            // key was not there.
            if (propValue == null)
                Properties.Remove(propName);
            else
            {
                object value = Properties.ContainsKey(propName) ? Properties[propName] : null;
                // This is reference equality on object, so two separately boxed equal values count
                // as a change and raise the notification.
                if (value == propValue)
                   return; // Value unchanged, do nothing
                    
                Properties[propName] = propValue;
            }

            OnPropertyChanged(propName, propValue);
        }

        /// <summary>
        /// Enables or disables the tooltip drawing of helptext messages beside the cursor.
        /// </summary>
        /// <param name="enable">if set to <c>true</c> [enable].</param>
        public void EnableToolTip(bool enable)
        {
            // Passing true does not show anything; the tooltip only appears through ShowToolTip.
            if (enable == false)
                m_ToolTip.Hide();
        }

        /// <summary>
        /// Shows the helptext message beside the cursor.
        /// </summary>
        /// <param name="msg">The MSG.</param>
        public void ShowToolTip(string msg)
        {

            if(string.IsNullOrWhiteSpace(msg))
            {
                m_ToolTip.Hide();
                return;
            }

            m_ToolTip.Show(msg);
        }

        /// <summary>Occurs when fsm properties changes.</summary>
        /// <param name="propName">The name.</param>
        /// <param name="propValue">The new value.</param>
        public virtual void OnPropertyChanged(string propName, object propValue)
        {
        }

        /// <summary>
        /// Can determine whether a state machine should go in idle mode.
        /// </summary>
        /// <returns>true if it is ok to go in idle mode; else false.</returns>
        public virtual bool CanGoOnStandBy()
        {
            return true;
        }

        /// <summary>
        /// Called when the state machine go in stand by mode.
        /// </summary>
        protected virtual void OnStandBy()
        {
        }

        /// <summary>Called when the state machine is aborted.</summary>
        protected virtual void OnAbort()
        {
        }

        /// <summary>
        /// Releases what the machine registered while it ran; called when its interaction ends.
        /// The base machine registers nothing.
        /// </summary>
        public virtual void Dispose()
        {
        }

        /// <summary>
        /// Occurs when the final state is executed and the state machine no longer is running.
        /// </summary>
        private void OnFinalStateExecuted(StateExecutedEventArgs e)
        {
            EventHandler<StateExecutedEventArgs> handler = FSMFinished;
            if (handler != null)
                handler(this, e);
        }

        /// <summary>Occurs when the state is executed.</summary>
        private void OnStateExecuted(StateExecutedEventArgs e)
        {
            EventHandler<StateExecutedEventArgs> handler = StateExecuted;
            if (handler != null)
                handler(this, e);
        }

        public event EventHandler<InteractionResultEventArgs> ResultReady;

        public event EventHandler<StateExecutedEventArgs> FSMFinished;

        internal event EventHandler<StateExecutedEventArgs> StateExecuted;

        public void OnResultReady(InteractionResult interactionResult)
        {
            if (interactionResult == null)
                throw new ArgumentNullException("interactionResult");

            m_Result = interactionResult;
        }

        #region private helpers

        /// <summary>
        /// Gets the properties.
        /// </summary>
        /// <value>The properties.</value>
        private Dictionary<string, object> Properties
        {
            get { return m_Properties ?? (m_Properties = new Dictionary<string, object>()); }
        }

        #region Save and load of the State graph.

        /// <summary>
        /// Writes to file the DOT description of the FSM. This can be read by the GraphViz dot command.
        /// </summary>
        /// <param name="fileName">The full name of the output file.</param>
        public void WriteToGv(string fileName)
        {

            var regConnections = new StringBuilder();

            var states = new StringBuilder();
            var help = new StringBuilder();

            var names = new Dictionary<FSMState, string>();
            int ndx = 0;

            //Ensures that we get all states even if there will be a state that we 
            //don't have any out transition.
            foreach (var state in States)
            {
                // Every state with an outgoing transition gets a node name, and so does every
                // target of a transition, so final states with no exits are listed too.
                names[state] = "state" + ndx++;
                var ts = m_States[state];
                foreach (var transition in ts)
                {
                    if (!names.ContainsKey(transition.NextState))
                        names[transition.NextState] = "state" + ndx++;
                }
            }

            //then let's save in the name by as state
            foreach (var state in names.Keys)
            {
                string stateShape;
                switch (state.Type)
                {
                    case FSMState.StateType.StartState:
                        stateShape = ",shape=box";
                        break;
                    case FSMState.StateType.FinalState:
                        stateShape = ",shape=doublecircle";
                        break;
                    default:
                        stateShape = "";
                        break;
                }
                states.AppendLine(string.Format("   {0} [label=\"{1}\"{2}];", names[state], state.Name, stateShape));
            }

            int tndx = 0;
            foreach (var state in States)
            {
                foreach (var transition in m_States[state])
                {
                    if (!names.ContainsKey(state))
                        regConnections.AppendLine(string.Format("// ERROR: signal '{0}' not registered in state '{1}'", transition.SignalName, state));
                    else
                    {
                        var transName = "T" + tndx++;
                        // Transitions are named T0, T1 and so on in write order; the help block
                        // refers to these names and LoadFromGv matches them through the name
                        // attribute.
                        regConnections.AppendLine(string.Format("   {0} -> {1} [name=\"{4}\",label=\"{2}\"{3}];", names[state], names[transition.NextState], transition.SignalName, transition.IsBouncing ? ",color=red" : "", transName));
                        if (!string.IsNullOrEmpty(transition.HelpText))
                            help.AppendLine(string.Format("{0}.HelpText=\"{1}\"", transName, transition.HelpText));
                    }
                }
                regConnections.AppendLine();
            }

            var builder = new StringBuilder();

            builder.Append(string.Format("digraph {0}", GetType().Name));
            builder.AppendLine(" {");

            // Help texts go in a block comment so the dot tool ignores them, while LoadFromGv
            // reads the name=value lines inside it.
            builder.AppendLine("/*");
            builder.AppendLine("# help texts");
            builder.Append(help);
            builder.AppendLine("*/");
            builder.AppendLine();

            // first write out a list of all states
            builder.AppendLine("     // List of states");
            builder.Append(states);
            builder.AppendLine();

            // And write out all the transitions
            builder.AppendLine("     // List of transitions");
            builder.Append(regConnections);

            // build the end of the graph
            builder.AppendLine("}");

            using (var sw = new StreamWriter(fileName))
            {
                sw.Write(builder.ToString());
                sw.Close();
            }
        }

        /// <summary>
        /// Reads the contents from the specified gv-file. It assumes the state state types have and 'empty' constructors
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        public void LoadFromGv(string fileName)
        {
            m_Log.DebugFormat("FSM {0} loading file {1}", GetType(), fileName);

            int currentLine = -1;

            try
            {
                // The old graph is cleared before the file is checked, so a null name or a read
                // error leaves the machine with no transitions.
                m_States.Clear();
                if (fileName == null)
                {
                    // ReSharper disable NotResolvedInText
                    m_Log.Error(string.Format("Invalid value for gvFile (null), the FSM is now EMPTY!"));
                    return;
                    // ReSharper restore NotResolvedInText
                }

                using (var sr = new StreamReader(fileName))
                {
                    bool inComment = false;

                    // Splitting only on "\n" leaves a trailing "\r" on lines from CRLF files; the
                    // parse below relies on Trim and Replace to cope with it.
                    string[] lines = sr.ReadToEnd().Split(new[] { "\n" }, StringSplitOptions.RemoveEmptyEntries);

                    var labels = new Dictionary<string, FSMState>();
                    var helpTexts = new Dictionary<string, string>();

                    FSMState startState = null;
                    FSMFinalState endState = null;

                    for (currentLine = 0; currentLine < lines.Length; currentLine++)
                    {
                        string line = lines[currentLine];
                        string lineWithComments = line;

                        // first, check for non-standard comments --> states have to be in comments
                        if (line.Contains("/*"))
                        {
                            inComment = true;
                            lineWithComments = line.Substring(line.IndexOf("/*") + 2).Trim();
                            line = line.Substring(0, line.IndexOf("/*")).Trim();
                        }

                        if (inComment)
                        {
                            // handle standard comment end
                            if (line.Contains("*/"))
                            {
                                inComment = false;
                                lineWithComments = line.Substring(0, line.IndexOf("*/")).Trim();
                                line = line.Substring(line.IndexOf("*/") + 2).Trim();                                
                            }

                            // mask single line comments
                            if (lineWithComments.Contains("//"))
                                lineWithComments = lineWithComments.Substring(0, lineWithComments.IndexOf("//")).Trim();

                            if (lineWithComments.Length > 0 && lineWithComments.Contains("="))
                            {
                                // A value that contains '=' is cut at the first one, and an entry
                                // with nothing after '=' throws IndexOutOfRangeException.
                                var nv = lineWithComments.Split(new[]{"="}, StringSplitOptions.RemoveEmptyEntries);
                                string name = nv[0];
                                string value = nv[1];
                                if (name.Contains("HelpText"))
                                {
                                    string[] nameParts = name.Split(new[] { "." }, StringSplitOptions.RemoveEmptyEntries);
                                    string stateNumber = nameParts[0];

                                    // The key is the transition name before the first dot; for
                                    // "T3.HelpText" it is "T3".
                                    helpTexts[stateNumber] = value.Replace('"',' ').Replace('\\',' ').Replace(']',' ').Replace(';', ' ').Trim();
                                }
                            }
                            
                            // still in comment?
                            if (inComment || line.Length == 0)
                                continue;
                        }
                        
                        if (line.Contains("label="))
                        {
                            // check single line comments
                            if (line.Contains("//"))
                            {
                                // this is a comment??
                                line = line.Substring(0, line.IndexOf("//")).Trim();
                            }

                            // check if this is now a comment-line
                            if (line.Length == 0)
                                continue;
                            
                            string[] states = line.Split(new[] { " ", "\t" },
                                                          StringSplitOptions.RemoveEmptyEntries);

                            // A line with label= and no "->" declares a node; it is expected to
                            // look like: state0 [label="Name",shape=box];
                            if (!line.Contains("->"))
                            {
                                //create a new state
                                string keyName = states[0];

                                states = states[1].Split(new[] { "," },
                                                          StringSplitOptions.RemoveEmptyEntries);

                                foreach (string settings in states)
                                {
                                    string[] strFirstState = settings.Split(new[] { "=" },
                                                                          StringSplitOptions.RemoveEmptyEntries);
                                    if (!strFirstState[0].Contains("label")) continue;

                                    //this is a real state!
                                    string classname = strFirstState[1].Replace('"', ' ').Replace('\\', ' ').Replace(']', ' ').Replace(';', ' ').Trim();

                                    //FSM class name is hard-coded in the GV and may be different than what we expect based on implementation.
                                    //let's adapt the name if it's meant to be a FSM
                                    string baseNs = GetType().FullName;
                                    // If this machine's type is named FSM, its namespace is used
                                    // as the prefix, so a label "Idle" in "X.Tools.FSM" resolves
                                    // to "X.Tools.Idle".
                                    if (baseNs.EndsWith(".FSM"))
                                        baseNs = baseNs.Substring(0, baseNs.LastIndexOf(".FSM"));

                                    classname = baseNs + "." + classname;

                                    // The cache is checked by class name but filled by node key,
                                    // so the same class appearing under two node names still
                                    // creates two instances.
                                    if (!labels.ContainsKey(classname))
                                    {
                                        string fullname = GetType().Assembly.FullName;
                                        fullname = fullname.Split(new[]{","}, StringSplitOptions.RemoveEmptyEntries)[0];
                                        string typeName = string.Format("{0}, {1}", classname, fullname);

                                        // The state class must be in the same assembly as this
                                        // machine and have a public parameterless constructor;
                                        // otherwise Type.GetType or CreateInstance throws.
                                        var state = (FSMState)Activator.CreateInstance(Type.GetType(typeName, true));
                                        labels[keyName] = state;

                                        // A boxed node marks the start; a double circle counts as
                                        // the end only if the state's name contains "exit".
                                        if (line.Contains("shape=box"))
                                            startState = state;
                                        else if (line.Contains("shape=doublecircle") && state.Name.IndexOf("exit", StringComparison.OrdinalIgnoreCase) >= 0)
                                            endState = state as FSMFinalState;
                                    }
                                }
                            }
                            else
                            {
                                FSMState fromState;
                                // The edge line is split on whitespace into: from, "->", to, and
                                // an attribute list; spaces inside the attribute list break the
                                // split.
                                if (labels.ContainsKey(states[0]))
                                     fromState = labels[states[0]];
                                else
                                    throw new ArgumentException(string.Format("Line {1}: State with name '{0}' does not exist. Did you forget to declare it?", states[0], currentLine+1));

                                FSMState toState;
                                if (labels.ContainsKey(states[2]))
                                    toState = labels[states[2]];
                                else
                                    throw new ArgumentException(string.Format("Line {1}: State with name '{0}' does not exist. Did you forget to declare it?", states[2], currentLine + 1));

                                states = states[3].Split(new[] { "," },
                                                         StringSplitOptions.RemoveEmptyEntries);


                                bool isBouncing = false;
                                string value = "";
                                string name = "";
                                foreach (string setting in states)
                                {
                                    string[] settingsSplit = setting.Split(new[] { "=" }, StringSplitOptions.RemoveEmptyEntries);
                                    string paramName = settingsSplit[0].Replace('"', ' ').Replace('[', ' ').Replace(']', ' ').Replace(';', ' ').Trim();
                                    string paramValue = settingsSplit[1].Replace('"', ' ').Replace('[', ' ').Replace(']', ' ').Replace(';', ' ').Trim();

                                    // The name attribute points to a help entry read earlier from
                                    // the comment block, so help comments have to come before the
                                    // edges in the file.
                                    if (paramName.Contains("name") && helpTexts.ContainsKey(paramValue))
                                        name = helpTexts[paramValue];

                                    if (paramName.Contains("label"))
                                        value = paramValue;

                                    if (paramName.Contains("color") && paramValue.Contains("red"))
                                        isBouncing = true;
                                }

                                if (name.Length == 0)
                                    Register(fromState, new FSMTransition(value, toState, isBouncing));
                                else
                                    Register(fromState, new FSMTransition(value, toState, isBouncing, name));
                            }
                        }
                    }

                    // Without a found start state the machine is loaded but not started, and
                    // Consume returns false until an initial state is set.
                    if (startState is FSMStartState && endState != null)
                        SetInitialAndFinalStates((FSMStartState)startState, endState);
                    else if (startState != null)
                        SetInitialState(startState);
                }
            }
            catch (System.Exception ex)
            {
                // currentLine stays -1 if the file could not be opened; otherwise it is the
                // zero-based index of the line that failed.
                if (currentLine == -1)
                    m_Log.Error(string.Format("FSM description file '{0}' could not be read. {1}", fileName, ex.Message));
                else
                    m_Log.Error(string.Format("FSM description file '{0}' parse error when reading line: {1}. {2}", fileName, currentLine, ex.Message));

                throw;
            }
        }

        #endregion Save and load of the State graph.

        #endregion private helpers

        #region logbuffer related code for FSM state data

        /// <summary>
        /// Static, so the log is shared by all machine instances; SafeEnqueue and SafeGetList are
        /// used so it can be filled and read from different threads.
        /// </summary>
        private static readonly CircularBuffer<string> m_LogBuffer = new CircularBuffer<string>(50);

        /// <summary>The event args on a executed state</summary>
        public class StateExecutedEventArgs : EventArgs
        {
            /// <summary>
            /// Gets or sets the FSM event.
            /// </summary>
            /// <value>The FSM event.</value>
            public string FSMEvent { get; set; }

            /// <summary>
            /// Gets or sets the state args.
            /// </summary>
            /// <value>The state args.</value>
            public FSMStateArgs StateArgs { get; set; }
        }

        /// <summary>
        /// All machines share the application's single manager, which decides which machine is
        /// current.
        /// </summary>
        private static FsmManager Manager
        {
            get { return ApplicationBase.Instance.FsmManager; }
        }

        private static void AddLogMessage(string msg)
        {
            m_LogBuffer.SafeEnqueue(msg);
        }

        public bool HasLogMessages
        {
            get { return !m_LogBuffer.IsEmpty; }
        }

        /// <summary>
        /// Holds the lower-cased event last passed to Consume, including events that turn out to
        /// have no transition.
        /// </summary>
        public string CurrentEvent { get; set; }


        public List<string> GetLogMessages()
        {
            return m_LogBuffer.SafeGetList();
        }

        #endregion logbuffer related code for FSM state data
    }
}
