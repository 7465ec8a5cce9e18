/*
 * Moves long-section settings between a command's SectionInfo and a task definition through
 * LongSectionTaskSerializer. GetSectionData reads from the last execution into the result.
 * SetSectionData writes the command's values into a newly created execution. Both map Forward to
 * the right depth and Backward to the left depth, and carry the drawing rule name and the baseline
 * vertices as X/Y pairs.
 */
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Service.Commands;
using Cyvovo.Novapoint.Service.Server.CommandStrategies;

namespace Cyvovo.Novapoint.Service.Quadri
{
    using Point3D = Cyvovo.Core.Math.Point3D;
    using Point2D = Cyvovo.Core.Math.Point2D;
    using LineString2D = Cyvovo.Core.Math.LineString2D;


    public class LongSectionPresentationTaskCommandStrategy: ServerCommandInvokerStrategy
    {
        protected log4net.ILog m_log;

        public LongSectionPresentationTaskCommandStrategy (): base()
        {           
            m_log = log4net.LogManager.GetLogger(typeof(LongSectionPresentationTaskCommandStrategy));
        }

        /// <summary>
        /// Returns false before touching the result when the task has no execution. Vertexes is
        /// cleared each time and refilled only when the baseline is sketched, so an unsketched
        /// section returns an empty vertex list.
        /// </summary>
        private bool GetSectionData(QuadriTaskDefinition taskDefinition, LongSectionPresentationTaskCommand command, LongSectionPresentationTaskCommandResult result)
        {
            Cyvovo.Novapoint.Core.IO.LongSectionTaskSerializer tTaskSerializer = new Cyvovo.Novapoint.Core.IO.LongSectionTaskSerializer() ;
            if (null == taskDefinition.LastExecution)
            {
                return false;
            }
            tTaskSerializer.Initialize(taskDefinition.LastExecution);

            //Left / Right
            result.SectionInfo.SectionDepthRight = tTaskSerializer.Forward;
            result.SectionInfo.SectionDepthLeft = tTaskSerializer.Backward;

            //Line 
            result.SectionInfo.DrawingRuleName = tTaskSerializer.DrawingRuleRelativeName;
            result.SectionInfo.Name = taskDefinition.LastExecution.Name;
            result.SectionInfo.Vertexes.Clear();

            if (tTaskSerializer.SketchedBaseLine == true)
            {
                for (int i = 0; i < tTaskSerializer.BaselineForSketchedFeature.Count; i++)
                {
                    Point point = new Point();
                    point.X = tTaskSerializer.BaselineForSketchedFeature[i].X;
                    point.Y = tTaskSerializer.BaselineForSketchedFeature[i].Y;
                    result.SectionInfo.Vertexes.Add(point);
                }
            }   

            return true;
        }

        /// <summary>
        /// Creates a new execution named from SectionInfo.Name, so each call adds an execution. It
        /// copies the vertices into a LineString2D in order, marks the baseline as sketched, and
        /// always returns true.
        /// </summary>
        bool SetSectionData(QuadriTaskDefinition taskDefinition, QuadriModel model, LongSectionPresentationTaskCommand command)
        {
            QuadriTaskExecution tTaskExecution = taskDefinition.CreateNewExecution(command.SectionInfo.Name);
            Core.IO.LongSectionTaskSerializer tTaskSerializer = new Core.IO.LongSectionTaskSerializer();

            tTaskSerializer.Initialize(tTaskExecution);
            tTaskSerializer.Forward = command.SectionInfo.SectionDepthRight;
            tTaskSerializer.Backward = command.SectionInfo.SectionDepthLeft;

            tTaskSerializer.DrawingRuleRelativeName = command.SectionInfo.DrawingRuleName;
            LineString2D lineString = new LineString2D();
            foreach (Point point in command.SectionInfo.Vertexes)
            {
                Point2D tPoint =  new Point2D();
                tPoint.X = point.X;
                tPoint.Y = point.Y;
                lineString.Add(tPoint);
            }

            tTaskSerializer.BaselineForSketchedFeature = lineString;
            tTaskSerializer.SketchedBaseLine = true;

            // The selection is assigned first because the next line reaches its FeatureQuery
            // through the serializer, and SelectAll makes the source every feature of the model.
            tTaskSerializer.SourceSelection = model.CreateSelection();
            tTaskSerializer.SourceSelection.FeatureQuery.SelectAll = true;            
            return true;
        }
    }
}
