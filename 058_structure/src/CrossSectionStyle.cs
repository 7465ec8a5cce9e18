namespace structure
{
	/// <summary>
	/// The look of a drawing of the line (BaseDrawAtt.SetStyle): the designer's own, or the
	/// geology plan's of the registration schemas.
	/// </summary>
	public enum CrossSectionStyle
	{
		STANDARDSTYLE = 0,
		GEOLOGICALPLANSTYLE = 1
	}
}
