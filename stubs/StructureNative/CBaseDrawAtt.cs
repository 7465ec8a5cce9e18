// Stand-in for the native tunnel structure library: the drawing attributes of a cross-section or
// plan drawing view (zoom, scrolling, scaling and the many show switches), kept in the object's
// NativeRecord, and the settings every view shares (device context width factor, global text size).
using System;
using System.Collections.Generic;
using System.Linq;

namespace CyvoVo.Novapoint.DomainSupport.Structure
{
    public unsafe struct CBaseDrawAtt
    {
        private int m_handle;

        private static uint s_lastId;
        private static double s_devContextWindowWidthFactor = 1.0;
        /// <summary>The text size steps the global adjustment index picks from; index 4 is normal size.</summary>
        private static readonly double[] s_textSizeAdjustments = { 0.6, 0.7, 0.8, 0.9, 1.0, 1.1, 1.25, 1.5, 2.0 };
        private const int TextSizeDefaultIndex = 4;
        private static int s_textSizeAdjustmentIndex = TextSizeDefaultIndex;

        private void* Self
        {
            get { fixed (CBaseDrawAtt* self = &this) return self; }
        }

        /// <summary>
        /// New drawing attributes with their own id: scaling and zoom 1, the view shrunk to 0.9 of
        /// its window for the margin, section points at normal size.
        /// </summary>
        public static CBaseDrawAtt* New()
        {
            CBaseDrawAtt* att = NativeRecord.New<CBaseDrawAtt>();
            NativeRecord.Set(att, "Id", ++s_lastId);
            NativeRecord.Set(att, "Scaling", 1.0);
            NativeRecord.Set(att, "ZoomSizeFac", 1.0);
            NativeRecord.Set(att, "MarginFactor", 0.9);
            NativeRecord.Set(att, "SectPtFac", 1.0);
            return att;
        }

        public uint GetId() => NativeRecord.Get<uint>(Self, "Id");

        /// <summary>
        /// Takes every setting of the source but keeps its own id.
        /// </summary>
        public void Copy(CBaseDrawAtt* source)
        {
            uint id = GetId();
            NativeRecord.CopyValues(source, Self);
            NativeRecord.Set(Self, "Id", id);
        }

        public double GetScaling() => NativeRecord.Get<double>(Self, "Scaling");

        public void SetScaling(double value) => NativeRecord.Set(Self, "Scaling", value);

        public void SetZoomSizeFac(double value) => NativeRecord.Set(Self, "ZoomSizeFac", value);

        /// <summary>
        /// World to screen units of the last drawing made with these attributes; 0 until drawn.
        /// </summary>
        public double GetRatio() => NativeRecord.Get<double>(Self, "Ratio");

        /// <summary>
        /// A client area point (pixels) as a world point of the last drawing: the drawing keeps the
        /// world point at the client area's top left corner and its ratio; world y runs upward.
        /// Before the first drawing a pixel is a world unit.
        /// </summary>
        public void ConvertToWorldCoordinate(ref double x, ref double y)
        {
            double ratio = GetRatio() == 0 ? 1.0 : GetRatio();
            x = NativeRecord.Get<double>(Self, "WorldLeft") + x / ratio;
            y = NativeRecord.Get<double>(Self, "WorldTop") - y / ratio;
        }

        public void ConvertToScreenCoordinate(ref double x, ref double y)
        {
            double ratio = GetRatio() == 0 ? 1.0 : GetRatio();
            x = (x - NativeRecord.Get<double>(Self, "WorldLeft")) * ratio;
            y = (NativeRecord.Get<double>(Self, "WorldTop") - y) * ratio;
        }

        /// <summary>
        /// What a drawing made with these attributes maps: the world point at the top left corner
        /// and the pixels per world unit.
        /// </summary>
        public void SetWorldWindow(double worldLeft, double worldTop, double ratio)
        {
            NativeRecord.Set(Self, "WorldLeft", worldLeft);
            NativeRecord.Set(Self, "WorldTop", worldTop);
            NativeRecord.Set(Self, "Ratio", ratio);
        }

