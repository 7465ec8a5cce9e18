namespace structure
{
	/// <summary>
	/// Enumeration for declaring the position of an item.
	/// </summary>
	public enum TextPosition
	{
		/// <summary>
		/// Position left.
		/// </summary>
		Left = 0x0 << 0	// 00000000 b
	,	HorizontalCenter = 0x01 << 0 // 00000001 b
	,	Right = 0x02 << 0 // 00000010 b
	,	Bottom = 0x0

	,	VerticalCenter = 0x01 << 4 // 00010000
	,	Top = 0x02 << 4 // 00100000 b

	,	TopLeft = Top | Left // 00100000 b
	,	TopCenter = Top | HorizontalCenter // 00100001
	,	TopRight = Top | Right // 00100010
	,	CenterLeft = VerticalCenter | Left // 00010000
	,	Center = VerticalCenter | HorizontalCenter // 00010001
	,	CenterRight = VerticalCenter | Right // 00010010
	,	BottomLeft = Bottom | Left // 00000000
	,	BottomCenter = Bottom | HorizontalCenter // 00000001
	,	BottomRight = Bottom | Right // 00000010
	,	HorizontalMask = 0x0F // 00001111 used for masking position bits so only horizontal position remains
	,	VerticalMask = 0xF0 // 11110000 used for masking position bits so only vertical position remains
	,	AutomaticPosition = 0x100 // the drawing places the text itself
	// The same positions under the names the rock support and geology forms use.
	,	RS_TEXT_TOP_LEFT = TopLeft
	,	RS_TEXT_TOP_CENTER = TopCenter
	,	RS_TEXT_TOP_RIGHT = TopRight
	,	RS_TEXT_CENTER_LEFT = CenterLeft
	,	RS_TEXT_CENTER = Center
	,	RS_TEXT_CENTER_RIGHT = CenterRight
	,	RS_TEXT_BOTTOM_LEFT = BottomLeft
	,	RS_TEXT_BOTTOM_CENTER = BottomCenter
	,	RS_TEXT_BOTTOM_RIGHT = BottomRight
	,	Middle = Center
	,	MiddleRight = CenterRight
	,	Below = BottomCenter
	,	ACTIVITY_TEXT_POSITION_BELOW_REF_LINE = BottomCenter
	,	eLowerLeft = BottomLeft
	,	LowerRightCorner = BottomRight
	}
}
