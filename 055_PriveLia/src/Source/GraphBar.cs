/*
 * Models a horizontal bar that sits on a numbered line, with its vertical position taken from a
 * BarLocator and its horizontal span from the rectangle's corner points. Split cuts a bar at a
 * chainage: the bar keeps the left part, and a new bar named after the original takes the right
 * part. The new bar is then placed right after this one in the owner's TunnelItemList.
 */
using System;
using Syncfusion.Windows.Forms.Grid;
namespace PriveLia.Source {
	public class GraphBar : GraphRectangle {
		protected int m_Line;
		protected BarLocator m_BL;
		private GraphBar m_CopyOf = null;
		private int        m_NCopies = 0;
		/// <summary>
		/// With no locator, the bar is built at Y 0 with height 1; otherwise Y and height come from
		/// the locator for iLine.
		/// </summary>
		public GraphBar(GraphFigureOwner gOwner, long iID, double fX, double fW, GraphRectangle.ItemType tITyp, int iLine, BarLocator bBL) : base(gOwner, fX, bBL == null ? 0 : bBL.Locate(iLine), fW, bBL == null ? 1 : bBL.BarHeight, tITyp) {
			Locator = bBL;
			Line = iLine;
			m_ID = iID;
		}
		public GraphBar(GraphBar tOCopy) : base(tOCopy) {
			CopyOwn(tOCopy);
		}
		public void Copy(GraphBar tOCopy) {
			Copy((GraphFigure)tOCopy);
			CopyOwn(tOCopy);
		}
		public void CopyOwn(GraphBar tOCopy) {
			m_Line = tOCopy.m_Line;
			// The locator is rebuilt from the source's, so a copy does not share it; CopyOf and
			// NCopies are not copied.
			m_BL = new BarLocator(tOCopy.m_BL);
		}
		public override GraphFigure MakeCopy() {
			return new GraphBar(this);
		}
		public BarLocator BarLoc {
			get { return m_BL; }
			set { m_BL = value; }
		}
		public void SetMinX(double X) {
			// Points 0 and 3 form the left edge; SetMaxX moves points 1 and 2, the right edge.
			m_PointData[0].X = m_PointData[3].X = X;
		}
		public void SetMaxX(double X) {
			m_PointData[1].X = m_PointData[2].X = X;
		}
		public override bool Equals(object obj) {
			if (!obj.GetType().IsInstanceOfType(this)) return false;
			GraphBar gb =(GraphBar)obj;
			if (m_Line != gb.m_Line) return false;
			if (!m_BL.Equals(gb.m_BL)) return false;
			return base.Equals(obj);
		}
		public void Locate() {
			// Keeps the current height and puts the lower-index edge dH above the located Y; e.g.
			// p0.Y=10, p2.Y=14, Locate gives 20: p0/p1 become 16, p2/p3 become 20.
			double		Y = Locator.Locate(Line), dH = m_PointData[2].Y - m_PointData[0].Y;
			m_PointData[1].Y =                      m_PointData[0].Y = Y - dH;
			m_PointData[2].Y = m_PointData[3].Y =   Y;
		}
		public int Line {
			get			{ return m_Line; }
			set			{ m_Line = value; }
		}
		public BarLocator Locator {
			get			{ return m_BL; }
			set			{ m_BL = value; }
		}
		public override int IsGraphBar {
			get { return 1; }
		}
		public GraphBar CopyOf {
			get		{ return m_CopyOf; }
			set		{ m_CopyOf =value; }
		}
		public int NCopies {
			get		{ return m_NCopies; }
		}
		public string GetCopyName() {
			// Only an original bar numbers copies; each call consumes one number, so names run
			// "Name - Copy[0]", "Copy[1]" and so on.
			if (CopyOf != null) return "Error - cannot copy name from non-original element";
			string sS = string.Format("{0} - Copy[{1}]", Name, m_NCopies++);
			return sS;
		}
		public virtual int Split(double dChain, GraphBar bOptional) {
			GraphBar	bNew =  bOptional == null ? new GraphBar(this) : bOptional;
			GraphBar	bPrevVisible = null;
			GraphFigure[] vNewItemList;
			int			iI, iOff = 0;
			long		iLastVisibleID = -1;
			bNew.ID = -Math.Abs(ID);
			// CopyOf always points at the first original, even when a copy is split again, so copy
			// numbers come from one counter.
			if (CopyOf == null)  bNew.CopyOf = this;
			else				 bNew.CopyOf = CopyOf;
			bNew.Name = bNew.CopyOf.GetCopyName();
			SetMaxX(dChain);
			bNew.SetMinX(dChain);
			vNewItemList = new GraphFigure[m_Owner.TunnelItemList.Length+1];
			for (iI = 0; iI < m_Owner.TunnelItemList.Length; iI++) {
				// bPrevVisible holds the item before index iI, so bNew goes in right after this
				// bar; e.g. [A, this, B] becomes [A, this, bNew, B], and iOff then shifts every
				// later item by one.
				if (this == bPrevVisible) {
					vNewItemList[iI] = bNew;
					iOff = 1;
				}
				vNewItemList[iI+iOff] = m_Owner.TunnelItemList[iI];
				iLastVisibleID = m_Owner.TunnelItemList[iI].ID;
				bPrevVisible = m_Owner.TunnelItemList[iI] as GraphBar;
			}
			// Covers the case where this bar is the last item, so bNew fills the extra final slot.
			if (this == bPrevVisible)
				vNewItemList[iI] = bNew;
			m_Owner.TunnelItemList = vNewItemList;
			return 1;
		}
	}
}
