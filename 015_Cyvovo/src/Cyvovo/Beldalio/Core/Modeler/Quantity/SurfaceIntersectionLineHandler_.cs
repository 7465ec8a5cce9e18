/*
 * Gives callers one shared SurfaceIntersectionLineHandler through GetInstance, which creates it on
 * the first call and keeps it in a static field. Disposing the handler runs Clear through
 * ReleaseResources.
 */
using System;
using System.Runtime.InteropServices;
using Cyvovo.Core;
using Cyvovo.Core.Math;

namespace Cyvovo.Beldalio.Core.Modeler.Quantity
{
	public partial class SurfaceIntersectionLineHandler : IDisposable
	{
		/// <summary>
		/// Protected, so code outside the class hierarchy gets the handler from GetInstance rather
		/// than by calling new.
		/// </summary>
		protected SurfaceIntersectionLineHandler()
		{
		}

		private void ReleaseResources()
		{
			Clear();
		}

		public static SurfaceIntersectionLineHandler GetInstance()
		{
			if (_SurfaceIntersectionLineGenerator == null)
			{
				_SurfaceIntersectionLineGenerator = new SurfaceIntersectionLineHandler();
			}
			SurfaceIntersectionLineHandler result = _SurfaceIntersectionLineGenerator;
			return result;
		}

		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				ReleaseResources();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// The shared instance; it stays null until the first GetInstance call.
		/// </summary>
		private static SurfaceIntersectionLineHandler _SurfaceIntersectionLineGenerator = null;
	}
}