        public void SetGridReferencePoint(double x, double y)
        {
            NativeRecord.Set(Self, "GridReferenceX", x);
            NativeRecord.Set(Self, "GridReferenceY", y);
        }

        /// <summary>
        /// How many settings differ from the other attributes (the id aside); their names are
        /// added to the text, one a line.
        /// </summary>
        public int Diff(CBaseDrawAtt* other, ref string diff)
        {
            Dictionary<string, object> mine = new Dictionary<string, object>(), theirs = new Dictionary<string, object>();
            foreach (KeyValuePair<string, object> value in NativeHeap.Get<NativeRecord>(Self).Values)
                mine[value.Key] = value.Value;
            foreach (KeyValuePair<string, object> value in NativeHeap.Get<NativeRecord>(other).Values)
                theirs[value.Key] = value.Value;
            int count = 0;
            foreach (string name in new HashSet<string>(mine.Keys).Union(theirs.Keys))
            {
                object a, b;
                mine.TryGetValue(name, out a);
                theirs.TryGetValue(name, out b);
                if (name == "Id" || Equals(a, b))
                    continue;
                diff += name + "\r\n";
                count++;
            }
            return count;
        }

        public double GetMarginFactor() => NativeRecord.Get<double>(Self, "MarginFactor");

        public double GetSectPtFac() => NativeRecord.Get<double>(Self, "SectPtFac");

        /// <summary>
        /// The scaling as whole map mode units (at least 1).
        /// </summary>
        public int GetMapModeScaling(int reserved) => Math.Max(1, (int)Math.Round(GetScaling()));

        /// <summary>
        /// The scroll position as a ratio of the scrollable range; the code says how it was scrolled.
        /// </summary>
        public void SetHorScroll(double ratio, int code)
        {
            NativeRecord.Set(Self, "HorScroll", ratio);
            NativeRecord.Set(Self, "HorScrollCode", code);
        }

        public double GetHorScroll() => NativeRecord.Get<double>(Self, "HorScroll");

        /// <summary>
        /// The scroll ratio at the current zoom.
        /// </summary>
        public double GetHorScrollScaled() => GetHorScroll() * NativeRecord.Get<double>(Self, "ZoomSizeFac");

        public void SetVertScroll(double ratio, int code)
        {
            NativeRecord.Set(Self, "VertScroll", ratio);
            NativeRecord.Set(Self, "VertScrollCode", code);
        }

        public double GetVertScroll() => NativeRecord.Get<double>(Self, "VertScroll");

        public double GetVertScrollScaled() => GetVertScroll() * NativeRecord.Get<double>(Self, "ZoomSizeFac");

        /// <summary>
        /// The grid colour as 0x00BBGGRR.
        /// </summary>
        public uint GetGridColor() => NativeRecord.Get<uint>(Self, "GridColor");

        public void SetGridColor(uint color) => NativeRecord.Set(Self, "GridColor", color);

        public byte GetShowAbutmentPoints() => (byte)(NativeRecord.Get<bool>(Self, "ShowAbutmentPoints") ? 1 : 0);

        public int GetStyle() => NativeRecord.Get<int>(Self, "Style");

        public void SetStyle(int value) => NativeRecord.Set(Self, "Style", value);

        public void SetZoomOrgX(double value) => NativeRecord.Set(Self, "ZoomOrgX", value);

        public double GetZoomOrgX() => NativeRecord.Get<double>(Self, "ZoomOrgX");

        public void SetZoomOrgY(double value) => NativeRecord.Set(Self, "ZoomOrgY", value);

        public double GetZoomOrgY() => NativeRecord.Get<double>(Self, "ZoomOrgY");

