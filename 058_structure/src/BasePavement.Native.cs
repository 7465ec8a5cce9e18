using System;
using System.Drawing;
using CyvoVo.Novapoint.DomainSupport.Structure;

namespace structure
{
    public partial class BasePavement
    {
        /// <summary>
        /// A new pavement that this wrapper owns until a reference line takes it.
        /// </summary>
        public unsafe BasePavement() : this(NativeRecord.New<CBasePavement>())
        {
            m_bdeleteUnmanaged = true;
        }

        /// <summary>
        /// Frees the native pavement once, and only when this wrapper owns it.
        /// </summary>
        private unsafe void WDispose(bool disposing)
        {
            if (!m_disposed && m_native != null && m_bdeleteUnmanaged)
                NativeHeap.Delete(m_native);
            m_native = null;
            m_disposed = true;
        }

        /// <summary>
        /// The native class of the element.
        /// </summary>
        public virtual string DetailedImplementationName
        {
            get { return "CBasePavement"; }
        }

        /// <summary>
        /// Draws the pavement's settings at the chainage onto the canvas window's image.
        /// </summary>
        public unsafe void DrawMe(IntPtr hWnd, IntPtr hDC, BaseDrawAtt drawAtt, Rectang window, double chainage)
        {
            // The stand-in draws on the image itself: the device context lent goes back at once.
            NativeMethods.ReleaseDeviceContext(hDC);
            System.Windows.Forms.PictureBox canvas = System.Windows.Forms.Control.FromHandle(hWnd) as System.Windows.Forms.PictureBox;
            if (canvas == null || canvas.Image == null)
                return;
            using (Graphics graphics = Graphics.FromImage(canvas.Image))
                NativeMethods.CBasePavement_DrawMe(m_native, graphics, drawAtt.Native, canvas.Image.Width, canvas.Image.Height, chainage);
        }
    }
}
