using System;
using System.Collections.Generic;
using Cyvovo.Core.Templates;

namespace Cyvovo.Novapoint.Core.NetworkTools
{
    /// <summary>
    /// Extended from DataApplier to handle Template Applies.
    /// </summary>
    internal class AFPTemplateApplier : DataApplier
    {
        #region DataApplier Methods
        /// <summary>
        /// Applies the settings of the data object extracted from the .qst file to the extracted receiver object from the .qst file.
        /// Passes the Applied Automatic featureProducer data to the Parent's receiver
        /// </summary>
        /// <param name="data">Data to be applied</param>
        /// <param name="receiver">Receiver of the applied data</param>
        public override void Apply(object data, object receiver)
        {
            AFPTemplateData inData = data as AFPTemplateData;
            AFPTemplateData outData = receiver as AFPTemplateData;

            // Only the data argument is checked; a receiver that is not an AFPTemplateData makes
            // outData null and the Assign call below throws NullReferenceException instead of this
            // ArgumentException.
            if (inData == null)
            {
                throw new ArgumentException("Not a valid AFPTemplateFileInfo object", "data");
            }

            //Assign input data to income parameter
            outData.Assign(inData);
        }
        #endregion
    }

    /// <summary>
    /// Template data class of the Automatic Features produced by User
    /// </summary>
    public class AFPTemplateData : Template
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public AFPTemplateData()
            : base()
        {
            // The dictionary is created here so that Read and Assign can add to it without a null
            // check. The setter is public, though, and can still replace it with null.
            FeatureAttributes = new Dictionary<int, AutomaticFeatureProducer.AttributeValue>();
        }

        public AFPTemplateData(int featureTypeId)
            : this()
        {
            FeatureTypeId = featureTypeId;

            // Set the Wizard page according to the Feature Id
            if (featureTypeId == 532) // 532 = Road reference Id
            {
                // Only the road reference feature type gets the extra wizard page. All other ids
                // leave the page list as the base constructor built it.
                this.WizardPageClassIDs.Add(typeof(AFPTemplateRoadRefWizard).AssemblyQualifiedName);
            }
        }

        /// <summary>
        /// Assigns the contents of <paramref name="other"/> to this instance.
        /// </summary>
        /// <param name="other">The variable to copy</param>
        public void Assign(AFPTemplateData other)
        {
            // Assign
            FeatureTypeId = other.FeatureTypeId;
            FeatureAttributes.Clear();
            foreach (var entry in other.FeatureAttributes)
            {
                // Add cannot hit a duplicate key here because the source keys come from another
                // dictionary and this one was just cleared. The attribute values are shared with
                // the source, not cloned.
                FeatureAttributes.Add(entry.Key, entry.Value);
            }
            // Only the feature type, the attributes and the counter start are copied. Wizard pages
            // and data containers are handled by the Template overload, so a full copy needs both
            // calls.
            RoadNumberCounterStart = other.RoadNumberCounterStart;
        }

        /// <summary>
        /// Assigns the contents of <paramref name="other"/> to this instance.
        /// </summary>
        /// <param name="other">All various data</param>
        public void Assign(Template other)
        {
            // Assign
            WizardPageClassIDs.Clear();
            // Both collections are cleared before refilling, so the result mirrors the source
            // instead of merging with it.
            WizardPageClassIDs.AddRange(other.WizardPageClassIDs);
            DataContainers.Clear();
            foreach (var container in other.DataContainers)
            {
                DataContainers.Add(container);
            }
        }

        #region Properties

        // Properties of the AFP selected feature to produce
        public int FeatureTypeId { get; set; }
        public Dictionary<int, AutomaticFeatureProducer.AttributeValue> FeatureAttributes { get; set; }
        public int RoadNumberCounterStart { get; set; }
        #endregion
    }
}
