using Cyvovo.Core.Application;
using Cyvovo.Core.Selection;
using Cyvovo.Core.UI;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Novapoint.Actions
{
	/// <summary>
	/// The default undo support: the Edit chunk's Undo and Redo take back and do again the steps recorded in the
	/// active model (such as a delete).
	/// </summary>
	class NovapointUndoSupport : IUndoSupport
	{
		private static QuadriModel ActiveModel
		{
			get { return ApplicationBase.DataManager.ActiveModel as QuadriModel; }
		}

		public void Undo()
		{
			// The selection may hold objects the undo takes away.
			SelectManager.Instance.ClearCurrentSelection();
			ActiveModel.Undo();
		}

		public bool CanUndo()
		{
			return ActiveModel != null && !QuadriModel.ReadOnly && ActiveModel.UndoHasRecordedChanges();
		}

		public void Redo()
		{
			SelectManager.Instance.ClearCurrentSelection();
			ActiveModel.Redo();
		}

		public bool CanRedo()
		{
			return ActiveModel != null && !QuadriModel.ReadOnly && ActiveModel.RedoHasRecordedChanges();
		}
	}
}
