/*
 * Static helpers for the segment editor tool: they gather road reference features from the
 * selection, copy or append locational attributes between features, test extents for overlap, and
 * build a temporary model from a configuration file and embedded resources. A locational transfer
 * starts at the public CopyLocationalAttributes or AppendToLocationalAttribute. These reject
 * sources outside a lock section or with overlapping extents, then pass each feature to the
 * attribute-level copy or append, which call CopyLocationalAttributeNotList for every line, point
 * or turn entry. Overlap testing goes from feature pairs to attribute pairs to numeric range tests
 * that compare doubles within a fixed tolerance. The other members read or set application state
 * through the active model, the selection manager, the window manager and the current binder.
 */
using System;
using Cyvovo.Novapoint.Core;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using Cyvovo.Core.Model;
using Cyvovo.Core.Selection;
using Cyvovo.Core.Tools;
using Cyvovo.Core.UI.Forms;
using System.Xml;
using Cyvovo.Core.Application;
using Cyvovo.Beldalio.Core.UI.SegmentEditor;
using Cyvovo.Beldalio;
using Cyvovo.Core;
using Cyvovo.Core.UI;
using log4net;
using System.Text;
using System.Reflection;
using System.Windows.Forms;
using Cyvovo.Beldalio.Core;
using Cyvovo.Novapoint.Core.Tools.Interactions;
using Cyvovo.Core.IO;
using Cyvovo.Novapoint.Core.UI.SegmentEditor;
using Binder = Cyvovo.Novapoint.Core.Binder;
using BinderActions = Cyvovo.Novapoint.BinderActions;

namespace Cyvovo.Beldalio.Core.UI.SegmentEditor.Utils
{
    /// <summary>
    /// Hjelpemetoder for Toolet
    /// </summary>
    public static class Utils
    {
        /// <summary>
        /// Feature type id that both GetRoadRefFeatureInstancesFromSelection and
        /// GetRoadRefFeatureFromRefLink match against; they ignore features of any other type.
        /// </summary>
        private const int RoadRefFeatureTypeId = 532;

        /// <summary>
        /// Laste konfigurasjonsfilen i Extensions-katalogen inn i et XmlDocument.
        /// </summary>
        /// <returns>XmlDocument</returns>
        public static XmlDocument LoadConfig(out XmlNamespaceManager nsMgr)
        {
            // The path is built from the application's startup folder, so the configuration is
            // read per installation rather than per model.
            string configFile = Path.Combine(Application.StartupPath, "Extensions", "NvdbNetworkEditor", "Configuration.xml");
            XmlDocument doc = new XmlDocument();
            nsMgr = null;

            // When the file is missing, the empty document created above is returned instead of
            // null. XPath lookups on it, such as the one in MakeTemporaryModel, then find nothing
            // and their defaults apply.
            if (File.Exists(configFile))
            {
                doc.Load(configFile);
                XmlNamespaceManager ns = new XmlNamespaceManager(doc.NameTable);
                ns.AddNamespace("", "");
            }

            return doc;
        }

        /// <summary>
        /// Legge inn aktuelle objekter i markert-settet
        /// </summary>
        public static void SelectFeatures(QuadriFeatureSet features)
        {
            // Each feature is wrapped as a selection item, and all of them are handed to the
            // select manager in one call with the Add combination method.
            List<SelectedItemBase> items = new List<SelectedItemBase>();
            for (int i = 0; i < features.Count; i++)
                items.Add(new SelectedItemBase(features.GetItem(i)));

            SelectManager.Instance.MultipleItemsChosen(items, ItemCombinationMethod.Add);
        }

        /// <summary>
        /// Hente ut store objekt som vi aksepterer å redigere.
        /// Vi aksepterer å redigere RefLinks, RefLinkParts og featureParts
        /// </summary>
        public static QuadriFeatureSet GetRoadRefFeatureInstancesFromSelection(this IEnumerable<SelectedItemBase> selection)
        {
            // Precondition: the active model must be a QuadriModel, or this direct cast throws an
            // InvalidCastException.
            QuadriModel quadriModel = (QuadriModel)ApplicationBase.DataManager.ActiveModel;
            QuadriProject quadriProject = quadriModel.Project as QuadriProject;
            // Results are collected in an empty feature set taken from the project, so a selection
            // with no matching items gives an empty set.
            QuadriFeatureSet featureSet = quadriProject.GetEmptyFeatureSet() as QuadriFeatureSet;
            QuadriFeatureItem fi;

            foreach (SelectedItemBase selectedItemBase in selection)
            {
                fi = null;

                // Three kinds of selected item lead to a feature: a whole reference link, part of
                // a link (through its parent link), or a feature item itself. Anything else leaves
                // fi null and is skipped.
                if (selectedItemBase.ObjectItem is QuadriRefLink) //avmerking på linjen
                {
                    fi = (selectedItemBase.ObjectItem as QuadriRefLink).GetRoadRefFeatureFromRefLink() as QuadriFeatureItem;

                }
                else if (selectedItemBase.ObjectItem is QuadriRefLinkPart) // endre del av lenke
                {
                    QuadriRefLinkPart rlp = selectedItemBase.ObjectItem as QuadriRefLinkPart;
                    fi = rlp.RefLink.GetRoadRefFeatureFromRefLink();

                }
                else if (selectedItemBase.ObjectItem is QuadriFeatureItem) // hele featuren er merket av
                {
                    fi = (selectedItemBase.ObjectItem as QuadriFeatureItem);

                }

                if (fi == null)
                    continue;

                // The type check also filters what GetRoadRefFeatureFromRefLink returns.
                // ContainsItem keeps a feature only once, for example when two parts of the same
                // link are selected.
                if (fi.FeatureTypeId == RoadRefFeatureTypeId &&
                    !featureSet.ContainsItem(fi))
                    featureSet.AddItem(fi);
            }

            return featureSet;
        }

