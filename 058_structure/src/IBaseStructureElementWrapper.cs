using System;

namespace structure
{
	/// <summary>
	/// A wrapper of a native structure element (CBaseStructureElementWrapper): disposing it frees
	/// the element when the wrapper owns it.
	/// </summary>
	public interface IBaseStructureElementWrapper : IDisposable
	{
		void WDispose();
	}
}
