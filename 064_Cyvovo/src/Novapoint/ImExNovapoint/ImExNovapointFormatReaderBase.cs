/*
 * Base class for format readers that turns imported features into local identifiers and copies
 * shape attribute values from adapter options. PostCreateLocalIdentifier is the entry point and
 * picks one of two strategies through virtual switches that both return false here, so nothing
 * happens unless a subclass overrides one. Both strategies flatten the feature set into a list and
 * join the cleaned file name with an external reference. They pass each result to
 * CreateLocalIdentifierAsNameValue, which a format must override to store it.
 */
namespace Cyvovo.Novapoint.ImExNovapoint
{
    using log4net;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Text.RegularExpressions;
    using System.Windows.Forms;
    using Cyvovo.Core.Application;
    using Cyvovo.Core.IO;
    using Cyvovo.Novapoint.Core;
    using Cyvovo.Novapoint.Core.Network;
    using Cyvovo.Novapoint.Core.UI;
    using Cyvovo.Novapoint.Properties;
    using Cyvovo.Novapoint.Toolkits;
    using Resources = Cyvovo.Novapoint.Properties.Resources;

    /// <summary>
    /// Convert between Novapoint and any format.
    /// </summary>
    public abstract class ImExNovapointFormatReaderBase : ImExFormatReaderBase
    {
        #region Methods

        protected ImExNovapointFormatReaderBase() { }

        /// <summary>
        /// Transfer ShapeAttribute properties not included in an attributeset merge
        /// </summary>
        public void SetShapeAttributeValues(ImExNovapointFormatAdapterOptionsBase options, QuadriShapeAttributeSet shapeAttributes)
        {
            // Values from options.ShapeAttributes overwrite the target set's values, including
            // those a merge may already have set.
            shapeAttributes.MediumValue = options.ShapeAttributes.MediumValue;
            shapeAttributes.GeometryObjectCode = options.ShapeAttributes.GeometryObjectCode;
            shapeAttributes.Municipality = options.ShapeAttributes.Municipality;
            shapeAttributes.ProcessHistory = options.ShapeAttributes.ProcessHistory;

            //transfer no geodetic attribute to selectdialogattribute set.
            shapeAttributes.QualityAttributes.Method = options.ShapeAttributes.QualityAttributes.Method;
            shapeAttributes.QualityAttributes.Accuracy = options.ShapeAttributes.QualityAttributes.Accuracy;
            shapeAttributes.QualityAttributes.AccuracyHeight = options.ShapeAttributes.QualityAttributes.AccuracyHeight;
            shapeAttributes.QualityAttributes.Visibility = options.ShapeAttributes.QualityAttributes.Visibility;
            shapeAttributes.QualityAttributes.MethodHeight = options.ShapeAttributes.QualityAttributes.MethodHeight;
            shapeAttributes.QualityAttributes.Tolerance = options.ShapeAttributes.QualityAttributes.Tolerance;
            shapeAttributes.Municipality = options.ShapeAttributes.Municipality;
        }

        public virtual void PostCreateLocalIdentifier(string filename, QuadriFeatureSet features, ImExFormatAdapterOptionsBase options)
        {
            if (features == null || features.Count == 0)
            {
                return;
            }
            // The feature-name strategy wins: when both switches return true, the attribute
            // strategy never runs.
            if (CreateLocalIdFromFeatureName())
            {
                CreateLocalIdentifierFromFeatureName(filename, features, options);
                return;
            }
            if (CreateLocalIdFromAttribute())
            {
                CreateLocalIdentifierFromAttribute(filename, features);
            }
        }

        protected virtual bool CreateLocalIdFromAttribute()
        {
            return false;
        }

        protected virtual bool CreateLocalIdFromFeatureName()
        {
            return false;
        }

        protected virtual void CreateLocalIdentifierFromAttribute(string filename, QuadriFeatureSet features)
        {
            if (features == null || features.Count == 0)
            {
                return;
            }
            List<QuadriFeatureItem> featurelist = ImportFileTaskAndFeatureToolkit.FeatureSetToList(features);
            foreach (QuadriFeatureItem feature in featurelist)
            {
                // Example: file "C:\data\road 1.sos" and attribute "X 7" give "road1_X7". With the
                // default GetLocalIdentifierFromAttribute the result is "road1_" because the
                // reference is empty.
                string externalRef = StripForIllegalLocalIdentifierChars(GetLocalIdentifierFromAttribute(feature));
                string fileNameWithoutExtension = Path.GetFileNameWithoutExtension(filename);
                string strippedFilename = StripForIllegalLocalIdentifierChars(fileNameWithoutExtension);
                string localIdentifier = $"{strippedFilename}_{externalRef}";
                CreateLocalIdentifierAsNameValue(feature, localIdentifier);
            }

        }