        /// <summary>
        /// Walks all features on the link and stops at the first one with the road reference type
        /// id. If none matches, fi still holds the last feature inspected, or null for an empty
        /// set, and the caller's type check then drops it. Any exception while reading the link's
        /// features gives null.
        /// </summary>
        private static QuadriFeatureItem GetRoadRefFeatureFromRefLink(this QuadriRefLink refLink)
        {
            if (refLink == null)
                return null;
            QuadriFeatureItem fi = null;
            try
            {
                QuadriFeatureSet fSet = refLink.GetAllFeatures();
                for (int i = 0; i < fSet.Count; i++)
                {
                    fi = fSet.GetItem(i);
                    if (fi.FeatureTypeId == RoadRefFeatureTypeId)
                        break;
                }
            }
            catch
            {
                return null;
            }
            return fi;
        }



        /// <summary>
        /// Kopiere attributter av typen Locational fra fraobjektene til tilobjektet
        /// </summary>
        public static bool CopyLocationalAttributes(List<QuadriFeatureItem> fromFeatures, QuadriFeatureItem toFeature)
        {
            var changed = false;
            // det er kun mulig å appende når 
            // 1. fraobjektene har alle en veldefinert lengde (> 0.0). En veldefinert lengde kan være given gjennom et stedfestet attributt eller at det er stedfestet helt (helletrekk) til en lokal kopi av et vegnett
            // 2. fraobjektenes lengder ikke overlapper, eks. er det to fraobjekter med stedfesting som er helt likt så kan ikke dette appendes til tilobjektet.
            // 3. fraobjektet har et gyldig stedfestet attributt
            // 4. tilobjektene har alle en veldefinert lengde (> 0.0)

            bool fromFeatureNotInLocalRoadRef = fromFeatures.Any(item => !item.IsInLockSection());
            // A single source outside a lock section ends the whole operation before anything is
            // touched. An empty list passes this check and the next one and ends with false.
            if (fromFeatureNotInLocalRoadRef)
                return false;

            // Only the sources are compared with each other here. The target's current extent is
            // not included, because the first copy below replaces it.
            if (ExtentOverlap(fromFeatures))
                return false;

            // List order matters: the first source replaces the target's locational attribute, and
            // each later source is appended to the result. Example: sources A, B, C leave a
            // list-typed target with A's entries followed by B's and C's. For a primitive target,
            // the appends of B and C add nothing.
            bool first = true;
            foreach (QuadriFeatureItem f in fromFeatures)
            {
                if (first)
                {
                    // The private overload copies only the first locational attribute of f, into
                    // the target's first locational attribute type.
                    changed |= CopyLocationalAttributes(f, toFeature);
                    first = false;
                }
                else
                {
                    changed |= AppendToLocationalAttribute(f, toFeature);
                }
            }

            // True when at least one copy or append reported a change.
            return changed;
        }

