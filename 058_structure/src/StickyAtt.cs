namespace structure
{
	/// <summary>
	/// The show switches of the cross-section view that are kept from one session to the next
	/// (written and read as text by BaseDrawAtt.ToStickyAttString).
	/// </summary>
	public class StickyAtt
	{
		public bool m_ShowTerrainSurface;
		public bool m_ShowTerrainRockSurface;
		public bool m_ShowPerimeter;
		public bool m_ShowRoadSuperStructure;
		public bool m_ShowTheoreticalBase;
		public bool m_ShowDesignedBase;
		public bool m_ShowPavement;
		public bool m_ShowRoadReferenceLine;
		public bool m_ShowFreeSpace;
		public bool m_ShowSurfEdgeNumbers;
		public bool m_ShowUnrotatedCoords;
		public bool m_ShowRotatedCoords;
		public bool m_ShowInnerRadius;
		public bool m_ShowPeriRadius;
		public bool m_ShowBaseLine;
		public bool m_ShowLandXMLOverlay;
		public bool m_ShowLandXMLLong;
		public bool m_ShowScannerProfiles;
		public bool m_ShowScannerPoints;
	}
}
