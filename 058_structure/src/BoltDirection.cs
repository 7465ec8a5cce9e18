namespace structure
{
	/// <summary>
	/// The direction a bolt group is drilled in (the codes of the bolt direction list: unknown,
	/// vertical, horizontal, longitudinal, normal to the tunnel rotation plane, normal to the
	/// tunnel surface), and Point for spiling bolts put in at one chainage; the numbers are those
	/// of the native CBoltDirection.
	/// </summary>
	public enum BoltDirection
	{
		BOLTDIRECTION_UNKNOWN,
		BOLTDIRECTION_VERTICAL,
		BOLTDIRECTION_HORIZONTAL,
		BOLTDIRECTION_LONGITUDINAL,
		BOLTDIRECTION_ROTATION_PLANE,
		BOLTDIRECTION_CIRCUMFERENCE,
		Point
	}
}
