/*
 * Volume method builder for TIN volume parts that adds only a constructor and the standard Dispose
 * pattern, where Dispose(true) runs ReleaseResources and then suppresses finalization.
 */
using System;
using System.Runtime.InteropServices;
using Cyvovo.Core;

namespace Cyvovo.Beldalio.Core.Modeler.Quantity
{
	public class TinVolumePartGeneratorBuilder : VolumeMethodBuilder, IDisposable
	{
		private void ReleaseResources()
		{
		}

		public TinVolumePartGeneratorBuilder()
		{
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
	}
}
