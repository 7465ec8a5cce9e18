using System;

namespace Cyvovo.Novapoint.Core.LinearReferences
{
    /// <summary>
    /// Makes the linear reference systems of projects.
    /// </summary>
    public static class LinearReferenceSystemManager
    {
        /// <summary>
        /// The linear reference system of the project whose road references are the features of the feature type
        /// named <paramref name="referenceTypeName"/>; an ArgumentException when its catalogue has no such type.
        /// </summary>
        public static LinearReferenceSystem MakeLinearReferenceSystem(QuadriProject project, string referenceTypeName)
        {
            if (null == project)
            {
                throw new ArgumentNullException("project");
            }
            QuadriFeatureTypeSet featureTypes = project.GetCompleteFeatureTypeSet();
            for (int i = 0; i < featureTypes.Count; i++)
            {
                QuadriFeatureTypeItem featureType = featureTypes.GetItem(i);
                if (featureType.Name == referenceTypeName)
                {
                    return new LinearReferenceSystem(project, featureType);
                }
            }
            throw new ArgumentException(string.Format("The feature catalogue has no feature type '{0}'", referenceTypeName), "referenceTypeName");
        }
    }
}
