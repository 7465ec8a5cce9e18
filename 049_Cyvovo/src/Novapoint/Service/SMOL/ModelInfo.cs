using System;
using System.Collections.Generic;

namespace Cyvovo.Novapoint.Service.SMOL
{
    /// <summary>
    /// What the service tells its clients about a model: its coordinate reference system, its
    /// extent and its area of interest.
    /// </summary>
    [Serializable]
    public class ModelInfo
    {
        /// <summary>
        /// The coordinate reference system of the model's project.
        /// </summary>
        [Serializable]
        public class CrsInfo
        {
            public int ProjectedCrsId { get; set; }

            public int VerticalCrsId { get; set; }

            public int CompoundCrsId { get; set; }

            /// <summary>
            /// The library the ids belong to.
            /// </summary>
            public string Library { get; set; }
        }

        /// <summary>
        /// The extent of the model.
        /// </summary>
        [Serializable]
        public class Bbox
        {
            public Point LowerLeft { get; set; }

            public Point UpperRight { get; set; }
        }

        /// <summary>
        /// The area of interest of the model, corner by corner.
        /// </summary>
        [Serializable]
        public class Aoi
        {
            public List<Point> Polygon { get; set; }
        }
    }
}
