/*
 * Describes a raster image entity for read-only display in three groups: image adjustments
 * (brightness, contrast, fade), geometry (insertion point, rotation, width, height, scale) and
 * miscellaneous file and visibility flags. Each property is a direct pass-through to one private
 * field, so the object reports only what its caller assigns. Ranges named in the summaries are not
 * enforced, and no rule ties width, height and scale together.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace Cyvovo.Novapoint.Core.UI.ODA
{
    /// <summary>
    /// 光栅特性类.
    /// </summary>
    public class RasterImageProperty : EntityProperty
    {

        /// <summary>
        /// The setter does not clamp, so a value outside -100 to 100 is kept and displayed as
        /// given; 0 is the default when unset.
        /// </summary>
        int nBrightness;
        /// <summary>
        /// 指定从-100至100的亮度值
        /// </summary>
        [Display(Name = "Brightness", Order = 30), Category("Image Adjust"), ReadOnly(true)]
        public int Brightness { get => nBrightness; set => nBrightness = value; }

        int nContrast;
        /// <summary>
        /// 指定从-100至100的对比度的值.
        /// </summary>
        [Display(Name = "Contrast", Order = 31), Category("Image Adjust"), ReadOnly(true)]
        public int Contrast { get => nContrast; set => nContrast = value; }

        /// <summary>
        /// Fade has no clamping either, though its summary gives a range of 0 to 100.
        /// </summary>
        int nFade;
        /// <summary>
        /// 指定从-0到100褪色的值.
        /// </summary>
        [Display(Name = "Fade", Order = 32), Category("Image Adjust"), ReadOnly(true)]
        public int Fade { get => nFade; set => nFade = value; }

        /// <summary>
        /// The insertion point is split into three doubles, each set on its own, so an unfilled
        /// object shows the point (0, 0, 0).
        /// </summary>
        double dInsertPosX;
        /// <summary>
        /// 图像位置的X坐标.
        /// </summary>
        [Display(Name = "Position X", Order = 40), Category("Geometry"), ReadOnly(true)]
        public double PositionX { get => dInsertPosX; set => dInsertPosX = value; }

        double dInsertPosY;
        /// <summary>
        /// 图像位置的Y坐标.
        /// </summary>
        [Display(Name = "Position Y", Order = 41), Category("Geometry"), ReadOnly(true)]
        public double PositionY { get => dInsertPosY; set => dInsertPosY = value; }

        double dInsertPosZ;
        /// <summary>
        /// 图像位置的Z坐标.
        /// </summary>
        [Display(Name = "Position Z", Order = 42), Category("Geometry"), ReadOnly(true)]
        public double PositionZ { get => dInsertPosZ; set => dInsertPosZ = value; }

        /// <summary>
        /// Stored as assigned with no unit conversion.
        /// </summary>
        double dRotation;
        /// <summary>
        /// 图像的旋转角度.
        /// </summary>
        [Display(Name = "Rotation", Order = 43), Category("Geometry"), ReadOnly(true)]
        public double Rotation { get => dRotation; set => dRotation = value; }

        double dWidth;
        /// <summary>
        /// 图像的宽度.
        /// </summary>
        [Display(Name = "Width", Order = 44), Category("Geometry"), ReadOnly(true)]
        public double Width { get => dWidth; set => dWidth = value; }

        double dHeight;
        /// <summary>
        /// 图像的高度.
        /// </summary>
        [Display(Name = "Height", Order = 45), Category("Geometry"), ReadOnly(true)]
        public double Height { get => dHeight; set => dHeight = value; }

        /// <summary>
        /// Not computed from Width and Height; changing any one of the three leaves the others as
        /// they were.
        /// </summary>
        double dScale;
        /// <summary>
        /// 图像的缩放值.
        /// </summary>
        [Display(Name = "Scale", Order = 46), Category("Geometry"), ReadOnly(true)]
        public double Scale { get => dScale; set => dScale = value; }



        /// <summary>
        /// FileName and SavedPath are kept apart. Nothing here joins them or checks that the file
        /// exists, and both stay null until set.
        /// </summary>
        string strFileName;
        /// <summary>
        /// 图像文件的名称.
        /// </summary>
        [Display(Name = "Name", Order = 50), Category("Misc"), ReadOnly(true)]
        public string FileName { get => strFileName; set => strFileName = value; }

        string strSavedPath;
        /// <summary>
        /// 保存图像文件的路径.
        /// </summary>
        [Display(Name = "Saved Path", Order = 51), Category("Misc"), ReadOnly(true)]
        public string SavedPath { get => strSavedPath; set => strSavedPath = value; }

        /// <summary>
        /// Like the other flags here, false until set, so an unfilled object reports the image as
        /// not shown and not clipped.
        /// </summary>
        bool bShowImage;
        /// <summary>
        /// 如果光栅图像应该是可见的，则为<c>true</c>借此 ShowImage.
        /// </summary>
        [Display(Name = "Show image", Order = 52), Category("Misc"), ReadOnly(true)]
        public bool ShowImage { get => bShowImage; set => bShowImage = value; }

        bool bShowClipped;
        /// <summary>
        /// 如果光栅图像的边界剪辑设置为<c>true</c>.
        /// </summary>
        [Display(Name = "Show clipped", Order = 53), Category("Misc"), ReadOnly(true)]
        public bool ShowClipped { get => bShowClipped; set => bShowClipped = value; }

        /// <summary>
        /// The property's name, BackgroundTrasparency, is spelled differently from this field, so
        /// bindings or lookups by name must use the property's spelling.
        /// </summary>
        bool bBackgroundTransparency;
        /// <summary>
        /// 如果精光图像的透明度为<c>true</c>.
        /// </summary>
        [Display(Name = "Background transparency", Order = 54), Category("Misc"), ReadOnly(true)]
        public bool BackgroundTrasparency { get => bBackgroundTransparency; set => bBackgroundTransparency = value; }
    }
}
