using System;
using System.Collections.Generic;
using System.Diagnostics;
using Cyvovo.Core.Model;
using Cyvovo.Core.UI;
using Cyvovo.Core.CoordinateOperations;
using Cyvovo.Core.Math;
using Cyvovo.Core.IO;
using log4net;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>   A quadri feature item. </summary>
    ///
    /// <remarks>
    /// QuadriFeatureItem represents a feature object in Quadri, identified by its feature id and version.
    /// The feature will always have some of the following properties set: Name, type, attributes.
    /// </remarks>

    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public partial class QuadriFeatureItem : QuadriBaseObjectItem,
                                     IDeletableObject
    {
        private int m_FeatureId;        // Internal Feature ID of a version in the model's database
        private int m_FeatureVersionId;    // Feature version ID of the same object.
        private int m_FeatureTypeId;    // Cached FeatureTypeId, as returned by FeatureTypeId()

        private QuadriAttributeSet m_QuadriAttributeSet;
        private QuadriSpatialAttributeSet m_QuadriSpatialAttributeSet;
        private QuadriLocationalAttributeSet m_QuadriLocationalAttributeSet;

        /// <summary>   Gets the identifier of the feature. </summary>
        /// <value> The identifier of the feature. </value>

        public int FeatureId
        {
            [global::System.Diagnostics.DebuggerStepThrough()]
            get
            {
                EnsureNotDisposed();
                return m_FeatureId;
            }
        }

        /// <summary>   Gets a value indicating whether the quadri feature item is read only. Note that derived features are always read only</summary>
        /// <value> True if read only, false if not. </value>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public bool ReadOnly
        {
            get
            {
                // A model opened read-only, a derived feature type, or a server state of ReadOnly
                // each make the item read-only on its own.
                return QuadriModel.ReadOnly
                    || FeatureType.IsDerived
                    || QuadriItemServerState.ReadOnly == FeatureState;
            }
        }

        /// <summary>   Marks this feature version as deleted. </summary>

        public void Delete()
        {
            EnsureNotDisposed();

            // The feature's own set is tried first; the project is asked only when there is no set
            // or the set did not delete the id.
            var featureSet = m_QuadriFeatureSet;
            if (featureSet == null || featureSet.DeleteFeatureById(m_FeatureId) == false)
            {
                // Without a model there is nowhere else to delete from, so that case throws
                // instead of silently doing nothing.
                if (Model != null)
                {
                    if (Project.DeleteFeatureById(m_FeatureId) == false)
                    {
                        m_Log.ErrorFormat("Could not delete feature with id {0}", m_FeatureId);
                        throw new QuadriModelException(12005u, ErrorMessages.ERROR_INVALID_FEATURE_ID);
                    }
                }
                else
                {
                    throw new InvalidOperationException(ErrorMessages.ERROR_MODEL_REFERENCE_MISSING);
                }
            }
            // Set only after some delete call returned true; every failing path throws before
            // reaching here.
            m_IsDeleted = true;
        }

        /// <summary>   Specifies whether the feature is inside the query predicate.</summary>
        ///
        /// <param name="query">    The query. </param>
        ///
        /// <returns>   True if inside query. </returns>
        public override bool IsInsideQuery(IQuery query)
        {
            EnsureNotDisposed();
            // The native feature set is resolved once and shared by every membership check below.
            unsafe
            {
                nvdb.FeatureSet* pFeatureSet = EnsureNativeFeatureSet();

                IQuery wrappedQuery = query;

                // NOTE: Ugly
                var subModelQuery = query as QuadriSubModelQuery;
                // A sub-model query only wraps another query, so its inner query decides
                // membership.
                if (subModelQuery != null)
                {
                    wrappedQuery = subModelQuery.WrappedQuery;
                }

                var featureQuery = wrappedQuery as QuadriFeatureQuery;
                if (featureQuery != null)
                {
                    return IsInFeatureQuery(pFeatureSet, featureQuery);
                }

                var selection = wrappedQuery as QuadriSelection;
                // Any query that is neither a feature query nor a selection is treated as not
                // containing the feature.
                if (selection == null)
                {
                    return false;
                }

                // The selection's own feature query must match before group and task filters are
                // looked at.
                if (!IsInFeatureQuery(pFeatureSet, selection.FeatureQuery))
                {
                    return false;
                }

                // Filters by selected feature type groups only
                if (selection.ChoosenFeatureTypeGroupIds.Count > 0)
                {
                    // The feature passes if any one of its type's groups is among the chosen
                    // groups; an empty choice means no group filter.
                    bool anyMatch = false;
                    foreach (QuadriFeatureTypeGroup featureTypeGroup in this.FeatureType.Groups)
                    {
                        if (selection.ChoosenFeatureTypeGroupIds.Contains(featureTypeGroup.ID))
                        {
                            anyMatch = true;
                            break;
                        }
                    }
                    if (!anyMatch)
                    {
                        return false;
                    }
                }

                // Task definitions filter only when some are chosen; otherwise passing the earlier
                // checks is enough.
                if (selection.ChoosenTaskDefinitionIds.Count > 0)
                {
                    return IsInQuadriSelection(pFeatureSet, selection);
                }
                else
                {
                    return true;
                }
            }
        }

        /// <summary>   Formats a string presenting the unique aspects of this feature (too be displayed in a tree for instance) </summary>
        ///
        /// <returns>   A string presenting the unique aspect(s) of this feature. </returns>
        public override string ToString()
        {
            // Disposed or removed items still get a text built from the cached ids, without
            // touching the native model.
            if (IsDisposed())
            {
                return String.Format("{0}v{1} (Disposed)", m_FeatureId, m_FeatureVersionId);
            }

            if (!IsAlive)
            {
                return String.Format("{0}v{1} (Removed)", m_FeatureId, m_FeatureVersionId);
            }

            // Cached names live on the project and are keyed by id and version, so all items of
            // one project share them.
            Dictionary<int, string> strDictionary = (Model != null && Project != null) ? Project.m_IdToFeatureString : null;

            // A cached name wins over any freshly built one, so a changed attribute shows only
            // once its cache entry is replaced.
            if (strDictionary != null && strDictionary.ContainsKey(GetIdToFeatureKey()))
            {
                return strDictionary[GetIdToFeatureKey()];
            }

            // For some features, the standard name ("Fartsgrense (2218416)") is not enough to distinguish them
            // when they're displayed in trees etc.  For these features, include some of the more unique attributes
            // in the name:

            // Vegreferanser
            if (m_FeatureTypeId == 532 && FeatureTypeName == "Vegreferanse")
            {
                // Road reference texts are never cached, so they are rebuilt on every call.
                return GetVegreferanseString();
            }

            // Gate
            if (m_FeatureTypeId == 538 && FeatureTypeName == "Gate")
            {
                string str = GetGateString();
                if (strDictionary != null)
                {
                    strDictionary[GetIdToFeatureKey()] = str;
                }
                return str;
            }

            // Kommune
            if (m_FeatureTypeId == 536 && FeatureTypeName == "Kommune")
            {
                string str = GetKommuneString();
                if (strDictionary != null)
                {
                    strDictionary[GetIdToFeatureKey()] = str;
                }
                return str;
            }
            // Fylke
            if (m_FeatureTypeId == 535 && FeatureTypeName == "Fylke")
            {
                string str = GetFylkeString();
                if (strDictionary != null)
                {
                    strDictionary[GetIdToFeatureKey()] = str;
                }
                return str;
            }
            // Fartsgrense
            if (m_FeatureTypeId == 105 && FeatureTypeName == "Fartsgrense")
            {
                string str = GetFartsgrenseString();
                if (strDictionary != null)
                {
                    strDictionary[GetIdToFeatureKey()] = str;
                }
                return str;
            }
            if (m_FeatureTypeId == 616 && FeatureTypeName == "Feltstrekning")
            {
                string feltstrekningStr = GetFeltstrekningString();
                // The version is appended so two versions of one stretch can be told apart in a
                // tree.
                feltstrekningStr += " version " + m_FeatureVersionId;
                if (strDictionary != null)
                {
                    strDictionary[GetIdToFeatureKey()] = feltstrekningStr;
                }
                return feltstrekningStr;
            }

            return GetStandardString();
        }

        public IntPtr EnsureFeatureSetPtr()
        {
            unsafe
            {
                IntPtr ptr = new IntPtr(this.EnsureNativeFeatureSet());
                return ptr;
            }
        }

        /// <summary>   Identifies a particular version of a feature feature, regardless of time. </summary>
        /// <value> The 64-bit unsigned integer runtime ID. </value>

        public override UInt64 RuntimeId
        {
            get
            {
                // The version id is cut to 16 bits here; versions differing only above 65535 get
                // the same runtime id.
                return ObjectItemUtils.MakeRuntimeId(this, m_FeatureId, (ushort)m_FeatureVersionId);
            }
        }

        /// <summary>   Query if all locational attributes of this feature are within a lock section. </summary>
        /// <returns> True if inside lock section, false if not. </returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public bool IsInLockSection()
        {
            // Returns true when there are no locational attributes at all.
            QuadriLocationalAttributeSet locationalAttributeSet = LocationalAttributes;
            for (int i = 0; i < locationalAttributeSet.Count; ++i)
            {
                if (!locationalAttributeSet.GetLocationalAttributeAt(i).IsInLockSection())
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>   Returns a hash code for this object. </summary>

        /// <returns>   The hash code. </returns>

        protected override int GetLocalHashCode()
        {
            // The hash uses only the feature id, so all versions of a feature hash alike; equality
            // and ordering also compare the version.
            return m_FeatureId.GetHashCode();
        }

        /// <summary>   Compares this object with another. </summary>
        ///
        /// <param name="other">    The other object to compare to. </param>
        ///
        /// <returns>   Negative if less, zero if same, positive if greater. </returns>
        protected override int LocalCompareTo(IObjectBase other)
        {
            int hashDiff;
            // The cast throws if the other object is not a feature item.
            QuadriFeatureItem qOther = (QuadriFeatureItem)other;
            // Ordering is by feature id first, then by version id.
            hashDiff = m_FeatureId.CompareTo(qOther.FeatureId);
            if (0 == hashDiff)
            {
                hashDiff = m_FeatureVersionId.CompareTo(qOther.m_FeatureVersionId);
            }
            return hashDiff;
        }

        /// <summary>   Tests if this object is considered equal to another. </summary>
        ///
        /// <remarks>   Used by Equals. Per-object comparison. </remarks>
        ///
        /// <param name="other">    The other object to compare to. </param>
        ///
        /// <returns>   True if the objects are considered equal, false if they are not. </returns>
        protected override bool LocalEquals(IObjectBase other)
        {
            QuadriFeatureItem qOther = (QuadriFeatureItem)other;
            return m_FeatureId == qOther.m_FeatureId &&
            m_FeatureVersionId == qOther.m_FeatureVersionId;
        }

        internal QuadriFeatureItem(
            QuadriModel quadriModel,
            QuadriProjectBase project,
            int featureId,
            int versionId,
            bool isDeleted)
            : base(quadriModel, project)
        {
            m_FeatureId = featureId;
            m_FeatureVersionId = versionId;
            // -1 marks the feature type id as not yet looked up.
            m_FeatureTypeId = -1;
            m_QuadriFeatureSet = null;

            m_QuadriAttributeSet = null;
            m_QuadriSpatialAttributeSet = null;
            m_QuadriLocationalAttributeSet = null;

            try
            {
                m_IsDeleted = isDeleted;
            }
            catch
            {
                // The base is disposed before rethrowing so a half-built item does not keep its
                // native resources.
                base.Dispose(true);
                throw;
            }
        }

        internal QuadriFeatureItem(
            QuadriModel quadriModel,
            QuadriProjectBase project,
            int featureId,
            bool isDeleted)
            : base(quadriModel, project)
        {
            m_FeatureId = featureId;
            // This constructor leaves the version at 0.
            m_FeatureVersionId = 0;
            m_FeatureTypeId = -1;
            m_QuadriFeatureSet = null;

            m_QuadriAttributeSet = null;
            m_QuadriSpatialAttributeSet = null;
            m_QuadriLocationalAttributeSet = null;

            try
            {
                m_IsDeleted = isDeleted;
            }
            catch
            {
                base.Dispose(true);
                throw;
            }
        }

        private int GetIdToFeatureKey()
        {
            return GetIdToFeatureKey(m_FeatureId, m_FeatureVersionId);
        }

        internal static int GetIdToFeatureKey(int featureId, int featureVersionId)
        {
            // Example: feature 2218416, version 3 gives 221841603. Versions of 100 or more reach
            // into the next feature's keys, and large ids overflow int.
            return featureId * 100 + featureVersionId;
        }

        /// <summary>   Gets vegref string. </summary>
        /// <returns>   The vegref string. </returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private string GetVegreferanseString()
        {
            QuadriAttributeSet attributesForVegref = this.Attributes;
            try
            {
                // A missing main attribute makes the cast yield null and throw, which falls back
                // to the standard string.
                int hp = (attributesForVegref.GetAttribute(4591) as QuadriIntAttribute).Value;
                QuadriIntAttribute subHpAttribute = attributesForVegref.GetAttribute(4592) as QuadriIntAttribute;
                // A missing or zero sub-number leaves it out of the text.
                int subHP = (subHpAttribute == null) ? 0 : subHpAttribute.Value;
                string strVegRef = String.Format("{0:00}", hp);
                if (0 != subHP)
                {
                    strVegRef = String.Format("{0:00} {1:00}", hp, subHP);
                }

                string vegKategoriString = (attributesForVegref.GetAttribute(4566) as QuadriEnumAttribute).Value.GetShortValue() as string;
                string vegFaseString = (attributesForVegref.GetAttribute(4570) as QuadriEnumAttribute).Value.GetShortValue() as string;
                int vegNrInt = (attributesForVegref.GetAttribute(4568) as QuadriIntAttribute).Value;
                int hpLength = (attributesForVegref.GetAttribute(4569) as QuadriIntAttribute).Value;
                int startMeter = (attributesForVegref.GetAttribute(4571) as QuadriIntAttribute).Value;
                int endMeter = (attributesForVegref.GetAttribute(4572) as QuadriIntAttribute).Value;

                System.Nullable<DateTime> startDate = VersionStartDate;
                System.Nullable<DateTime> endDate = VersionEndDate;
                string versionDateStr = string.Empty;
                if (startDate.HasValue)
                {
                    DateTime dStart = startDate.Value;	// to please the compiler
                    // The end date is formatted as a nullable, so an open end gives an empty part
                    // after the dash.
                    versionDateStr = String.Format(" {0:d}-{1:d}", dStart, endDate);
                }

                // Example: 5 with category E, phase V, road 6, HP 1, meters 0 to 1200 gives "05
                // EV00006 HP001 00000-01200".
                string vegRefStr = String.Format("{0} {1}{2}{3:00000} HP{4:000} {5:00000}-{6:00000}{7}", strVegRef, vegKategoriString, vegFaseString, vegNrInt, hpLength, startMeter, endMeter, versionDateStr);
                return vegRefStr;
            }
            catch (Exception)
            {
                return GetStandardString();
            }
        }

        /// <summary>   Gets the Gate </summary>
        /// <returns>   The Gate string, usually gatenummer with name. </returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private string GetGateString()
        {
            QuadriAttributeSet gateAttributes = this.Attributes;
            try
            {
                int gatenr = (gateAttributes.GetAttribute(4588) as QuadriIntAttribute).Value;
                QuadriBaseAttribute gatenavnAttribute = null;
                string outStr = null;
                if (gateAttributes.TryGetAttribute(4589, out gatenavnAttribute))
                {
                    // The street name is placed before its number, unlike the municipality and
                    // county texts.
                    outStr = String.Format("{0} {1}", gatenavnAttribute.GetValue(), gatenr);
                }
                else
                {
                    outStr = String.Format("{0}", gatenr);
                }
                return outStr;

            }
            catch (Exception)
            {
                return GetStandardString();
            }
        }

        /// <summary>   Gets the Kommune. </summary>
        /// <returns>   The Kommune string, usually kommunenr with name. </returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private string GetKommuneString()
        {
            QuadriAttributeSet kommuneAttributes = this.Attributes;
            try
            {
                int kommunenr = (kommuneAttributes.GetAttribute(4584) as QuadriIntAttribute).Value;
                QuadriBaseAttribute kommunenavnAttribute = null;
                string outStr = null;
                if (kommuneAttributes.TryGetAttribute(4585, out kommunenavnAttribute))
                {
                    outStr = String.Format("{0} {1}", kommunenr, kommunenavnAttribute.GetValue());
                }
                else
                {
                    outStr = String.Format("{0}", kommunenr);
                }
                return outStr;
            }
            catch (Exception)
            {
                return GetStandardString();
            }
        }

        /// <summary>   Gets the Fylke. </summary>
        /// <returns>   The Fylke string, usually fylkenr with name. </returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private string GetFylkeString()
        {
            QuadriAttributeSet fylkeAttributes = this.Attributes;
            try
            {
                // The format pads county numbers to two digits, so 3 shows as "03".
                int kommunenr = (fylkeAttributes.GetAttribute(4582) as QuadriIntAttribute).Value;
                QuadriBaseAttribute fylkenavnAttribute = null;
                string outStr = null;
                if (fylkeAttributes.TryGetAttribute(4583, out fylkenavnAttribute))
                {
                    outStr = String.Format("{0:00} {1}", kommunenr, fylkenavnAttribute.GetValue());
                }
                else
                {
                    outStr = String.Format("{0:00}", kommunenr);
                }
                return outStr;
            }
            catch (Exception)
            {
                return GetStandardString();
            }
        }

        /// <summary>   Gets the Fartsgrense. </summary>
        /// <returns>   The Fartsgrense string, the speed limit with the feature id. </returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private string GetFartsgrenseString()
        {
            QuadriAttributeSet fartsgrenseAttributes = this.Attributes;
            try
            {
                // A direct cast is used, so an attribute of another type throws and falls back to
                // the standard string.
                QuadriEnumAttribute fartsgrenseAtrribute1 = (QuadriEnumAttribute)fartsgrenseAttributes.GetAttribute(2021);
                string outStr = null;
                if (null != fartsgrenseAtrribute1)
                {
                    // The feature id is kept in the text because many speed-limit features share
                    // the same value.
                    outStr = String.Format("{0} km/h ({1})", fartsgrenseAtrribute1.ActualValue, m_FeatureId);
                }
                else
                {
                    outStr = GetStandardString();
                }
                return outStr;
            }
            catch (Exception)
            {
                return GetStandardString();
            }
        }


        /// <summary>   Gets the Feltstrekning. </summary>
        /// <returns>   The Feltstrekning string. </returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private string GetFeltstrekningString()
        {
            QuadriAttributeSet feltstrekningAttribute = this.Attributes;
            try
            {
                QuadriStringAttribute feltstrekningAttribute1 = (QuadriStringAttribute)feltstrekningAttribute.GetAttribute(5528);
                string outStr = null;
                if (null != feltstrekningAttribute1)
                {
                    outStr = String.Format("{0} ({1})", feltstrekningAttribute1.Value, m_FeatureId);
                }
                else
                {
                    outStr = GetStandardString();
                }
                return outStr;
            }
            catch (Exception)
            {
                return GetStandardString();
            }
        }

        /// <summary>   Gets the standard string. </summary>
        /// <returns>   The standard string. </returns>
        private string GetStandardString()
        {
            // Order of preference is the name, then the type name with id, then the bare id.
            string name = Name;
            if (!String.IsNullOrEmpty(name))
            {
                return name;
            }

            string typeName = FeatureTypeName;
            if (!String.IsNullOrEmpty(typeName))
            {
                return String.Format("{0} ({1})", typeName, m_FeatureId);
            }

            return m_FeatureId.ToString();
        }

        private static ILog m_Log = LogManager.GetLogger(typeof(QuadriFeatureItem));
    }
}
