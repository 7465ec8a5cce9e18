/*
 * Defines visitors that act on each feature found while network branches are walked. A walk calls
 * BeginVisit, then Visit for features and NextValue as it moves on, and finally EndVisit, which
 * flushes the Writer for AttributeTypeId. IncrementVisitor writes a running counter. Its subclass
 * keeps one value per net element and fixes a value at one depth. SortingVisitor instead collects
 * the visited line extents in order to build a route.
 */
using System;
using System.Collections.Generic;
using Cyvovo.Beldalio.Core;
using Cyvovo.Novapoint.Core.Network.Interactions;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Beldalio.Core.UI.SegmentEditor.Networks.TopoNumbering
{
    public abstract class Visitor
    {
        public int AttributeTypeId = 0;
        public AttributeWriter Writer = null;
        
        public abstract bool Visit(NetworkTree.Branch branch, QuadriFeatureItem feature);
        public abstract void NextValue(NetworkTree.Branch curBranch);
        public virtual void BeginVisit()
        {
        }
        public virtual void EndVisit()
        {
            // Writer must be set by now; buffered writers such as CachedWriter write their values
            // only at this call.
            Writer.EndWrite(AttributeTypeId);
        }
    }
    public class IncrementVisitor : Visitor
    {
        /// <summary>
        /// Start and Step must hold the same boxed type, int or double; for any other type
        /// NextValue leaves Start unchanged.
        /// </summary>
        public object Step = 10;
        public object Start = 10;
        public override void NextValue(NetworkTree.Branch curBranch)
        {
            if (Start is int)
                Start = (int)Start + (int)Step;
            else if (Start is double)
                Start = (double)Start + (double)Step;

        }

        public override bool Visit(NetworkTree.Branch branch, QuadriFeatureItem feature)
        {
            // Writes the current Start; with Start 1000 and Step 1000, NextValue moves it on to
            // 2000, 3000 and so on.
            Writer.Write(feature, AttributeTypeId, Start,null);

            return true;
        }
    }
    /// <summary>
    /// Fix a value at a depth. Value where depth = Depth
    /// </summary>
    public class IncrementVisitorWithFixValueInBranch : IncrementVisitor
    {
        public int Depth = 0;
        public object FixValueAtDepth = 1;
        public override void BeginVisit()
        {
            base.BeginVisit();
            m_refLink2Value.Clear();
        }
        /// <summary>
        /// Left empty so calls from outside do not advance the counter; Visit advances it itself
        /// when a new net element appears.
        /// </summary>
        public override void NextValue(NetworkTree.Branch curBranch)
        {
        }
        /// <summary>
        /// Value already handed out per net element id, so every feature on the same element gets
        /// the same number; cleared in BeginVisit.
        /// </summary>
        Dictionary<int, object> m_refLink2Value = new Dictionary<int, object>();
        public override bool Visit(NetworkTree.Branch branch, QuadriFeatureItem feature)
        {
            object val = null;
            // Features at the configured depth get FixValueAtDepth, written with options true so
            // that CachedWriter writes it at once.
            if (branch.Depth == Depth)
            {
                val = FixValueAtDepth;
                Writer.Write(feature, AttributeTypeId, val, true);
            } else
            {
                // branch.RefLink must be a QuadriNetElementItem or the cast throws. With Start 10
                // and Step 10, the first new element gets 10 and the next gets 20, while a repeat
                // of the first element gets 10 again.
                if (!m_refLink2Value.TryGetValue(((QuadriNetElementItem)branch.RefLink).NetElementId, out val))
                {
                    val = Start;
                    m_refLink2Value.Add(((QuadriNetElementItem)branch.RefLink).NetElementId, val);
                    base.NextValue(branch);
                }
                Writer.Write(feature, AttributeTypeId, val, false);
            }
            return true;
        }
    }
    public class SortingVisitor : Visitor{
        List<QuadriLocationRefLinkSection> m_orderedBranches = new List<QuadriLocationRefLinkSection>();
        public IReadOnlyList<QuadriLocationRefLinkSection>  OrderedBranches { get => m_orderedBranches; }

        public override void BeginVisit()
        {
            base.BeginVisit();
            m_orderedBranches.Clear();
        }
        public override void NextValue(NetworkTree.Branch curBranch)
        {
        }

        /// <summary>
        /// Searches the locational attributes, going down into list extents, for the first line
        /// extent on this branch's ref link; start and end change only when one is found.
        /// </summary>
        bool GetExtent(NetworkTree.Branch branch, QuadriBaseLocationalAttributeSet locSet, ref double start, ref double end)
        {
            for(int i = 0;i < locSet.Count;i++)
            {
                QuadriBaseLocationalAttribute lc = locSet.GetLocationalAttributeAt(i);
                QuadriListExtentAttribute listEx = lc as QuadriListExtentAttribute;
                if (listEx != null)
                {
                    if (GetExtent(branch, listEx.List, ref start, ref end))
                        return true;
                }else
                {                    
                    var ext = lc as QuadriLineExtentAttribute;
                    if(ext != null && ext.RefLink.Equals(branch.RefLink))
                    {
                        start = ext.Start;
                        end = ext.End;
                        return true;
                    }
                }
            }
            return false;
        }
        public override bool Visit(NetworkTree.Branch branch, QuadriFeatureItem feature)
        {
            double start = 0, end = 1;
            // Features without a line extent on this branch add no section; the others are kept in
            // visit order, reversed in direction when the branch is inverted.
            if (GetExtent(branch, feature.LocationalAttributes, ref start, ref end))
            {
                m_orderedBranches.Add(new QuadriLocationRefLinkSection()
                {
                    NetElementId = ((QuadriNetElementItem)branch.RefLink).NetElementId,
                    StartPosition = start,
                    EndPosition = end,
                    Direction = branch.IsInvert ? QuadriDirection.Reverse : QuadriDirection.Standard
                });
            }
            return true;
        }

        /// <summary>
        /// Overridden empty because this visitor writes nothing; the base version calls
        /// Writer.EndWrite, and Writer is null unless it is set.
        /// </summary>
        public override void EndVisit()
        {
            
        }
        public CreateRouteOnNetworkInteractionResult MakeRoute()
        {
            // Returns null when no section was collected.
            if (m_orderedBranches.Count == 0) return null;
            return CreateRouteOnNetworkInteractionResult.CreateSectionSet(m_orderedBranches);
        }
    }
}
