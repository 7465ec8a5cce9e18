using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;
using log4net;
using Cyvovo.Core.Configuration;
using Cyvovo.Core.IO;
using Cyvovo.Core.Model;
using Cyvovo.Core.Selection;
using Cyvovo.Core.UI.Forms;
using Cyvovo.Core.UI.ObjectRenderSystem;

namespace Cyvovo.Core.UI
{
    /// <summary>
    /// Base of the windows that draw models (plan, 3D and section views): the window shows the
    /// object sets in <see cref="Data"/>, drawn by its render manager with the current drawing
    /// rule; the view itself (camera, extent) is the derived window's. The Edit chunk's Select All selects the
    /// objects it shows, the Print chunk prints its picture.
    /// </summary>
    public abstract class GraphicalWindow : DataWindow, IZoom, ISelectAllSupport, IPrintSupport
    {
        private static readonly ILog m_Log = LogManager.GetLogger(typeof(GraphicalWindow));

        private readonly RenderManager m_RenderManager = new RenderManager();
        private PrintDocument m_PrintDocument;

        /// <summary>Where a captured image of the window goes.</summary>
        public enum ScreenCaptureTarget
        {
            /// <summary>To the clipboard.</summary>
            Clipboard,

            /// <summary>To a file in the given folder.</summary>
            SaveToFolder,

            /// <summary>To the clipboard and to a file named by the time, in the given folder (the user's pictures folder when none is given).</summary>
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

                if (target != ScreenCaptureTarget.SaveToFolder)
                    Clipboard.SetImage(bitmap);
                if (target == ScreenCaptureTarget.Clipboard || target == ScreenCaptureTarget.FullApplicationWindow)
                    return null;

                ImageFormat format = ToImageFormat(imageFormat);
                string directory = !string.IsNullOrWhiteSpace(folder)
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

        /// <summary>Selects every object the window shows, as its object sets find them now.</summary>
        public void SelectAll()
        {
            var items = new List<SelectedItemBase>();
            foreach (SourceDisplayDataPair pair in Data)
            {
                pair.EnsureDisplayQuery();
                pair.Display.ForceUpdate();
                IObjectSet objectSet = pair.Display.ObjectSet;
                for (int i = 0; i < objectSet.Count; i++)
                    items.Add(new SelectedItemBase(objectSet.GetItem(i)));
            }
            SelectManager.Instance.MultipleItemsChosen(items, ItemCombinationMethod.Replace);
        }

        /// <summary>Gets whether the window shows any object sets to select from.</summary>
        public bool CanSelectAll()
        {
            return Data.Count > 0;
        }

        /// <summary>Prints the window's picture on the printer the print dialog chooses.</summary>
        public void Print()
        {
            using (var dialog = new PrintDialog { Document = PrintDocument, UseEXDialog = true })
            {
                if (dialog.ShowDialog(FindForm()) == DialogResult.OK)
                    PrintDocument.Print();
            }
        }

        public bool CanPrint()
        {
            return true;
        }

        /// <summary>Shows the page the window's picture is printed on.</summary>
        public void ShowPrintPreview()
        {
            using (var dialog = new PrintPreviewDialog { Document = PrintDocument })
                dialog.ShowDialog(FindForm());
        }

        public bool CanShowPrintPreview()
        {
            return true;
        }

        /// <summary>Lets the user choose the paper, orientation and margins the window is printed with.</summary>
        public void ShowPageSetup()
        {
            using (var dialog = new PageSetupDialog { Document = PrintDocument })
                dialog.ShowDialog(FindForm());
        }

        public bool CanShowPageSetup()
        {
            return true;
        }

        /// <summary>The document the window is printed as, kept with its page settings while the window is open.</summary>
        private PrintDocument PrintDocument
        {
            get
            {
                if (m_PrintDocument == null)
                {
                    m_PrintDocument = new PrintDocument();
                    m_PrintDocument.PrintPage += PrintDocument_PrintPage;
                }
                m_PrintDocument.DocumentName = Text;
                return m_PrintDocument;
            }
        }

        /// <summary>Draws the window's picture within the page's margins, its proportions kept.</summary>
        private void PrintDocument_PrintPage(object sender, PrintPageEventArgs e)
        {
            using (var bitmap = new Bitmap(System.Math.Max(1, Width), System.Math.Max(1, Height)))
            {
                DrawToBitmap(bitmap, new Rectangle(0, 0, bitmap.Width, bitmap.Height));
                Rectangle margins = e.MarginBounds;
                double scale = System.Math.Min((double)margins.Width / bitmap.Width, (double)margins.Height / bitmap.Height);
                e.Graphics.DrawImage(bitmap, margins.Left, margins.Top, (float)(bitmap.Width * scale), (float)(bitmap.Height * scale));
            }
            e.HasMorePages = false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                m_PrintDocument?.Dispose();
            base.Dispose(disposing);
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
