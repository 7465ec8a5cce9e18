/*
 * Holds IFC import settings and copies them into an IfcImportOptionsWrapper that each instance
 * owns. UpdateToIfcOptions first resets the wrapper's dates and shape options, so values from an
 * earlier call do not carry over. It then copies the phase and start date, copies the end date
 * only when one is set, and copies the shape attributes only when AttributeOrign is ReadSettings.
 */
using Cyvovo.Core.IO;
using Cyvovo.Core.Application;
using Cyvovo.Novapoint.ImportExport.IFC.Properties;
using Cyvovo.Novapoint.Tools;

namespace Cyvovo.Novapoint.ImportExport.IFC
{
	/// <summary>
	/// IFC read options.
	/// </summary>
	public class ReadOptions:ReadOptionsBase
	{
		/// <summary>
		/// Gets the <see cref="IfcImportOptions"/> property
		/// </summary>
		public IfcImportOptionsWrapper IfcImportOptions {
			get {
				return m_importOptions;
			}
		}

		#region Disposable pattern implementation

		/// <summary>
		/// Dispose.
		/// </summary>
		public override void Dispose()
		{
		}

		#endregion

		/// <summary>
		/// UpdateToIfcOptions
		/// </summary>
		public void UpdateToIfcOptions()
		{
			var shapeOptions = m_importOptions.InputShapeOptions;
			// The reset comes before any copying, so an unset end date or skipped shape block
			// leaves reset values rather than stale ones.
			m_importOptions.ResetDate();
			shapeOptions.Reset();

			m_importOptions.Phase = Phase;
			m_importOptions.StartDate = StartDate;
			if (IsEndDateSet)
				m_importOptions.EndDate = EndDate;
			// For any other origin, the shape options stay as Reset left them and IsDefined is not
			// set here.
			if (AttributeOrign == AttributeOrigns.ReadSettings)
			{
				shapeOptions.IsDefined = true;
				shapeOptions.ElevationDelta = ElevationDelta;
				// These enum casts carry the numeric value across, so each source enum must use
				// the same numbering as its wrapper type.
				shapeOptions.HeightReference = (InputShapeHeightReference)HeightReference;
				shapeOptions.HorizontalAccuracy = HorizontalAccuracy;
				shapeOptions.HorizontalMeasureMethod = (HorizontalMeasureMethod)HorizontalMeasureMethod;
				shapeOptions.Visibility = (InputShapeVisibility)Visibility;
				shapeOptions.Medium = (InputShapeMedium)Medium;
				shapeOptions.Tolerance = Tolerance;
				shapeOptions.VerticalAccuracy = VerticalAccuracy;
				shapeOptions.VerticalMeasureMethod = (VerticalMeasureMethod)VerticalMeasureMethod;
			}
		}

		/// <summary>
		/// Contains instance variables for this instance
		/// </summary>
		private IfcImportOptionsWrapper m_importOptions = new IfcImportOptionsWrapper();
	}
}
