using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.Tools;


namespace Cyvovo.Novapoint.ImportExport.IFC.Interaction
{
    /// <summary>
    /// Summary for PickInsertionPointTool.
    /// </summary>
    class PickInsertionPointTool : InteractionTool
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the class. 
        /// </summary>
        /// 
        public PickInsertionPointTool()
            : base("PickInsertionPointTool", "PickInsertionPointTool", new PickInsertionPointController())
        {
            // Binds to the active model when it is a QuadriModel. Otherwise CurrentModel keeps the
            // base default.
            QuadriModel model = Cyvovo.Core.Application.ApplicationBase.DataManager.ActiveModel as QuadriModel;
            if (model != null)
            {
                CurrentModel = model;
            }
            // The pick ends when its machine reaches its end: the tool is left, which deactivates the pick handler (whose
            // DeactivatedEvent brings the settings dialog back).
            InteractionController.FinishedDelegate = controller =>
            {
                var toolManager = Cyvovo.Core.Application.ApplicationBase.Instance.ToolManager;
                if (toolManager.ActiveTool == this)
                    toolManager.CancelActiveTool();
            };
        }
        #endregion

        /// <inheritdoc />
        public override bool IsAsyncEnabled { get { return true; } }
    }
}
