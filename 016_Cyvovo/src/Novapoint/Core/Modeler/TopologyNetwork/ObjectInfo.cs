using System;
using System.Collections.Generic;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;

namespace Cyvovo.Novapoint.Core.Modeler.TopologyNetwork
{
    /// <summary>
    /// An object an editing state machine can snap or connect to, as it offers it in its menus:
    /// the object, the point it is reached at and the text it is shown with.
    /// </summary>
    public class ObjectInfo
    {
        /// <summary>
        /// What the entry stands for.
        /// </summary>
        public enum ItemType
        {
            /// <summary>A model object reached at one point.</summary>
            ObjectItem,
            /// <summary>A ref link reached at one point.</summary>
            RefLink,
            /// <summary>A port of a net element.</summary>
            Port,
            /// <summary>An object located at several points along its link (<see cref="Positions"/>).</summary>
            Positions,
            /// <summary>An object located on a ref link, appended to it.</summary>
            RefObjectItemType
        }

        /// <summary>
        /// The object of the entry.
        /// </summary>
        public IObjectItem refObjectItem;

        /// <summary>
        /// The object that holds it, e.g. the ref link a located object lies on.
        /// </summary>
        public IObjectItem parentObjectItem;

        /// <summary>
        /// The port of a <see cref="ItemType.Port"/> entry.
        /// </summary>
        public QuadriPort refPort;

        private double m_relativePosition;

        /// <summary>
        /// An object reached at one point.
        /// </summary>
        public ObjectInfo(IObjectItem objectItem, ValueType position, string name)
        {
            refObjectItem = objectItem;
            Position = (Point3D)position;
            Name = name;
            ObjectTemType = objectItem is QuadriRefLink ? ItemType.RefLink : ItemType.ObjectItem;
        }

        /// <summary>
        /// An object located on a parent object, at a point and a relative position along it.
        /// </summary>
        public ObjectInfo(IObjectItem objectItem, IObjectItem parentItem, Point3D position, double relativePosition, string name)
        {
            refObjectItem = objectItem;
            parentObjectItem = parentItem;
            Position = position;
            RelativePosition = relativePosition;
            Name = name;
            ObjectTemType = ItemType.RefObjectItemType;
        }

        public ItemType ObjectTemType { get; set; }

        /// <summary>
        /// The world point the object is reached at.
        /// </summary>
        public Point3D Position { get; set; }

        /// <summary>
        /// The relative position (0 to 1) along the parent link; see <see cref="HasRelativePosition"/>.
        /// </summary>
        public double RelativePosition
        {
            get { return m_relativePosition; }
            set
            {
                m_relativePosition = value;
                HasRelativePosition = true;
            }
        }

        /// <summary>
        /// True once a relative position is set.
        /// </summary>
        public bool HasRelativePosition { get; private set; }

        /// <summary>
        /// The world points of a <see cref="ItemType.Positions"/> entry.
        /// </summary>
        public List<Point3D> Positions { get; set; }

        /// <summary>
        /// The relative positions that go with <see cref="Positions"/>.
        /// </summary>
        public List<double> RelativePositions { get; set; }

        /// <summary>
        /// The text the entry is shown with.
        /// </summary>
        public string Name { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
