/*
 * Models an axis-aligned rectangle on the chainage strip, tagged with an ItemType, and works out
 * which X ranges of it are not covered by the item types it depends on. A static table filled by
 * AddDependency maps each type to the types it needs. CheckDependencies walks that list, uses
 * CheckDependency and PlayOffInterVals to cut the covering items' X spans out of this rectangle's
 * [MinX, MaxX], and unions the leftovers with MergeInterVals. It then turns them into
 * DependencyGap objects and DependencyWarning records. Side moves snap against neighbours and
 * clamp, then recompute gaps for every rectangle in the owner's TunnelItemList and refresh the
 * same-type overlap list that DoDraw uses to mark the figure.
 */
namespace PriveLia.Source
{
    using System;
    using System.Drawing;
    using System.Collections;
    using System.Collections.Generic;

    using PriveLia.Controls;

    public class GraphRectangle : GraphFigure
    {
        /// <summary>
        /// Categories used as keys into the dependency, succession and display-name tables below.
        /// </summary>
        public enum ItemType
        {
            UNDEFINED,
            GENERIC,
            INNERPROFILE,
            OPERIMETER,
            PPERIMETER,
            LPAVEMENT,
            RPAVEMENT,
            FREESPACE,
            DESIGNEDBASE,
            BOLTS,
            CROSSCONNECTIONL,
            CROSSCONNECTIONR,
            NICHEL,
            NICHER,
            SURFACEEDGE
        }
        /// <summary>
        /// Maps an ItemType to an ItemType[] of the types it depends on; it starts empty and grows
        /// only through AddDependency, and a type with no entry gets no gaps from
        /// CheckDependencies.
        /// </summary>
        protected static Hashtable                      C_Dependencies;
        /// <summary>
        /// Ordering ranks per item type: INNERPROFILE is 0, OPERIMETER and PPERIMETER share rank 1,
        /// and BOLTS is 6.
        /// </summary>
        protected static Hashtable                      C_Succession;
        /// <summary>
        /// Display names from resources; UNDEFINED, GENERIC and PPERIMETER have no entry, so
        /// reading them with the indexer throws KeyNotFoundException.
        /// </summary>
        public static Dictionary<ItemType, string>      C_ItemTypeNames;

        private GraphRectangle.ItemType                 m_ItemType;
        /// <summary>
        /// Uncovered X ranges from the last CheckDependencies run; the constructor leaves it null
        /// until Init or a side move fills it, and DoDraw reads its Length.
        /// </summary>
        private DependencyGap[]                         m_TunnelItemGaps;
        /// <summary>
        /// Dependency types this instance skips: CheckDependency returns an empty interval list for
        /// them, so they add no gaps.
        /// </summary>
        private HashSet<GraphRectangle.ItemType>        m_DependencyExceptions;
        /// <summary>
        /// Rebuilt on each CheckDependencies call, with one entry per dependency whose accumulated
        /// intervals are non-empty.
        /// </summary>
        private List<DependencyWarning>                 m_DepWarnings;

