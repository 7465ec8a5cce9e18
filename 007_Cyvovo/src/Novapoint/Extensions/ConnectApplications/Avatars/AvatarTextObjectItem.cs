/*
 * Temporary model object for an avatar's label, kept at the same point as its marker and shown
 * through a SymbolUri that AvatarManager points at a rendered name image. Position changes through
 * Point notify the model, its bounding box is the point itself, and it answers only
 * temporary-model queries.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Text;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Novapoint.Extensions.ConnectApplications.Avatars
{
    public class AvatarTextObjectItem : TemporaryBaseObjectItem
    {
        private Point3D _point;
        public AvatarTextObjectItem(string participantId, Point3D p, QuadriModel model) : base(model)
        {
            this.ParticipantId = participantId;
            this.Point = p;
        }
        public override BoundingBox3D BoundingBox => new BoundingBox3D(Point, Point);
        public string ParticipantId { get; set; }
        public string FeatureId { get; set; }
        public string Status { get; set; }
        public Color StatusColor { get; set; }
        public Uri SymbolUri { get; set; }
        public string Title { get; set; }
        public Point3D Point
        {
            get
            {
                return this._point;
            }
            set
            {
                // Writes and notifies only when at least one coordinate differs, so setting the
                // same point twice causes one notification at most.
                if (value.X != this._point.X || value.Y != this._point.Y || value.Z != this._point.Z)
                {
                    this._point = value;
                    this.NotifyChange();
                }
            }
        }

        /// <summary>
        /// Returns true for any TemporaryModelQuery and false for every other query type.
        /// </summary>
        public override bool IsInsideQuery(IQuery query)
        {
            return query is TemporaryModelQuery;
        }
        /// <summary>
        /// Formats as the title alone, or "title | status" when Status is non-empty, using the
        /// current culture.
        /// </summary>
        public override string ToString()
        {
            var text = new StringBuilder();
            text.AppendFormat(CultureInfo.CurrentCulture, "{0}", Title);
            if (!string.IsNullOrEmpty(Status)) text.AppendFormat(CultureInfo.CurrentCulture, " | {0}", Status);
            return text.ToString();
        }
    }
}
