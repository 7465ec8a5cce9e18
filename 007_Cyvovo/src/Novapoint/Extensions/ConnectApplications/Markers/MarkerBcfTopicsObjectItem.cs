/*
 * Represents a temporary model object that marks one BCF topic at a 3D point and carries its id,
 * status, colour, symbol, title, size and icon path. Setting Point raises NotifyChange only when a
 * coordinate really changes. The bounding box collapses to that point, and the item answers only
 * temporary-model queries. ToString gives the title, followed by the status when there is one.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Text;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Novapoint.Extensions.ConnectApplications.Markers
{
    public class MarkerBcfTopicsObjectItem : TemporaryBaseObjectItem
    {
        private Point3D _point;

        public int Id { get; set; }
        
        public string FeatureId { get; set; }

        public string Status { get; set; }

        public Color StatusColor { get; set; }

        public Uri SymbolUri { get; set; }

        public string Title { get; set; }

        public int Size { get; set; }

        public string IconPath { get; set; }

        public Point3D Point
        {
            get => this._point;
            set
            {
                // Compares X, Y and Z one by one, so assigning an equal point raises no change
                // notification. The constructor also assigns through this setter.
                if (value.X != this._point.X || value.Y != this._point.Y || value.Z != this._point.Z)
                {
                    this._point = value;
                    this.NotifyChange();
                }
            }
        }

        public MarkerBcfTopicsObjectItem(int id, Point3D p, int size, string iconPath, QuadriModel model)
            : base(model)
        {
            this.Id = id;
            this.Point = p;
            this.Size = size;
            this.IconPath = iconPath;
        }

        /// <summary>
        /// Zero-size box with both corners at Point.
        /// </summary>
        public override BoundingBox3D BoundingBox => new BoundingBox3D(this.Point, this.Point);

        /// <summary>
        /// Matches any TemporaryModelQuery regardless of its content, and no other query type.
        /// </summary>
        public override bool IsInsideQuery(IQuery query) => query is TemporaryModelQuery;

        public override string ToString()
        {
            // For example, Title "Crack" with Status "Open" gives "Crack | Open". An empty Status
            // gives "Crack", and a null Title formats as an empty string.
            var value = new StringBuilder();
            value.AppendFormat("{0}", Title);

            if (!string.IsNullOrEmpty(this.Status))
            {
                value.AppendFormat(" | {0}", Status);
            }

            return value.ToString();
        }
    }
}
