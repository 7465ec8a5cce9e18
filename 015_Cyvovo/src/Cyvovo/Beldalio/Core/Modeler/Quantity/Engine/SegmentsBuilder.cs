/*
 * Turns 3D bounding boxes into per-segment boundary data, one entry per box in input order. Every
 * entry's left and right offsets are then set to 100. A self-crossing message handler created in
 * the constructor is returned by GetWarningMessage. Dispose runs Destroy and suppresses
 * finalisation, while the finaliser runs DestroyUnManagedObjects instead.
 */
using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.Runtime;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using Cyvovo.Core.Math;
using Cyvovo.Novapoint.Core.Modeler.Quantity.Engine;

namespace Cyvovo.Beldalio.Core.Modeler.Quantity.Engine
{
	public partial class SegmentsBuilder : IDisposable
	{
		public SegmentsBuilder()
		{
			messageHandler = new SelfCrossingMessageHandler();
		}

		[HandleProcessCorruptedStateExceptions]
		~SegmentsBuilder()
		{
			this.Dispose(false);
		}

		/// <summary>
		/// An empty array yields an empty list.
		/// </summary>
		public List<BoundaryDataPerSegment> Build(params Cyvovo.Core.Math.BoundingBox3D[] boundingBoxes)
		{
			List<BoundaryDataPerSegment> segments = null;
			segments = new List<BoundaryDataPerSegment>();
			for (int index = 0; index < boundingBoxes.Length; index++)
			{
				segments.Add(CreateBoundarySegment(boundingBoxes[index]));
			}

			// Runs after every segment is created, so any offsets set by CreateBoundarySegment are
			// replaced with 100.
			UpdataLeftAndRightOffset(segments);
			return segments;
		}

		public List<BoundaryDataPerSegment> Build(BoundingBox3D boundingBox)
		{
			List<BoundaryDataPerSegment> segments = null;
			segments = new List<BoundaryDataPerSegment>();
			segments.Add(CreateBoundarySegment(boundingBox));
			UpdataLeftAndRightOffset(segments);
			return segments;
		}

		/// <summary>
		/// Only stores the name; nothing is written here.
		/// </summary>
		public void DumpDXFBoundaryFile(String fileName)
		{
			this.dxfFileName = fileName;
		}

		public SelfCrossingMessageHandler GetWarningMessage()
		{
			// Always the same handler created by the constructor.
			SelfCrossingMessageHandler returnValue = messageHandler;

			return returnValue;
		}

		private void UpdataLeftAndRightOffset(List<BoundaryDataPerSegment> segments)
		{
			BoundaryDataPerSegment segment = null;
			segment = null;
			List<BoundaryDataPerSegment>.Enumerator boundarySeg = segments.GetEnumerator();
			while (boundarySeg.MoveNext())
			{
				segment = boundarySeg.Current;
				segment.LeftOffset = 100;
				segment.RightOffset = 100;
			}
		}

		private String dxfFileName = "";
		private SelfCrossingMessageHandler messageHandler;

		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0)
		{
			// True comes from the explicit Dispose. False comes from the finaliser, where only
			// DestroyUnManagedObjects runs, in line with the usual dispose pattern.
			if (A_0)
			{
				this.Destroy();
			}
			else
			{
				this.DestroyUnManagedObjects();
			}
		}

		public void Dispose()
		{
			this.Dispose(true);
			System.GC.SuppressFinalize(this);
		}
	}
}
