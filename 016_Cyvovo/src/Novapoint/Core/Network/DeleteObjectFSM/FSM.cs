/*
 * State machine that deletes one network object, with its graph built in code. The start state
 * either finds an item and goes straight to deletion, or hands over to the object-selection state
 * to wait for a pick; deletion then leads to the exit state. The chosen item passes between states
 * through SelectItem, which clearEditing resets together with the queued commands.
 */
using Cyvovo.Core.Application;
using Cyvovo.Core.FSM;
using Cyvovo.Core.Model;
using Cyvovo.Core.Selection;

namespace Cyvovo.Novapoint.Core.Network.DeleteObjectFSM
{
    public class FSM : Cyvovo.Novapoint.Core.Network.OsgEditingBaseFSM.FSM
    {
        #region Data
        /// <summary>
        /// Set by the start and object-selection states, read by the deletion state; null means
        /// nothing has been chosen yet.
        /// </summary>
        private Cyvovo.Core.Model.IObjectItem m_SelectItem;
        #endregion

        #region Construction & Destruction
        public FSM(Cyvovo.Core.Model.IModel model, Cyvovo.Core.Model.IObjectItem editItem, System.ValueType modifyDate)
            : base(model, editItem, modifyDate)
        {
            // If init throws, ok stays false, and the finally disposes the half-built machine
            // before the exception leaves the constructor.
            bool ok = false;
            try
            {
                m_SelectItem = null;
                init();
                ok = true;
            }
            finally
            {
                if (!ok)
                {
                    base.Dispose(true);
                }
            }
        }
        #endregion

        #region Methods

        public override void clearEditing()
        {
            clearCommands();
            m_SelectItem = null;
        }

        public Cyvovo.Core.Model.IObjectItem SelectItem
        {
            get { return m_SelectItem; }
            set { m_SelectItem = value; }
        }

        protected void init()
        {
            ensureCanActive();

            StartState startState = new StartState();
            ObjectSelectionState objectSelectionState = new ObjectSelectionState();
            DeleteObjectState deleteObjectState = new DeleteObjectState();
            ExitState exitState = new ExitState();

            // Mouse1Released loops the selection state onto itself so that each such event re-runs
            // its pick; FoundObject from either state leads to deletion.
            Register(startState, new FSMTransition("FoundObject", deleteObjectState));
            Register(startState, new FSMTransition("MissingObject", objectSelectionState));

            Register(objectSelectionState, new FSMTransition("Mouse1Released", objectSelectionState));
            Register(objectSelectionState, new FSMTransition("FoundObject", deleteObjectState));

            Register(deleteObjectState, new FSMTransition("continue", exitState));
            EnableToolTip(true);
            SetInitialAndFinalStates(startState, exitState);
        }
        #endregion
    }
}
