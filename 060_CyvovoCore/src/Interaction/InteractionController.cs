#region Using(s)
using System;
using System.Windows.Forms;
#endregion
namespace Cyvovo.Core.Interaction
{
    /// <summary>
    /// Base class for interaction controllers.
    /// </summary>
    public abstract class InteractionController
    {
        #region public abstract
        /// <summary>
        /// Creates the interaction result.
        /// </summary>
        public abstract InteractionResult CreateInteractionResult();
        #endregion
        #region Construction / Finalization
        /// <summary>
        /// Initializes a new instance of the <see cref="InteractionController"/> class.
        /// </summary>
        /// <param name="interactionResultDelegate">Interaction result delegate.</param>
        protected InteractionController(InteractionResultDelegate interactionResultDelegate)
            : this(interactionResultDelegate, null)
        {
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="InteractionController"/> class.
        /// </summary>
        /// <param name="interactionFinishedDelegate">Interaction finished delegate.</param>
        protected InteractionController(InteractionFinishedDelegate interactionFinishedDelegate)
            : this(null, interactionFinishedDelegate)
        {
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="InteractionController"/> class.
        /// </summary>
        /// <param name="interactionResultDelegate">Interaction result delegate.</param>
        /// <param name="interactionFinishedDelegate">Interaction finished delegate.</param>
        protected InteractionController(InteractionResultDelegate interactionResultDelegate, InteractionFinishedDelegate interactionFinishedDelegate)
        {
            // Either delegate may be null; each single-delegate constructor passes null for the
            // other.
            m_ResultDelegate = interactionResultDelegate;
            m_FinishedDelegate = interactionFinishedDelegate;
        }
        #endregion
        #region public virtual
        /// <summary>
        /// Sends the result.
        /// </summary>
        /// <param name="interactionResult">The interaction result.</param>
        public virtual void SendResult(InteractionResult interactionResult)
        {
            // The caller supplies the result; this method does not call CreateInteractionResult.
            if (m_ResultDelegate != null)
                m_ResultDelegate(interactionResult);
        }
        /// <summary>
        /// Finishes this interaction.
        /// </summary>
        public virtual void Finish()
        {
            // With no finished callback, Finish has no effect. The callback receives this
            // controller, not a result.
            if (m_FinishedDelegate != null)
                m_FinishedDelegate(this);
        }
        #endregion
        #region public 
        public event EventHandler CommitRequested;
        public void RequestCommit()
        {
            // With no subscribers, a commit request is ignored.
            if (CommitRequested != null)
                CommitRequested(this, EventArgs.Empty);
        }
        /// <summary>
        /// Sets the <see cref="InteractionFinishedDelegate" />.
        /// </summary>
        /// <value>The finished delegate.</value>
        public InteractionFinishedDelegate FinishedDelegate { set { m_FinishedDelegate = value; } }
        /// <summary>
        /// The text that tells the user what the interaction does (the tool that starts it sets its own).
        /// </summary>
        public string ModusText { get; set; }
        #endregion
        #region Private Members
        /// <summary>
        /// Fixed for the controller's lifetime. If it is null, every result passed to SendResult is
        /// dropped.
        /// </summary>
        private readonly InteractionResultDelegate m_ResultDelegate;
        /// <summary>
        /// Not readonly because the FinishedDelegate setter can replace it after construction.
        /// Setting it to null makes Finish do nothing.
        /// </summary>
        private InteractionFinishedDelegate m_FinishedDelegate;
        #endregion
    }
}
