/*
 * Groups doublet pairs for display and follow-up. DoubletFeatures is a list of pairs with queries
 * asking whether any pair has changed, is new or involves a read-only existing feature, and
 * GetUpdatedFeatures collects the existing features to report as updated. DoubletFeatureType holds
 * one feature type with its pairs, and DoubletFeatureTypes indexes these by feature type id. Each
 * query reads DoubletFeature.ChangeStatus, which recomputes the status on every call.
 */
using System.Collections.Generic;
using System.Linq;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Properties;
using Cyvovo.Beldalio.Core;

namespace Cyvovo.Novapoint.DoubletChecker
{
    public class DoubletFeatures : List<DoubletFeature>
    {
        public bool AnyChange()
        {
            // Counts Deleted as a change but not New; AnyChangedOrNew adds New.
            return this.Any(d => d.ChangeStatus == ChangeStatusEnum.ExistingDifferent || d.ChangeStatus == ChangeStatusEnum.Deleted);
        }

        public bool AnyChangedOrNew()
        {
            return this.Any(d => d.ChangeStatus == ChangeStatusEnum.ExistingDifferent || d.ChangeStatus == ChangeStatusEnum.Deleted || d.ChangeStatus == ChangeStatusEnum.New);
        }

        public bool AnyChangedOrReadOnly()
        {
            // Both must hold: the pair is ExistingDifferent and its existing feature is read-only.
            return this.Any(d => d.ChangeStatus == ChangeStatusEnum.ExistingDifferent && d.ExistingFeature != null && d.ExistingFeature.ReadOnly);
        }

        public bool AnyImportExistingReadOnly()
        {
            // Any matched pair, changed or not, whose existing feature is read-only.
            return this.Any(d => d.ImportFeature != null && d.ExistingFeature != null && d.ExistingFeature.ReadOnly);
        }

        /// <summary>
        /// Collects the live existing features of ExistingDifferent pairs. For those not of type
        /// 1500026 it also adds every feature reached through a list attribute whose first element
        /// is an association attribute. The result is not de-duplicated, so a feature linked from
        /// two changed features appears twice.
        /// </summary>
        public List<QuadriFeatureItem> GetUpdatedFeatures()
        {
            var updatedFeatures = new List<QuadriFeatureItem>();
            foreach (var feature in this.Where(d => d.ExistingFeature != null && d.ExistingFeature.IsAlive && d.ChangeStatus == ChangeStatusEnum.ExistingDifferent))
            {
                updatedFeatures.Add(feature.ExistingFeature);
                if(feature.ExistingFeature.FeatureTypeId != 1500026 && feature.ExistingFeature.Attributes != null)
                {
                    // Features linked through association list attributes are reported as updated as well
                    for (var i = 0; i < feature.ExistingFeature.Attributes.Count; i++)
                    {
                        var attr = feature.ExistingFeature.Attributes.GetAttributeAt(i);
                        if (attr is QuadriListAttribute)
                        {
                            var list = attr as QuadriListAttribute;
                            // Only the first element's type decides whether the list holds
                            // associations; later elements that are not associations become null
                            // through the cast and are skipped below.
                            if (list.List != null && list.List.Count > 0 && list.List.GetAttributeAt(0) is QuadriAssociationAttribute)
                            {
                                for(var j = 0; j < list.List.Count; j++)
                                {
                                    var association = list.List.GetAttributeAt(j) as QuadriAssociationAttribute;
                                    if (association != null && association.AssociatedFeature != null)
                                    {
                                        updatedFeatures.Add(association.AssociatedFeature);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return updatedFeatures;
        }
    }

    public class DoubletFeatureType
    {
        public DoubletFeatureType(QuadriFeatureTypeItem featureType)
        {
            FeatureType = featureType;
            DoubletFeatures = new DoubletFeatures();
        }

        public QuadriFeatureTypeItem FeatureType { get; private set; }

        public DoubletFeatures DoubletFeatures { get; set; }

        public int FeatureTypeId
        {
            get
            {
                if (FeatureType != null)
                {
                    return FeatureType.FeatureTypeId;
                }
                return -1;
            }
        }

        /// <summary>
        /// Gives e.g. "Name (3)" for a type with three pairs, and "-" in place of the name when the
        /// type is null.
        /// </summary>
        public string FeatureTypeName => string.Format("{0} ({1})", FeatureType != null ? FeatureType.Name : "-", DoubletFeatures.Count());
    }

    public class DoubletFeatureTypes : Dictionary<int, DoubletFeatureType>
    {
        /// <summary>
        /// Keys by FeatureTypeId, so a second entry for the same type, or two entries with null
        /// types (both -1), makes Dictionary.Add throw ArgumentException.
        /// </summary>
        public void Add(DoubletFeatureType doubletFeatureType)
        {
            Add(doubletFeatureType.FeatureTypeId, doubletFeatureType);
        }
    }

}
