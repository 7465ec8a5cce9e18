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
        /// The native class of the element with its side: CBasePavementL or CBasePavementR.
        /// </summary>
        public virtual string DetailedImplementationName
        {
            get { return IsLeft() ? "CBasePavementL" : "CBasePavementR"; }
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

        /// <summary>
        /// A copy of the pavement with all its values (and its own copy of the curb stone), owned by
        /// the new wrapper until a reference line takes it.
        /// </summary>
        public unsafe BasePavement CloneElement()
        {
            CBasePavement* copy = NativeRecord.Clone(m_native);
            if (NativeRecord.Has(m_native, "CurbStone"))
                NativeRecord.Set(copy, "CurbStone", (IntPtr)NativeRecord.Clone((CBaseCurbStone*)NativeRecord.Get<IntPtr>(m_native, "CurbStone")));
            BasePavement pavement = new BasePavement(copy);
            pavement.m_bdeleteUnmanaged = true;
            return pavement;
        }

        public unsafe string GetName() => NativeRecord.Get<string>(m_native, "Name") ?? "";

        public unsafe void SetName(string name) => NativeRecord.Set(m_native, "Name", name ?? "");

        public unsafe double GetFromChainage() => NativeRecord.Get<double>(m_native, "FromChainage");

        public unsafe void SetFromChainage(double chainage) => NativeRecord.Set(m_native, "FromChainage", chainage);

        public unsafe double GetToChainage() => NativeRecord.Get<double>(m_native, "ToChainage");

        public unsafe void SetToChainage(double chainage) => NativeRecord.Set(m_native, "ToChainage", chainage);

        public unsafe void SetRefLineNo(int refLineNo) => NativeRecord.Set(m_native, "RefLineNo", refLineNo);

        /// <summary>
        /// The text the pavement is listed with among the line's elements; "" when it has none.
        /// </summary>
        public unsafe string GetElementDescription() => NativeRecord.Get<string>(m_native, "ElementDescription") ?? "";

        /// <summary>
        /// Whether the pavement lies on the left side of the road (else the right).
        /// </summary>
        public unsafe bool IsLeft() => NativeRecord.Get<bool>(m_native, "Left");

        public unsafe void SetLeft(bool left) => NativeRecord.Set(m_native, "Left", left);

        /// <summary>
        /// The number of the road surface point the pavement starts from.
        /// </summary>
        public unsafe double GetRoadConnectionSurfaceNo() => NativeRecord.Get<double>(m_native, "RoadConnectionSurfaceNo");

        /// <summary>
        /// The inclination of the pavement's top at its outer end.
        /// </summary>
        public unsafe double GetFinalInclination() => NativeRecord.Get<double>(m_native, "FinalInclination");

        public unsafe void SetFinalInclination(double inclination) => NativeRecord.Set(m_native, "FinalInclination", inclination);

        public unsafe double GetPavementSurfaceThickness() => NativeRecord.Get<double>(m_native, "PavementSurfaceThickness");

        public unsafe void SetPavementSurfaceThickness(double thickness) => NativeRecord.Set(m_native, "PavementSurfaceThickness", thickness);

        public unsafe double GetCurbstoneWidth() => NativeRecord.Get<double>(m_native, "CurbstoneWidth");

        public unsafe void SetCurbstoneWidth(double width) => NativeRecord.Set(m_native, "CurbstoneWidth", width);

        /// <summary>
        /// The pavement's own copy of its curb stone; null when it has none.
        /// </summary>
        public unsafe BaseCurbStone GetCurbStone()
        {
            return NativeRecord.Has(m_native, "CurbStone") ? new BaseCurbStone((CBaseCurbStone*)NativeRecord.Get<IntPtr>(m_native, "CurbStone")) : null;
        }

        /// <summary>
        /// The pavement's cross-section: its points (each a width out and a height up from the one
        /// before) as x, y, x, y...
        /// </summary>
        public unsafe System.Collections.ArrayList GetShape()
        {
            if (!NativeRecord.Has(m_native, "Shape"))
                NativeRecord.Set(m_native, "Shape", new System.Collections.ArrayList());
            return NativeRecord.Get<System.Collections.ArrayList>(m_native, "Shape");
        }

        /// <summary>
        /// Adds a point at the end of the shape.
        /// </summary>
        public void AddPoint(double width, double height)
        {
            GetShape().AddRange(new object[] { width, height });
        }

        /// <summary>
        /// Gives the shape's point at the index another width and height.
        /// </summary>
        public void UpdatePoint(int index, double width, double height)
        {
            System.Collections.ArrayList shape = GetShape();
            shape[2 * index] = width;
            shape[2 * index + 1] = height;
        }

        /// <summary>
        /// Takes the last point off the shape.
        /// </summary>
        public void RemovePoint()
        {
            System.Collections.ArrayList shape = GetShape();
            if (shape.Count >= 2)
                shape.RemoveRange(shape.Count - 2, 2);
        }
    }
}
