/*
 * Renders symbols for TrimBIM output by handing every call to a textured point handler created in
 * BeginRendering. That nested handler loads the symbol's texture file and pads it so the image
 * sits off-centre according to the horizontal and vertical alignment. It then pads the image again
 * to a square so it can serve as a point texture. BeginRendering must run first, since all other
 * calls go through the point handler it stores, and it sizes the point from the symbol's absolute
 * size enlarged by the alignment fractions.
 */
using System;
using Tekla.Common.Geometry;
using Cyvovo.Core.Model;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Novapoint.Core.UI;
using Brimeto.Technology.TrimBim.Builder;
using System.Drawing;

namespace Cyvovo.Novapoint.Core.PresentAs
{
    public class TrimBIMSymbolRenderHandler : SymbolRenderHandlerBase
    {
        /// <summary>
        /// Point handler whose texture is the symbol's image file; SymbolAttrs must be set before
        /// rendering, because ComputeTextureBitmap reads it.
        /// </summary>
        class SymbolAsPoint : TrimBIMPointRenderHandler
        {
            public TrimBIMRenderTarget RenderTarget { get; internal set; }

            public SymbolDrawingAttrs SymbolAttrs { get; set; }

            protected override Bitmap ComputeTextureBitmap()
            {
                string textureFile = RenderPluginHelper.getTextureAbsolutePath(SymbolAttrs.TextureFile);
                // An empty resolved path, or a file ending in tga, gives no bitmap, and no image
                // is loaded.
                if (String.IsNullOrEmpty(textureFile) || textureFile.ToLower().EndsWith("tga"))
                    return null;
                Bitmap inputImage = (System.Drawing.Image.FromFile(textureFile) as Bitmap);

                int offsetY = 0;
                int offsetX = 0;
                int newHeight = inputImage.Height;
                int newWidth = inputImage.Width;
                // Vertical padding is twice the align fraction of the height. With height 100 and
                // align 0.25, delta is 50 and the new height 150; the image stays at row 0, so the
                // padding is below. With align -0.25, delta is -50 and offsetY 50, so the padding
                // is above.
                if (0 != SymbolAttrs.VerticalAlign)
                {
                    int deltaOffset = (int)(inputImage.Height * SymbolAttrs.VerticalAlign);
                    deltaOffset = deltaOffset * 2;
                    newHeight = inputImage.Height + System.Math.Abs(deltaOffset);
                    offsetY = SymbolAttrs.VerticalAlign > 0 ? 0 : System.Math.Abs(deltaOffset);

                }
                // Horizontal padding works the same way. Width 80 with align 0.5 gives delta 80,
                // new width 160 and offsetX 80, putting the image on the right. A negative align
                // leaves it at column 0 with the padding on the right.
                if (0 != SymbolAttrs.HorizontalAlign)
                {
                    int deltaOffset = (int)(inputImage.Width * SymbolAttrs.HorizontalAlign);
                    deltaOffset = deltaOffset * 2;
                    newWidth = inputImage.Width + System.Math.Abs(deltaOffset);
                    offsetX = SymbolAttrs.HorizontalAlign > 0 ? deltaOffset : 0;

                }

                if (newHeight != inputImage.Height || newWidth != inputImage.Width)
                {
                    Bitmap scaledPic = new Bitmap(newWidth, newHeight);
                    // Pixels in the bitmap's default transparent colour become transparent before
                    // every pixel is copied into the enlarged bitmap.
                    inputImage.MakeTransparent();
                    for (int i = 0; i < inputImage.Width; ++i)
                    {
                        for (int j = 0; j < inputImage.Height; ++j)
                        {
                            scaledPic.SetPixel(i + offsetX, j + offsetY, inputImage.GetPixel(i, j));
                        }
                    }
                    inputImage = scaledPic;
                }

                // A non-square result is centred on a square canvas whose side is its longer edge:
                // 160 by 100 gives side 160 and jStart 30.
                float ratio = (float)inputImage.Width / (float)inputImage.Height;
                if (ratio != 1.0f)
                {
                    int d = System.Math.Max(inputImage.Width, inputImage.Height);
                    Bitmap squarePic = new Bitmap(d, d);
                    squarePic.MakeTransparent();
                    int iStart = 0, jStart = 0;
                    if (ratio > 1.0f)
                    {
                        //make it taller
                        jStart = (d - inputImage.Height) / 2;
                    }
                    else
                    {
                        //make it wider
                        iStart = (d - inputImage.Width) / 2;
                    }
                    for (int i = 0; i < inputImage.Width; ++i)
                    {
                        for (int j = 0; j < inputImage.Height; ++j)
                        {
                            squarePic.SetPixel(i + iStart, j + jStart, inputImage.GetPixel(i, j));
                        }
                    }
                    inputImage = squarePic;

                }
                return inputImage;
            }
        }

        /// <summary>
        /// Created by BeginRendering; every other IRenderHandler call is forwarded to it, so it is
        /// null until then.
        /// </summary>
        private TrimBIMPointRenderHandler m_PointHandler;

        public TrimBIMSymbolRenderHandler()
        {
        }

        #region IRenderHandler Members

        public override string Description
        {
            get { return "Symbol render handler for TrimBIM"; }
        }

        public override void BeginRendering(IRenderTarget renderTarget)
        {
            TrimBIMRenderTarget trimBIMRenderTarget = renderTarget as TrimBIMRenderTarget;
            // A fresh point handler is made on every rendering pass and begun on the same target.
            var handler = new SymbolAsPoint();

            //Scale
            handler.IsInWorldUnits = DrawAttrs.IsInWorldUnits;
            handler.SymbolAttrs = DrawAttrs;
            // Point size is the larger of width and height, each enlarged by its absolute
            // alignment fraction. Width 2 with horizontal align 0.5 gives 3, and height 1 with
            // vertical align 0 gives 1, so the size is 3.
            handler.DrawAttrs.PointSize = System.Math.Max(DrawAttrs.AbsoluteWidth + System.Math.Abs(DrawAttrs.AbsoluteWidth * DrawAttrs.HorizontalAlign), DrawAttrs.AbsoluteHeight + System.Math.Abs(DrawAttrs.AbsoluteHeight * DrawAttrs.VerticalAlign)); ;
            handler.RenderTarget = trimBIMRenderTarget;
            m_PointHandler = handler;
            m_PointHandler.BeginRendering(renderTarget);
        }

        public override bool BeginRenderObject(IObjectItem objectItem, RenderArgs args, TraversalType traversalType)
        {
            return m_PointHandler.BeginRenderObject(objectItem, args, traversalType);
        }

        public override void beginDrawPrimitive(DrawPrimitiveType primitiveType)
        {
            m_PointHandler.beginDrawPrimitive(primitiveType);
        }

        public override void vertex2D(double x, double y)
        {
            m_PointHandler.vertex2D(x, y);
        }

        public override void vertex3D(double x, double y, double z)
        {
            m_PointHandler.vertex3D(x, y, z);
        }

        public override void vertex3DWithUndefinedZ(double x, double y, double z)
        {
            m_PointHandler.vertex3DWithUndefinedZ(x, y, z);
        }

        public override void vertex4D(double x, double y, double z, double w)
        {
            m_PointHandler.vertex4D(x, y, z, w);
        }

        public override void endDrawPrimitive()
        {
            m_PointHandler.endDrawPrimitive();
        }

        public override void EndRenderObject(IObjectItem objectItem, TraversalType traversalType)
        {
            m_PointHandler.EndRenderObject(objectItem, traversalType);
        }

        public override void EndRendering()
        {
            m_PointHandler.EndRendering();
        }

        #endregion
    }

 
}