        protected virtual void CreateLocalIdentifierFromFeatureName(string filename, QuadriFeatureSet features, ImExFormatAdapterOptionsBase options)
        {
            if (features == null || features.Count == 0)
            {
                return;
            }
            List<QuadriFeatureItem> featurelist = ImportFileTaskAndFeatureToolkit.FeatureSetToList(features);

            // Counts features skipped because their Name and FeatureType pair is shared with
            // another feature.
            int noIdCounter = 0;
            // group by NAME and featuretype.
            var groupsExceedingOne = featurelist
            .GroupBy(f => new
            {
                f.Name,
                f.FeatureType
            })
            .Where(g => g.Count() > 1);
            var duplicates = groupsExceedingOne
            .Select(group => group.Key)
            .ToList();

            foreach (QuadriFeatureItem feature in featurelist)
            {
                // Every member of a shared pair is skipped, not only the extra ones. Three
                // features named "A" with the same type all get no identifier and add 3 to the
                // counter.
                if (duplicates.Contains(new
                {
                    feature.Name,
                    feature.FeatureType
                }))
                {
                    noIdCounter++;
                    continue;
                }
                // pick up external id from name - ex. D5160_1010010.20321...
                string externalRef = StripForIllegalLocalIdentifierChars(feature.Name);
                string fileNameWithoutExtension = Path.GetFileNameWithoutExtension(filename);
                string strippedFilename = StripForIllegalLocalIdentifierChars(fileNameWithoutExtension);
                string localIdentifier;
                // The check is case-sensitive. File "D5160.sos" with name "D5160_101" keeps
                // "D5160_101", while name "101" becomes "D5160_101".
                if (!externalRef.Contains(strippedFilename))
                {
                    localIdentifier = $"{strippedFilename}_{externalRef}";
                }
                else
                {
                    localIdentifier = externalRef;
                }
                CreateLocalIdentifierAsNameValue(feature, localIdentifier);
            }

            if (noIdCounter > 0)
            {
                var list = duplicates?.Any() == false ? null : duplicates;
                if (list == null || !list.Any())
                {
                    return;
                }

                // The warning lists at most ten duplicate pairs. Each pair prints through the
                // anonymous type's ToString, as "{ Name = A, FeatureType = ... }".
                int count = list.Count < 10 ? list.Count : 10;
                var smallList = list.GetRange(0, count);
                string duplicateNames = string.Join(", ", smallList);
                // The first format argument is the number of skipped features and the second is
                // the joined pair list.
                ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType).WarnFormat(Resources.NoLocalIdCreatedForExternalIdentifier, noIdCounter, duplicateNames);

            }

        }

        /// <summary>
        /// The base does nothing, so identifiers built above are discarded unless a format
        /// overrides this.
        /// </summary>
        protected virtual void CreateLocalIdentifierAsNameValue(QuadriFeatureItem feature, string localIdentifier)
        {
            // for format-implementation
        }

        /// <summary>
        /// An empty result still yields an identifier ending in "_" from
        /// CreateLocalIdentifierFromAttribute.
        /// </summary>
        protected virtual string GetLocalIdentifierFromAttribute(QuadriFeatureItem feature)
        {
            string externalRef = string.Empty;
            return externalRef;
        }

        /// <summary>
        /// Strips a string of not allowed characters (those not allowed in Uri as described in https://datatracker.ietf.org/doc/html/rfc3986#section-2.2)
        /// Allowed characters are 0-9, a-z, A-Z, - _ .
        /// </summary>
        /// <param name="inputString"></param>
        /// <returns></returns>
        protected static string StripForIllegalLocalIdentifierChars(string inputString)
        {
            // Anything outside ASCII letters, digits and the listed punctuation is removed,
            // including spaces and non-ASCII letters: "Bøler 2" becomes "Bler2".
            Regex rgx = new Regex("[^a-zA-Z0-9-_.]");
            return rgx.Replace(inputString, "");
        }

        /// <summary>
        /// Sub task - i.e. SC device, or oil or gas and so on
        /// </summary>
        public virtual bool HasSubTask => false;

        public string BaseTaskFolderName { get; set; }

        #endregion Methods
    }
}
