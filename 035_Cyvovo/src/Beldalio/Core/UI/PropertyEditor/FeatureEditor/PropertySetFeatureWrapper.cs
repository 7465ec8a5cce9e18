using System.Collections.Generic;
using Cyvovo.Core.Selection;
using Cyvovo.Novapoint.Core;
using Cyvovo.Beldalio.Core.UI.SegmentEditor;

namespace Cyvovo.Beldalio.Core.UI.PropertyEditor.FeatureEditor
{
    /// <summary>
    /// Makes and splits property set features: features of a property set type that lie where other features lie
    /// on the network and lend them their values.
    /// </summary>
    public static class PropertySetFeatureWrapper
    {
        /// <summary>
        /// Makes a feature of the property set type <paramref name="featureTypeId"/> that lies along the line
        /// locations of <paramref name="feature"/>; with <paramref name="chooseNew"/> it becomes the selection.
        /// Null when the type has no line location or the feature lies on no reference link.
        /// </summary>
        public static QuadriFeatureItem CreatePropertySetFeature(QuadriFeatureItem feature, int featureTypeId, bool chooseNew = true)
        {
            List<QuadriLineExtentAttribute> lines = GetLines(feature);
            if (lines.Count == 0)
                return null;
            QuadriFeatureSet set = feature.Project.GetEmptyFeatureSet();
            QuadriFeatureItem pset = set.CreateNewFeature(featureTypeId);
            QuadriLocationalAttributeType locType;
            QuadriLocationalAttributeType locMemberType;
            if (!UtilFunc.FindLocationAttrType(pset.FeatureType, out locType, out locMemberType) || locType.ExtentType == QuadriExtentType.Point
                || (locMemberType != null && locMemberType.ExtentType == QuadriExtentType.Point))
            {
                set.DeleteFeatureById(pset.FeatureId);
                return null;
            }
            foreach (QuadriLineExtentAttribute line in lines)
            {
                QuadriLineExtentAttribute copy;
                if (locMemberType != null)
                {
                    QuadriListExtentAttribute list = (QuadriListExtentAttribute)(pset.LocationalAttributes.GetLocationalAttribute(locType.Id) ?? pset.LocationalAttributes.CreateNewLocationalAttribute(locType.Id));
                    copy = list.List.CreateNewLocationalAttribute() as QuadriLineExtentAttribute;
                }
                else if (pset.LocationalAttributes.ContainsLocationalAttribute(locType.Id))
                    break;
                else
                    copy = pset.LocationalAttributes.CreateNewLocationalAttribute(locType.Id) as QuadriLineExtentAttribute;
                if (copy == null)
                    continue;
                copy.RefLink = line.RefLink;
                copy.Start = line.Start;
                copy.End = line.End;
                copy.Direction = line.Direction;
            }
            if (chooseNew)
                SelectManager.Instance.ItemChosen(pset, ItemCombinationMethod.Replace);
            return pset;
        }

        /// <summary>
        /// Splits a property set feature that lies along several stretches of reference links into one feature a
        /// stretch: the feature keeps its first stretch, a copy of it is made for each other. The copies, or null
        /// when the feature lies along one stretch only (nothing to split).
        /// </summary>
        public static List<QuadriFeatureItem> SplitPropertySetFeature(QuadriFeatureItem pset)
        {
            List<QuadriLineExtentAttribute> lines = GetLines(pset);
            if (lines.Count < 2)
                return null;
            QuadriFeatureSet set = pset.Project.GetEmptyFeatureSet();
            List<QuadriFeatureItem> copies = new List<QuadriFeatureItem>();
            for (int keep = 1; keep < lines.Count; keep++)
            {
                QuadriFeatureItem copy = set.CreateFeatureCopy(pset);
                List<QuadriLineExtentAttribute> copyLines = GetLines(copy);
                for (int i = 0; i < copyLines.Count; i++)
                {
                    if (i != keep)
                        UtilFunc.RemoveLocationalAttr(copy, new[] { new Cyvovo.Novapoint.Core.UI.SegmentEditor.SegmentInfor(copyLines[i].RefLink, null, copyLines[i].Start, copyLines[i].End, null) });
                }
                copies.Add(copy);
            }
            for (int i = 1; i < lines.Count; i++)
                UtilFunc.RemoveLocationalAttr(pset, new[] { new Cyvovo.Novapoint.Core.UI.SegmentEditor.SegmentInfor(lines[i].RefLink, null, lines[i].Start, lines[i].End, null) });
            return copies;
        }

        /// <summary>
        /// True when <paramref name="feature"/> lies along <paramref name="section"/> as a property set feature does: a
        /// line location of it on the section's reference link overlaps the section.
        /// </summary>
        public static bool IsPset(QuadriFeatureItem feature, QuadriLocationRefLinkSection section)
        {
            foreach (QuadriLineExtentAttribute line in GetLines(feature))
            {
                if (line.RefLink.NetElementId == section.NetElementId
                    && System.Math.Max(line.Start, line.End) > section.StartPosition && System.Math.Min(line.Start, line.End) < section.EndPosition)
                {
                    return true;
                }
            }
            return false;
        }

        private static List<QuadriLineExtentAttribute> GetLines(QuadriFeatureItem feature)
        {
            List<QuadriLineExtentAttribute> lines = new List<QuadriLineExtentAttribute>();
            foreach (QuadriBaseLocationalAttribute loc in feature.LocationalAttributes.GetThisAndSubLocationalAttributes())
            {
                QuadriLineExtentAttribute line = loc as QuadriLineExtentAttribute;
                if (line != null && line.RefLink != null)
                    lines.Add(line);
            }
            return lines;
        }
    }
}
