/*
 * Decides whether a segment editor control may edit, and wraps allowed edits in the model's undo
 * recording. TransactionManager maps the exact runtime type of each known control to a Transaction
 * whose checks follow which network tool is active. Controls with no entry are always allowed,
 * while a null model always refuses. BeginEdit starts an undo record only when allowed, and
 * EndEdit closes it.
 */
using Cyvovo.Beldalio.Core.UI.SegmentEditor;
namespace Cyvovo.Novapoint.Core.UI.SegmentEditor
{
    using Cyvovo.Novapoint.Core.UI.SegmentEditor;
    using Cyvovo.Novapoint.Core.UI.SegmentEditor.FeatureEditor;
    using Cyvovo.Novapoint.Core.UI.SegmentEditor.Tool;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// The base rules allow every kind of edit and do nothing when an edit ends.
    /// </summary>
    public class Transaction
    {
        // Methods
        public virtual bool BeginEdit(object editor)
        {
            return true;
        }

        public virtual void EndEdit(object editor)
        {
        }

        public virtual bool BeginEditFeature(object editor)
        {
            return true;
        }

        public virtual bool BeginEditLink(object editor)
        {
            return true;
        }
    }
    /// <summary>
    /// Each permission mirrors one tool flag: the undoable tool for general edits, the object tool
    /// for features and the network edit tool for links.
    /// </summary>
    public class LinkSequenceCtrlTransaction : Transaction
    {
        // Methods
        public override bool BeginEdit(object editor)
        {
            return (NetworkToolIntegrator.Ins.IsUndoableToolActivated);
        }

        public override void EndEdit(object editor)
        {
            base.EndEdit(editor);
        }

        public override bool BeginEditFeature(object editor)
        {
            return (NetworkToolIntegrator.Ins.IsObjectToolActivated);
        }

        public override bool BeginEditLink(object editor)
        {
            return (NetworkToolIntegrator.Ins.IsNetworkEditToolActivated);
        }
    }
    /// <summary>
    /// Adds nothing; it gives the feature controls the same rules under their own registered types.
    /// </summary>
    public class FeatureControlTransaction : LinkSequenceCtrlTransaction
    {
    }
    public class TransactionManager
    {
        // Fields
        private Dictionary<Type, Transaction> m_trans = new Dictionary<Type, Transaction>();
        public static TransactionManager Ins = new TransactionManager();

        // Methods
        private TransactionManager()
        {
            m_trans.Add(typeof(LinkSequenceControl), new LinkSequenceCtrlTransaction());
            m_trans.Add(typeof(FeatureControl), new FeatureControlTransaction());
            m_trans.Add(typeof(PropertyEditor.FeatureEditor.FeatureEditorControl), new FeatureControlTransaction());
        }

        public bool CanEditFeature(object editor, QuadriModel model)
        {
            if (model == null) return false;

            bool canEdit = true;
            Transaction rslt = null;
            // The lookup uses GetType, so a subclass of a registered control has no entry and is
            // allowed; editor must be non-null.
            if (m_trans.TryGetValue(editor.GetType(), out rslt))
                canEdit = rslt.BeginEditFeature(editor);

            return canEdit;
        }
        public bool CanEdit(object editor, QuadriModel model)
        {
            if (model == null) return false;

            bool canEdit = true;
            Transaction rslt = null;
            if (m_trans.TryGetValue(editor.GetType(), out rslt))
                canEdit = rslt.BeginEdit(editor);

            return canEdit;
        }

        public bool CanEditLink(object editor, QuadriModel model)
        {
            if (model == null) return false;

            bool canEdit = true;
            Transaction rslt = null;
            if (m_trans.TryGetValue(editor.GetType(), out rslt))
                canEdit = rslt.BeginEditLink(editor);

            return canEdit;
        }

        /// <summary>
        /// Recording starts only when CanEdit passes; call EndEdit only after a true result, since
        /// EndEdit does not check it.
        /// </summary>
        public bool BeginEdit(object editor, QuadriModel model, string operationName = null)
        {
            bool canEdit = this.CanEdit(editor, model);

            if (canEdit)
                model.UndoBeginRecordChanges(operationName ?? "SegmentEditor");

            return canEdit;
        }

        public void EndEdit(object editor, QuadriModel model)
        {
            // Ends recording for any non-null model, without knowing whether BeginEdit started it.
            if (model != null)
                model.UndoEndRecordChanges();
        }
    }
}
