/*
 * Holds the state of an interactive roundabout tool: a centre and a start point picked in the 3D
 * view, the attribute values the ref link will be created with, and a drawing tool for the red
 * preview. The state classes read and write CenterPoint, StartPoint, DragingIndex and IsDraging
 * and call Draw to refresh the preview. Commit calls CreateRoundaboutRefLink, which queues
 * commands and then runs them. The state graph is loaded from DrawRoundaboutFSM.gv under the
 * application path during construction, or from another file when the "gvFile" property changes.
 * Disposal clears the preview and the queued commands before the base is disposed.
 */
using System;
using System.Runtime.InteropServices;
using Cyvovo.Core.Application;
using Cyvovo.Core.Math;
using Cyvovo.Core.UI;
using Cyvovo.Novapoint.Core.UI;
using Cyvovo.Novapoint.Core.Modeler.TopologyNetwork;
using IApplication = Cyvovo.Core.Application.EnvironmentBase;

namespace Cyvovo.Novapoint.Core.Network.DrawRoundaboutFSM
{
    public class FSM : Cyvovo.Novapoint.Core.Network.OsgEditingBaseFSM.FSM
    {
        /// <summary>
        /// m_CircleID and m_LineID receive the ids that Draw gets back from the drawing tool for
        /// the circle and the radius line.
        /// </summary>
        private ulong m_CircleID;
        private ulong m_LineID;
        private ulong m_LineGripID;
        private QuadriRefLinkPartType m_RefLinkPartType;
        private int m_GeometryObjectType;
        private int m_QualityMethod;
        private double m_QualityAccuracy;
        private int m_DetailedLevelTypeId;
        private int m_CategoryTypeId;
        private BasicDrawingTool m_drawingTool;
        /// <summary>
        /// These hold boxed Point3D values and are null until the user picks them. Code casts them
        /// back to Point3D before use, and Draw and CreateRoundaboutRefLink return early while
        /// either one is null.
        /// </summary>
        private System.ValueType m_CenterPoint;
        private System.ValueType m_StartPoint;
        /// <summary>
        /// Read by Dragging: 0 moves the centre with the start point, 1 moves the start point only,
        /// and the constructor's -1 moves nothing.
        /// </summary>
        private int m_DragingIndex;
        /// <summary>
        /// Set by Dragging for the length of one update; Dragging ignores calls that arrive while
        /// it is set.
        /// </summary>
        private bool m_IsDraging;

        /// <summary>
        /// The base receives null as the edited item and startDate as the machine's date.
        /// </summary>
        public FSM(Cyvovo.Core.Model.IModel model, System.ValueType startDate, int geometryObjectType, QuadriRefLinkPartType refLinkPartType, int qualityMethod, double qualityAccuracy, int detailedLevelTypeId, int categoryTypeId)
            : base(model, null, startDate)
        {
            // If any step below throws, the finally block disposes only the base before the
            // exception propagates. Calling base.Dispose directly skips this class's clearEditing,
            // which would otherwise use a DrawingTool that might not exist yet.
            bool isSuccessful = false;
            try
            {
                RefLinkPartType = refLinkPartType;
                GeometryObjectType = geometryObjectType;
                QualityMethod = qualityMethod;
                QualityAccuracy = qualityAccuracy;
                DetailedLevelTypeId = detailedLevelTypeId;
                CategoryTypeId = categoryTypeId;
                CenterPoint = null;
                StartPoint = null;
                // Draw and clearEditing use DrawingTool without a null check, so it is created
                // here before any state can call them.
                DrawingTool = new BasicDrawingTool();
                EnableToolTip(true);
                // Selection is set with these flags here and switched back with (true, true) in
                // clearEditing.
                OsgEditionHelper.EnableSelection(true, false);
                init();
                m_CircleID = 0;
                m_LineID = 0;
                m_LineGripID = 0;
                // -1 matches neither branch in Dragging, so no drag moves anything until another
                // index is set.
                DragingIndex = -1;
                IsDraging = false;
                isSuccessful = true;
            }
            finally
            {
                if(!isSuccessful) 
                {
                    base.Dispose(true);
                }
            }
        }

