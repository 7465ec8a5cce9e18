/*
 * An empty interaction controller subclass: the pick tool constructs one, and the pick handler
 * reports it as its controller type.
 */
using Cyvovo.Novapoint.Core.Tools;
using Cyvovo.Novapoint.Core.Tools.Interactions;


namespace Cyvovo.Novapoint.ImportExport.IFC.Interaction
{
    /// <summary>
    /// Summary for PickInsertionPointController.
    /// </summary>
    class PickInsertionPointController : ModelBasedInteractionControllerBase
    {
        public PickInsertionPointController()
        {

        }
    }
}