        /// <summary>
        /// Rounds to three decimals by scaling by 1000, adding 0.5 and truncating with an int cast:
        /// 12.3456 gives 12346 / 1000 = 12.346. For negative scaled values the truncation acts as a
        /// ceiling, so -1.2346 gives (int)(-1234.1) = -1234, i.e. -1.234. The scaled value must fit
        /// an int, about ±2.1 million before scaling.
        /// </summary>
        public static double RoundMM( double iInVal)
        {
            return (int)(iInVal * 1000 + 0.5) / 1000.0;
        }
        /// <summary>
        /// Creates the dependency table empty and fixes the ranks and names; the cross-connection
        /// and niche names join a left or right resource string and a base name with a space.
        /// </summary>
        static GraphRectangle()
        {
            C_Dependencies = new Hashtable();
            C_Succession = new Hashtable();

            C_Succession.Add(ItemType.INNERPROFILE, 0);
            C_Succession.Add(ItemType.OPERIMETER, 1);
            C_Succession.Add(ItemType.PPERIMETER, 1);
            C_Succession.Add(ItemType.LPAVEMENT, 2);
            C_Succession.Add(ItemType.RPAVEMENT, 3);
            C_Succession.Add(ItemType.FREESPACE, 4);
            C_Succession.Add(ItemType.DESIGNEDBASE, 5);
            C_Succession.Add(ItemType.BOLTS, 6);

            C_ItemTypeNames = new Dictionary<ItemType, string>();
            C_ItemTypeNames[ItemType.INNERPROFILE] = PriveLia.Properties.Resources.strNodeNameInnerProfile;
            C_ItemTypeNames[ItemType.OPERIMETER] = PriveLia.Properties.Resources.strNodeNamePerimeter;
            C_ItemTypeNames[ItemType.FREESPACE] = PriveLia.Properties.Resources.strNodeNameFreeSpace;
            C_ItemTypeNames[ItemType.DESIGNEDBASE] = PriveLia.Properties.Resources.strNodeNameDesignedBase;
            C_ItemTypeNames[ItemType.LPAVEMENT] = PriveLia.Properties.Resources.strNodeNameLeftPavement;
            C_ItemTypeNames[ItemType.RPAVEMENT] = PriveLia.Properties.Resources.strNodeNameRightPavemenet;
            C_ItemTypeNames[ItemType.BOLTS] = PriveLia.Properties.Resources.strNodeNameBolts;
            C_ItemTypeNames[ItemType.CROSSCONNECTIONL] = PriveLia.Properties.Resources.strLeft + " " + PriveLia.Properties.Resources.strNodeNameCrossTunnels;
            C_ItemTypeNames[ItemType.CROSSCONNECTIONR] = PriveLia.Properties.Resources.strRight + " " + PriveLia.Properties.Resources.strNodeNameCrossTunnels;
            C_ItemTypeNames[ItemType.NICHEL] = PriveLia.Properties.Resources.strLeft + " " + PriveLia.Properties.Resources.strNodeNameNiches;
            C_ItemTypeNames[ItemType.NICHER] = PriveLia.Properties.Resources.strRight + " " + PriveLia.Properties.Resources.strNodeNameNiches;
            C_ItemTypeNames[ItemType.SURFACEEDGE] = PriveLia.Properties.Resources.strRoadSurfaceEdge;
        }

        /// <summary>
        /// Same-type rectangles that overlapped this one in X at the last CheckForbiddenOverLaps;
        /// null when there are none, and non-null makes DoDraw pass true to DrawFigure.
        /// </summary>
        private GraphRectangle[]        m_OverLappingSiblings       =    null;
        private void Copy(GraphRectangle gRSource)
        {
            base.Copy(gRSource);
            CopyOwn(gRSource);
        }
        /// <summary>
        /// Deep-copies the gap array and the warnings by constructing each element from its source,
        /// and copies the exception set through a temporary array; the source's gap array must be
        /// non-null because its Length is read.
        /// </summary>
        private void CopyOwn(GraphRectangle gRSource)
        {
            int i;
            GraphRectangle.ItemType[] aTemp = new ItemType[gRSource.m_DependencyExceptions.Count];
            base.Copy(gRSource);

            m_ItemType = gRSource.m_ItemType;
            m_TunnelItemGaps = new DependencyGap[gRSource.m_TunnelItemGaps.Length];
            for (i = 0; i < m_TunnelItemGaps.Length; i++)
                m_TunnelItemGaps[i] = new DependencyGap(gRSource.m_TunnelItemGaps[i]);
            m_DepWarnings = new List<DependencyWarning>();
            for (i = 0; i < gRSource.m_DepWarnings.Count; i++)
                m_DepWarnings.Add(new DependencyWarning( gRSource.m_DepWarnings[i]));
            m_DependencyExceptions = new HashSet<GraphRectangle.ItemType>();
            gRSource.m_DependencyExceptions.CopyTo(aTemp);
            for (i = 0; i < aTemp.Length; i++)
                m_DependencyExceptions.Add(aTemp[i]);
        }
        public override GraphFigure MakeCopy()
        {
            return new GraphRectangle(this);
        }
        /// <summary>
        /// Accepts obj only when this object is an instance of obj's runtime type, then compares
        /// the item type and the gaps element by element in order before deferring to the base
        /// comparison; exceptions, warnings and overlap lists are not compared.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (!obj.GetType().IsInstanceOfType(this))
                return false;

