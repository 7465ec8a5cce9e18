// Stand-in for the native model engine's feature catalogue API (the type registry as objects, built and saved).

using System.Collections.Generic;

namespace Cyvovo.Beldalio.Core.IO.Quadri
{
    /// <summary>
    /// A feature type: its names, whether it is abstract, its super type, and its attribute types, each in its context.
    /// </summary>
    public class Nf_FeatureType : Nf_Object
    {

        private string m_ShortName = string.Empty;
        private bool m_Abstract;
        private Nf_FeatureType m_SuperType;

        public readonly List<Nf_AttributeType> AttributeTypes = new List<Nf_AttributeType>();
        public readonly List<Nf_Context> Contexts = new List<Nf_Context>();

        public string getShortName() { return m_ShortName; }

        public void setShortName(string shortName) { m_ShortName = shortName ?? string.Empty; }

        public bool isAbstract() { return m_Abstract; }

        public void setAbstract(bool isAbstract) { m_Abstract = isAbstract; }

        public Nf_FeatureType getSuperType() { return m_SuperType; }

        public void setSuperType(Nf_FeatureType superType) { m_SuperType = superType; }

        public void addAttributeType(Nf_AttributeType attributeType, Nf_Context context)
        {
            AttributeTypes.Add(attributeType);
            Contexts.Add(context);
        }
    }
}
