/*
 * A bar that adds, on top of its base's tunnel-item gaps, a requirement for road items to cover it
 * for each surface-edge number registered through SetRequirement. For each such number it cuts the
 * X spans of road items whose Description equals that number's string form out of its own span. It
 * unions the leftovers and appends them as road-item gaps after the base gaps. Copies duplicate
 * the list of numbers, and Equals also compares them.
 */
namespace PriveLia.Source
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;

    public class GraphRoadDependentBar : GraphBar
    {
        /// <summary>
        /// Surface-edge numbers parsed from SetRequirement keys; being a List, it can hold a number
        /// more than once.
        /// </summary>
        protected  List<double>      m_RequiredSurfEdges;

        public GraphRoadDependentBar(GraphFigureOwner gOwner, long iID,
                            double fX, double fW, GraphRectangle.ItemType tITyp, int iLine, BarLocator bBL):
            base(gOwner, iID, fX, fW, tITyp, iLine, bBL)
        {
            m_RequiredSurfEdges = new List<double>();
        }
        public GraphRoadDependentBar(GraphRoadDependentBar tOCopy) : base(tOCopy)
        {
            CopyOwn( tOCopy);
        }
        public void Copy(GraphRoadDependentBar tOCopy)
        {
            base.Copy(tOCopy);
            CopyOwn(tOCopy);
        }
        /// <summary>
        /// Refills a fresh list so that the copy does not share the numbers with its source.
        /// </summary>
        public void CopyOwn(GraphRoadDependentBar tOCopy)
        {
            base.Copy(tOCopy);
            m_RequiredSurfEdges = new List<double>();
            for (int iCtr = 0; iCtr < tOCopy.m_RequiredSurfEdges.Count; iCtr++)
                m_RequiredSurfEdges.Add(tOCopy.m_RequiredSurfEdges[iCtr]);
        }
        public override GraphFigure MakeCopy()
        {
            return new GraphRoadDependentBar(this);
        }
        /// <summary>
        /// Checks only that each of obj's required numbers appears among this bar's; extra numbers
        /// on this side and repeat counts do not affect the result before the base comparison.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (!(obj is GraphRoadDependentBar))
                return false;
            if (!(obj.GetType().IsInstanceOfType(this)))
                return false;
            GraphRoadDependentBar gRW = (GraphRoadDependentBar) obj;

            HashSet<double>     hS1 = new HashSet<double>();
            int                 iCtr = 0;

            for (; iCtr < m_RequiredSurfEdges.Count; iCtr++)
                hS1.Add(m_RequiredSurfEdges[iCtr]);

            for (iCtr = 0; iCtr < gRW.m_RequiredSurfEdges.Count; iCtr++)
                if( !hS1.Contains( gRW.m_RequiredSurfEdges[iCtr]))
                    return false;

            return base.Equals(obj);
        }
        /// <summary>
        /// Example: span 0..10 with required edge 2 and one road item described "2" spanning 3..10
        /// leaves [0, 3], which is appended as a road-item gap after any base gaps.
        /// </summary>
        protected override DependencyGap[] CheckDependencies(GraphFigure[] aItems)
        {
            int                         iCtr;
            int                         iCtr1;
            double                      dCur;
            string                      sCur;
            System.Collections.ArrayList aMyInterVals = new System.Collections.ArrayList();
            System.Collections.ArrayList aSurfIVs = new System.Collections.ArrayList();

            DependencyGap[] aBaseDeps = base.CheckDependencies(aItems);
            
            for( iCtr = 0; iCtr < m_RequiredSurfEdges.Count; iCtr++)
            {
                // Each required edge starts again from the full span, so its leftovers are
                // computed independently before the union.
                aMyInterVals.Clear();
                aMyInterVals.Add(MinX);
                aMyInterVals.Add(MaxX);

                dCur = m_RequiredSurfEdges[iCtr];
                // Matching uses the default ToString formatting of the current culture, so a
                // fractional number such as 2.5 only matches a Description written in that
                // culture's format.
                sCur = dCur.ToString();
                for( iCtr1 = 0; iCtr1 < m_Owner.RoadItemList.Length; iCtr1++)
                {
                    if( m_Owner.RoadItemList[iCtr1].Description != sCur)
                        continue;
                    PlayOffInterVals(aMyInterVals, m_Owner.RoadItemList[iCtr1].MinX, m_Owner.RoadItemList[iCtr1].MaxX);
                }
                aSurfIVs = MergeInterVals(aMyInterVals, aSurfIVs);
            }
            // After the copy loop iCtr equals aBaseDeps.Length, so the road gaps are placed right
            // after the base gaps.
            DependencyGap[] aRet = new DependencyGap[aBaseDeps.Length + aSurfIVs.Count / 2];
            for (iCtr = 0; iCtr < aBaseDeps.Length; iCtr++)
                aRet[iCtr] = aBaseDeps[iCtr];

            for (iCtr1 = 0; iCtr1 < aSurfIVs.Count; iCtr1 += 2)
            {
                aRet[iCtr + iCtr1 / 2] = new DependencyGap((double)aSurfIVs[iCtr1], (double)aSurfIVs[iCtr1+1],
                                                        this,  DependencyGap.DependencyGapType.DEPENDENCYGAPROADITEM);
            }
            return aRet;
        }
        /// <summary>
        /// The base handler sees every key. A key such as "SurfaceEdge3" adds 3: the 11-character
        /// prefix is dropped and the rest is parsed with the current culture, and a suffix that
        /// fails to parse is ignored.
        /// </summary>
        public  override void SetRequirement(string sKey, string sVal)
        {
            base.SetRequirement( sKey, sVal);
            if( sKey.StartsWith("SurfaceEdge", StringComparison.Ordinal))
            {
                double  dTmp;
                if( Double.TryParse(sKey.Substring(11), out dTmp))
                    m_RequiredSurfEdges.Add(dTmp);
            }
        }
        /// <summary>
        /// UNDEFINED gives an empty string. Any other type is looked up in C_ItemTypeNames, so a
        /// type without an entry there throws, and the result has the form "&lt;type name&gt;
        /// [&lt;Name&gt;] 2 -&gt; 5.5".
        /// </summary>
        public override string Description
        {
            get
            {
                System.Text.StringBuilder temp = new System.Text.StringBuilder();
                if (Type == GraphRectangle.ItemType.UNDEFINED)
                    return "";
                temp.Append(GraphRectangle.C_ItemTypeNames[Type] + " [" + Name + "] "
                                 + MinX.ToString() + " -> " + MaxX.ToString());
                return temp.ToString();
            }
            set
            {
                base.Description = value;
            }
        }
        /// <summary>
        /// Gives the base Split a fresh copy of this bar in place of the bDummy argument.
        /// </summary>
        public override int Split(double dChain, GraphBar bDummy)
        {
            GraphRoadDependentBar gRdb = new GraphRoadDependentBar( this);
            
            return base.Split(dChain, gRdb);
        }
    }
}
