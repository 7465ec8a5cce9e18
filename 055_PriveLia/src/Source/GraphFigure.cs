/*
 * Serves as the abstract base for drawable figures. Each figure holds a point list, a hashtable of
 * drawing properties, string maps of signals and requirements, an ID, a name and a description.
 * Extents and min/max coordinates are derived from the points. RoleOfPoint hit-tests a location
 * against the figure's edges through Utilities.PointOnLine and ProximityInfo. Subclasses supply
 * drawing, proximity codes, the inside test and copying; they also fill m_PointData, which the
 * base constructor leaves null.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Reflection;
using System.Drawing;
using Syncfusion.Windows.Forms.Grid;
using PriveLia.Controls;

namespace PriveLia.Source {
	public abstract class GraphFigure : IComparable {
		protected const int C_LineMargin = 2;

		protected Hashtable			m_DrawProps;
		protected GraphFigureOwner	m_Owner;
		protected long				m_ID;
		protected PointD[]			m_PointData = null;
		protected Dictionary<string,string> m_Signals;
		protected Dictionary<string,string> m_Requirements;
		protected string			m_Description;
		protected string			m_Name;
		public GraphFigure(GraphFigureOwner gOwner) {
			m_Owner = gOwner;
			m_DrawProps = new Hashtable();
			// An ID of -1 marks a figure that has not been given one.
			m_ID = -1;
			m_Signals = new Dictionary<string, string>();
			m_Requirements = new Dictionary<string,string>();
		}
		public GraphFigure(GraphFigure gSource) {
			Copy(gSource);
		}
		public abstract void DoDraw(RefLinePresenter rRLP, System.Drawing.Graphics gGraph);
		public abstract ProximityInfo.ProximityCode GetProxCode(ProximityInfo ProxInfo);
		public System.Drawing.Color MainColor {
			get	{
				Color result = Color.Black;
				// With no "Color" entry the figure reports black.
				if (m_DrawProps.ContainsKey("Color"))
					result = (Color)m_DrawProps["Color"];
				return result;
			}
			set { m_DrawProps["Color"] =  value;}
		}
		/// <summary>
		/// Points and both string maps are copied into new objects, and the property table into a
		/// new Hashtable, so later edits on either figure don't reach the other. The source must
		/// have point data, and the ID is not copied.
		/// </summary>
		public void Copy(GraphFigure gSource) {
			m_DrawProps = new Hashtable(gSource.m_DrawProps);
			m_Owner = gSource.m_Owner;
			m_PointData = new PointD[gSource.m_PointData.Length];
			for (int iI = 0; iI < m_PointData.Length; iI++)
				m_PointData[iI] = new PointD(gSource.m_PointData[iI].X, gSource.m_PointData[iI].Y);
			m_Signals = new Dictionary<string,string>(gSource.m_Signals);
			m_Requirements = new Dictionary<string,string>(gSource.m_Requirements);
			m_Name = gSource.m_Name;
			m_Description = gSource.m_Description;
		}
		public abstract GraphFigure MakeCopy();
		public override bool Equals(object obj) {
			// Passes when this is of obj's type or a subtype. Only draw properties and points are
			// compared; ID, name, description, signals and requirements are ignored.
			if (!obj.GetType().IsInstanceOfType(this)) return false;
			GraphFigure gf = (GraphFigure)obj;
			object oOb;
			IDictionaryEnumerator dEnum = m_DrawProps.GetEnumerator();
			// Every property of this figure must exist in the other with an equal value; extra
			// keys on the other side don't make them unequal.
			while (dEnum.MoveNext()) {
				if (gf.m_DrawProps.ContainsKey(dEnum.Key)) oOb = gf.m_DrawProps[dEnum.Key];
				else return false;
				if (!oOb.Equals(dEnum.Value)) return false;
			}
			if (m_PointData.Length != gf.m_PointData.Length) return false;
			for (int iI	= 0; iI < m_PointData.Length; iI++) {
				if (!m_PointData[iI].Equals(gf.m_PointData[iI]))
					return false;
			}
			return true;
		}
		public Hashtable DrawProperties { 
			get { return m_DrawProps; }
		}
		public virtual GraphFigure MoveLeftSide(double dNewValue, GraphFigure[] vNeighbours, double dMax, double dMin, int iFlags) { return null; }
		public virtual GraphFigure MoveRightSide(double dNewValue, GraphFigure[] vNeighbours, double dMax, double dMin, int iFlags) {return null; }
		public RectangleD	GetExtent() {
			RectangleD	result;
			double		X0 = 0, Y0 = 0, X1 = 0, Y1 = 0;
			// With no points the loop never runs and the extent is a zero rectangle at the origin.
			for (int iI = 0; m_PointData != null  && iI < m_PointData.Length; iI++) {
				if (iI == 0) {
					X0 = X1 = m_PointData[0].X;
					Y0 = Y1 = m_PointData[0].Y;
				}
				else {
					X0 = Math.Min(X0,m_PointData[iI].X);
					Y0 = Math.Min(Y0,m_PointData[iI].Y);
					X1 = Math.Max(X1,m_PointData[iI].X);
					Y1 = Math.Max(Y1,m_PointData[iI].Y);
				}
			}
			result =  new RectangleD(X0, Y0, X1-X0, Y1-Y0);
			return result;
		}
		public virtual double MinX {
			get {
				// With no points MinX and MinY return double.MaxValue and the max getters
				// double.MinValue.
				double		dRes = double.MaxValue;
				for (int iI = 0; m_PointData != null  && iI < m_PointData.Length; iI++) {
					if (dRes > m_PointData[iI].X) dRes = m_PointData[iI].X;
				}
				return dRes;
			}
		}
		public virtual double MinY {
			get {
				double		dRes = double.MaxValue;
				for (int iI = 0; m_PointData != null  && iI < m_PointData.Length; iI++) {
					if (dRes > m_PointData[iI].Y) dRes = m_PointData[iI].Y;
				}
				return dRes;
			}
		}
		public virtual double MaxX {
			get {
				double		dRes = double.MinValue;
				for (int iI = 0; m_PointData != null  && iI < m_PointData.Length; iI++) {
					if (dRes < m_PointData[iI].X) dRes = m_PointData[iI].X;
				}
				return dRes;
			}
		}
		public virtual double MaxY {
			get {
				double		dRes = double.MinValue;
				for (int iI = 0; m_PointData != null  && iI < m_PointData.Length; iI++) {
					if (dRes < m_PointData[iI].Y) dRes = m_PointData[iI].Y;
				}
				return dRes;
			}
		}
		public long ID {
			get			{ return m_ID; }
			set			{ m_ID = value; }
		}
		public virtual string Description {
			get			{ return m_Description; }
			set			{ m_Description = value; }
		}
		public string Name {
			get			{ return m_Name; }
			set			{ m_Name = value; }
		}
		public virtual ArrayList RoleOfPoint(double fX, double fY, double dTolerance) {
			if (m_PointData.Length < 1) return null;
			int				iS, iS1, iIn;
			bool			bClosed = false;
			// Any "Closed" entry counts, whatever its value; without it, the step at index 0 tests
			// no edge.
			if (DrawProperties.ContainsKey("Closed")) bClosed = true;
			PointD			pA = m_PointData[m_PointData.Length-1], pB;
			PointD			C = new PointD(fX, fY);
			double			dDist, dParam;
			bool			bInside;
			ArrayList		alRes = new ArrayList();
			ProximityInfo	PrInfo;
			iIn = InSide(fX, fY);
			for (iS = 0; iS < m_PointData.Length; iS++) {
				pB = m_PointData[iS];
				if (iS == 0 && !bClosed) {
				}
				else  {
					// The tolerance is used in full when InSide returns 1 and halved when it
					// returns 0, so points outside must be closer to count.
					iS1 = Utilities.PointOnLine(pB, pA, C, dTolerance/(2 - iIn%2), out dDist, out dParam, out bInside);
					// pA advances before the continue, so the next test starts from this point
					// even when this edge missed.
					pA = pB;
					if (iS1 == 0) continue;
					PrInfo = new ProximityInfo(this, iS, dDist, dParam, iIn == 1);
					// Hits classed as GENERALLINE are dropped; only other proximity codes are
					// returned.
					if (PrInfo.ProxCode != ProximityInfo.ProximityCode.GENERALLINE) alRes.Add(PrInfo);
				}
			}
			// If no edge matched but the point is inside, one entry with segment -1 reports an
			// interior hit; the base InSide returns 0, so only subclasses reach it.
			if (alRes.Count == 0 && (InSide(fX, fY) == 1)) {
				PrInfo = new ProximityInfo(this, -1, 0, 0, true);
				alRes.Add(PrInfo);
			}
			return alRes;
		}
		public virtual int InSide(double fX, double fY) { return 0; }
		/// <summary>
		/// Orders figures by MinX alone, so two figures starting at the same X compare as equal.
		/// </summary>
		public virtual int CompareTo(object oOther) {
			GraphFigure gf = (GraphFigure)oOther;
			if (gf == null) return 0;
			if (MinX < gf.MinX) return -1;
			if (MinX == gf.MinX) return 0;
			return 1;
		}
		public virtual void Init() { }
		public string	GetSignal(string sKey) {
			// A missing key gives an empty string rather than an error; GetRequirement behaves the
			// same.
			string	sRes = "";
			if (m_Signals.ContainsKey(sKey))
				return m_Signals[sKey];
			return sRes;
		}
		public void     SetSignal(string sKey, string sVal) {
			m_Signals[sKey] = sVal;
		}
		public string	GetRequirement(string sKey) {
			string	sRes = "";
			if (m_Requirements.ContainsKey(sKey))
				return m_Requirements[sKey];
			return sRes;
		}
		public virtual void     SetRequirement(string sKey, string sVal) {
			m_Requirements[sKey] = sVal;
		}
		/// <summary>
		/// GraphBar overrides this to 1, so callers can spot bars without a type check.
		/// </summary>
		public virtual int IsGraphBar {
			get { return 0; }
		}
		public static string NameFromDescription(GraphFigure gF) {
			int iI, iJ;
			string sName = "";
			iI = gF.Description.IndexOf("[");
			iJ = gF.Description.IndexOf("]");
			// Returns the text between the first '[' and the first ']', e.g. "Pump [P1] main"
			// gives "P1". If either bracket is missing, or ']' comes first, it returns an empty
			// string.
			if (iI >= 0 && iJ > iI)
				sName = gF.Description.Substring(iI+1, iJ - iI - 1);
			return sName;
		}
	}
}