        public void SetLockZoom(bool value) => NativeRecord.Set(Self, "LockZoom", value);

        public bool GetLockZoom() => NativeRecord.Get<bool>(Self, "LockZoom");

        public void SetShowRotated(bool value) => NativeRecord.Set(Self, "ShowRotated", value);

        public bool GetShowRotated() => NativeRecord.Get<bool>(Self, "ShowRotated");

        public bool GetShowGrid() => NativeRecord.Get<bool>(Self, "ShowGrid");

        public bool GetShowTerrainSurface() => NativeRecord.Get<bool>(Self, "ShowTerrainSurface");

        public bool GetShowTerrainRockSurface() => NativeRecord.Get<bool>(Self, "ShowTerrainRockSurface");

        public bool GetShowPerimeter() => NativeRecord.Get<bool>(Self, "ShowPerimeter");

        public bool GetShowSuperstructure() => NativeRecord.Get<bool>(Self, "ShowSuperstructure");

        public bool GetShowTheoreticalBase() => NativeRecord.Get<bool>(Self, "ShowTheoreticalBase");

        public bool GetShowDesignedBase() => NativeRecord.Get<bool>(Self, "ShowDesignedBase");

        public bool GetShowReferenceLine() => NativeRecord.Get<bool>(Self, "ShowReferenceLine");

        public bool GetShowFreeSpace() => NativeRecord.Get<bool>(Self, "ShowFreeSpace");

        public bool GetShowScannedDataPoints() => NativeRecord.Get<bool>(Self, "ShowScannedDataPoints");

        public bool GetShowScannedDataProfile() => NativeRecord.Get<bool>(Self, "ShowScannedDataProfile");

        public bool GetShowScannedDataOffsetProfile() => NativeRecord.Get<bool>(Self, "ShowScannedDataOffsetProfile");

        public bool GetShowScannedArea() => NativeRecord.Get<bool>(Self, "ShowScannedArea");

        public bool GetShowScannedDistance() => NativeRecord.Get<bool>(Self, "ShowScannedDistance");

        public bool GetShowPavement() => NativeRecord.Get<bool>(Self, "ShowPavement");

        public bool GetShowGeometryBaseLine() => NativeRecord.Get<bool>(Self, "ShowGeometryBaseLine");

        public bool GetShowLargeFont() => NativeRecord.Get<bool>(Self, "ShowLargeFont");

        public bool GetShowInnerProfile() => NativeRecord.Get<bool>(Self, "ShowInnerProfile");

        public bool GetShowSurfaceEdgesPointNo() => NativeRecord.Get<bool>(Self, "ShowSurfaceEdgesPointNo");

        public bool GetShowCoord() => NativeRecord.Get<bool>(Self, "ShowCoord");

        public bool GetShowRoadProfile() => NativeRecord.Get<bool>(Self, "ShowRoadProfile");

        public bool GetShowLandXMLDataMasterSwitch() => NativeRecord.Get<bool>(Self, "ShowLandXMLDataMasterSwitch");

        public bool GetShowLandXMLOverlay() => NativeRecord.Get<bool>(Self, "ShowLandXMLOverlay");

        public bool GetShowLXOInnerProfile() => NativeRecord.Get<bool>(Self, "ShowLXOInnerProfile");

        public bool GetShowLXOInnerProfileRadius() => NativeRecord.Get<bool>(Self, "ShowLXOInnerProfileRadius");

        public bool GetShowLXOPerimeter() => NativeRecord.Get<bool>(Self, "ShowLXOPerimeter");

        public bool GetShowLXOPerimeterRadius() => NativeRecord.Get<bool>(Self, "ShowLXOPerimeterRadius");

        public bool GetShowLXOFreeSpace() => NativeRecord.Get<bool>(Self, "ShowLXOFreeSpace");

        public bool GetShowLandXMLLongitudinal() => NativeRecord.Get<bool>(Self, "ShowLandXMLLongitudinal");