        /// <summary>
        /// Legge til attributter av typen Locational fra fraobjektene i tilobjektet
        /// </summary>
        public static bool AppendToLocationalAttribute(List<QuadriFeatureItem> fromFeatures, QuadriFeatureItem toFeature)
        {
            var changed = false;
            // Hvis en del av de markerte objektene ikke ligger på lokal vegnett
            bool fromFeatureNotInLocalRoadRef = fromFeatures.Any(item => !item.IsInLockSection());
            if (fromFeatureNotInLocalRoadRef)
                return false;

            // Legger til tilobjektet for å sjekke overlapp mellom fraobjektene og tilobjektet
            var toFeatureList = new List<QuadriFeatureItem>(fromFeatures);
            toFeatureList.Add(toFeature);
            if (ExtentOverlap(toFeatureList))
                return false;

            // Each source is appended in list order. Unlike the copy path, nothing is deleted, so
            // the target keeps its current entries and grows.
            foreach (QuadriFeatureItem f in fromFeatures)
            {
                changed |= AppendToLocationalAttribute(f, toFeature);
            }
            return changed;
        }
        /// <summary>
        /// Kopiere første attributt av typen Locational fra fraobjektet til tilobjektet
        /// </summary>
        /// <param name="fromFeature">FraPunktet som vi kopierer LocationalAttributes fra</param>
        /// <param name="toFeature">TilPunktet som vi skal kopiere alle LocationalAttributes til</param>
        private static bool CopyLocationalAttributes(QuadriFeatureItem fromFeature, QuadriFeatureItem toFeature)
        {
            #region variables
            // Only the target type's first locational attribute type and the source's first
            // locational attribute are used; any further ones are ignored.
            QuadriLocationalAttributeTypeSet locAttrTypeSetToFeature = toFeature.FeatureType.LocationalAttributeTypes;
            QuadriLocationalAttributeType locAttrTypeToFeature = locAttrTypeSetToFeature.Count > 0 ? locAttrTypeSetToFeature[0] : null;
            // With no locational type on the target, or no locational attribute on the source, the
            // result is false and the target is unchanged.
            if (locAttrTypeToFeature != null)
            {
                QuadriLocationalAttributeSet locAttrsToFeature = toFeature.LocationalAttributes;
                QuadriBaseLocationalAttribute locAttrFromFeature = fromFeature.LocationalAttributes.Count > 0 ?
                    fromFeature.LocationalAttributes.GetLocationalAttributeAt(0) : null;
                if (locAttrFromFeature != null)
                {
                    QuadriLocationalAttributeType locAttrTypeFromFeature = locAttrFromFeature.LocationalAttributeType;
                    return CopyLocationalAttribute(locAttrFromFeature, locAttrsToFeature, locAttrTypeToFeature);
                }
            }
            return false;
            #endregion
        }
        /// <summary>
        /// Legge til første attributt av typen Locational fra fraobjektet i tilobjektet
        /// </summary>
        /// <param name="fromFeature">FraPunktet som vi appender LocationalAttributes fra</param>
        /// <param name="toFeature">TilPunktet som vi skal legge til LocationalAttributes til</param>
        private static bool AppendToLocationalAttribute(QuadriFeatureItem fromFeature, QuadriFeatureItem toFeature)
        {
            #region variables
            QuadriBaseLocationalAttribute locAttrFromFeature = fromFeature.LocationalAttributes.Count > 0 ?
                fromFeature.LocationalAttributes.GetLocationalAttributeAt(0) : null;
            QuadriBaseLocationalAttribute locAttrToFeature;
            // A target without locational attributes gets one created only when its first type is
            // a list extent, since only a list can take appended entries. For a primitive type, or
            // no type at all, the method returns false.
            if (toFeature.LocationalAttributes.Count == 0)
            {
                QuadriLocationalAttributeTypeSet locAttrTypeSetToFeature = toFeature.FeatureType.LocationalAttributeTypes;
                QuadriLocationalAttributeType locAttrTypeToFeature = locAttrTypeSetToFeature.Count > 0 ? locAttrTypeSetToFeature[0] : null;
                if ((locAttrTypeToFeature != null) && (locAttrTypeToFeature.ExtentType == QuadriExtentType.ListExtentType))
                {
                    // Lage et locationalAttributes manuelt slik at Appendere til kan jobbe med den.
                    toFeature.LocationalAttributes.CreateNewLocationalAttribute(locAttrTypeToFeature.Id);
                }
                else
                {
                    return false;
                }
            }
            // Index 0 is either the attribute just created or, when the target already had
            // attributes, its existing first one.
            locAttrToFeature = toFeature.LocationalAttributes.GetLocationalAttributeAt(0);
            #endregion

            // A source without locational attributes leaves the result false, although a list
            // attribute may already have been created on the target above.
            if (locAttrFromFeature != null && locAttrToFeature != null)
            {
                return AppendToLocationalAttribute(locAttrFromFeature, locAttrToFeature);
            }

            return false;
        }

        /// <summary>
        /// Overføre locational attribute med gitt locational type fra gitt fra objekt til gitt lokasjons-set i fritt objekt
        /// </summary>
        private static bool CopyLocationalAttribute(QuadriBaseLocationalAttribute fromLA, QuadriLocationalAttributeSet toLAs, QuadriLocationalAttributeType toLAType)
        {
            #region variables
            // Dispatches on the pair of extent types: list to list, equal non-list types,
            // single-entry list to primitive, and primitive to list. Each accepted case first
            // deletes the target's attribute of toLAType and creates a fresh one, so the copy
            // replaces rather than merges. Pairs that match no case return false and leave the
            // target set untouched.
            bool changed = false;

            QuadriLocationalAttributeType fromLAType = fromLA.LocationalAttributeType;
            QuadriExtentType fromET = fromLAType.ExtentType;
            QuadriExtentType toET = toLAType.ExtentType;
            #endregion

            if (QuadriExtentType.ListExtentType == fromET && QuadriExtentType.ListExtentType == toET)
            {
                // Liste - Liste

                QuadriListExtentAttribute fromList = fromLA as QuadriListExtentAttribute;
                QuadriLocationalAttributeList fromLAL = fromList.List;

                if (fromLAL.Count > 0)
                {
                    // Only the first sub-entry's extent type is compared with the target's first
                    // sub type. Later entries are copied without this check, and
                    // CopyLocationalAttributeNotList returns false for any that do not fit.
                    QuadriExtentType fromSET = fromLAL.GetLocationalAttributeAt(0).LocationalAttributeType.ExtentType;
                    QuadriExtentType toSET = toLAType.SubLocationalAttributeTypes[0].ExtentType;
                    if (fromSET == toSET)
                    {
                        // The old attribute is deleted before any entry is copied. If every entry
                        // fails to copy, the target is left with a new list and the result is
                        // false.
                        toLAs.DeleteLocationalAttribute(toLAType.Id);

                        QuadriBaseLocationalAttribute nla = toLAs.CreateNewLocationalAttribute(toLAType.Id);

                        QuadriListExtentAttribute toList = nla as QuadriListExtentAttribute;
                        QuadriLocationalAttributeList toLAL = toList.List;
                        for (int i = 0; i < fromLAL.Count; i++)
                        {
                            QuadriBaseLocationalAttribute sa = fromLAL.GetLocationalAttributeAt(i);
                            QuadriBaseLocationalAttribute oa = toLAL.CreateNewLocationalAttribute();

                            // changed becomes true as soon as one entry copies, even if others
                            // fail.
                            if (CopyLocationalAttributeNotList(sa, oa))
                                changed = true;
                        }
                    }
                }
            }
            else if (fromET == toET)
            {
                // primitiv - primitiv like attribute
                toLAs.DeleteLocationalAttribute(toLAType.Id);
                // Since list to list is caught above, this branch sees only equal non-list types,
                // such as line to line. The target's attribute is replaced by a new one filled
                // from the source.
                QuadriBaseLocationalAttribute nla = toLAs.CreateNewLocationalAttribute(toLAType.Id);
                changed = CopyLocationalAttributeNotList(fromLA, nla);
            }
            else if (QuadriExtentType.ListExtentType == fromET)
            {
                // Liste - primitiv
                // put attribute from list to primitive attribute
                QuadriListExtentAttribute fromList = fromLA as QuadriListExtentAttribute;
                QuadriLocationalAttributeList fromLAL = fromList.List;
                // A list can go into a primitive attribute only when it has exactly one entry of
                // the target's extent type. A list of two line extents, for instance, is not
                // copied, and the target keeps its attribute.
                if (fromLAL.Count == 1)
                {
                    QuadriExtentType fromSET = fromLAL.GetLocationalAttributeAt(0).LocationalAttributeType.ExtentType;
                    if (fromSET == toET)
                    {
                        toLAs.DeleteLocationalAttribute(toLAType.Id);

                        QuadriBaseLocationalAttribute nla = toLAs.CreateNewLocationalAttribute(toLAType.Id);

                        // toList here holds the source list's single entry, which is copied into
                        // the new primitive attribute.
                        QuadriBaseLocationalAttribute toList = fromLAL.GetLocationalAttributeAt(0);
                        changed = CopyLocationalAttributeNotList(toList, nla);
                    }
                }
            }
            else if (QuadriExtentType.ListExtentType == toET)
            {
                // primitiv - liste
                // put attribute in a listExentAttribute
                QuadriExtentType toSET = toLAType.SubLocationalAttributeTypes[0].ExtentType;
                // The primitive source becomes the one entry of a new list when its extent type
                // equals the target's first sub type.
                if (fromET == toSET)
                {
                    toLAs.DeleteLocationalAttribute(toLAType.Id);
                    QuadriBaseLocationalAttribute nla = toLAs.CreateNewLocationalAttribute(toLAType.Id);

                    QuadriListExtentAttribute toList = nla as QuadriListExtentAttribute;
                    QuadriLocationalAttributeList toLAL = toList.List;

                    QuadriBaseLocationalAttribute oa = toLAL.CreateNewLocationalAttribute();
                    changed = CopyLocationalAttributeNotList(fromLA, oa);
                }
            }
            return changed;
        }