            GraphRectangle gRWith = (GraphRectangle)obj;
            if (gRWith.m_ItemType != m_ItemType)
                return false;
            if (gRWith.m_TunnelItemGaps.Length != m_TunnelItemGaps.Length)
                return false;
            for (int i = 0; i < m_TunnelItemGaps.Length; i++)
            {
                if (!gRWith.m_TunnelItemGaps[i].Equals(m_TunnelItemGaps[i]))
                    return false;
            }
            return base.Equals(obj);
        }
        /// <summary>
        /// Setting the type does not recompute gaps or overlaps; that happens in Init, in the side
        /// moves or in CheckAllDependencies.
        /// </summary>
        public GraphRectangle.ItemType Type
        {
            get
            {
                return m_ItemType;
            }
            set
            {
                m_ItemType = value;
            }
        }

        /// <summary>
        /// Built from the rounded X extents and the base Y extents: a figure spanning X 2..5 and Y
        /// 1..3 gives origin (2, 1), width 3 and height 2.
        /// </summary>
        public RectangleD Rect
        {
            get { return new RectangleD(MinX, MinY, MaxX - MinX, MaxY - MinY); }
        }
        /// <summary>
        /// Returns the live list, which CheckDependencies clears and refills in place.
        /// </summary>
        public List<DependencyWarning> DependencyWarnings
        {
            get { return this.m_DepWarnings;}
        }
        /// <summary>
        /// Appends tDependsOn by allocating an array one longer and copying the old entries;
        /// duplicates are not filtered. After the copy loop iCur equals the old length, so the new
        /// type lands in the last slot, and for a first entry iCur stays 0.
        /// </summary>
        public static void AddDependency(GraphRectangle.ItemType tDependant, GraphRectangle.ItemType tDependsOn)
        {
            int iCur =0;

            GraphRectangle.ItemType[]   tCur;
            GraphRectangle.ItemType[]   tNew;

            if (C_Dependencies.ContainsKey(tDependant))
            {
                tCur = (GraphRectangle.ItemType[])C_Dependencies[tDependant];
                tNew = new GraphRectangle.ItemType[tCur.Length + 1];
                for (iCur = 0; iCur < tCur.Length; iCur++ )
                    tNew[iCur] = tCur[iCur];
            }
            else
                tNew = new GraphRectangle.ItemType[1];
            tNew[iCur] = tDependsOn;
            C_Dependencies[tDependant] = tNew;
        }
        /// <summary>
        /// A type already in the set is ignored by the HashSet.
        /// </summary>
        public void AddDependencyException(GraphRectangle.ItemType tExcept)
        {
            m_DependencyExceptions.Add(tExcept);
        }
        #region Own
        /// <summary>
        /// Corners are stored as 0 = (x, y), 1 = (x+w, y), 2 = (x+w, y+h), 3 = (x, y+h); the
        /// left-side code writes 0 and 3 and the right-side code writes 1 and 2. Gaps start null,
        /// so Init has to run before DoDraw.
        /// </summary>
        public GraphRectangle(GraphFigureOwner gOwner, double fX, double fY, double fW, double fH, GraphRectangle.ItemType tITyp) : base(gOwner)
        {
            m_PointData = new PointD[4];
            // Only X and width are rounded; Y and height keep full precision.
            fX = RoundMM(fX);
            fW = RoundMM(fW); 

            m_PointData[0] = new PointD(fX, fY);
            m_PointData[1] = new PointD(fX + fW, fY);
            m_PointData[2] = new PointD(fX + fW, fY + fH);
            m_PointData[3] = new PointD(fX, fY + fH);

            // Marks the shape as closed in the properties handed to DrawFigure.
            m_DrawProps.Add("Closed", "OK");
            m_ItemType = tITyp;
            m_TunnelItemGaps = null;
            m_DependencyExceptions = new HashSet<GraphRectangle.ItemType>();
            m_DepWarnings = new List<DependencyWarning>();
        }
        public GraphRectangle(GraphRectangle gSource) : base(gSource)
        {
            Copy(gSource);
            m_DependencyExceptions = new HashSet<GraphRectangle.ItemType>();
        }
        /// <summary>
        /// Base initialisation runs first; gaps are then computed against the owner's current
        /// TunnelItemList, and overlaps are recorded without asking earlier siblings to recheck.
        /// </summary>
        public override void Init()
        {
            base.Init();
            m_TunnelItemGaps = CheckDependencies(m_Owner.TunnelItemList);
            CheckForbiddenOverLaps(false);
        }
        /// <summary>
        /// The last argument flags the figure as overlapping when any same-type sibling was found;
        /// each gap is drawn after the rectangle, over it.
        /// </summary>
        public override void DoDraw( RefLinePresenter rRLP, Graphics gGraph)
        {
            rRLP.DrawFigure(m_PointData, m_DrawProps, gGraph, m_OverLappingSiblings != null );

            for (int i = 0; i < m_TunnelItemGaps.Length; i++)
                m_TunnelItemGaps[i].DoDraw(rRLP, gGraph );
        }