        /// <summary>
        /// Both disposal paths end in the same clearEditing; managed cleanup simply delegates to
        /// the unmanaged one.
        /// </summary>
        private void CleanUpManaged()
        {
            CleanUpUnmanaged();
        }

        private void CleanUpUnmanaged()
        {
            clearEditing();
        }

        /// <summary>
        /// Only "gvFile" is handled, by reloading the state graph from the given path; every other
        /// property name is ignored. A value that is not a string arrives as null.
        /// </summary>
        public override void OnPropertyChanged(string propName, object propValue)
        {
            if (propName == "gvFile")
            {
                base.LoadFromGv(propValue as string);
            }
        }

        /// <summary>
        /// Reached through Dispose. It removes the preview, drops the queued commands, restores
        /// selection and hides the tooltip.
        /// </summary>
        public override void clearEditing()
        {
            DrawingTool.clear();
            clearCommands();
            OsgEditionHelper.EnableSelection(true, true);
            EnableToolTip(false);
        }

        /// <summary>
        /// Draws the circle of the roundabout (round the centre, through the start point) and its radius.
        /// </summary>
        public void Draw()
        {
            // Draw leaves the view unchanged while either point is null.
            if (null == CenterPoint || null == StartPoint)
                return;
            // Clearing first replaces the previous preview, so repeated calls while dragging leave
            // just one circle and one radius line.
            DrawingTool.clear();
            // The circle polyline is already closed, because CirclePoints ends with the start
            // point.
            m_CircleID = DrawingTool.polyline(LastValidOsgArgs, CirclePoints(), System.Drawing.Color.Red, false);
            m_LineID = DrawingTool.polyline(LastValidOsgArgs, new System.Collections.Generic.List<Point3D> { (Point3D)CenterPoint, (Point3D)StartPoint }, System.Drawing.Color.Red, true);
        }

        /// <summary>
        /// Adds the roundabout's ref link along the circle, from the start point round and back to it, with one part
        /// of the type, valid from the machine's date, as one undo step.
        /// </summary>
        public void CreateRoundaboutRefLink(int geometryObjectType, QuadriRefLinkPartType refLinkPartType, int qualityMethod, double qualityAccuracy)
        {
            // Without both points, no project is looked up and no command is queued.
            if (null == CenterPoint || null == StartPoint)
                return;
            QuadriProjectBase project = FindProjectToEdit();
            // Finds the ref link net element type of the project being edited, by its id.
            QuadriNetElementTypeItem refLinkType = project.GetCompleteNetElementTypeSet().GetItemFromID(Helper.FindNetElementTypeId(project, QuadriNetElementItemType.NetElementTypeItem_RefLink));
            // The futures pass results from command to command. The ref link filled by
            // AddNetElementCommand is read by AddRefLinkPartCommand, and the part it fills is read
            // by SetRefLinkPartAttributesCommand.
            Cyvovo.Core.Interaction.Future<QuadriNetElementItem> refLink = new Cyvovo.Core.Interaction.Future<QuadriNetElementItem>();
            Cyvovo.Core.Interaction.Future<QuadriRefLinkPart> refLinkPart = new Cyvovo.Core.Interaction.Future<QuadriRefLinkPart>();
            addCommandToExcute(new AddNetElementCommand(refLinkType, refLink));
            // The part's geometry is the same closed 37-point ring that Draw shows.
            addCommandToExcute(new AddRefLinkPartCommand(refLink, refLinkPartType, CirclePoints(), (QuadriDateTime)ModifyDate, geometryObjectType, qualityMethod, qualityAccuracy, refLinkPart, null));
            // The attribute command is queued only when both ids are non-zero; if either is 0 it
            // is left out.
            if (0 != DetailedLevelTypeId && 0 != CategoryTypeId)
                addCommandToExcute(new SetRefLinkPartAttributesCommand(refLinkPart, DetailedLevelTypeId, CategoryTypeId));
            excuteCommands();
        }