        /// <summary>
        /// Kopiere LocationalAttribute fra fra-LA til til-LA
        /// </summary>
        private static bool CopyLocationalAttributeNotList(QuadriBaseLocationalAttribute fromLA, QuadriBaseLocationalAttribute toLA)
        {
            #region variables
            // Copies field by field between two non-list attributes of the same extent type: line,
            // point or turn. Any other pair, including a type mismatch, returns false and leaves
            // toLA as it was, for example an empty entry a caller has just created.
            QuadriLocationalAttributeType fromLAType = fromLA.LocationalAttributeType;
            QuadriLocationalAttributeType toLAType = toLA.LocationalAttributeType;
            QuadriExtentType fromET = fromLAType.ExtentType;
            QuadriExtentType toET = toLAType.ExtentType;
            #endregion

            if (QuadriExtentType.LineExtentType == fromET && QuadriExtentType.LineExtentType == toET)
            {
                // Line extent - Line extent
                QuadriLineExtentAttribute fromLLA = fromLA as QuadriLineExtentAttribute;
                QuadriLineExtentAttribute toLLA = toLA as QuadriLineExtentAttribute;

                // A line extent is its reference link, start and end positions, direction, side
                // position and lane. All six are copied, so the target describes the same stretch.
                toLLA.RefLink = fromLLA.RefLink;
                toLLA.Start = fromLLA.Start;
                toLLA.End = fromLLA.End;
                toLLA.Direction = fromLLA.Direction;
                toLLA.SidePosition = fromLLA.SidePosition;
                toLLA.Lane = fromLLA.Lane;
                return true;
            }
            else if (QuadriExtentType.PointExtentType == fromET && QuadriExtentType.PointExtentType == toET)
            {
                // Point extent - Point extent
                QuadriPointExtentAttribute fromLPA = fromLA as QuadriPointExtentAttribute;
                QuadriPointExtentAttribute toLPA = toLA as QuadriPointExtentAttribute;
                // For a point extent the link, location, direction, side position and lane are
                // copied.
                toLPA.RefLink = fromLPA.RefLink;
                toLPA.Location = fromLPA.Location;
                toLPA.Direction = fromLPA.Direction;
                toLPA.SidePosition = fromLPA.SidePosition;
                toLPA.Lane = fromLPA.Lane;
                return true;
            }
            else if (QuadriExtentType.TurnExtentType == fromET && QuadriExtentType.TurnExtentType == toET)
            {
                // Turn extent - Turn extent
                QuadriTurnExtentAttribute fromTA = fromLA as QuadriTurnExtentAttribute;
                QuadriTurnExtentAttribute toTA = toLA as QuadriTurnExtentAttribute;
                // The turn's net elements are read by position: index 0 is the entry link, 1 the
                // node and 2 the exit link. An element of another type at a position makes its
                // as-cast give null.
                QuadriRefLink fromRefLinkEntry = fromTA.NetElements.GetItem(0) as QuadriRefLink;
                QuadriRefLink fromRefLinkExit = fromTA.NetElements.GetItem(2) as QuadriRefLink;
                QuadriNetNode fromNode = fromTA.NetElements.GetItem(1) as QuadriNetNode;

                // Entry and exit positions are read from the source and set on the target together
                // with their links, and then the node is assigned.
                double entryLocation = fromTA.GetEntryLocation();
                double exitLocation = fromTA.GetExitLocation();

                toTA.SetEntryLocation(fromRefLinkEntry, entryLocation);
                toTA.SetExitLocation(fromRefLinkExit, exitLocation);
                toTA.Node = fromNode;

                return true;
            }
            return false;
        }

