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
	}
}