        /// <summary>
        /// The points of the circle round the centre through the start point (at its height), from the start point
        /// round (counter-clockwise, in 36 steps) and back to it.
        /// </summary>
        private LineString3D CirclePoints()
        {
            // Both points are non-null here because each caller checks them first; unboxing a null
            // would throw.
            Point3D center = (Point3D)CenterPoint, start = (Point3D)StartPoint;
            // Radius is the horizontal distance from centre to start, and angle is the direction
            // from centre to start. For example, centre (0,0) and start (3,4) give radius 5 and
            // angle atan2(4,3) ≈ 0.927 rad, so point 0 lies on the start.
            double radius = start.Distance2D(center), angle = System.Math.Atan2(start.Y - center.Y, start.X - center.X);
            LineString3D points = new LineString3D();
            // Each step is π/18, which is 10°, so i = 0..35 covers 0° to 350°. The centre's Z is
            // ignored and every point takes the start's Z.
            for (int i = 0; i < 36; i++)
                points.Add(new Point3D(center.X + radius * System.Math.Cos(angle + i * System.Math.PI / 18), center.Y + radius * System.Math.Sin(angle + i * System.Math.PI / 18), start.Z));
            // The ring is closed with the start point itself, giving 37 points in all.
            points.Add(start);
            return points;
        }

        /// <summary>
        /// Public, so calling it again reloads the same DrawRoundaboutFSM.gv file from the
        /// Configuration\FSMs folder under the application path.
        /// </summary>
        public void init()
        {
            IApplication app = ApplicationBase.Instance.Environment;
            string ConfigFileName = EnvironmentBase.AppPath + "\\Configuration\\FSMs\\DrawRoundaboutFSM.gv";
            base.LoadFromGv(ConfigFileName);
        }

        public QuadriRefLinkPartType RefLinkPartType
        {
            get { return m_RefLinkPartType; }
            set { m_RefLinkPartType = value; }
        }

        public int GeometryObjectType
        {
            get { return m_GeometryObjectType; }
            set { m_GeometryObjectType = value; }
        }

        public int QualityMethod
        {
            get { return m_QualityMethod; }
            set { m_QualityMethod = value; }
        }

        public double QualityAccuracy
        {
            get { return m_QualityAccuracy; }
            set { m_QualityAccuracy = value; }
        }

        public int DetailedLevelTypeId
        {
            get { return m_DetailedLevelTypeId; }
            set { m_DetailedLevelTypeId = value; }
        }

        public int CategoryTypeId
        {
            get { return m_CategoryTypeId; }
            set { m_CategoryTypeId = value; }
        }

        public BasicDrawingTool DrawingTool
        {
            get { return m_drawingTool; }
            set { m_drawingTool = value; }
        }

        public System.ValueType CenterPoint
        {
            get { return m_CenterPoint; }
            set { m_CenterPoint = value; }
        }

        public System.ValueType StartPoint
        {
            get { return m_StartPoint; }
            set { m_StartPoint = value; }
        }

        public int DragingIndex
        {
            get { return m_DragingIndex; }
            set { m_DragingIndex = value; }
        }

        public bool IsDraging
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return m_IsDraging; }
            [param: MarshalAs(UnmanagedType.U1)]
            set { m_IsDraging = value; }
        }

        /// <summary>
        /// Both branches run this class's cleanup and then dispose the base, even if the cleanup
        /// throws. Whether A_0 is true or false, the cleanup ends in clearEditing.
        /// </summary>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0)
        {
            if (A_0)
            {
                try
                {
                    CleanUpManaged();
                }
                finally
                {
                    base.Dispose(A_0);
                }
            }
            else
            {
                try
                {
                    CleanUpUnmanaged();
                }
                finally
                {
                    base.Dispose(A_0);
                }
            }
        }
    }
}
