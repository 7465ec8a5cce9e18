using System;
using Cyvovo.Core.Interaction;
using Cyvovo.Core.Model;

namespace Cyvovo.Novapoint.Core.Modeler.TopologyNetwork
{
    /// <summary>
    /// Removes one object of the road network from its model: a feature, a net element (a ref link loses the
    /// features located on it first) or a ref link part. The model's content before the removal is kept as an undo
    /// step, which <see cref="Undo"/> puts back.
    /// </summary>
    public class RemoveNetworkObjectCommand : ICommand
    {
        private readonly QuadriBaseObjectItem m_Item;
        private bool m_IsExecuted;

        public RemoveNetworkObjectCommand(QuadriFeatureItem feature)
            : this((QuadriBaseObjectItem)feature)
        {
        }

        public RemoveNetworkObjectCommand(QuadriNetElementItem netElement)
            : this((QuadriBaseObjectItem)netElement)
        {
        }

        public RemoveNetworkObjectCommand(QuadriRefLinkPart refLinkPart)
            : this((QuadriBaseObjectItem)refLinkPart)
        {
        }

        private RemoveNetworkObjectCommand(QuadriBaseObjectItem item)
        {
            if (null == item)
            {
                throw new ArgumentNullException("item");
            }
            m_Item = item;
        }

        /// <summary>
        /// Removes the object. A command runs at most once.
        /// </summary>
        public void Execute()
        {
            if (m_IsExecuted)
                throw new InvalidOperationException("Execute can not be run twice");

            QuadriModel model = m_Item.Model;
            bool undoActive = model.IsUndoActive();
            model.ActivateUndo(true);
            model.UndoBeginRecordChanges(GetType().Name);
            try
            {
                ((IDeletableObject)m_Item).Delete();
            }
            catch
            {
                // The step of a removal that failed is taken off again.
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
        /// Puts the model back as it was before the removal.
        /// </summary>
        public void Undo()
        {
            if (m_IsExecuted)
            {
                m_Item.Model.Undo();
                m_IsExecuted = false;
            }
        }
    }
}