        public bool GetShowLXLTheoreticalBase() => NativeRecord.Get<bool>(Self, "ShowLXLTheoreticalBase");

        public bool GetShowLXLWSDitch() => NativeRecord.Get<bool>(Self, "ShowLXLWSDitch");

        public bool GetShowLXLConnectingLines() => NativeRecord.Get<bool>(Self, "ShowLXLConnectingLines");

        public bool GetShowLXLIdentifyingText() => NativeRecord.Get<bool>(Self, "ShowLXLIdentifyingText");

        public void SetShowGrid(bool value) => NativeRecord.Set(Self, "ShowGrid", value);

        public void SetShowTerrainSurface(bool value) => NativeRecord.Set(Self, "ShowTerrainSurface", value);

        public void SetShowTerrainRockSurface(bool value) => NativeRecord.Set(Self, "ShowTerrainRockSurface", value);

        public void SetShowPerimeter(bool value) => NativeRecord.Set(Self, "ShowPerimeter", value);

        public void SetShowSuperstructure(bool value) => NativeRecord.Set(Self, "ShowSuperstructure", value);

        public void SetShowTheoreticalBase(bool value) => NativeRecord.Set(Self, "ShowTheoreticalBase", value);

        public void SetShowDesignedBase(bool value) => NativeRecord.Set(Self, "ShowDesignedBase", value);

        public void SetShowReferenceLine(bool value) => NativeRecord.Set(Self, "ShowReferenceLine", value);

        public void SetShowFreeSpace(bool value) => NativeRecord.Set(Self, "ShowFreeSpace", value);

        public void SetShowScannedDataPoints(bool value) => NativeRecord.Set(Self, "ShowScannedDataPoints", value);

        public void SetShowScannedDataProfile(bool value) => NativeRecord.Set(Self, "ShowScannedDataProfile", value);

        public void SetShowScannedDataOffsetProfile(bool value) => NativeRecord.Set(Self, "ShowScannedDataOffsetProfile", value);

        public void SetShowScannedArea(bool value) => NativeRecord.Set(Self, "ShowScannedArea", value);

        public void SetShowScannedDistance(bool value) => NativeRecord.Set(Self, "ShowScannedDistance", value);

        public void SetShowPavement(bool value) => NativeRecord.Set(Self, "ShowPavement", value);

        public void SetShowGeometryBaseLine(bool value) => NativeRecord.Set(Self, "ShowGeometryBaseLine", value);

        public void SetShowLargeFont(bool value) => NativeRecord.Set(Self, "ShowLargeFont", value);

        public void SetShowInnerProfile(bool value) => NativeRecord.Set(Self, "ShowInnerProfile", value);

        public void SetShowSurfaceEdgesPointNo(bool value) => NativeRecord.Set(Self, "ShowSurfaceEdgesPointNo", value);

        public void SetShowCoord(bool value) => NativeRecord.Set(Self, "ShowCoord", value);

        public void SetShowRoadProfile(bool value) => NativeRecord.Set(Self, "ShowRoadProfile", value);

        public void SetShowLandXMLDataMasterSwitch(bool value) => NativeRecord.Set(Self, "ShowLandXMLDataMasterSwitch", value);

        public void SetShowLandXMLOverlay(bool value) => NativeRecord.Set(Self, "ShowLandXMLOverlay", value);

        public void SetShowLXOInnerProfile(bool value) => NativeRecord.Set(Self, "ShowLXOInnerProfile", value);

        public void SetShowLXOInnerProfileRadius(bool value) => NativeRecord.Set(Self, "ShowLXOInnerProfileRadius", value);

        public void SetShowLXOPerimeter(bool value) => NativeRecord.Set(Self, "ShowLXOPerimeter", value);

        public void SetShowLXOPerimeterRadius(bool value) => NativeRecord.Set(Self, "ShowLXOPerimeterRadius", value);

