using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using log4net;
using Cyvovo.Core.Configuration;
using Cyvovo.Core.IO;
using Cyvovo.Core.UI.Forms;
using Cyvovo.Core.UI.ObjectRenderSystem;

namespace Cyvovo.Core.UI
{
    /// <summary>
    /// Base of the windows that draw models (plan, 3D and section views): the window shows the
    /// object sets in <see cref="Data"/>, drawn by its render manager with the current drawing
    /// rule; the view itself (camera, extent) is the derived window's.
    /// </summary>
    public abstract class GraphicalWindow : DataWindow, IZoom
    {
        private static readonly ILog m_Log = LogManager.GetLogger(typeof(GraphicalWindow));

        private readonly RenderManager m_RenderManager = new RenderManager();

        /// <summary>Where a captured image of the window goes.</summary>
        public enum ScreenCaptureTarget
        {
            /// <summary>To the clipboard.</summary>
            Clipboard,

            /// <summary>To a file in the given folder.</summary>
            SaveToFolder,

            /// <summary>To a file named by the time, in the user's pictures folder.</summary>
            SaveTimeToLocalFolder,

            /// <summary>The whole application window, to the clipboard.</summary>
            FullApplicationWindow
        }

        /// <summary>Gets the render manager that draws the window's objects.</summary>
        public RenderManager RenderManager
        {
            get { return m_RenderManager; }
        }

        /// <summary>Gets or sets the drawing rule the window draws with.</summary>
        public DrawingRuleItem CurrentDrawingRule { get; set; }

        /// <summary>Gets whether a click in the window picks objects, rather than moving the view.</summary>
        public bool SelectionModeActive { get; private set; }

        /// <summary>Moves the view so that all objects shown are in sight.</summary>
        public abstract void ZoomToExtent();

        /// <summary>Moves the view so that the box is in sight.</summary>
        public abstract void ZoomToExtent(Math.BoundingBox3D box);

        /// <summary>Writes where the view looks from and along (its sight) as an element to the writer.</summary>
        public abstract void WriteSightToXML(System.Xml.XmlWriter writer);

        /// <summary>Shows these object sets instead of those shown, drawn with the drawing rule of that name.</summary>
        public abstract void RefreshView(List<SourceDisplayDataPair> data, string drawingRuleName);

        /// <summary>Moves the view so that all objects shown are in sight.</summary>
        public void ZoomExtents()
        {
            ZoomToExtent();
        }

        /// <summary>Makes a click in the window pick objects, as the select manager asks for.</summary>
        public void SetSelectionModeActive()
        {
            SelectionModeActive = true;
        }

        /// <summary>Draws the window anew, with the selection and highlight its render manager holds now.</summary>
        public void RedrawWindow()
        {
            Invalidate(true);
            Update();
        }

        /// <summary>Captures an image of the window and sends it where the target says.</summary>
        /// <param name="folder">The folder for <see cref="ScreenCaptureTarget.SaveToFolder"/>.</param>
        /// <param name="target">Where the image goes.</param>
        /// <param name="imageFormat">The image format name, such as "png" or "jpeg".</param>
        /// <param name="includeDataWindows">Whether the data windows around the window are captured too, with the whole application window.</param>
        /// <returns>The file written; null when the image went to the clipboard.</returns>
        public string CaptureWindow(string folder, ScreenCaptureTarget target, string imageFormat, bool includeDataWindows)
        {
            Control captured = includeDataWindows || target == ScreenCaptureTarget.FullApplicationWindow ? (Control)FindForm()?.TopLevelControl ?? this : this;
            using (var bitmap = new Bitmap(System.Math.Max(1, captured.Width), System.Math.Max(1, captured.Height)))
            {
                captured.DrawToBitmap(bitmap, new Rectangle(0, 0, bitmap.Width, bitmap.Height));

                if (target == ScreenCaptureTarget.Clipboard || target == ScreenCaptureTarget.FullApplicationWindow)
                {
                    Clipboard.SetImage(bitmap);
                    return null;
                }

                ImageFormat format = ToImageFormat(imageFormat);
                string directory = target == ScreenCaptureTarget.SaveToFolder && !string.IsNullOrWhiteSpace(folder)
                    ? folder
                    : Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
                string name = target == ScreenCaptureTarget.SaveToFolder ? Text : DateTime.Now.ToString("yyyyMMdd_HHmmss");
                foreach (char invalid in Path.GetInvalidFileNameChars())
                    name = name.Replace(invalid, '_');

                Directory.CreateDirectory(directory);
                string fileName = Path.Combine(directory, name + "." + format.ToString().ToLowerInvariant());
                bitmap.Save(fileName, format);
                m_Log.InfoFormat("Window captured to {0}", fileName);
                return fileName;
            }
        }

        private static ImageFormat ToImageFormat(string imageFormat)
        {
            switch ((imageFormat ?? string.Empty).Trim().TrimStart('.').ToLowerInvariant())
            {
                case "jpg":
                case "jpeg":
                    return ImageFormat.Jpeg;
                case "bmp":
                    return ImageFormat.Bmp;
                case "gif":
                    return ImageFormat.Gif;
                case "tif":
                case "tiff":
                    return ImageFormat.Tiff;
                default:
                    return ImageFormat.Png;
            }
        }
    }
}
