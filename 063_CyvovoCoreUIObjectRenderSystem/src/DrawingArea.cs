using System.Drawing;

namespace Cyvovo.Core.UI.ObjectRenderSystem
{
    ///<summary>
    /// Class holds information about Drawing Area
    ///</summary>
    public class DrawingArea
    {
        public DrawingArea(int width, int height, DrawingAreaType areaType, Graphics graphics)
        {
            Width = width;

            Height = height;

            AreaType = areaType;

            Graphics = graphics;
        }

        /// <summary>
        /// Width and Height stay 0 and Graphics stays null until set; only the area type gets a
        /// value, Window.
        /// </summary>
        public DrawingArea()
        {
            AreaType = DrawingAreaType.Window;
        }

        ///<summary>
        /// Width  
        ///</summary>
        public int Width
        {
            get;
            set;
        }

        ///<summary>
        /// Height
        ///</summary>
        public int Height
        {
            get;
            set;
        }

        ///<summary>
        /// Drawing Area Type
        ///</summary>
        public DrawingAreaType AreaType
        {
            get;
            set;
        }
        ///<summary>
        ///Graphics object
        ///</summary>
        public Graphics Graphics
        {
            get;
            set;
        }
    }
}