        public void SetShowLXOFreeSpace(bool value) => NativeRecord.Set(Self, "ShowLXOFreeSpace", value);

        public void SetShowLandXMLLongitudinal(bool value) => NativeRecord.Set(Self, "ShowLandXMLLongitudinal", value);

        public void SetShowLXLTheoreticalBase(bool value) => NativeRecord.Set(Self, "ShowLXLTheoreticalBase", value);

        public void SetShowLXLWSDitch(bool value) => NativeRecord.Set(Self, "ShowLXLWSDitch", value);

        public void SetShowLXLConnectingLines(bool value) => NativeRecord.Set(Self, "ShowLXLConnectingLines", value);

        public void SetShowLXLIdentifyingText(bool value) => NativeRecord.Set(Self, "ShowLXLIdentifyingText", value);

        public void SetShowSectPt(bool value) => NativeRecord.Set(Self, "ShowSectPt", value);

        public void SetCalculationStatus(int value) => NativeRecord.Set(Self, "CalculationStatus", value);

        public void SetDrawingMode(int value) => NativeRecord.Set(Self, "DrawingMode", value);

        public int GetDrawingMode() => NativeRecord.Get<int>(Self, "DrawingMode");

        public bool GetShowAllAxis() => NativeRecord.Get<bool>(Self, "ShowAllAxis");

        public bool GetShowAxisHorOffsetVertAxisAtRoadRef() => NativeRecord.Get<bool>(Self, "ShowAxisHorOffsetVertAxisAtRoadRef");

        public bool GetShowAxisOffsetFromNormAxisAtRoadRef() => NativeRecord.Get<bool>(Self, "ShowAxisOffsetFromNormAxisAtRoadRef");

        public bool GetShowAxisOffsetFromSymmAxis() => NativeRecord.Get<bool>(Self, "ShowAxisOffsetFromSymmAxis");

        public bool GetShowAxisAngleFromVertAxisAtRoadRef() => NativeRecord.Get<bool>(Self, "ShowAxisAngleFromVertAxisAtRoadRef");

        public bool GetShowAxisAngleFromVertAxisAtArcCentrePoint() => NativeRecord.Get<bool>(Self, "ShowAxisAngleFromVertAxisAtArcCentrePoint");

        public void SetShowAllAxis(bool value) => NativeRecord.Set(Self, "ShowAllAxis", value);

        public void SetShowAxisHorOffsetVertAxisAtRoadRef(bool value) => NativeRecord.Set(Self, "ShowAxisHorOffsetVertAxisAtRoadRef", value);

        public void SetShowAxisOffsetFromNormAxisAtRoadRef(bool value) => NativeRecord.Set(Self, "ShowAxisOffsetFromNormAxisAtRoadRef", value);

        public void SetShowAxisOffsetFromSymmAxis(bool value) => NativeRecord.Set(Self, "ShowAxisOffsetFromSymmAxis", value);

        public void SetShowAxisAngleFromVertAxisAtRoadRef(bool value) => NativeRecord.Set(Self, "ShowAxisAngleFromVertAxisAtRoadRef", value);

        public void SetShowAxisAngleFromVertAxisAtArcCentrePoint(bool value) => NativeRecord.Set(Self, "ShowAxisAngleFromVertAxisAtArcCentrePoint", value);

        public void SetShowDimLines(bool value) => NativeRecord.Set(Self, "ShowDimLines", value);

        public double GetAxisHorOffsetVertAxisAtRoadRef() => NativeRecord.Get<double>(Self, "AxisHorOffsetVertAxisAtRoadRef");

        public double GetAxisOffsetFromNormAxisAtRoadRef() => NativeRecord.Get<double>(Self, "AxisOffsetFromNormAxisAtRoadRef");

        public double GetAxisOffsetFromSymmAxis() => NativeRecord.Get<double>(Self, "AxisOffsetFromSymmAxis");

