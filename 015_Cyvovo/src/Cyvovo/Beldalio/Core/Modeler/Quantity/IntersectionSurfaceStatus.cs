using System;

namespace Cyvovo.Beldalio.Core.Modeler.Quantity
{
	/// <summary>
	/// What the intersection line handler found of an input surface: OK, or the problems of its mesh (one flag
	/// each, bits 0 to 8), or that it failed but is tried while its mesh problems are ignored.
	/// </summary>
	[Flags]
	public enum IntersectionSurfaceStatus
	{
		OK = 0,
		InvertedTriangles = 1,
		EdgesMoreThan2Triangles = 2,
		RepeatedNodes = 4,
		WrongTwins = 8,
		OverlappedAreas = 16,
		SmallHoles = 32,
		WrongBoundaries = 64,
		MeshesOverlap = 128,
		MeshesAdjacent = 256,
		FailedAndTryIgnoreMeshProblems = 512
	}
}
