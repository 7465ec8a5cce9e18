/*
 * Builds a ground observation model into a fresh feature set while a cancellable progress display
 * runs. CreateGOMObject wraps the work in BeginUpdate/EndUpdate on the model and hands
 * CreateGOMFunction to the progress manager, with the model as its argument. The callback gets an
 * empty feature set from the model's project and keeps it in m_resultingFeatures. It then passes
 * that set, the two selection fields and the progress item to CreateGOMWrapper.MakeGOMs, and
 * reports whether the run was cancelled.
 */
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.Modeler.Extrusion;
using Cyvovo.Novapoint.Service.Commands;

namespace Cyvovo.Novapoint.Service.Quadri
{
    using Point2D = Cyvovo.Core.Math.Point2D;
    using LineString2D = Cyvovo.Core.Math.LineString2D;

    public class GroundObservationModelCommandStrategy : SpatialAttributeReader
    {

        protected log4net.ILog m_log;
        private GOMUISelection m_GOMUISelection;
        private GOMSystemSelection m_GOMSystemSelection;
        private QuadriFeatureSet m_resultingFeatures;

        public GroundObservationModelCommandStrategy()
            : base()
        {

            m_log = log4net.LogManager.GetLogger(typeof(GroundObservationModelCommandStrategy));
        }


        bool CreateGOMObject(QuadriModel quadriModel, GroundObservationModelCommand command)
        {
            // EndUpdate sits in the finally block, so the update bracket opened here is closed
            // even when the progress run throws.
            quadriModel.BeginUpdate();
            try
            {
                // The result is the callback's return value, so a cancelled run gives false.
                return Cyvovo.Core.UI.Progress.ProgressManager.StartProgress(
                    Cyvovo.Core.UI.Progress.ProgressFlags.CancelEnabled | Cyvovo.Core.UI.Progress.ProgressFlags.ShowAbsoluteProgress | Cyvovo.Core.UI.Progress.ProgressFlags.ShowNumericalValue | Cyvovo.Core.UI.Progress.ProgressFlags.ShowTaskInfo, CreateGOMFunction, quadriModel);
            }
            finally
            {
                quadriModel.EndUpdate();
            }
        }

        /// <summary>
        /// Copies only X and Y of each vertex, in vertex order. An empty polyline gives an empty
        /// line string.
        /// </summary>
        LineString2D ConvertOuterBoundaryToLineString(Polyline outerBoundary)
        {
            LineString2D tLinestring = new LineString2D();
            foreach (PolylineVertex tVertex in outerBoundary.Vertices)
            {
                Point2D tPoint = new Point2D(tVertex.X, tVertex.Y);
                tLinestring.Add(tPoint);
            }
            return tLinestring;
        }

        /// <summary>
        /// Progress bar function
        /// </summary>
        bool CreateGOMFunction(Cyvovo.Core.UI.Progress.IProgressItem progessItem, object quadriModelObject)
        {
            QuadriModel tInputModel = (quadriModelObject as QuadriModel);
            progessItem.SetMessage("Creating ground observation model");
            QuadriFeatureSet tResultingSet = (tInputModel.Project as QuadriProjectBase).GetEmptyFeatureSet();
            // Stored in a field so the created features can still be reached after the progress
            // callback has returned.
            m_resultingFeatures = tResultingSet;
            CreateGOMWrapper.MakeGOMs(tResultingSet, m_GOMUISelection, m_GOMSystemSelection, progessItem);
            // Cancellation is checked only after MakeGOMs returns. Whatever it added to the set
            // stays in m_resultingFeatures.
            if (progessItem.CancellationPending)
            {
                Cyvovo.Core.Application.ApplicationBase.GetUserLogger(typeof(GroundObservationModelCommandStrategy)).Info("Ground observation model creation cancelled");
                return false;
            }
            return true;
        }
    }
}
