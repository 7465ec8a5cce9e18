/*
 * Walks a network tree of reference links, splits each branch's features into segments and passes
 * each feature that a VisitIf filter accepts to a Visitor. The public Navigate methods build or
 * take the tree, wrap the walk in BeginVisit and EndVisit, and choose an order by
 * NavigatePriority. MainBranch visits a whole chain of same-depth branches before descending,
 * while SubBranch descends into the sub-branches a segment reaches before moving on to the next
 * segment. Every path shares one SegmentationAlgorithm, which is fed per branch by SetRefLink,
 * then Add for each feature, then GetResult.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyvovo.Beldalio.Core.UI.SegmentEditor.Networks;
using Cyvovo.Beldalio.Core.UI.SegmentEditor.Networks.TopoNumbering;

namespace Cyvovo.Novapoint.Core.UI.SegmentEditor.Networks.TopoNumbering
{
    public class TreeNavigator
    {
        /// <summary>
        /// One instance serves every branch: each branch calls SetRefLink, adds its features and
        /// reads GetResult before the next branch reuses it.
        /// </summary>
        private SegmentationAlgorithm m_segmentation = new SegmentationAlgorithm(null);

        public void Navigate(QuadriNetElementSet rootsOfTheTree, RefLinkMatcher matcher, NavigateOptions options, VisitIf visitIf, Visitor visitor)
        {
            NetworkTree tree = new NetworkTree();
            tree.BuildFromRoots(rootsOfTheTree, matcher);
            Navigate(tree, options, visitIf, visitor);
        }

        // For one segment's features
        private bool VisiFeatures(NetworkTree.Branch branch, SegmentInfor seg, NavigateOptions options, VisitIf visitIf, Visitor visitor)
        {
            bool valuePicked = false;
            // Features are visited only where the segment's RelFrom to RelTo range overlaps the
            // branch; otherwise the filter is never called and false is returned.
            if (branch.IsOverlapping(seg.RelFrom, seg.RelTo))
            {
                foreach (var pair in seg.m_features)
                {
                    foreach (var feature in pair.Value)
                    {
                        // The |= keeps calling Visit for later features after one returns true,
                        // and the result is true if any Visit returned true.
                        if (visitIf.If(seg.RefLink, feature))
                            valuePicked |= visitor.Visit(branch, feature);
                    }
                }
            }
            return valuePicked;
        }

        public void Reset()
        {
        }

        public void Navigate(NetworkTree tree, NavigateOptions options, VisitIf visitIf, Visitor visitor)
        {
            // With no roots the method returns before BeginVisit, so the visitor gets neither
            // BeginVisit nor EndVisit.
            if (tree.Roots == null || tree.Roots.Count == 0)
                return;

            var visitedBranches = new HashSet<NetworkTree.Branch>();
            visitor.BeginVisit();
            switch (options.Priority)
            {
                case NavigatePriority.MainBranch:
                    // Only the first root starts this walk, which follows its
                    // NextBranchInSameDepth chain.
                    NavigateMainBrachFirst(tree.Roots[0], options, visitIf, visitor, visitedBranches);
                    break;
                case NavigatePriority.SubBranch:
                    // The shared visited set stops a branch already reached from an earlier root
                    // from being visited again.
                    foreach (var branch in tree.Roots)
                        NavigateSubBrachFirst(branch, options, visitIf, visitor, visitedBranches);
                    break;
            }
            visitor.EndVisit();
        }

        protected void NavigateMainBrachFirst(NetworkTree.Branch branch, NavigateOptions options, VisitIf visitIf, Visitor visitor, HashSet<NetworkTree.Branch> visitedBranches)
        {
            var branch1 = branch;
            var valueIsPicked = false;
            // First pass: visits the features of every branch in the same-depth chain and skips
            // any branch already in the visited set.
            for (; branch1 != null; branch1 = branch1.NextBranchInSameDepth)
            {
                if (!visitedBranches.Contains(branch1))
                {
                    visitedBranches.Add(branch1);
                    // Visits all the features of the branch
                    var features = options.GetFeatures(branch1.RefLink);
                    
                    m_segmentation.SetRefLink(branch1.RefLink, null);
                    for (int i = 0; i < features.Count; i++)
                        m_segmentation.Add(features.GetItem(i));

                    IEnumerable<SegmentInfor> segs = m_segmentation.GetResult();
                    // For an inverted branch the segments are visited in reverse order.
                    if (branch1.IsInvert)
                        segs = segs.Reverse();
                    foreach (var seg in segs)
                    {
                        valueIsPicked |= VisiFeatures(branch1, seg, options, visitIf, visitor);
                    }
                }
            }

            // A single NextValue covers the whole chain, reported against its first branch, and
            // only if some feature was picked.
            if (valueIsPicked)
                visitor.NextValue(branch);

            // Go deeper in the depth
            branch1 = branch; // Repositon to the start
            // Second pass: descends into the sub-branches of each branch in the chain, through the
            // overload that keeps no visited set.
            for (; branch1 != null; branch1 = branch1.NextBranchInSameDepth)
            {
                if (branch1.SubBranches != null)
                {
                    foreach (var subBranch in branch1.SubBranches)
                        Navigate(subBranch, options, visitIf, visitor);
                }
            }
        }

        protected void NavigateSubBrachFirst(NetworkTree.Branch branch, NavigateOptions options, VisitIf visitIf, Visitor visitor, HashSet<NetworkTree.Branch> visitedBranches)
        {
            if (visitedBranches.Contains(branch))
                return;
            visitedBranches.Add(branch);

            var features = options.GetFeatures(branch.RefLink);


            m_segmentation.SetRefLink(branch.RefLink, null);
            for (int i = 0; i < features.Count; i++)
                m_segmentation.Add(features.GetItem(i));

            IEnumerable<SegmentInfor> segs = m_segmentation.GetResult();
            if (branch.IsInvert)
                segs = segs.Reverse();
            int index = 0, edge = 1;
            foreach (var seg in segs)
            {
                // Unlike the main-branch order, NextValue is reported once per segment that picked
                // a value.
                if (VisiFeatures(branch, seg, options, visitIf, visitor))
                    visitor.NextValue(branch);

                if (branch.SubBranches != null)
                {
                    // GetSubBranches yields the sub-branches from index up to but not including
                    // edge that fall in this segment's range. Each one, with its same-depth chain,
                    // is walked before the next segment.
                    if (branch.GetSubBranches(seg.RelFrom, seg.RelTo, ref index, out edge))
                    {
                        for (int i = index; i < edge; i++)
                        {
                            for (var branch1 = branch.SubBranches[i]; branch1 != null; branch1 = branch1.NextBranchInSameDepth)
                            {
                                NavigateSubBrachFirst(branch1, options, visitIf, visitor, visitedBranches);
                            }
                        }
                        // For example, index 0 and edge 2 walk SubBranches[0] and [1], and the
                        // next segment's search then starts at [2].
                        index = edge;
                    }
                }
            }
        }

        /// <summary>
        /// Recursive walk below the top level in the order set by options.Priority. It keeps no
        /// visited set and does not follow NextBranchInSameDepth from the given branch.
        /// </summary>
        protected void Navigate(NetworkTree.Branch branch, NavigateOptions options, VisitIf visitIf, Visitor visitor)
        {
            var features = options.GetFeatures(branch.RefLink);

            m_segmentation.SetRefLink(branch.RefLink, null);
            for (int i = 0; i < features.Count; i++)
                m_segmentation.Add(features.GetItem(i));

            IEnumerable<SegmentInfor> segs = m_segmentation.GetResult();
            if (branch.IsInvert)
                segs = segs.Reverse();
            int index = 0, edge = 1;
            bool valueIsPicked = false;
            switch (options.Priority)
            {
                case NavigatePriority.MainBranch:
                    foreach (var seg in segs)
                    {
                        // Visits all the features of the branch
                        valueIsPicked |= VisiFeatures(branch, seg, options, visitIf, visitor);
                    }
                    if (valueIsPicked)
                        visitor.NextValue(branch);

                    // Go deeper in the depth
                    if (branch.SubBranches != null)
                    {
                        // Each direct sub-branch is walked in turn after all of this branch's
                        // segments.
                        foreach (var subBranch in branch.SubBranches)
                            Navigate(subBranch, options, visitIf, visitor);
                    }
                    break;
                case NavigatePriority.SubBranch:
                    foreach (var seg in segs)
                    {
                        // Visits all the features of the branch
                        if (VisiFeatures(branch, seg, options, visitIf, visitor))
                            visitor.NextValue(branch);

                        if (branch.SubBranches != null)
                        {
                            if (branch.GetSubBranches(seg.RelFrom, seg.RelTo, ref index, out edge))
                            {
                                for (int i = index; i < edge; i++)
                                {
                                    // Only SubBranches[i] itself is walked here, not its
                                    // same-depth chain as in NavigateSubBrachFirst.
                                    var accessory = branch.SubBranches[i];
                                    Navigate(accessory, options, visitIf, visitor);
                                }
                                index = edge;
                            }
                        }
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Filter that decides which features are visited; SetBaseFeature lets a given feature set the
    /// criterion.
    /// </summary>
    public abstract class VisitIf
    {
        public abstract bool If(QuadriRefLink refLink, QuadriFeatureItem feature);
        public abstract void SetBaseFeature(QuadriRefLink refLink, QuadriFeatureItem feature);
    }

    /// <summary>
    /// Accepts features whose attribute of type AttrTypeId equals Value.
    /// </summary>
    public class SingleAttrVisitIf : VisitIf
    {
        public int AttrTypeId = 0;
        public Object Value;

        public override bool If(QuadriRefLink refLink, QuadriFeatureItem feature)
        {
            // A null Value accepts every feature, which also happens after SetBaseFeature met a
            // feature lacking the attribute.
            if (Value == null)
                return true;

            QuadriBaseAttribute attr;
            if (feature.Attributes.TryGetAttribute(AttrTypeId, out attr))
            {
                // Value.Equals follows Value's runtime type, so a boxed int does not equal a boxed
                // long holding the same number.
                return Value.Equals(attr.GetValue());
            }
            return false;
        }

        /// <summary>
        /// Takes the criterion from a feature: its value for AttrTypeId, or null when the feature
        /// has no such attribute.
        /// </summary>
        public override void SetBaseFeature(QuadriRefLink refLink, QuadriFeatureItem feature)
        {
            QuadriBaseAttribute attr;
            if (feature.Attributes.TryGetAttribute(AttrTypeId, out attr))
                Value = attr.GetValue();
            else
                Value = null;
        }
    }
}
