namespace Cyvovo.Novapoint.Core.UI
{
	/// <summary>
	/// Takes the text of an object: its string, rotation, height, font and alignment, ahead of the
	/// point it is drawn at.
	/// </summary>
	public interface IDrawTextPrimitive
	{
		/// <summary>
		/// Where a text stands sideways relative to its point. Names that different handlers use for the
		/// same alignment share its value.
		/// </summary>
		public enum HorizontalAlignment
		{
			LEFT = 0,
			Left = LEFT,
			eHaLeft = LEFT,
			CENTER = 1,
			Center = CENTER,
			eHaCenter = CENTER,
			RIGHT = 2,
			Right = RIGHT,
			eHaRight = RIGHT
		}

		/// <summary>
		/// Where a text stands in height relative to its point. Names that different handlers use for
		/// the same alignment share its value.
		/// </summary>
		public enum VerticalAlignment
		{
			TOP = 0,
			Top = TOP,
			eVaTop = TOP,
			CAP_HEIGHT = 1,
			eVaCapHeight = CAP_HEIGHT,
			CENTER = 2,
			Center = CENTER,
			eVaMiddle = CENTER,
			BASE = 3,
			BASELINE = BASE,
			BASE_LINE = BASE,
			eVaBaseline = BASE,
			BOTTOM = 4,
			Bottom = BOTTOM
		}

		/// <summary>
		/// Pass the text string
		/// </summary>
		void textString( string text );

		/// <summary>
		/// Pass the text rotation in radians, 0 along the positive x-axis
		/// </summary>
		void textRotation( double rotation );

		/// <summary>
		/// Pass the text height in meters
		/// </summary>
		void textHeight( double height );

		/// <summary>
		/// Pass the text font name
		/// </summary>
		void textFont( string font );

		/// <summary>
		/// Pass the text alignment relative to its point
		/// </summary>
		void textAlignment( HorizontalAlignment horizontalAlignment, VerticalAlignment verticalAlignment,
			double relativeHorizontalOffset, double relativeVerticalOffset );
	}
}
