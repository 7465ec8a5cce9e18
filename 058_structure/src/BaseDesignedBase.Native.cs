using System;
using System.Collections.Generic;
using System.Drawing;
using CyvoVo.Novapoint.DomainSupport.Structure;

namespace structure
{
    public partial class BaseDesignedBase
    {
        /// <summary>
        /// A new designed base: unnamed, on no line, 0 to 0. The wrapper does not own it (a base is
        /// handed to its reference line).
        /// </summary>
        public unsafe BaseDesignedBase() : this(NativeMethods.BDDB_New())
        {
        }

        /// <summary>
        /// The index-th cross-section point within the tolerance of a click at (x, y), picked for the
        /// redesign (its x in hitX); false without one.
        /// </summary>
        public unsafe bool HitSectionPoint2(double x, double y, double tolerance, int index, ref double hitX)
        {
            return NativeMethods.BDDB_HitSectionPoint2(m_native, x, y, tolerance, index, ref hitX);
        }

        /// <summary>
        /// Draws the cross-section at the chainage onto the canvas window's image, with the points a
        /// redesign picks from while it goes on.
        /// </summary>
        public unsafe void DrawMe(IntPtr hWnd, IntPtr hDC, BaseDrawAtt drawAtt, Rectang window, bool designStarted, double chainage)
        {
            // The stand-in draws on the image itself: the device context lent goes back at once.
            NativeMethods.ReleaseDeviceContext(hDC);
            System.Windows.Forms.PictureBox canvas = System.Windows.Forms.Control.FromHandle(hWnd) as System.Windows.Forms.PictureBox;
            if (canvas == null || canvas.Image == null)
                return;
            Rectangle? zoom = null;
            if (window != null)
                zoom = Rectangle.FromLTRB(window.Left, window.Top, window.Right, window.Bottom);
            using (Graphics graphics = Graphics.FromImage(canvas.Image))
                NativeMethods.BDDB_DrawMe(m_native, graphics, drawAtt.Native, canvas.Image.Width, canvas.Image.Height, zoom, designStarted, chainage);
        }

        /// <summary>
        /// The native class of the element.
        /// </summary>
        public string ImplementationName
        {
            get { return "CBaseDesignedBase"; }
        }

        /// <summary>
        /// A copy of the base with all its values, for another reference line to take.
        /// </summary>
        public unsafe BaseDesignedBase CloneElement()
        {
            return new BaseDesignedBase(NativeMethods.BDDB_Clone(m_native));
        }

        public unsafe string GetName()
        {
            return NativeMethods.BDDB_GetName(m_native);
        }

        public unsafe void SetName(string name)
        {
            NativeMethods.BDDB_SetName(m_native, name);
        }

        public unsafe double GetFromChainage()
        {
            return NativeMethods.BDDB_GetFromChainage(m_native);
        }

        public unsafe void SetFromChainage(double chainage)
        {
            NativeMethods.BDDB_SetFromChainage(m_native, chainage);
        }

        public unsafe double GetToChainage()
        {
            return NativeMethods.BDDB_GetToChainage(m_native);
        }

        public unsafe void SetToChainage(double chainage)
        {
            NativeMethods.BDDB_SetToChainage(m_native, chainage);
        }

        public unsafe void SetRefLineNo(int refLineNo)
        {
            NativeMethods.BDDB_SetRefLineNo(m_native, refLineNo);
        }

        /// <summary>
        /// The text the base is listed with among the line's elements.
        /// </summary>
        public unsafe string GetElementDescription()
        {
            return NativeMethods.BDDB_GetElementDescription(m_native);
        }

        /// <summary>
        /// The chainage and points of the user's extra profile at the index (the points are added
        /// to the list).
        /// </summary>
        public unsafe void GetUserExtraProfileAtIndex(int index, out double chainage, List<PointF> points)
        {
            NativeMethods.BDDB_GetUserExtraProfileAtIndex(m_native, index, out chainage, points);
        }

        public unsafe void UpdateUserExtraProfileAtIndex(int index, double chainage, List<PointF> points)
        {
            NativeMethods.BDDB_UpdateUserExtraProfileAtIndex(m_native, index, chainage, points);
        }

        public unsafe void AddUserExtraProfile(double chainage, List<PointF> points)
        {
            NativeMethods.BDDB_AddUserExtraProfile(m_native, chainage, points);
        }

        /// <summary>
        /// Frees the native base once, and only when this wrapper owns it.
        /// </summary>
        private unsafe void WDispose(bool disposing)
        {
            if (!m_disposed && m_native != null && m_bdeleteUnmanaged)
                NativeHeap.Delete(m_native);
            m_native = null;
            m_disposed = true;
        }
    }
}
