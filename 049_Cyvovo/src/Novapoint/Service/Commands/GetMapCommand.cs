using System;
using System.Drawing;

namespace Cyvovo.Novapoint.Service.Commands
{
    /// <summary>
    /// Asks for a map image of the features of a plan presentation task (the WMS GetMap request).
    /// </summary>
    [Serializable]
    public class GetMapCommand : Command
    {
        public GetMapCommand()
            : base(CommandIds.GetMap, new GetMapCommandResult())
        {
        }

        /// <summary>
        /// The plan presentation task.
        /// </summary>
        public string TaskName { get; set; }

        /// <summary>
        /// The projected coordinate system of the map; it must be the model's.
        /// </summary>
        public int CrsId { get; set; }

        /// <summary>
        /// The map area.
        /// </summary>
        public double MinX { get; set; }

        /// <summary>
        /// The map area.
        /// </summary>
        public double MinY { get; set; }

        /// <summary>
        /// The map area.
        /// </summary>
        public double MaxX { get; set; }

        /// <summary>
        /// The map area.
        /// </summary>
        public double MaxY { get; set; }

        /// <summary>
        /// The image size, in pixels.
        /// </summary>
        public int ImgWidth { get; set; }

        /// <summary>
        /// The image size, in pixels.
        /// </summary>
        public int ImgHeight { get; set; }

        /// <summary>
        /// The background colour.
        /// </summary>
        public Color BgColor { get; set; }

        /// <summary>
        /// Whether the background is made transparent.
        /// </summary>
        public bool Transparent { get; set; }
    }
}