    /// <summary>
    /// Index -1 means an interior hit; any index outside -1..3 yields UNKNOWNCODE.
    /// </summary>
    public override ProximityInfo.ProximityCode  GetProxCode( ProximityInfo ProxInfo )
        {
            if( ProxInfo.LineIndex == 1 || ProxInfo.LineIndex == 3 )
                return ProximityInfo.ProximityCode.GENERALLINE;
            else if( ProxInfo.LineIndex == 0 )
                return ProximityInfo.ProximityCode.ENDLINELEFT;
            else if( ProxInfo.LineIndex == 2 )
                return ProximityInfo.ProximityCode.ENDLINERGHT;
            else if( ProxInfo.LineIndex == -1 )
                return ProximityInfo.ProximityCode.INTERIORHIT;

            return ProximityInfo.ProximityCode.UNKNOWNCODE;   
        }

        /// <summary>
        /// Returns 1 strictly inside, 2 on the border, and 0 outside, using the rounded X extents.
        /// With X 0..10 and Y 0..5, (5, 2) gives 1, (10, 2) gives 2 and (11, 2) gives 0.
        /// </summary>
        public  override int InSide(double fX,double fY)
        {
            if (fX>MinX && fX<MaxX && fY > MinY && fY < MaxY)
                return 1;
            if( fX >= MinX && fX <= MaxX && fY >=MinY && fY<=MaxY )
                return 2;

            return 0;
        }
        /// <summary>
        /// Rounded so that comparisons against neighbours and against RoundMM'd edits agree at
        /// three decimals.
        /// </summary>
        public override  double MinX
        {
            get
            {
                return RoundMM( base.MinX);
            }
        }
        public override double MaxX
        {
            get
            {
                return RoundMM( base.MaxX);
            }
        }
        /// <summary>
        /// Moves the left edge towards dNewValue and stops it 0.001 right of the first neighbour,
        /// scanning from the end of vNeighbours, whose right edge lies left of this MaxX but at or
        /// right of the request. It then clamps to [dMin, dMax], writes corners 0 and 3, and
        /// refreshes dependencies and overlaps. It returns the neighbour that stopped the edge, or
        /// null. Bit 1 of iFlags sets the margin to 0, so the edges may touch.
        /// </summary>
        public override GraphFigure MoveLeftSide(double dNewValue, GraphFigure[] vNeighbours, double dMin, double dMax, int iFlags)
        {
            int iCtr ,aLen ;
            // -  0 doesn't work when there are zero crossing

            double                      iEpSi = 0.001f;
            double                      dNewLocalValue; 
            GraphRectangle              gOr;
            GraphRectangle              gCopy = null;

            // The request passes through float before rounding, and the final writes are cast to
            // float too.
            dNewLocalValue = (float)dNewValue;
            dNewLocalValue = RoundMM(dNewLocalValue);
            if ((iFlags & 1) == 1)
                iEpSi = 0;
            // Keeps a minimum width: a request of 12 with MaxX 10 becomes 9.999.
            if (dNewLocalValue >= MaxX)
                dNewLocalValue = MaxX - 0.001;
            if (vNeighbours != null)
            {
                aLen = vNeighbours.Length;
                // - on the left, start from the right
                for (iCtr = aLen - 1; iCtr >= 0; iCtr--)
                {
                    if ((gOr = vNeighbours[iCtr] as GraphRectangle) == null)
                        continue;
                    // -     This takes care of the rounding error issue 
                    if (Math.Abs(gOr.MinX - dNewLocalValue) <= 0.0001)
                        dNewLocalValue = gOr.MinX;
                    if (Math.Abs(gOr.MaxX - dNewLocalValue) <= 0.0001)
                        dNewLocalValue = gOr.MaxX;
                    // With MaxX 10, a neighbour spanning 2..6 and a request of 5, the test holds
                    // because 6 < 10 and 6 >= 5, so the edge lands at 6.001 and that neighbour is
                    // returned.
                    if ((gOr.MaxX < MaxX) && (gOr.MaxX >= dNewLocalValue))
                    {
                        dNewLocalValue =(float)( gOr.MaxX + iEpSi);
                        gCopy = gOr;
                        break;
                    }
                }
            }
            // The clamp is applied last, so it overrides both the neighbour stop and the
            // minimum-width limit.
            if (dNewLocalValue < dMin)
                dNewLocalValue = dMin;
            if (dNewLocalValue > dMax)
                dNewLocalValue = dMax;

            m_PointData[0].X = (float)dNewLocalValue;
            m_PointData[3].X = (float)dNewLocalValue;
            // Recomputes this rectangle's gaps, then those of every rectangle in the list, this
            // one included, because others may depend on its new span; the overlap check also lets
            // previous overlap partners recheck themselves.
            m_TunnelItemGaps = CheckDependencies(m_Owner.TunnelItemList);
            CheckAllDependencies();
            CheckForbiddenOverLaps(true);
            return gCopy;
        }
        /// <summary>
        /// Mirror of MoveLeftSide for corners 1 and 2. It scans neighbours from the front and stops
        /// at the first whose left edge lies right of this MinX and at or left of the request. It
        /// always returns null.
        /// </summary>
        public override GraphFigure MoveRightSide(double dNewValue, GraphFigure[] vNeighbours, double dMin, double dMax, int iFlags)
        {
            // -  0 doesn't work when there are zero crossing
            int iCtr, aLen;
            float                       iEpSi = 0.001f;
            GraphRectangle              gOr;

            if ((iFlags & 1) == 1)
                iEpSi = 0;
            
            dNewValue = RoundMM((float)dNewValue);
            // Keeps a minimum width: a request of -1 with MinX 2 becomes 2.001.
            if (dNewValue <= MinX)
                dNewValue = MinX + 0.001;
            
            if (vNeighbours != null )
            {
                aLen = vNeighbours.Length;
                // - To the right start from the left
                for (iCtr = 0; iCtr < aLen; iCtr++)
                {
                    if ((gOr = vNeighbours[iCtr] as GraphRectangle) == null)
                        continue;
                    // -     This takes care of the rounding error issue 
                    if (Math.Abs(gOr.MinX - dNewValue) <= 0.0001)
                        dNewValue = gOr.MinX;
                    if (Math.Abs(gOr.MaxX - dNewValue) <= 0.0001)
                        dNewValue = gOr.MaxX;
                    // With MinX 0, a neighbour spanning 7..9 and a request of 8, the test holds
                    // because 7 <= 8 and 7 > 0, so the edge stops at 7 - 0.001.
                    if (gOr.MinX <= dNewValue && gOr.MinX > MinX)
                    {
                        dNewValue = gOr.MinX - iEpSi;
                        break;
                    }
                }
            }
            if (dNewValue < dMin)
                dNewValue = dMin;
            if (dNewValue > dMax)
                dNewValue = dMax;

            m_PointData[1].X = (float)dNewValue;
            m_PointData[2].X = (float)dNewValue;

            m_TunnelItemGaps = CheckDependencies(m_Owner.TunnelItemList);
            CheckAllDependencies();
            CheckForbiddenOverLaps(true);
            return null;
        }
        /// <summary>
        /// Writes corners 0 and 3 with rounding only: no neighbour limit, clamp or dependency and
        /// overlap refresh is done here.
        /// </summary>
        public void SetLeftSide( double dValue)
        {
            m_PointData[0].X = m_PointData[3].X = RoundMM(dValue);
        }
        public void SetRightSide( double dValue)
        {
            m_PointData[1].X = m_PointData[2].X = RoundMM(dValue);
        }
        /// <summary>
        /// Recomputes gaps, and with them the warnings, for every GraphRectangle in the owner's
        /// TunnelItemList, checking each against that same array; other figures are skipped.
        /// </summary>
        public void CheckAllDependencies()
        {
            int iCtr, aLen;

            GraphFigure[] arrCopy = m_Owner.TunnelItemList;

            aLen = arrCopy.Length;
            for (iCtr = 0; iCtr < aLen; iCtr++)
            {
                GraphRectangle grOItem = arrCopy[iCtr] as GraphRectangle;
                if (grOItem != null)
                    grOItem.m_TunnelItemGaps = grOItem.CheckDependencies(arrCopy);
            }
        }
        /// <summary>
        /// Returns the parts of this rectangle's span not covered by any item of type iDependentOn,
        /// as a flat list of start/end pairs. Example: span 0..10 with such items at 2..4 and 6..12
        /// leaves [0, 2, 4, 6]. An excepted type returns an empty list, meaning no gap.
        /// </summary>
        private System.Collections.ArrayList CheckDependency(GraphFigure[] aItems, GraphRectangle.ItemType iDependentOn)
        {
            int iCtr;
            GraphRectangle grCur;

            System.Collections.ArrayList aMyInterVals = new System.Collections.ArrayList();

            if (m_DependencyExceptions.Contains(iDependentOn))
                return aMyInterVals;
            aMyInterVals.Add(MinX);
            aMyInterVals.Add(MaxX);

            for (iCtr = 0; iCtr < aItems.Length; iCtr++)
            {
                if ((grCur = aItems[iCtr] as GraphRectangle) == null)
                    continue;
                if (grCur.Type != iDependentOn)
                    continue;
                PlayOffInterVals(aMyInterVals, (double)grCur.MinX, (double)grCur.MaxX);
            }

            return aMyInterVals;
        }
        /// <summary>
        /// Subtracts [dXMin, dXMax] in place from a flat list of sorted, disjoint start/end pairs.
        /// A pair that is not touched stays. A fully covered pair is removed, and the index steps
        /// back so the next pair is examined at the same position. Covering its left part moves the
        /// start to dXMax, and covering its right part moves the end to dXMin. A cut strictly
        /// inside splits it into [start, dXMin] and [dXMax, end]. Touching ends change nothing:
        /// cutting 10..12 from [0, 10] leaves it as it is.
        /// </summary>
        protected void  PlayOffInterVals(System.Collections.ArrayList aInterVals, double dXMin, double dXMax )
        {
            int iCtr =0;
             
            for ( ; iCtr < aInterVals.Count; iCtr+= 2)
            {
                double dCurMin = (double)aInterVals[iCtr];
                double dCurMax = (double)aInterVals[iCtr + 1];

                if (dXMax < dCurMin || dXMin > dCurMax)
                    continue;

                if (dXMin <= dCurMin)
                {
                    if (dXMax >= dCurMax)
                    {
                        aInterVals.RemoveAt(iCtr);
                        aInterVals.RemoveAt(iCtr);
                        iCtr -= 2;
                    }
                    else
                        aInterVals[iCtr] = (dCurMin = dXMax);
                }
                else
                {
                    if (dXMax >= dCurMax)
                        aInterVals[iCtr + 1] = (dCurMax = dXMin);
                    else
                    {
                        // Inserting dXMax and then dXMin at the same index leaves them in the
                        // order dXMin, dXMax; the extra +2 skips the new right piece, which starts
                        // at dXMax and so cannot overlap the cut further.
                        aInterVals.Insert(iCtr + 1, dXMax);
                        aInterVals.Insert(iCtr + 1, dXMin);
                        iCtr += 2;
                    }
                }
            }
        }
        /// <summary>
        /// Unions two sorted pair lists in one merge-like pass. Each round reads the current pair
        /// of each list, with an exhausted list reading as double.MaxValue. NextIntervalToAdd then
        /// emits the earlier pair, or the hull of two overlapping ones, and the lists it consumed
        /// advance by one pair. Example: [0, 2, 5, 8] with [1, 3] gives [0, 3] and then [5, 8]. Two
        /// empty lists give an empty result.
        /// </summary>
        protected static System.Collections.ArrayList MergeInterVals(System.Collections.ArrayList aL1, System.Collections.ArrayList aL2)
        {
            double dS1 = 0.0;
            double dE1 = 0.0;
            double dS2 = 0.0;
            double dE2 = 0.0;
            double dS;
            double dE;
            int iCtr1=0;
            int iCtr2=0;
            int iOutCome;

            System.Collections.ArrayList aOut = new System.Collections.ArrayList();

            while (iCtr1 < aL1.Count || iCtr2 < aL2.Count)
            {
                if (iCtr1 < aL1.Count)
                {
                    dS1 = (double)aL1[iCtr1];
                    dE1 = (double)aL1[iCtr1 + 1];
                }
                else
                    dS1 = dE1 = double.MaxValue;
                if (iCtr2 < aL2.Count)
                {
                    dS2 = (double)aL2[iCtr2];
                    dE2 = (double)aL2[iCtr2 + 1];
                }
                else
                    dS2 = dE2 = double.MaxValue;

                iOutCome = NextIntervalToAdd(dS1, dE1, dS2, dE2, out dS, out dE);

                aOut.Add(dS);
                aOut.Add(dE);

                if ((iOutCome & 1) == 1)
                    iCtr1 += 2;
                if ((iOutCome & 2) == 2)
                    iCtr2 += 2;
            }
            return aOut;
        }
        /// <summary>
        /// Returns a bit mask of the inputs consumed: 2 when the second pair ends before the first
        /// starts, 1 when the first ends before the second starts, and 3 when they overlap or
        /// touch, in which case their hull is output. For example, (0, 2) and (2, 4) touch, giving
        /// 3 and [0, 4].
        /// </summary>
        private static int NextIntervalToAdd(double dS1, double dE1, double dS2, double dE2, out double dS, out double dE)
        {
            if (dS1 > dE2)
            {
                dS = dS2;
                dE = dE2;
                return 2;
            }
            if (dS2 > dE1)
            {
                dS = dS1;
                dE = dE1;
                return 1;
            }
            dS = Math.Min(dS2, dS1);
            dE = Math.Max(dE2, dE1);
            return 3;
        }
        #endregion
        #region Dependency Code
        /// <summary>
        /// For each dependency, in registration order, computes the uncovered parts of this span
        /// and unions them with the result so far. It records a warning when anything remains and
        /// finally wraps each pair as a tunnel-item DependencyGap. Example: span 0..10 depending on
        /// A, covering 0..6, and B, covering 4..10, gives [6, 10] and then [0, 4]. The union [0, 4,
        /// 6, 10] becomes two gaps, and B's warning carries both pairs.
        /// </summary>
        protected virtual DependencyGap[] CheckDependencies(GraphFigure[] aItems)
        {
            System.Collections.ArrayList    aMyInterVals =  new System.Collections.ArrayList();
            System.Collections.ArrayList    aPrevDepsIVs = null;
            System.Collections.ArrayList    aL;
            System.Collections.ArrayList    aM;

            GraphRectangle.ItemType[] tDependencies;
            int                             iCtr;
            DependencyGap[]                 aRet = new DependencyGap[0];

            // Hashtable yields null for a missing key, which the test below relies on.
            tDependencies = (GraphRectangle.ItemType[])C_Dependencies[Type];
            // Cleared before the early return, so a type without dependencies ends with no
            // warnings.
            m_DepWarnings.Clear();
            if (tDependencies == null)
                return aRet;

            aMyInterVals = new System.Collections.ArrayList();

            for (iCtr = 0; iCtr < tDependencies.Length; iCtr++)
            {
                aMyInterVals = CheckDependency(aItems, tDependencies[iCtr]);
                if (aPrevDepsIVs != null)
                {
                    aL = MergeInterVals(aMyInterVals, aPrevDepsIVs);
                    // Repeats the two-way unions until the pair count stops changing and keeps the
                    // list from before the last round.
                    do
                    {
                        aM = aL;
                        aL = MergeInterVals(aMyInterVals, aL);
                        aL = MergeInterVals(aPrevDepsIVs, aL);
                    } while (aM.Count != aL.Count);
                    aMyInterVals = aM;
                }
                if (aMyInterVals.Count > 0)
                    AddDependencyWarnings(aMyInterVals, tDependencies[iCtr]);
                
                aPrevDepsIVs = aMyInterVals;
            }
            // Pair i becomes gap i; an empty list gives a zero-length array, never null.
            aRet = new DependencyGap[aMyInterVals.Count / 2];
            for (iCtr = 0; iCtr < aMyInterVals.Count; iCtr += 2)
            {
                aRet[iCtr / 2] = new DependencyGap((double)aMyInterVals[iCtr],
                         (double)aMyInterVals[iCtr + 1], this,  DependencyGap.DependencyGapType.DEPENDENCYGAPTUNNELITEM);
            }
            return aRet;
        }

#endregion
        /// <summary>
        /// Splits the flat pair list into parallel start and end lists; the Count - 1 bound stops
        /// before a trailing unpaired value.
        /// </summary>
        private void AddDependencyWarnings(System.Collections.ArrayList aL1, ItemType iType)
        {
            int     iCtr;
            List<double>    adL = new List<double>();
            List<double>    adR = new List<double>();

            for( iCtr = 0; iCtr < aL1.Count - 1; iCtr += 2)
            {
                adL.Add((double) aL1[iCtr]);
                adR.Add((double) aL1[iCtr+1]);
            }

            m_DepWarnings.Add(new DependencyWarning(this, iType, adL, adR));
        }
        /// <summary>
        /// Method count all items on the TunnelList of the same Type overlapping with this item
        /// </summary>
        private int CheckForbiddenOverLaps(bool bCheckOverLappersAsWell)
        {
            int                             iCtr;
            System.Collections.ArrayList    gRs = new System.Collections.ArrayList();

            // A figure whose Overlappable signal is "1" skips the scan and leaves
            // m_OverLappingSiblings as it was.
            if (GetSignal("Overlappable") == "1")
                return 0;

            // A candidate must be a figure whose runtime type this object is an instance of, must
            // be another object, and must share the item type. Only strict overlap counts: a
            // neighbour whose edge merely touches this one, as the side moves produce with bit 1
            // of iFlags, is excluded.
            for (iCtr = 0; iCtr < m_Owner.TunnelItemList.Length; iCtr++)
            {
                if (!(m_Owner.TunnelItemList[iCtr].GetType().IsInstanceOfType(this)))
                    continue;
                GraphRectangle gRCur = (GraphRectangle)m_Owner.TunnelItemList[iCtr];
                if (gRCur == this)
                    continue;
                if (gRCur.Type != Type)
                    continue;

                if (gRCur.MaxX <= MinX)
                    continue;
                if (gRCur.MinX >= MaxX)
                    continue;
                gRs.Add(gRCur);
            }
            
            // Before the list is replaced, each previous overlap partner rechecks itself with
            // false, so the recursion stops after one level and a partner this move separated from
            // clears its mark.
            if (bCheckOverLappersAsWell && m_OverLappingSiblings != null )
            {
                for (iCtr = 0; iCtr < m_OverLappingSiblings.Length; iCtr++)
                    m_OverLappingSiblings[iCtr].CheckForbiddenOverLaps(false);
            }

            if (gRs.Count > 0)
                m_OverLappingSiblings = new GraphRectangle[gRs.Count];
            else
                m_OverLappingSiblings = null;

            for (iCtr = 0; iCtr < gRs.Count; iCtr++)
                m_OverLappingSiblings[iCtr] = (GraphRectangle)gRs[iCtr];

            return gRs.Count;

        }
    }
}
