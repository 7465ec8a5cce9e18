/*
 * Maps the input shape settings onto the native record behind m_shapeOptions. Enum settings are
 * stored there as long values and cast back on read, and the accuracy and tolerance values pass
 * through as nullable longs. Each property reads and writes the record directly, so there is no
 * copy to keep in step.
 */
namespace Cyvovo.Beldalio.ImportExport.IFC {
	/// <summary>
	/// The input shape values of the native record the IFC read settings set (ReadOptions.UpdateToIfcOptions).
	/// </summary>
	public unsafe partial class IfcInputShapeOptionsWrapper {
		/// <summary>
		/// ElevationDelta is a plain double passed through unchanged.
		/// </summary>
		public double ElevationDelta {
			get { return m_shapeOptions->ElevationDelta; }
			set { m_shapeOptions->ElevationDelta = value; }
		}
		/// <summary>
		/// The enum casts do not check the stored long, so a value with no named member is returned
		/// as that number.
		/// </summary>
		public Cyvovo.Novapoint.ImportExport.IFC.InputShapeHeightReference HeightReference {
			get { return (Cyvovo.Novapoint.ImportExport.IFC.InputShapeHeightReference)m_shapeOptions->HeightReference; }
			set { m_shapeOptions->HeightReference = (long)value; }
		}
		/// <summary>
		/// A null set here is stored and read back as null; no default is put in its place.
		/// </summary>
		public long? HorizontalAccuracy {
			get { return m_shapeOptions->HorizontalAccuracy; }
			set { m_shapeOptions->HorizontalAccuracy = value; }
		}
		public Cyvovo.Novapoint.ImportExport.IFC.HorizontalMeasureMethod HorizontalMeasureMethod {
			get { return (Cyvovo.Novapoint.ImportExport.IFC.HorizontalMeasureMethod)m_shapeOptions->HorizontalMeasureMethod; }
			set { m_shapeOptions->HorizontalMeasureMethod = (long)value; }
		}
		public Cyvovo.Novapoint.ImportExport.IFC.InputShapeVisibility Visibility {
			get { return (Cyvovo.Novapoint.ImportExport.IFC.InputShapeVisibility)m_shapeOptions->Visibility; }
			set { m_shapeOptions->Visibility = (long)value; }
		}
		public Cyvovo.Novapoint.ImportExport.IFC.InputShapeMedium Medium {
			get { return (Cyvovo.Novapoint.ImportExport.IFC.InputShapeMedium)m_shapeOptions->Medium; }
			set { m_shapeOptions->Medium = (long)value; }
		}
		public long? Tolerance {
			get { return m_shapeOptions->Tolerance; }
			set { m_shapeOptions->Tolerance = value; }
		}
		public long? VerticalAccuracy {
			get { return m_shapeOptions->VerticalAccuracy; }
			set { m_shapeOptions->VerticalAccuracy = value; }
		}
		public Cyvovo.Novapoint.ImportExport.IFC.VerticalMeasureMethod VerticalMeasureMethod {
			get { return (Cyvovo.Novapoint.ImportExport.IFC.VerticalMeasureMethod)m_shapeOptions->VerticalMeasureMethod; }
			set { m_shapeOptions->VerticalMeasureMethod = (long)value; }
		}
	}
}
