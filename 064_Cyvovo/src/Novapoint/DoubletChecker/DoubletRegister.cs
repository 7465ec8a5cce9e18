/*
 * Keeps one shared, lazily created store of doublet pairs, grouped by feature type id. Callers add
 * pairs through Add and then ask whether an import or existing feature is already paired, or fetch
 * its pair. Each lookup first picks the group for the feature's FeatureTypeId and then scans only
 * that group. The Any* checks pass each question on to every group. Reset drops the instance, so
 * the next read of Register starts from an empty store.
 */
using System.Collections.Generic;
using System.Linq;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Novapoint.DoubletChecker
{
    public class DoubletRegister
    {
        /// <summary>
        /// Null until Register is first read, and null again after Reset.
        /// </summary>
        private static DoubletRegister m_Register;
        private DoubletRegister()
        {
            DoubletsByType = new Dictionary<int, DoubletFeatures>();
            NameAttributes = new Dictionary<int, int>();
        }

        /// <summary>
        /// The instance is created on the first read, and every later read returns that same
        /// instance until Reset runs.
        /// </summary>
        public static DoubletRegister Register => m_Register ?? (m_Register = new DoubletRegister());

        /// <summary>
        /// After Reset, the next read of Register builds a new register with an empty
        /// NameAttributes as well; calling Reset before any read does nothing.
        /// </summary>
        public static void Reset()
        {
            if (m_Register == null)
                return;
            m_Register.DoubletsByType.Clear();
            m_Register = null;
        }

        public Dictionary<int, DoubletFeatures> DoubletsByType { get; set; }

        /// <summary>
        /// The attribute type whose value names the features of a feature type (feature type id to attribute
        /// type id), as the doublet settings give it; a feature of a type not in it is named by its name.
        /// </summary>
        public Dictionary<int, int> NameAttributes { get; private set; }

        /// <summary>
        /// The group for a type is created with the first doublet of that type; doublets are
        /// appended, so adding the same one twice stores it twice.
        /// </summary>
        public void Add(int featureTypeId, DoubletFeature doubletFeature)
        {
            if (!DoubletsByType.TryGetValue(featureTypeId, out var doubletFeatures))
            {
                DoubletsByType.Add(featureTypeId, doubletFeatures = new DoubletFeatures());
            }
            doubletFeatures.Add(doubletFeature);
        }

        /// <summary>
        /// Only doublets that carry an import feature are compared, by Guid; a type with no group
        /// gives false.
        /// </summary>
        public bool IsRegistered(QuadriFeatureItem importFeature)
        {
            if (DoubletsByType.TryGetValue(importFeature.FeatureTypeId, out var doubletFeatures))
            {
                return doubletFeatures.Where(item => item.ImportFeature != null).Any(item => importFeature.Guid == item.ImportFeature.Guid);
            }
            return false;
        }

        /// <summary>
        /// Matches on FeatureId rather than Guid, and counts a doublet whether or not it also has
        /// an import feature.
        /// </summary>
        public bool IsExistingRegistered(QuadriFeatureItem existingFeature)
        {
            if (DoubletsByType.TryGetValue(existingFeature.FeatureTypeId, out var doubletFeatures))
            {
                return doubletFeatures.Where(item => item.ExistingFeature != null).Any(item => existingFeature.FeatureId == item.ExistingFeature.FeatureId);
            }
            return false;
        }

        /// <summary>
        /// Considers only doublets that have both an import and an existing feature, and matches on
        /// the existing feature's Guid.
        /// </summary>
        public bool IsOnlyExistingRegistered(QuadriFeatureItem existingFeature)
        {
            if (DoubletsByType.TryGetValue(existingFeature.FeatureTypeId, out var doubletFeatures))
            {
                return doubletFeatures.Where(item => item.ImportFeature != null).Where(item => item.ExistingFeature != null).Any(item => existingFeature.Guid == item.ExistingFeature.Guid);
            }
            return false;
        }

        /// <summary>
        /// Gives true as soon as any group reports a change; an empty register gives false. The
        /// next three checks work the same way with other group tests.
        /// </summary>
        public bool AnyChange()
        {
            return DoubletsByType.Values.Any(doubletFeatures => doubletFeatures.AnyChange());
        }
        public bool AnyChangedOrNew()
        {
            return DoubletsByType.Values.Any(doubletFeatures => doubletFeatures.AnyChangedOrNew());
        }

        public bool AnyChangedOrReadOnly()
        {
            return DoubletsByType.Values.Any(doubletFeatures => doubletFeatures.AnyChangedOrReadOnly());
        }

        public bool AnyImportExistingReadOnly()
        {
            return DoubletsByType.Values.Any(doubletFeatures => doubletFeatures.AnyImportExistingReadOnly());
        }


        /// <summary>
        /// Returns the first doublet whose import feature has the same Guid, or null when the type
        /// has no group or nothing matches.
        /// </summary>
        public DoubletFeature GetDoublet(QuadriFeatureItem importFeature)
        {
            if (DoubletsByType.TryGetValue(importFeature.FeatureTypeId, out var doubletFeatures))
            {
                return doubletFeatures.Where(item => item.ImportFeature != null).FirstOrDefault(item => importFeature.Guid == item.ImportFeature.Guid);
            }
            return null;
        }

        /// <summary>
        /// Searches only doublets without an import feature, so an existing feature that is paired
        /// with an import one gives null here; GetExistingDoubletFromAll searches both kinds.
        /// </summary>
        public DoubletFeature GetExistingDoublet(QuadriFeatureItem existingFeature)
        {
            if (DoubletsByType.TryGetValue(existingFeature.FeatureTypeId, out var doubletFeatures))
            {
                return doubletFeatures.Where(item => item.ImportFeature == null).Where(item => item.ExistingFeature != null).FirstOrDefault(item => existingFeature.Guid == item.ExistingFeature.Guid);
            }
            return null;
        }

        public DoubletFeature GetExistingDoubletFromAll(QuadriFeatureItem existingFeature)
        {
            if (DoubletsByType.TryGetValue(existingFeature.FeatureTypeId, out var doubletFeatures))
            {
                return doubletFeatures.Where(item => item.ExistingFeature != null).FirstOrDefault(item => existingFeature.Guid == item.ExistingFeature.Guid);
            }
            return null;
        }

    }
}