        /// <summary>
        /// Legge til locational attribute fra gitt fra-LA i gitt til-LA
        /// </summary>
        private static bool AppendToLocationalAttribute(QuadriBaseLocationalAttribute fromLA, QuadriBaseLocationalAttribute toLA)
        {
            #region variables
            // Unlike CopyLocationalAttribute, this never deletes anything; it only adds entries to
            // an existing list attribute on the target. It acts in two cases: list to list with
            // matching first sub types, and a primitive source into a list whose first sub type
            // equals it. All other pairs return false.
            bool changed = false;

            QuadriLocationalAttributeType fromLAType = fromLA.LocationalAttributeType;
            QuadriLocationalAttributeType toLAType = toLA.LocationalAttributeType;

            QuadriExtentType fromET = fromLAType.ExtentType;
            QuadriExtentType toET = toLAType.ExtentType;
            #endregion

            if (QuadriExtentType.ListExtentType == fromET && QuadriExtentType.ListExtentType == toET)
            {
                // Liste - Liste

                QuadriListExtentAttribute fromList = fromLA as QuadriListExtentAttribute;
                QuadriLocationalAttributeList fromLAL = fromList.List;

                if (fromLAL.Count > 0)
                {
                    QuadriExtentType fromSET = fromLAL.GetLocationalAttributeAt(0).LocationalAttributeType.ExtentType;
                    QuadriExtentType toSET = toLAType.SubLocationalAttributeTypes[0].ExtentType;
                    if (fromSET == toSET)
                    {
                        QuadriListExtentAttribute toList = toLA as QuadriListExtentAttribute;
                        QuadriLocationalAttributeList toLAL = toList.List;
                        // Each source entry becomes a new entry in the target list. For example, a
                        // target list with two line extents and a source list with one ends with
                        // three entries, because the entry is created before its fields are
                        // copied.
                        for (int i = 0; i < fromLAL.Count; i++)
                        {
                            QuadriBaseLocationalAttribute sa = fromLAL.GetLocationalAttributeAt(i);
                            QuadriBaseLocationalAttribute oa = toLAL.CreateNewLocationalAttribute();

                            if (CopyLocationalAttributeNotList(sa, oa))
                                changed = true;
                        }
                    }
                }
            }
            else if ((QuadriExtentType.LineExtentType != fromET || QuadriExtentType.LineExtentType != toET) &&
                    (QuadriExtentType.PointExtentType != fromET || QuadriExtentType.PointExtentType != toET) &&
                    (fromET != toET) &&
                    (QuadriExtentType.ListExtentType != fromET || QuadriExtentType.LineExtentType != toET) &&
                    (QuadriExtentType.ListExtentType != fromET || QuadriExtentType.PointExtentType != toET))
            {
                if (QuadriExtentType.ListExtentType == toET)
                {
                    // primitiv - liste
                    // put attribute in a listExentAttribute
                    QuadriExtentType toSET = toLAType.SubLocationalAttributeTypes[0].ExtentType;
                    if (fromET == toSET)
                    {
                        QuadriListExtentAttribute toList = toLA as QuadriListExtentAttribute;
                        QuadriLocationalAttributeList toLAL = toList.List;

                        QuadriBaseLocationalAttribute oa = toLAL.CreateNewLocationalAttribute();
                        if (CopyLocationalAttributeNotList(fromLA, oa))
                            changed = true;
                    }
                }
            }

            return changed;
        }

