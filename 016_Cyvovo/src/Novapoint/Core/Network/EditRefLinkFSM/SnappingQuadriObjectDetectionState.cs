using System;
using System.Windows.Forms;
using Cyvovo.Core.Math;
using Cyvovo.Novapoint.Core.Modeler.TopologyNetwork;

namespace Cyvovo.Novapoint.Core.Network.EditRefLinkFSM
{
    /// <summary>
    /// The rest of the snap menu's state: where a chosen object puts the grip, and connecting the grip to one.
    /// </summary>
    internal partial class SnappingQuadriObjectDetectionState
    {
        /// <summary>
        /// The point the grip goes to for the object: its place, at the height the grip has when the object's place
        /// has none.
        /// </summary>
        private Point3DInfo generateSnapModelPoint(ObjectInfo objectInfo)
        {
            Point3D position = (Point3D)objectInfo.Position;
            FSM fsm = FSM as FSM;
            bool isZDefined = !double.IsNaN(position.Z);
            if (!isZDefined && null != fsm && null != fsm.VertexSelected)
            {
                position.Z = ((Point3D)fsm.VertexSelected).Z;
            }
            return new Point3DInfo(position, isZDefined);
        }

        /// <summary>
        /// A "connect to" entry: the grip goes to the object and its point is kept as one connected there, so the
        /// commit takes what is connected to it along.
        /// </summary>
        protected void SelectedConnectToObjectMenu_Click(object sender, EventArgs e)
        {
            ObjectInfo objectInfo = (ObjectInfo)((ToolStripMenuItem)sender).Tag;
            FSM fsm = FSM as FSM;
            if (null != fsm)
            {
                if (null != objectInfo)
                {
                    Point3D point = generateSnapModelPoint(objectInfo).Point;
                    fsm.moveSelectedDragger(point, true);
                    foreach (LineInfo line in fsm.PrimaryPolylines)
                    {
                        foreach (Point3DInfo vertex in line)
                        {
                            if (vertex.Point.IsEqualTo(point))
                                vertex.HasConnection = true;
                        }
                    }
                    fsm.renderPrimaryEditingLines();
                }
                fsm.SnapContextMenu.Hide();
                fsm.Consume("SelectedSnapObject", null);
            }
        }
    }
}
