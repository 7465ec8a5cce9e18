using System.Collections.Generic;

namespace Cyvovo.Novapoint.Core.Tools
{
    /// <summary>
    /// The medium of the features a design task makes (where an object lies relative to the ground: in the
    /// air, on or under the ground, under water, ...): the values the model's type registry gives its medium
    /// shape attribute, and that attribute set on features. A medium is given by its value's id.
    /// </summary>
    public class MediumWrapper
    {
        /// <summary>
        /// The legal values of the medium shape attribute of <paramref name="model"/>'s type registry; empty
        /// when there is no model or its registry has no medium.
        /// </summary>
        public List<QuadriEnumValue> GetEnums(QuadriModel model)
        {
            QuadriAttributeType mediumType = GetMediumType(model?.Project);
            return null == mediumType ? new List<QuadriEnumValue>() : new List<QuadriEnumValue>(mediumType.LegalValues);
        }

        /// <summary>
        /// Gives every feature of <paramref name="features"/> the medium whose value id is <paramref name="medium"/>
        /// (features whose type registry has no medium are left as they are).
        /// </summary>
        public void SetMedium(QuadriFeatureSet features, int medium)
        {
            for (int i = 0; i < features.Count; i++)
            {
                QuadriFeatureItem feature = features.GetItem(i);
                QuadriAttributeType mediumType = GetMediumType(feature.Project);
                if (null == mediumType)
                    continue;
                QuadriBaseAttribute attribute;
                if (!feature.Attributes.TryGetAttribute(mediumType.Id, out attribute))
                    attribute = feature.Attributes.CreateNewAttribute(mediumType.Id);
                attribute.SetValue(medium);
            }
        }

        private static QuadriAttributeType GetMediumType(QuadriProjectBase project)
        {
            return project?.GetShapeAttributeTypes().Find(QuadriShapeAttributeType.Medium);
        }
    }
}