        /// <summary>
        /// Sjekke om det finnes overlapper mellom objektene sin utstrekning
        /// </summary>
        private static bool ExtentOverlap(List<QuadriFeatureItem> features)
        {
            // Compares every unordered pair once, because j starts after i, so n features give
            // n(n-1)/2 comparisons; for example, 3 features give 3. The first overlapping pair
            // ends the search, and lists with zero or one feature return false.
            for (int i = 0; i < features.Count - 1; i++)
            {
                QuadriFeatureItem fi = features[i];
                for (int j = (i + 1); j < features.Count; j++)
                {
                    QuadriFeatureItem fj = features[j];
                    if (ExtentOverlap(fi, fj))
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Sjekke om det finnes overlapper mellom objektene sin utstrekning
        /// </summary>
        private static bool ExtentOverlap(QuadriFeatureItem feature1, QuadriFeatureItem feature2)
        {
            bool overlap = false;

            // Both features' attribute lists from GetThisAndSubLocationalAttributes are compared
            // all against all. If either list is empty, the pair counts as not overlapping.
            List<QuadriBaseLocationalAttribute> flaList1 = feature1.LocationalAttributes.GetThisAndSubLocationalAttributes();
            List<QuadriBaseLocationalAttribute> flaList2 = feature2.LocationalAttributes.GetThisAndSubLocationalAttributes();
            if (flaList1.Count > 0 && flaList2.Count > 0)
            {
                foreach (QuadriBaseLocationalAttribute fla1 in flaList1)
                {
                    foreach (QuadriBaseLocationalAttribute fla2 in flaList2)
                    {
                        if (Overlap(fla1, fla2))
                            return true;
                    }
                }
            }

            return overlap;
        }

        /// <summary>
        /// Sjekke om det er overlapp mellom de to LocationalAttributes
        /// </summary>
        private static bool Overlap(QuadriBaseLocationalAttribute la1, QuadriBaseLocationalAttribute la2)
        {
            // Only line to line and point to point pairs are tested. Mixed pairs, turn extents and
            // list attributes themselves never count as overlapping.
            if (QuadriExtentType.LineExtentType == la1.LocationalAttributeType.ExtentType &&
                QuadriExtentType.LineExtentType == la2.LocationalAttributeType.ExtentType)
            {
                // Line extent - Line extent
                return Overlap(la1 as QuadriLineExtentAttribute, la2 as QuadriLineExtentAttribute);
            }
            else if (QuadriExtentType.PointExtentType == la1.LocationalAttributeType.ExtentType &&
                QuadriExtentType.PointExtentType == la2.LocationalAttributeType.ExtentType)
            {
                // Point extent - Point extent
                return Overlap(la1 as QuadriPointExtentAttribute, la2 as QuadriPointExtentAttribute);
            }

            return false;
        }

        /// <summary>
        /// Sjekke om det er overlapp mellom de to LocationalAttributes
        /// </summary>
        private static bool Overlap(QuadriPointExtentAttribute la1, QuadriPointExtentAttribute la2)
        {
            // Points overlap only on the same net element and at the same location within the
            // IsDoubleEqual tolerance; points on different links never overlap.
            if (la1.RefLink.NetElementId == la2.RefLink.NetElementId)
                return IsDoubleEqual(la1.Location, la2.Location);
            return false;
        }

        /// <summary>
        /// Sjekke om det er overlapp mellom de to LocationalAttributes
        /// </summary>
        private static bool Overlap(QuadriLineExtentAttribute la1, QuadriLineExtentAttribute la2)
        {
            // Line extents on different net elements never overlap, whatever their positions.
            if (la1.RefLink.NetElementId == la2.RefLink.NetElementId)
            {
                if (LineExtentsOverlap(la1.Start, la1.End, la2.Start, la2.End))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Sjekke om det er overlapp mellom to lineære utstrekninger.
        /// </summary>
        /// <returns>true - Overlapp mellom extents, false - Ingen overlapp</returns>
        private static bool LineExtentsOverlap(double start1, double end1, double start2, double end2)
        {
            // Først sjekke om start- eller sluttpunktene er like
            bool overlapStart = IsDoubleEqual(start1, start2);
            bool overlapEnd = IsDoubleEqual(end1, end2);

            // A shared start or a shared end counts as overlap on its own, even for zero-length
            // extents.
            if (overlapStart || overlapEnd)
                return true;

            // Sjekke om et av endepunktene ligger innenfor den andre utstrekningen
            bool startBetween = (IsBetween(start1, start2, end2) || IsBetween(end1, start2, end2) || IsBetween(start2, start1, end1) ||
                IsBetween(end2, start1, end1));

            // Touching end to start is not an overlap. For [0, 0.5] and [0.5, 1] no endpoints
            // match pairwise, and IsBetween rejects 0.5 because it equals a boundary, so the
            // result is false. For [0.2, 0.4] inside [0, 1], IsBetween(0.2, 0, 1) is true.
            return startBetween;
        }

        /// <summary>
        /// Sjekke om en verdi er mellom to andre verdier.
        /// </summary>
        /// <param name="value">Verdien vi skal sjekke om er mellom</param>
        /// <param name="boundary1">Verdi som er grensa 1 skal være</param>
        /// <param name="boundary2">Verdi som er grensa 2 skal være</param>
        private static bool IsBetween(double value, double boundary1, double boundary2)
        {
            // A value on either boundary, within tolerance, is not between them, so extents that
            // only touch do not count as overlapping.
            if (IsDoubleEqual(value, boundary1) || IsDoubleEqual(value, boundary2))
                return false;

            // Fiks slik at grensen fra høyere til lavere kommer riktig.
            if (boundary1 > boundary2)
            {
                // The boundaries are ordered first so extents running from a higher to a lower
                // position work too: IsBetween(3, 5, 1) swaps to 1..5 and returns true.
                double tmp = boundary2;
                boundary2 = boundary1;
                boundary1 = tmp;
            }

            if (value > boundary1 && value < boundary2)
                return true;

            return false;
        }
        /// <summary>
        /// Compares two doubles using the fixed absolute tolerance held in e, not a relative one.
        /// For example, 10.0 and 10.00000000005 differ by 5e-11 and count as equal, while a
        /// difference of 1e-9 does not.
        /// </summary>
        private static bool IsDoubleEqual(double r1, double r2)
        {
            double d, e;

            // Dobbeltpresisjon er rundt 15 siffer etter komma og må kunne brukes. Gir ikke testresultater å justere. Benytter derfor neste steg ned
            e = 1.110223e-10;
            d = System.Math.Abs(r1 - r2);
            return d <= System.Math.Abs(e);
        }

        /// <summary>
        /// Backs up the model only when no backup zip exists for its file name, so an existing
        /// backup is kept and repeated calls do not replace it.
        /// </summary>
        public static void MakeModelBackupIfNotFound(QuadriModel model)
        {
            var mdlBackup = new QuadriModelBackup(model.FileName);
            if (!File.Exists(mdlBackup.ZipFileName))
                model.MakeBackup(false);
        }

        /// <summary>
        /// Hente ut prosjektet til første Quadri-objekt som vises i det gitte datavinduet
        /// </summary>
        public static QuadriProject GetCurrentProject(DataWindow activeWindow)
        {
            // A null window gives null. Otherwise the window's data pairs are scanned in order,
            // and each display's objects in order; the first Quadri object whose project is a
            // QuadriProject decides the result. If no such object exists, null is returned.
            if (activeWindow == null)
                return null;

            QuadriProject quadriProject = null;

            foreach (SourceDisplayDataPair pair in activeWindow.Data)
            {
                if (pair.Display != null)
                {
                    for (int i = 0; i < pair.Display.ObjectSet.Count; i++)
                    {
                        QuadriBaseObjectItem qabase = pair.Display.ObjectSet.GetItem(i) as QuadriBaseObjectItem;

                        if (qabase != null)
                            quadriProject = qabase.Project as QuadriProject;

                        if (quadriProject != null)
                            return quadriProject;
                    }
                }
            }
            return null;
        }

        internal static void UpdateOptionCurrentProject(ReadOnlyCollection<ToolBase> tools, QuadriProject quadriProject)
        {
            // Every interaction tool whose controller is project based gets the given project,
            // which may be null; other tools and controllers are skipped.
            foreach (ToolBase toolBase in tools)
            {
                InteractionTool interactionTool = toolBase as InteractionTool;

                if (interactionTool == null)
                    continue;

                ProjectBasedInteractionControllerBase projectController = interactionTool.InteractionController as ProjectBasedInteractionControllerBase;

                if (projectController != null)
                {
                    projectController.CurrentProject = quadriProject;
                }
            }
        }

        /// <summary>
        /// Converts a loosely typed value to a nullable date. null and DBNull give null, and a
        /// DateTime is returned as is. A string or int is first tried as exactly eight digits in
        /// year, month, day order with the invariant culture. Anything else, or a failed exact
        /// parse, falls back to DateTime.TryParse with the current culture, and gives null when
        /// that fails too.
        /// </summary>
        public static DateTime? ToDateTime(this object value)
        {
            if (value == null || value is DBNull)
                return null;
            if (value is DateTime)
                return (DateTime)value;
            if (value is string || value is int)
            {
                DateTime dt;
                if (DateTime.TryParseExact(value.ToString(), "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out dt))
                    return dt;
            }
            DateTime dt2;
            if (DateTime.TryParse(value.ToString(), out dt2))
                return dt2;
            return null;
        }


        /// <summary>
        /// Returns the attribute with the given id if the set already has one, and otherwise
        /// creates it, so callers can set a value without checking first.
        /// </summary>
        public static QuadriBaseAttribute GetOrCreateAttribute(this QuadriAttributeSet attrSet, int id)
        {
            QuadriBaseAttribute attr;
            if (attrSet.TryGetAttribute(id, out attr))
                return attr;
            return attrSet.CreateNewAttribute(id);
        }

        /// <summary>
        /// Searches the enum attribute's legal values for the first one whose integer value equals
        /// enumCode and sets it. Returns false, leaving the attribute unchanged, when attr is not
        /// an enum attribute or no legal value matches.
        /// </summary>
        public static bool SetIntEnumValue(this QuadriBaseAttribute attr, int enumCode)
        {
            QuadriEnumAttribute attrEnum = attr as QuadriEnumAttribute;
            if (attrEnum == null)
                return false;

            var lv = attrEnum.LegalValues;

            foreach (var v in lv)
            {
                var iv = v as QuadriEnumIntValue;
                if (iv.Value == enumCode)
                {
                    attrEnum.SetValue(v);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Builds a temporary model in these steps: read optional overrides from the configuration,
        /// pick or install a feature catalogue, create the model, fill its task tree from an
        /// embedded template, then register it with the current binder and open its first plan
        /// presentation.
        /// </summary>
        public static QuadriModel MakeTemporaryModel()
        {
            var confDoc = LoadConfig(out var nsMgr);

            // Defaults for the coordinate reference ids and the WMS background; the matching
            // attribute of the TemporaryModel element replaces each one when present.
            int projectedCrsId = 3044;
            int verticalCrsId = 5613;

            string defaultWmsUrl = "http://wms.geonorge.no/skwms1/wms.topo3";
            string defaultWmsLayers = "topo3_WMS";
            string defaultWmsCrs = "EPSG:25832";

            if (confDoc != null)
            {
                var tempModelNode = confDoc.SelectSingleNode("/Config/Workpackage/TemporaryModel", nsMgr) as XmlElement;
                if (tempModelNode != null)
                {
                    // int.TryParse sets the variable to 0 when the attribute text is not a number.
                    if (tempModelNode.HasAttribute("projectedCrsId"))
                        int.TryParse(tempModelNode.GetAttribute("projectedCrsId"), out projectedCrsId);
                    if (tempModelNode.HasAttribute("verticalCrsId"))
                        int.TryParse(tempModelNode.GetAttribute("verticalCrsId"), out verticalCrsId);
                    if (tempModelNode.HasAttribute("wmsURL"))
                        defaultWmsUrl = tempModelNode.GetAttribute("wmsURL");
                    if (tempModelNode.HasAttribute("wmsLayers"))
                        defaultWmsLayers = tempModelNode.GetAttribute("wmsLayers");
                    if (tempModelNode.HasAttribute("wmsCRS"))
                        defaultWmsCrs = tempModelNode.GetAttribute("wmsCRS");
                }
            }
            string defaultOwner = "Statens Vegvesen";
            string defaultProducer = "NVDB";


            var crsData = new CrsData();
            crsData.ProjectedCrsId = projectedCrsId;
            crsData.VerticalCrsId = verticalCrsId;

            var assembly = Assembly.GetExecutingAssembly();

            #region get features catalogue
            // The first available type registry for this producer and owner is used. If the lookup
            // throws, the error is logged and treated as no registry found.
            int featureCatId = 0;
            List<FeatureCatalogueInfo> availableFeatCatInfos = null;
            try
            {
                availableFeatCatInfos = QuadriModel.GetAvailableTypeRegistries(defaultProducer, defaultOwner);
            }
            catch (Exception ex)
            {
                log4net.ILog Log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().Name);
                Log.Error("Something wrong with installed feature catalog", ex);
                availableFeatCatInfos = null;
            }

            if (availableFeatCatInfos != null && availableFeatCatInfos.Count > 0)
                featureCatId = availableFeatCatInfos[0].PersistentId;
            else
            {
                // With no registry available, the embedded catalogue resource is written to a
                // temporary file and installed, and catalogue id 99 is then used.
                string tmpFileName = Path.GetTempFileName();

                using (FileStream fileStream = File.Create(tmpFileName))
                {
                    Stream dataStream = assembly.GetManifestResourceStream("Cyvovo.Beldalio.Extensions.NvdbNetworkEditor.Resources.TEST_DK_99_1.01.dat");
                    dataStream.CopyTo(fileStream);
                }
                var defOwner = QuadriProjectCreateArgs.DefaultOwner;
                var defProducer = QuadriProjectCreateArgs.DefaultProducer;

                // The owner and producer are set just around the install, then set again from the
                // values read before it.
                QuadriModel.SetOwnerProducer(defaultProducer, defaultOwner);
                QuadriModel.InstallTypeRegistry(tmpFileName, false, false);
                featureCatId = 99;

                QuadriModel.SetOwnerProducer(defOwner, defProducer);

            }
            #endregion

            // The project uses the chosen catalogue id and the CRS ids from above. A new GUID
            // string names the model, so each call gives a distinct one.
            var crsArgs = new QuadriProjectCreateArgs(crsData, featureCatId, defaultProducer, defaultOwner);
            var model = QuadriModel.CreateTemporary(Guid.NewGuid().ToString(), crsArgs);

            // Lag temp-task-fil ut av resources
            string fileToOpen = Path.GetTempFileName();
            Stream templateStream = assembly.GetManifestResourceStream("Cyvovo.Beldalio.Extensions.NvdbNetworkEditor.Resources.TaskTemplate.xml");

            using (StreamReader reader = new StreamReader(templateStream))
            {
                var templateTxt = reader.ReadToEnd();
                // The template's format items 0, 1 and 2 receive the WMS URL, layers and CRS, and
                // the text is written as UTF-8 without a byte order mark.
                var newTemplateText = string.Format(templateTxt, defaultWmsUrl, defaultWmsLayers, defaultWmsCrs);
                File.WriteAllText(fileToOpen, newTemplateText, new UTF8Encoding(false));
            }
           

            // The written file is loaded as a task tree. When it has a root, all its tasks are
            // copied into the new model's task root, and the file is deleted after that copy.
            QuadriTaskTree tree = new QuadriTaskTree(fileToOpen, FileAccess.Read);
            tree.Load();

            if (tree.Root != null)
            {
                QuadriFeatureIdList aprList = new QuadriFeatureIdList();

                QuadriModelCopyArgs argsCopyOptions = new QuadriModelCopyArgs();
                argsCopyOptions.SelectedTaskCopyMethod = QuadriModelCopyArgs.CopyTaskMethod.CopyAll;
                model.TaskRoot.CopyUsingSelectedMethod(tree.Root, aprList, argsCopyOptions);

            }

            File.Delete(fileToOpen);
            // The model is added to the binder and made active only long enough for
            // OpenFirstPlanPresentationInModel. The previously active model is then restored, so
            // the active model is the same after the call.
            Binder.Current.Models.Add(model);
            var currentModel = Binder.Current.ActiveModel;
            Binder.Current.ActiveModel = model;
            BinderActions.OpenFirstPlanPresentationInModel(model);
            Binder.Current.ActiveModel = currentModel;

            return model;
        }

        public static SegmentEditorView FindActiveSegmentEditor()
        {
            // Returns the segment editor view found by type only when it is open, and null
            // otherwise.
            UiWindowManager winMan = ApplicationBase.Instance.UI.WindowManager;

            SegmentEditorView seditor = winMan.FindViewByType(typeof(SegmentEditorView)) as SegmentEditorView;
            if (seditor.IsOpen)
                return seditor;

            return null;
        }

        public static UiViewBase FindActiveProcessInfoView()
        {
            UiWindowManager winMan = ApplicationBase.Instance.UI.WindowManager;
            String classNameVf = "";
            String name;

            // Views are scanned in order and matched by the exact class name ErrorLogView. The
            // first match is activated, focused and returned, and null is returned when none
            // exists.
            for (int i = 0; i < winMan.Views.Count; i++)
            {
                name = winMan.Views.ElementAt(i).Name;
                classNameVf = winMan.Views.ElementAt(i).GetType().Name;

                if (classNameVf.CompareTo("ErrorLogView") == 0)
                {
                    winMan.Views.ElementAt(i).Activate();
                    winMan.Views.ElementAt(i).Focus();
                    return winMan.Views.ElementAt(i);
                }
            }
            return null;
        }
    }
}
