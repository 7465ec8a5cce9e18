namespace structure
{
	/// <summary>
	/// The kinds of annotation put on the plan drawing; eAnnotation stands for them all.
	/// </summary>
	public enum DrawingAnnotationEntity
	{
		eAnnotation,
		ae_NorthArrow
	}
}
