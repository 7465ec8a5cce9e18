#nullable disable annotations

using System;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// The shape attributes of a piece of geometry (a point or a curve): its medium, geometry object code,
    /// municipality, process history, capture and update dates, and its quality. Import options carry one
    /// as the values the user gives the imported geometry.
    /// </summary>
    public class QuadriShapeAttributeSet
    {
        public QuadriShapeAttributeSet()
        {
            QualityAttributes = new QuadriQualityAttributes();
        }

        /// <summary>The medium (where the object is relative to the ground: in the air, under water, ...).</summary>
        public string MediumValue { get; set; }

        public string GeometryObjectCode { get; set; }

        public string Municipality { get; set; }

        public string ProcessHistory { get; set; }

        /// <summary>When the geometry was first captured, or null when unknown.</summary>
        public DateTime? FirstCaptureDate { get; set; }

        /// <summary>When the geometry was last updated, or null when unknown.</summary>
        public DateTime? UpdatedDate { get; set; }

        /// <summary>How and how accurately the geometry was measured.</summary>
        public QuadriQualityAttributes QualityAttributes { get; set; }
    }
}
