/*
 * Wraps a native drawing-attributes object (CBaseDrawAtt), held through an unsafe pointer, so
 * managed code can read and change how a structure view is drawn: style bits, zoom and scroll,
 * grid color, many show switches, and axis offsets and angles. Most instance methods forward one
 * call through m_native and only convert colors and bools on the way. The static methods forward
 * to CBaseDrawAtt's static functions, which are shared by all instances rather than tied to one. A
 * fixed set of 19 show switches can be captured as a StickyAtt with GetStickyAtt, turned into
 * "Key:T;" text by ToStickyAttString, parsed back by FromStickyAttString, and applied again with
 * SetStickyAtt. The native object is created in the constructor, and disposal deletes it at most
 * once, and only while m_bdeleteUnmanaged allows it.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using CyvoVo.Novapoint.DomainSupport.Structure;


namespace structure
{
    public partial class BaseDrawAtt : IDisposable
    {
        /// <summary>
        /// Set by the first WDispose(bool) call whether or not anything was deleted, so any later
        /// call skips the native delete.
        /// </summary>
        private bool m_disposed;
        /// <summary>
        /// Ownership switch: disposal deletes the native object only while this is true, and
        /// DoNotFreeUnmanagedResources clears it.
        /// </summary>
        private bool m_bdeleteUnmanaged;
        /// <summary>
        /// The native object that every instance forwarder dereferences; it is also exposed raw
        /// through Native, and Diff reads it directly from the other instance.
        /// </summary>
        private unsafe CBaseDrawAtt* m_native;


        /// <summary>
        /// Bit flags for the int used by GetStyle and SetStyle; they can be combined, e.g. 0x0001 |
        /// 0x0002 = 0x0003 holds both.
        /// </summary>
        public enum BaseDrawAtts_Styles
        {
            DRAW_STYLE_MONOCHROME =  0x0001,
	        DRAW_STYLE_YDETERMINESSCALING = 0x0002
        }

        /// <summary>
        /// The id comes straight from the native object each time it is asked for; nothing is
        /// cached in this wrapper.
        /// </summary>
        public unsafe uint GetId()
        {
            uint returnValue = m_native->GetId();
            return returnValue;

        }

        /// <summary>
        /// Returns the native style as a plain int, so test single bits with a mask, e.g.
        /// (GetStyle() &amp; 0x0001) != 0 for monochrome.
        /// </summary>
        public unsafe int GetStyle()
        {
            int returnValue = m_native->GetStyle();
            return returnValue;

        }

        /// <summary>
        /// The int reaches the native object unchanged; no check is made here that it holds only
        /// the BaseDrawAtts_Styles bits.
        /// </summary>
        public unsafe void SetStyle(int iStyle)
        {
            m_native->SetStyle(iStyle);
        }

        /// <summary>
        /// New drawing attributes with the native defaults.
        /// </summary>
        public unsafe BaseDrawAtt()
        {
            // CBaseDrawAtt.New allocates the native object that all instance members forward to;
            // whether disposal frees it later depends on m_bdeleteUnmanaged.
            m_native = CBaseDrawAtt.New();
        }

        /// <summary>
        /// Reached from Dispose(true) through Dispose(bool), and runs the same guarded native
        /// delete as the public WDispose().
        /// </summary>
        private void Destruct()
        {
            WDispose(false);
        }

        /// <summary>
        /// Deletion needs all three checks below to pass. Setting m_disposed afterwards makes this
        /// method one-shot.
        /// </summary>
        private unsafe void WDispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Deletes through NativeHeap only if not already disposed, still owning the native
            // object and holding a non-null pointer; if any check fails, nothing is freed.
            if (!m_disposed && m_bdeleteUnmanaged && m_native != null)
                NativeHeap.Delete(m_native);
            // Marked disposed in every case, even when ownership was given up and nothing was
            // deleted, so a second call does nothing.
            m_disposed = true;
        }

        /// <summary>
        /// A public cleanup route parallel to Dispose(), for callers that dispose this wrapper by
        /// name rather than through IDisposable.
        /// </summary>
        public void WDispose()
        {
            WDispose(true);
            // Tells the runtime that this object needs no finalization once the cleanup above has
            // run.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// After this call, disposal leaves the native object alive. Use it when the native object,
        /// reached through Native, must outlive this wrapper.
        /// </summary>
        public void DoNotFreeUnmanagedResources()
        {
            m_bdeleteUnmanaged = false;
        }

        /// <summary>
        /// Scaling and zoom values are handed to the native object without range checks here.
        /// GetScaling further down reads the scaling back.
        /// </summary>
        public unsafe void SetScaling(double dNo)
        {
            m_native->SetScaling(dNo);
        }

        /// <summary>
        /// The zoom origin is set one axis at a time; GetZoomOrgX and GetZoomOrgY return the two
        /// parts.
        /// </summary>
        public unsafe void SetZoomOrgX(double dNo)
        {
            m_native->SetZoomOrgX(dNo);


        }

        public unsafe double GetZoomOrgX()
        {
            double returnValue = m_native->GetZoomOrgX();
            return returnValue;
        }

        public unsafe void SetZoomOrgY(double dNo)
        {
            m_native->SetZoomOrgY(dNo);
        }

        public  unsafe double GetZoomOrgY()
        {
            double returnValue = m_native->GetZoomOrgY();
            return returnValue;

        }

        /// <summary>
        /// Only a setter for the zoom size factor is in this class, so its current value cannot be
        /// read back through this wrapper.
        /// </summary>
        public unsafe void SetZoomSizeFac(double dNo)
        {
            m_native->SetZoomSizeFac(dNo);
        }

        /// <summary>
        /// The bool parameter carries a one-byte (U1) marshalling attribute, like every bool setter
        /// and getter below.
        /// </summary>
        public unsafe void SetLockZoom([MarshalAs(UnmanagedType.U1)] bool bZoom)
        {
            m_native->SetLockZoom(bZoom);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool GetLockZoom()
        {
            bool returnValue = m_native->GetLockZoom();
            return returnValue;
        }

        public unsafe void SetShowRotated([MarshalAs(UnmanagedType.U1)] bool bShowRotated)
        {
            m_native->SetShowRotated(bShowRotated);

        }
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool GetShowRotated()
        {
            bool returnValue = m_native->GetShowRotated();
            return returnValue;
        }

        /// <summary>
        /// The scroll ratio and iCode are both passed through unchanged. GetHorScroll and
        /// GetHorScrollScaled return two separate native values rather than echoing these
        /// arguments.
        /// </summary>
        public unsafe void SetHorScroll(double dScrollRatio, int iCode)
        {
            m_native->SetHorScroll(dScrollRatio, iCode);
        }

        /// <summary>
        /// Returns the native horizontal scroll value as stored, with no scaling applied here.
        /// </summary>
        public unsafe double GetHorScroll()
        {
            double returnValue = m_native->GetHorScroll();
            return returnValue;
        }

        /// <summary>
        /// A second, native-computed horizontal value; this wrapper does no arithmetic of its own
        /// between the two getters.
        /// </summary>
        public unsafe double GetHorScrollScaled()
        {
            double returnValue = m_native->GetHorScrollScaled();
            return returnValue;
        }

        /// <summary>
        /// Vertical counterpart of SetHorScroll, with the same pass-through of ratio and iCode.
        /// </summary>
        public unsafe void SetVertScroll(double dScrollRatio, int iCode)
        {
            m_native->SetVertScroll(dScrollRatio, iCode);
        }

        public unsafe double GetVertScroll()
        {
            double returnValue = m_native->GetVertScroll();
            return returnValue;
        }

        public unsafe double GetVertScrollScaled()
        {
            double returnValue = m_native->GetVertScrollScaled();
            return returnValue;
        }



        /// <summary>
        /// Reads back the value given to SetScaling, as the native object now holds it.
        /// </summary>
        public unsafe double GetScaling()
        {
            double returnValue = m_native->GetScaling();
            return returnValue;
        }

        /// <summary>
        /// Comes from the native object as a double, and nothing here derives or changes it.
        /// </summary>
        public unsafe double GetRatio()
        {
            double returnValue = m_native->GetRatio();
            return returnValue;
        }

        /// <summary>
        /// A point of the window's client area (pixels) as a world point of the last drawing.
        /// </summary>
        public unsafe void ConvertToWorldCoordinate(IntPtr hWnd, ref double x, ref double y)
        {
            // x and y are in/out: the native call overwrites the pixel values with world values in
            // place, so keep copies if the originals are still needed.
            m_native->ConvertToWorldCoordinate(ref x, ref y);
        }

        /// <summary>
        /// A world point as a point of the window's client area (pixels) in the last drawing.
        /// </summary>
        public unsafe void ConvertToScreenCoordinate(IntPtr hWnd, ref double x, ref double y)
        {
            // Same in/out use of x and y as ConvertToWorldCoordinate, in the opposite direction.
            m_native->ConvertToScreenCoordinate(ref x, ref y);
        }

        /// <summary>
        /// The point the grid lines are counted from.
        /// </summary>
        public unsafe void SetGridReferencePoint(BaseSectPoint point)
        {
            // Only the point's X and Y reach the native object, as two doubles; later changes to
            // the BaseSectPoint do not move the grid reference.
            m_native->SetGridReferencePoint(point.GetX(), point.GetY());
        }

        /// <summary>
        /// How many settings differ from the other attributes; their names are added to sDiff.
        /// </summary>
        public unsafe int Diff(BaseDrawAtt other, string sDiff)
        {
            // other must not be null, because its m_native is read directly. The returned count is
            // whatever the native Diff reports.
            return m_native->Diff(other.m_native, ref sDiff);
        }

        /// <summary>
        /// Returns an int from the native object, unlike most other scaling getters here, which
        /// return doubles.
        /// </summary>
        public unsafe int GetMapModeScaling()
        {
            // Always asks the native side with argument 0; callers cannot pass any other value
            // through this wrapper.
            int returnValue = m_native->GetMapModeScaling(0);
            return returnValue;
        }

        /// <summary>
        /// Read-only through this class; the value is taken from the native object on each call.
        /// </summary>
        public unsafe double GetMarginFactor()
        {
            double returnValue = m_native->GetMarginFactor();
            return returnValue;
        }

        /// <summary>
        /// From here, each show-switch getter returns one native flag unchanged. The U1 return
        /// attribute marks the bool as one byte, matching the setters' parameters.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool GetShowGrid()
        {
            bool returnValue = m_native->GetShowGrid();
            return returnValue;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool GetShowTerrainSurface()
        {
            bool returnValue = m_native->GetShowTerrainSurface();
            return returnValue;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool GetShowTerrainRockSurface()
        {
            bool returnValue = m_native->GetShowTerrainRockSurface();
            return returnValue;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool GetShowPerimeter()
        {
            bool returnValue = m_native->GetShowPerimeter();
            return returnValue;

        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool GetShowSuperstructure()
        {
            bool returnValue = m_native->GetShowSuperstructure();
            return returnValue;

        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool GetShowTheoreticalBase()
        {
            bool returnValue = m_native->GetShowTheoreticalBase();
            return returnValue;

        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool GetShowDesignedBase()
        {
            bool returnValue = m_native->GetShowDesignedBase();
            return returnValue;

        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool GetShowReferenceLine()
        {
            bool returnValue = m_native->GetShowReferenceLine();
            return returnValue;

        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool GetShowFreeSpace()
        {
            bool returnValue = m_native->GetShowFreeSpace();
            return returnValue;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool GetShowScannedDataPoints()
        {
            bool returnValue = m_native->GetShowScannedDataPoints();
            return returnValue;

        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool GetShowScannedDataProfile()
        {
            bool returnValue = m_native->GetShowScannedDataProfile();
            return returnValue;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool GetShowScannedDataOffsetProfile()
        {
            bool returnValue = m_native->GetShowScannedDataOffsetProfile();
            return returnValue;

        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool GetShowScannedArea()
        {
            bool returnValue = m_native->GetShowScannedArea();
            return returnValue;

        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool GetShowScannedDistance()
        {
            bool returnValue = m_native->GetShowScannedDistance();
            return returnValue;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool GetShowPavement()
        {
            bool returnValue = m_native->GetShowPavement();
            return returnValue;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool GetShowGeometryBaseLine()
        {
            bool returnValue = m_native->GetShowGeometryBaseLine();
            return returnValue;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool GetShowLargeFont()
        {
            bool returnValue = m_native->GetShowLargeFont();
            return returnValue;

        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool GetShowInnerProfile()
        {
            bool returnValue = m_native->GetShowInnerProfile();
            return returnValue;

        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool GetShowSurfaceEdgesPointNo()
        {
            bool returnValue = m_native->GetShowSurfaceEdgesPointNo();
            return returnValue;

        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool GetShowCoord()
        {
            bool returnValue = m_native->GetShowCoord();
            return returnValue;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool GetShowRoadProfile()
        {
            bool returnValue = m_native->GetShowRoadProfile();
            return returnValue;
        }

        /// <summary>
        /// The LandXML master switch and the overlay, LXO, LXL and longitudinal switches below are
        /// separate native flags, and this wrapper reads each one on its own.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool GetShowLandXMLDataMasterSwitch()
        {
            bool returnValue = m_native->GetShowLandXMLDataMasterSwitch();
            return returnValue;

        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool GetShowLandXMLOverlay()
        {
            bool returnValue = m_native->GetShowLandXMLOverlay();
            return returnValue;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool GetShowLXOInnerProfile()
        {
            bool returnValue = m_native->GetShowLXOInnerProfile();
            return returnValue;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool GetShowLXOInnerProfileRadius()
        {
            bool returnValue = m_native->GetShowLXOInnerProfileRadius();
            return returnValue;

        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool GetShowLXOPerimeter()
        {
            bool returnValue = m_native->GetShowLXOPerimeter();
            return returnValue;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool GetShowLXOPerimeterRadius()
        {
            bool returnValue = m_native->GetShowLXOPerimeterRadius();
            return returnValue;

        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool GetShowLXOFreeSpace()
        {
            bool returnValue = m_native->GetShowLXOFreeSpace();
            return returnValue;

        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool GetShowLandXMLLongitudinal()
        {
            bool returnValue = m_native->GetShowLandXMLLongitudinal();
            return returnValue;

        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool GetShowLXLTheoreticalBase()
        {
            bool returnValue = m_native->GetShowLXLTheoreticalBase();
            return returnValue;

        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool GetShowLXLWSDitch()
        {
            bool returnValue = m_native->GetShowLXLWSDitch();
            return returnValue;

        }


        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool GetShowLXLConnectingLines()
        {
            bool returnValue = m_native->GetShowLXLConnectingLines();
            return returnValue;

        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool GetShowLXLIdentifyingText()
        {
            bool returnValue = m_native->GetShowLXLIdentifyingText();
            return returnValue;

        }

        /// <summary>
        /// Win32-style color packing: red in the low byte, then green, then blue.
        /// </summary>
        public unsafe void SetGridColor(Color gridColor)
        {
            // Packs the color as 0x00BBGGRR; for example, R=0x12, G=0x34, B=0x56 gives 0x563412.
            // The Color's alpha is dropped.
            uint b = (uint)(gridColor.R |
                            gridColor.G << 8 |
                             gridColor.B << 16);
            m_native->SetGridColor(b);
        }

        /// <summary>
        /// Inverse of SetGridColor, rebuilding a Color from the packed native value.
        /// </summary>
        public unsafe Color GetGridColor()
        {
            uint colorRaw = m_native->GetGridColor();
            Color returnValue;
            // Unpacks the same layout, so 0x563412 gives R=0x12, G=0x34, B=0x56; bits above the
            // blue byte are masked off. FromArgb with three arguments makes the color opaque, so a
            // color set with alpha 128 reads back with alpha 255.
            returnValue = Color.FromArgb((byte)(colorRaw & 255),
                                        (byte)(colorRaw >> 8 & 255),
                                       (byte)(colorRaw >> 16 & 255));
            return returnValue;

        }

        /// <summary>
        /// Each show-switch setter from here passes its bool straight to the native flag of the
        /// same name; no other switch is changed on the managed side.
        /// </summary>
        public unsafe void SetShowGrid([MarshalAs(UnmanagedType.U1)] bool bShow)
        {
            m_native->SetShowGrid(bShow);

        }

        public unsafe void SetShowTerrainSurface([MarshalAs(UnmanagedType.U1)] bool bShow)
        {
            m_native->SetShowTerrainSurface(bShow);
        }

        public unsafe void SetShowTerrainRockSurface([MarshalAs(UnmanagedType.U1)] bool bShow)
        {
            m_native->SetShowTerrainRockSurface(bShow);
        }

        public unsafe void SetShowPerimeter([MarshalAs(UnmanagedType.U1)] bool bShow)
        {
            m_native->SetShowPerimeter(bShow);
        }

        public unsafe void SetShowSuperstructure([MarshalAs(UnmanagedType.U1)] bool bShow)
        {
            m_native->SetShowSuperstructure(bShow);
        }

        public unsafe void SetShowTheoreticalBase([MarshalAs(UnmanagedType.U1)] bool bShow)
        {
            m_native->SetShowTheoreticalBase(bShow);
        }

        public unsafe void SetShowDesignedBase([MarshalAs(UnmanagedType.U1)] bool bShow)
        {
            m_native->SetShowDesignedBase(bShow);
        }

        public unsafe void SetShowReferenceLine([MarshalAs(UnmanagedType.U1)] bool bShow)
        {
            m_native->SetShowReferenceLine(bShow);
        }

        public unsafe void SetShowFreeSpace([MarshalAs(UnmanagedType.U1)] bool bShow)
        {
            m_native->SetShowFreeSpace(bShow);
        }

        public unsafe void SetShowScannedDataPoints([MarshalAs(UnmanagedType.U1)] bool bShow)
        {
            m_native->SetShowScannedDataPoints(bShow);
        }

        public unsafe void SetShowScannedDataProfile([MarshalAs(UnmanagedType.U1)] bool bShow)
        {
            m_native->SetShowScannedDataProfile(bShow);

        }

        public unsafe void SetShowScannedDataOffsetProfile([MarshalAs(UnmanagedType.U1)] bool bShow)
        {
            m_native->SetShowScannedDataOffsetProfile(bShow);
        }

        public unsafe void SetShowScannedArea([MarshalAs(UnmanagedType.U1)] bool bShow)
        {
            m_native->SetShowScannedArea(bShow);
        }

        public unsafe void SetShowScannedDistance([MarshalAs(UnmanagedType.U1)] bool bShow)
        {
            m_native->SetShowScannedDistance(bShow);
        }

        public unsafe void SetShowPavement([MarshalAs(UnmanagedType.U1)] bool bShow)
        {
            m_native->SetShowPavement(bShow);

        }

        public unsafe void SetShowGeometryBaseLine([MarshalAs(UnmanagedType.U1)] bool bShow)
        {
            m_native->SetShowGeometryBaseLine(bShow);
        }

        public unsafe void SetShowLargeFont([MarshalAs(UnmanagedType.U1)] bool bLarge)
        {
            m_native->SetShowLargeFont(bLarge);

        }

        public unsafe void SetShowInnerProfile([MarshalAs(UnmanagedType.U1)] bool bShow)
        {
            m_native->SetShowInnerProfile(bShow);

        }

        public unsafe void SetShowSurfaceEdgesPointNo([MarshalAs(UnmanagedType.U1)] bool bShow)
        {

            m_native->SetShowSurfaceEdgesPointNo(bShow);


        }

        public unsafe void SetShowCoord([MarshalAs(UnmanagedType.U1)] bool bShow)
        {

            m_native->SetShowCoord(bShow);


        }

        public unsafe void SetShowRoadProfile([MarshalAs(UnmanagedType.U1)] bool bShow)
        {

            m_native->SetShowRoadProfile(bShow);


        }

        /// <summary>
        /// The LandXML setters are independent calls, and this wrapper does not tie the master
        /// switch to the overlay, LXO or LXL switches.
        /// </summary>
        public unsafe void SetShowLandXMLDataMasterSwitch([MarshalAs(UnmanagedType.U1)] bool bShow)
        {

            m_native->SetShowLandXMLDataMasterSwitch(bShow);


        }

        public unsafe void SetShowLandXMLOverlay([MarshalAs(UnmanagedType.U1)] bool bShow)
        {

            m_native->SetShowLandXMLOverlay(bShow);


        }

        public unsafe void SetShowLXOInnerProfile([MarshalAs(UnmanagedType.U1)] bool bShow)
        {

            m_native->SetShowLXOInnerProfile(bShow);

        }

        public unsafe void SetShowLXOInnerProfileRadius([MarshalAs(UnmanagedType.U1)] bool bShow)
        {

            m_native->SetShowLXOInnerProfileRadius(bShow);


        }

        public unsafe void SetShowLXOPerimeter([MarshalAs(UnmanagedType.U1)] bool bShow)
        {

            m_native->SetShowLXOPerimeter(bShow);

        }

        public unsafe void SetShowLXOPerimeterRadius([MarshalAs(UnmanagedType.U1)] bool bShow)
        {

            m_native->SetShowLXOPerimeterRadius(bShow);

        }

        public unsafe void SetShowLXOFreeSpace([MarshalAs(UnmanagedType.U1)] bool bShow)
        {

            m_native->SetShowLXOFreeSpace(bShow);


        }

        public unsafe void SetShowLandXMLLongitudinal([MarshalAs(UnmanagedType.U1)] bool bShow)
        {

            m_native->SetShowLandXMLLongitudinal(bShow);

        }

        public unsafe void SetShowLXLTheoreticalBase([MarshalAs(UnmanagedType.U1)] bool bShow)
        {

            m_native->SetShowLXLTheoreticalBase(bShow);

        }

        public unsafe void SetShowLXLWSDitch([MarshalAs(UnmanagedType.U1)] bool bShow)
        {

            m_native->SetShowLXLWSDitch(bShow);

        }

        public unsafe void SetShowLXLConnectingLines([MarshalAs(UnmanagedType.U1)] bool bShow)
        {

            m_native->SetShowLXLConnectingLines(bShow);

        }

        public unsafe void SetShowLXLIdentifyingText([MarshalAs(UnmanagedType.U1)] bool bShow)
        {

            m_native->SetShowLXLIdentifyingText(bShow);

        }

        /// <summary>
        /// Only a setter for this switch is in this class, and SetSectPtFac further down sets a
        /// related factor separately.
        /// </summary>
        public unsafe void SetShowSectPt([MarshalAs(UnmanagedType.U1)] bool bShow)
        {

            m_native->SetShowSectPt(bShow);


        }

        /// <summary>
        /// The status int reaches the native object unchanged; no values are checked or mapped
        /// here.
        /// </summary>
        public unsafe void SetCalculationStatus(int Calc)
        {


            m_native->SetCalculationStatus(Calc);

        }

        /// <summary>
        /// The mode is an int passed through as is, and GetDrawingMode returns the native value.
        /// </summary>
        public unsafe void SetDrawingMode(int Mode)
        {

            m_native->SetDrawingMode(Mode);


        }


        public unsafe int GetDrawingMode()
        {
            int returnValue = m_native->GetDrawingMode();
            return returnValue;


        }

        /// <summary>
        /// Axis show switches and axis values follow; each getter reads one native field.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool GetShowAllAxis()
        {
            bool returnValue = m_native->GetShowAllAxis();
            return returnValue;
        }


        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool GetShowAxisHorOffsetVertAxisAtRoadRef()
        {
            bool returnValue = m_native->GetShowAxisHorOffsetVertAxisAtRoadRef();
            return returnValue;

        }


        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool GetShowAxisOffsetFromNormAxisAtRoadRef()
        {
            bool returnValue = m_native->GetShowAxisOffsetFromNormAxisAtRoadRef();
            return returnValue;


        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool GetShowAxisOffsetFromSymmAxis()
        {
            bool returnValue = m_native->GetShowAxisOffsetFromSymmAxis();
            return returnValue;


        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool GetShowAxisAngleFromVertAxisAtRoadRef()
        {
            bool returnValue = m_native->GetShowAxisAngleFromVertAxisAtRoadRef();
            return returnValue;

        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool GetShowAxisAngleFromVertAxisAtArcCentrePoint()
        {
            bool returnValue = m_native->GetShowAxisAngleFromVertAxisAtArcCentrePoint();
            return returnValue;

        }


        /// <summary>
        /// SetShowAllAxis is its own native flag, and this wrapper does not also set the five
        /// specific axis switches below.
        /// </summary>
        public unsafe void SetShowAllAxis([MarshalAs(UnmanagedType.U1)] bool bShow)
        {

            m_native->SetShowAllAxis(bShow);


        }

        public unsafe void SetShowAxisHorOffsetVertAxisAtRoadRef([MarshalAs(UnmanagedType.U1)] bool bShow)
        {

            m_native->SetShowAxisHorOffsetVertAxisAtRoadRef(bShow);


        }

        public unsafe void SetShowAxisOffsetFromNormAxisAtRoadRef([MarshalAs(UnmanagedType.U1)] bool bShow)
        {

            m_native->SetShowAxisOffsetFromNormAxisAtRoadRef(bShow);


        }

        public unsafe void SetShowAxisOffsetFromSymmAxis([MarshalAs(UnmanagedType.U1)] bool bShow)
        {

            m_native->SetShowAxisOffsetFromSymmAxis(bShow);


        }

        public unsafe void SetShowAxisAngleFromVertAxisAtRoadRef([MarshalAs(UnmanagedType.U1)] bool bShow)
        {

            m_native->SetShowAxisAngleFromVertAxisAtRoadRef(bShow);

        }

        public unsafe void SetShowAxisAngleFromVertAxisAtArcCentrePoint([MarshalAs(UnmanagedType.U1)] bool bShow)
        {

            m_native->SetShowAxisAngleFromVertAxisAtArcCentrePoint(bShow);

        }

        /// <summary>
        /// Only a setter for dimension lines is in this class.
        /// </summary>
        public unsafe void SetShowDimLines([MarshalAs(UnmanagedType.U1)] bool bShow)
        {

            m_native->SetShowDimLines(bShow);


        }

        /// <summary>
        /// The axis offsets and angles are plain doubles from the native object; units and valid
        /// ranges are not enforced here.
        /// </summary>
        public unsafe double GetAxisHorOffsetVertAxisAtRoadRef()
        {
            double returnValue = m_native->GetAxisHorOffsetVertAxisAtRoadRef();
            return returnValue;


        }

        public unsafe double GetAxisOffsetFromNormAxisAtRoadRef()
        {
            double returnValue = m_native->GetAxisOffsetFromNormAxisAtRoadRef();
            return returnValue;


        }

        public unsafe double GetAxisOffsetFromSymmAxis()
        {
            double returnValue = m_native->GetAxisOffsetFromSymmAxis();
            return returnValue;


        }

        public unsafe double GetAxisAngleFromVertAxisAtRoadRef()
        {
            double returnValue = m_native->GetAxisAngleFromVertAxisAtRoadRef();
            return returnValue;

        }

        public unsafe double GetAxisAngleFromVertAxisAtArcCentrePoint()
        {
            double returnValue = m_native->GetAxisAngleFromVertAxisAtArcCentrePoint();
            return returnValue;

        }

        /// <summary>
        /// Each axis offset or angle setter stores one double in the native object without
        /// validation, and the matching getter above reads it back.
        /// </summary>
        public unsafe void SetAxisHorOffsetVertAxisAtRoadRef(double dOffset)
        {

            m_native->SetAxisHorOffsetVertAxisAtRoadRef(dOffset);


        }

        public unsafe void SetAxisOffsetFromNormAxisAtRoadRef(double dOffset)
        {

            m_native->SetAxisOffsetFromNormAxisAtRoadRef(dOffset);


        }

        public unsafe void SetAxisOffsetFromSymmAxis(double dOffset)
        {

            m_native->SetAxisOffsetFromSymmAxis(dOffset);


        }

        public unsafe void SetAxisAngleFromVertAxisAtRoadRef(double dAngle)
        {

            m_native->SetAxisAngleFromVertAxisAtRoadRef(dAngle);


        }

        public unsafe void SetAxisAngleFromVertAxisAtArcCentrePoint(double dAngle)
        {

            m_native->SetAxisAngleFromVertAxisAtArcCentrePoint(dAngle);

        }

        /// <summary>
        /// Bolt, arc-centre and pavement-measurement switches use the same one-byte bool forwarding
        /// as the other show switches.
        /// </summary>
        public unsafe void SetShowBolts([MarshalAs(UnmanagedType.U1)] bool bShow)
        {

            m_native->SetShowBolts(bShow);

        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool GetShowBolts()
        {
            bool returnValue = m_native->GetShowBolts();
            return returnValue;


        }


        public unsafe void SetShowArcCenterPoints([MarshalAs(UnmanagedType.U1)] bool bShow)
        {

            m_native->SetShowArcCenterPoints(bShow);


        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool GetShowArcCenterPoints()
        {
            bool returnValue = m_native->GetShowArcCenterPoints();
            return returnValue;


        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool GetShowPavementMeasurementLines()
        {
            bool returnValue = m_native->GetShowPavementMeasurementLines();
            return returnValue;


        }

        public unsafe void SetShowPavementMeasurementLines([MarshalAs(UnmanagedType.U1)] bool bShow)
        {

            m_native->SetShowPavementMeasurementLines(bShow);

        }

        /// <summary>
        /// The section-point factor is a double stored natively; GetSectPtFac returns it unchanged.
        /// </summary>
        public unsafe void SetSectPtFac(double dFactor)
        {

            m_native->SetSectPtFac(dFactor);


        }

        public unsafe double GetSectPtFac()
        {
            double returnValue = m_native->GetSectPtFac();
            return returnValue;

        }

        public unsafe void SetShowAbutmentPoints([MarshalAs(UnmanagedType.U1)] bool b)
        {

            m_native->SetShowAbutmentPoints(b);


        }

        /// <summary>
        /// Unlike the other getters, this one compares the native result with zero instead of
        /// returning it as a bool.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool GetShowAbutmentPoints()
        {
            byte v;

            // Any non-zero native value counts as shown; for example, 2 becomes v = 1 and so true.
            if (m_native->GetShowAbutmentPoints() != 0)
                v = 1;
            else
                v = 0;

            // v can only be 0 or 1 here, so the result is false exactly when the native value was
            // 0.
            bool returnValue = v != 0;

            return returnValue;


        }

        public unsafe void SetShowLegend([MarshalAs(UnmanagedType.U1)] bool bShow)
        {

            m_native->SetShowLegend(bShow);

        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool GetShowLegend()
        {
            bool returnValue = m_native->GetShowLegend();
            return returnValue;

        }

        /// <summary>
        /// GetStickyAtt and SetStickyAtt use this switch for the sticky inner-radius flag.
        /// </summary>
        public unsafe void SetShowRadius([MarshalAs(UnmanagedType.U1)] bool bShow)
        {

            m_native->SetShowRadius(bShow);

        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool GetShowRadius()
        {
            bool returnValue = m_native->GetShowRadius();
            return returnValue;


        }

        public unsafe void SetShowPerimeterRadius([MarshalAs(UnmanagedType.U1)] bool bShow)
        {

            m_native->SetShowPerimeterRadius(bShow);

        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool GetShowPerimeterRadius()
        {
            bool returnValue = m_native->GetShowPerimeterRadius();
            return returnValue;


        }

        /// <summary>
        /// Source must not be null. Its Native pointer goes to the native Copy, which fills this
        /// object's native attributes from it; each wrapper keeps its own native object afterwards.
        /// </summary>
        public unsafe void Copy(BaseDrawAtt Source)
        {
            m_native->Copy(Source.Native);
        }

        /// <summary>
        /// Exposes the raw pointer without handing over ownership, so do not use it after this
        /// wrapper's disposal has deleted the native object.
        /// </summary>
        public unsafe CBaseDrawAtt* Native
        {
            get
            {
                CBaseDrawAtt* native = m_native;
                return native;

            }

        }

        /// <summary>
        /// The static settings below act on CBaseDrawAtt as a whole, so a change made here is seen
        /// by every instance that reads them.
        /// </summary>
        public static void SetDevContextWindowWidthFactor(double dFactor)
        {

            CBaseDrawAtt.SetDevContextWindowWidthFactor(dFactor);

        }

        public static double GetDevContextWindowWidthFactor()
        {
            double returnValue = CBaseDrawAtt.GetDevContextWindowWidthFactor();
            return returnValue;
        }

        /// <summary>
        /// Text size is chosen by index. GetGlobalTextSizeAdjustment returns a double from the
        /// native side, while GetGlobalTextSizeAdjustmentIndex returns the stored index.
        /// </summary>
        public static void SetGlobalTextSizeAdjustmentIndex(int iFactor)
        {

            CBaseDrawAtt.SetGlobalTextSizeAdjustmentIndex(iFactor);

        }

        public static double GetGlobalTextSizeAdjustment()
        {
            double returnValue = CBaseDrawAtt.GetGlobalTextSizeAdjustment();
            return returnValue;

        }

        public static int GetGlobalTextSizeAdjustmentIndex()
        {
            int returnValue = CBaseDrawAtt.GetGlobalTextSizeAdjustmentIndex();
            return returnValue;
        }

        /// <summary>
        /// A native default index, returned as an int in the same index form that
        /// SetGlobalTextSizeAdjustmentIndex takes.
        /// </summary>
        public static int GetGlobalTextSizeDefaultIndex()
        {
            int returnValue = CBaseDrawAtt.GetGlobalTextSizeDefaultIndex();
            return returnValue;
        }

        /// <summary>
        /// The show flags ToStickyAttString writes, read back from that text. Pairs it does not
        /// know are passed over; a flag missing from the text stays off.
        /// </summary>
        public static StickyAtt FromStickyAttString(string sSticky)
        {
            // Starts from a new StickyAtt and sets only the flags named in the text.
            StickyAtt sticky = new StickyAtt();
            // Null is read as empty text. Empty entries, from ";;" or from the trailing ";" that
            // ToStickyAttString writes, are dropped before parsing.
            foreach (string pair in (sSticky ?? "").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                // Splits on every colon, so "A:B:C" gives three parts.
                string[] parts = pair.Split(':');
                // A pair needs exactly one colon. Entries such as "ShowPerimeter" or "A:B:C" are
                // skipped without error.
                if (parts.Length != 2)
                    continue;
                // Only an uppercase "T" turns a flag on; "F", "t", "true" or an empty value all
                // mean off.
                bool on = parts[1] == "T";
                // Keys are matched case-sensitively and must be the 13-letter codes
                // ToStickyAttString writes. If a key repeats, the last pair wins, so
                // "ShowPerimeter:T;ShowPerimeter:F" leaves the perimeter flag false.
                switch (parts[0])
                {
                    case "ShowTerraSurf": sticky.m_ShowTerrainSurface = on; break;
                    case "ShowTRockSurf": sticky.m_ShowTerrainRockSurface = on; break;
                    case "ShowPerimeter": sticky.m_ShowPerimeter = on; break;
                    case "ShowRoadSupSt": sticky.m_ShowRoadSuperStructure = on; break;
                    case "ShowTheorBase": sticky.m_ShowTheoreticalBase = on; break;
                    case "ShowDesigBase": sticky.m_ShowDesignedBase = on; break;
                    case "ShowPavements": sticky.m_ShowPavement = on; break;
                    case "ShowRdRefLine": sticky.m_ShowRoadReferenceLine = on; break;
                    case "ShowFreeSpace": sticky.m_ShowFreeSpace = on; break;
                    case "ShowSurfENumb": sticky.m_ShowSurfEdgeNumbers = on; break;
                    case "ShowURotCoord": sticky.m_ShowUnrotatedCoords = on; break;
                    case "ShowRotaCoord": sticky.m_ShowRotatedCoords = on; break;
                    case "ShowInnerRadi": sticky.m_ShowInnerRadius = on; break;
                    case "ShowPerimRadi": sticky.m_ShowPeriRadius = on; break;
                    case "ShowGeoBaseLn": sticky.m_ShowBaseLine = on; break;
                    case "ShowLandXmlOv": sticky.m_ShowLandXMLOverlay = on; break;
                    case "ShowLandXmlLo": sticky.m_ShowLandXMLLong = on; break;
                    case "ShowScanProfs": sticky.m_ShowScannerProfiles = on; break;
                    case "ShowScanPoint": sticky.m_ShowScannerPoints = on; break;
                }
            }
            return sticky;
        }

        /// <summary>
        /// The view's show switches that are kept from one session to the next.
        /// </summary>
        public StickyAtt GetStickyAtt()
        {
            // Reads the 19 sticky switches from the native object, in the same order that
            // ToStickyAttString writes them.
            StickyAtt sticky = new StickyAtt();
            sticky.m_ShowTerrainSurface = GetShowTerrainSurface();
            sticky.m_ShowTerrainRockSurface = GetShowTerrainRockSurface();
            sticky.m_ShowPerimeter = GetShowPerimeter();
            sticky.m_ShowRoadSuperStructure = GetShowSuperstructure();
            sticky.m_ShowTheoreticalBase = GetShowTheoreticalBase();
            sticky.m_ShowDesignedBase = GetShowDesignedBase();
            sticky.m_ShowPavement = GetShowPavement();
            sticky.m_ShowRoadReferenceLine = GetShowReferenceLine();
            sticky.m_ShowFreeSpace = GetShowFreeSpace();
            sticky.m_ShowSurfEdgeNumbers = GetShowSurfaceEdgesPointNo();
            // The coordinate flags map unevenly: the unrotated flag comes from GetShowCoord and
            // the rotated flag from GetShowRotated.
            sticky.m_ShowUnrotatedCoords = GetShowCoord();
            sticky.m_ShowRotatedCoords = GetShowRotated();
            // The inner-radius flag comes from GetShowRadius, not from GetShowInnerProfile or the
            // LXO radius switches, and the perimeter-radius flag from GetShowPerimeterRadius.
            sticky.m_ShowInnerRadius = GetShowRadius();
            sticky.m_ShowPeriRadius = GetShowPerimeterRadius();
            sticky.m_ShowBaseLine = GetShowGeometryBaseLine();
            sticky.m_ShowLandXMLOverlay = GetShowLandXMLOverlay();
            sticky.m_ShowLandXMLLong = GetShowLandXMLLongitudinal();
            sticky.m_ShowScannerProfiles = GetShowScannedDataProfile();
            sticky.m_ShowScannerPoints = GetShowScannedDataPoints();
            return sticky;
        }

        /// <summary>
        /// Writes the same 19 switches back with the same mapping as GetStickyAtt, so
        /// SetStickyAtt(GetStickyAtt()) leaves them as they were. Grid, axes, legend, bolts and the
        /// other switches are not touched.
        /// </summary>
        public void SetStickyAtt(StickyAtt sticky)
        {
            SetShowTerrainSurface(sticky.m_ShowTerrainSurface);
            SetShowTerrainRockSurface(sticky.m_ShowTerrainRockSurface);
            SetShowPerimeter(sticky.m_ShowPerimeter);
            SetShowSuperstructure(sticky.m_ShowRoadSuperStructure);
            SetShowTheoreticalBase(sticky.m_ShowTheoreticalBase);
            SetShowDesignedBase(sticky.m_ShowDesignedBase);
            SetShowPavement(sticky.m_ShowPavement);
            SetShowReferenceLine(sticky.m_ShowRoadReferenceLine);
            SetShowFreeSpace(sticky.m_ShowFreeSpace);
            SetShowSurfaceEdgesPointNo(sticky.m_ShowSurfEdgeNumbers);
            SetShowCoord(sticky.m_ShowUnrotatedCoords);
            SetShowRotated(sticky.m_ShowRotatedCoords);
            SetShowRadius(sticky.m_ShowInnerRadius);
            SetShowPerimeterRadius(sticky.m_ShowPeriRadius);
            SetShowGeometryBaseLine(sticky.m_ShowBaseLine);
            SetShowLandXMLOverlay(sticky.m_ShowLandXMLOverlay);
            SetShowLandXMLLongitudinal(sticky.m_ShowLandXMLLong);
            SetShowScannedDataProfile(sticky.m_ShowScannerProfiles);
            SetShowScannedDataPoints(sticky.m_ShowScannerPoints);
        }

        /// <summary>
        /// Writes every flag, true or false, as a 13-letter key, a colon, T or F and a semicolon,
        /// so a returned string is always 19 × 16 = 304 characters, e.g.
        /// "ShowTerraSurf:T;ShowTRockSurf:F;...".
        /// </summary>
        public static string ToStickyAttString(StickyAtt sSticky)
        {
            string returnValue = null;

            // Starts from empty text, so each step below only appends one pair.
            returnValue = "";

            string terrainSurface;

            if (sSticky.m_ShowTerrainSurface)
                terrainSurface = "T;";
            else
                terrainSurface = "F;";

            // These keys must match FromStickyAttString's case labels exactly. Renaming a key on
            // one side only makes that flag be passed over when the text is read back.
            returnValue = returnValue + "ShowTerraSurf:" + terrainSurface;

            string terrainRockSurface;

            if (sSticky.m_ShowTerrainRockSurface)
                terrainRockSurface = "T;";
            else
                terrainRockSurface = "F;";

            returnValue = returnValue + "ShowTRockSurf:" + terrainRockSurface;

            string perimeter;

            if (sSticky.m_ShowPerimeter)
                perimeter = "T;";
            else
                perimeter = "F;";

            returnValue = returnValue + "ShowPerimeter:" + perimeter;

            string roadSuperStructure;

            if (sSticky.m_ShowRoadSuperStructure)
                roadSuperStructure = "T;";
            else
                roadSuperStructure = "F;";

            returnValue = returnValue + "ShowRoadSupSt:" + roadSuperStructure;

            string theoreticalBase;

            if (sSticky.m_ShowTheoreticalBase)
                theoreticalBase = "T;";
            else
                theoreticalBase = "F;";

            returnValue = returnValue + "ShowTheorBase:" + theoreticalBase;

            string designedBase;

            if (sSticky.m_ShowDesignedBase)
                designedBase = "T;";
            else
                designedBase = "F;";

            returnValue = returnValue + "ShowDesigBase:" + designedBase;

            string pavement;

            if (sSticky.m_ShowPavement)
                pavement = "T;";
            else
                pavement = "F;";

            returnValue = returnValue + "ShowPavements:" + pavement;

            string roadReferenceLine;

            if (sSticky.m_ShowRoadReferenceLine)
                roadReferenceLine = "T;";
            else
                roadReferenceLine = "F;";

            returnValue = returnValue + "ShowRdRefLine:" + roadReferenceLine;

            string freeSpace;

            if (sSticky.m_ShowFreeSpace)
                freeSpace = "T;";
            else
                freeSpace = "F;";

            returnValue = returnValue + "ShowFreeSpace:" + freeSpace;

            string surfEdgeNumbers;

            if (sSticky.m_ShowSurfEdgeNumbers)
                surfEdgeNumbers = "T;";
            else
                surfEdgeNumbers = "F;";

            returnValue = returnValue + "ShowSurfENumb:" + surfEdgeNumbers;

            string unrotatedCoords;

            if (sSticky.m_ShowUnrotatedCoords)
                unrotatedCoords = "T;";
            else
                unrotatedCoords = "F;";

            // "URot" and "Rota" keys hold the flags that GetStickyAtt fills from GetShowCoord and
            // GetShowRotated.
            returnValue = returnValue + "ShowURotCoord:" + unrotatedCoords;

            string rotatedCoords;

            if (sSticky.m_ShowRotatedCoords)
                rotatedCoords = "T;";
            else
                rotatedCoords = "F;";

            returnValue = returnValue + "ShowRotaCoord:" + rotatedCoords;

            string innerRadius;

            if (sSticky.m_ShowInnerRadius)
                innerRadius = "T;";
            else
                innerRadius = "F;";

            returnValue = returnValue + "ShowInnerRadi:" + innerRadius;

            string periRadius;

            if (sSticky.m_ShowPeriRadius)
                periRadius = "T;";
            else
                periRadius = "F;";

            returnValue = returnValue + "ShowPerimRadi:" + periRadius;

            string baseLine;

            if (sSticky.m_ShowBaseLine)
                baseLine = "T;";
            else
                baseLine = "F;";

            returnValue = returnValue + "ShowGeoBaseLn:" + baseLine;

            string landXmlOverlay;

            if (sSticky.m_ShowLandXMLOverlay)
                landXmlOverlay = "T;";
            else
                landXmlOverlay = "F;";

            returnValue = returnValue + "ShowLandXmlOv:" + landXmlOverlay;

            string landXmlLong;

            if (sSticky.m_ShowLandXMLLong)
                landXmlLong = "T;";
            else
                landXmlLong = "F;";

            returnValue = returnValue + "ShowLandXmlLo:" + landXmlLong;

            string scannerProfiles;

            if (sSticky.m_ShowScannerProfiles)
                scannerProfiles = "T;";
            else
                scannerProfiles = "F;";

            returnValue = returnValue + "ShowScanProfs:" + scannerProfiles;

            string scannerPoints;

            if (sSticky.m_ShowScannerPoints)
                scannerPoints = "T;";
            else
                scannerPoints = "F;";

            // The last pair also ends with ";", which FromStickyAttString drops as an empty entry.
            returnValue = returnValue + "ShowScanPoint:" + scannerPoints;

            return returnValue;

        }

        /// <summary>
        /// A separate native flag from the DRAW_STYLE_YDETERMINESSCALING style bit. This wrapper
        /// does not keep the two in step.
        /// </summary>
        public unsafe void SetXDeterminesScaling([MarshalAs(UnmanagedType.U1)] bool bXDS)
        {

            m_native->SetXDeterminesScaling(bXDS);

        }


        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool GetXDeterminesScaling()
        {
            bool returnValue = m_native->GetXDeterminesScaling();

            return returnValue;
        }

        /// <summary>
        /// Overridable step: with disposing false it does nothing here; with true it reaches
        /// WDispose(false) through Destruct, which deletes the native object under the ownership
        /// checks.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {

                // Runs only on the explicit-dispose path, so the guarded native delete happens
                // only when Dispose(true) is called.
                Destruct();

            }

        }

        /// <summary>
        /// IDisposable entry point. A second call deletes nothing, because m_disposed is already
        /// set.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);

            // Tells the runtime that this object needs no finalization after the explicit cleanup
            // above.
            GC.SuppressFinalize(this);

        }

    }
}
