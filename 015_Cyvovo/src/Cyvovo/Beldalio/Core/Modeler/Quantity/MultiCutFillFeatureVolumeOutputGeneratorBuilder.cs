/*
 * Holds the settings for a multi cut/fill feature volume result as plain settable properties: an
 * input features handle, base and comparison feature ids, flags that choose whether cut and fill
 * outputs are made, and the type and classification ids and values to give them. It extends
 * ResultMethodBuilder and follows the standard Dispose pattern.
 */
using System;
using System.Runtime.InteropServices;
using Cyvovo.Core;

namespace Cyvovo.Beldalio.Core.Modeler.Quantity
{
	public class MultiCutFillFeatureVolumeOutputGeneratorBuilder : ResultMethodBuilder, IDisposable
	{
		public IntPtr InputFeatures { get; set; }

		public int ComparisonFeatureId { get; set; }

		public int BaseFeatureId { get; set; }

		/// <summary>
		/// U1 marshals this bool as a single byte when it crosses to native code, instead of the
		/// default four-byte form.
		/// </summary>
		public bool DoCreateCut
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get;
			[param: MarshalAs(UnmanagedType.U1)]
			set;
		}

		public bool DoCreateFill
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get;
			[param: MarshalAs(UnmanagedType.U1)]
			set;
		}

		public int FillFeatureTypeId { get; set; }

		public int CutFeatureTypeId { get; set; }

		public int CutCivilEngineeringClassificationValueId { get; set; }

		public string CutCivilEngineeringClassificationValue { get; set; }

		public int CutLayerClassificationValueId { get; set; }

		public string CutLayerClassificationValue { get; set; }

		public int FillPurposeValueId { get; set; }

		public int FillMaterialValueId { get; set; }

		public MultiCutFillFeatureVolumeOutputGeneratorBuilder()
		{
		}

		private void ReleaseResources()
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
			// Dispose(true) runs ReleaseResources, and SuppressFinalize then keeps the finalizer
			// from repeating the cleanup.
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
