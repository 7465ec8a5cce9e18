using System;
using Cyvovo.Core.Interaction;

namespace Cyvovo.Novapoint.Core.Modeler.TopologyNetwork
{
    /// <summary>
    /// Base of the commands that edit the road network of one model: the model's content before the edit is kept as
    /// one undo step, which <see cref="Undo"/> puts back; an edit that fails is taken back at once.
    /// </summary>
    public abstract class TopologyNetworkCommand : ICommand
    {
        private readonly QuadriModel m_Model;
        private bool m_IsExecuted;

        protected TopologyNetworkCommand(QuadriModel model)
        {
            if (null == model)
            {
                throw new ArgumentNullException("model");
            }
            m_Model = model;
        }

        /// <summary>
        /// A command whose model is known only when it runs (from what an earlier command of its step made).
        /// </summary>
        protected TopologyNetworkCommand()
        {
        }

        /// <summary>
        /// The model the command edits.
        /// </summary>
        protected virtual QuadriModel Model
        {
            get { return m_Model; }
        }

        /// <summary>
        /// Makes the edit on the project's database.
        /// </summary>
        protected abstract void Apply(nvdb.ProjectData project);

        /// <summary>
        /// Makes the edit. A command runs at most once.
        /// </summary>
        public void Execute()
        {
            if (m_IsExecuted)
                throw new InvalidOperationException("Execute can not be run twice");

            QuadriModel model = Model;
            bool undoActive = model.IsUndoActive();
            model.ActivateUndo(true);
            model.UndoBeginRecordChanges(GetType().Name);
            try
            {
                Apply(((QuadriProjectBase)model.Project).NativeData);
            }
            catch
            {
                model.Undo();
                throw;
            }
            finally
            {
                model.UndoEndRecordChanges();
                model.ActivateUndo(undoActive);
            }
            m_IsExecuted = true;
        }

        /// <summary>
        /// Puts the model back as it was before the edit.
        /// </summary>
        public void Undo()
        {
            if (m_IsExecuted)
            {
                Model.Undo();
                m_IsExecuted = false;
            }
        }

        /// <summary>
        /// The length in plan of the points' line.
        /// </summary>
        protected static double PlanLength(double[][] points)
        {
            double length = 0.0;
            for (int i = 1; i < points.Length; i++)
            {
                double dx = points[i][0] - points[i - 1][0], dy = points[i][1] - points[i - 1][1];
                length += Math.Sqrt(dx * dx + dy * dy);
            }
            return length;
        }
    }
}