        public double GetAxisAngleFromVertAxisAtRoadRef() => NativeRecord.Get<double>(Self, "AxisAngleFromVertAxisAtRoadRef");

        public double GetAxisAngleFromVertAxisAtArcCentrePoint() => NativeRecord.Get<double>(Self, "AxisAngleFromVertAxisAtArcCentrePoint");

        public void SetAxisHorOffsetVertAxisAtRoadRef(double value) => NativeRecord.Set(Self, "AxisHorOffsetVertAxisAtRoadRef", value);

        public void SetAxisOffsetFromNormAxisAtRoadRef(double value) => NativeRecord.Set(Self, "AxisOffsetFromNormAxisAtRoadRef", value);

        public void SetAxisOffsetFromSymmAxis(double value) => NativeRecord.Set(Self, "AxisOffsetFromSymmAxis", value);

        public void SetAxisAngleFromVertAxisAtRoadRef(double value) => NativeRecord.Set(Self, "AxisAngleFromVertAxisAtRoadRef", value);

        public void SetAxisAngleFromVertAxisAtArcCentrePoint(double value) => NativeRecord.Set(Self, "AxisAngleFromVertAxisAtArcCentrePoint", value);

        public void SetShowBolts(bool value) => NativeRecord.Set(Self, "ShowBolts", value);

        public bool GetShowBolts() => NativeRecord.Get<bool>(Self, "ShowBolts");

        public void SetShowArcCenterPoints(bool value) => NativeRecord.Set(Self, "ShowArcCenterPoints", value);

        public bool GetShowArcCenterPoints() => NativeRecord.Get<bool>(Self, "ShowArcCenterPoints");

        public bool GetShowPavementMeasurementLines() => NativeRecord.Get<bool>(Self, "ShowPavementMeasurementLines");

        public void SetShowPavementMeasurementLines(bool value) => NativeRecord.Set(Self, "ShowPavementMeasurementLines", value);

        public void SetSectPtFac(double value) => NativeRecord.Set(Self, "SectPtFac", value);

        public void SetShowAbutmentPoints(bool value) => NativeRecord.Set(Self, "ShowAbutmentPoints", value);

        public void SetShowLegend(bool value) => NativeRecord.Set(Self, "ShowLegend", value);

        public bool GetShowLegend() => NativeRecord.Get<bool>(Self, "ShowLegend");

        public void SetShowRadius(bool value) => NativeRecord.Set(Self, "ShowRadius", value);

        public bool GetShowRadius() => NativeRecord.Get<bool>(Self, "ShowRadius");

        public void SetShowPerimeterRadius(bool value) => NativeRecord.Set(Self, "ShowPerimeterRadius", value);

        public bool GetShowPerimeterRadius() => NativeRecord.Get<bool>(Self, "ShowPerimeterRadius");

        public void SetXDeterminesScaling(bool value) => NativeRecord.Set(Self, "XDeterminesScaling", value);

        public bool GetXDeterminesScaling() => NativeRecord.Get<bool>(Self, "XDeterminesScaling");


        public static void SetDevContextWindowWidthFactor(double factor) => s_devContextWindowWidthFactor = factor;

        public static double GetDevContextWindowWidthFactor() => s_devContextWindowWidthFactor;

        /// <summary>
        /// Picks a text size step; an index outside the steps is brought to the nearest one.
        /// </summary>
        public static void SetGlobalTextSizeAdjustmentIndex(int index) =>
            s_textSizeAdjustmentIndex = Math.Max(0, Math.Min(s_textSizeAdjustments.Length - 1, index));

        public static int GetGlobalTextSizeAdjustmentIndex() => s_textSizeAdjustmentIndex;

        public static double GetGlobalTextSizeAdjustment() => s_textSizeAdjustments[s_textSizeAdjustmentIndex];

        public static int GetGlobalTextSizeDefaultIndex() => TextSizeDefaultIndex;
    }
}
