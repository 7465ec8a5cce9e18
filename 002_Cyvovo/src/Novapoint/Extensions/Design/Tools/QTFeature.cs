/*
 * Holds one grid row of quantity data: a sum flag, a feature item and its parent, an instance
 * count, a summation-type string, an operand string and a modifier number. The modifier is stored
 * twice, once as a double and once as text, and the setter of each form rewrites the other so that
 * both stay in step. FeatureId and FeatureName are read straight from the feature item instead of
 * being stored.
 */
using Cyvovo.Beldalio.Extensions.Design.Tools;
namespace Cyvovo.Novapoint.Extensions.Design.Tools
{
    public class QTFeature
    {
        private bool m_DoSum;
        private FeatureTypeItem m_Feature;
        private FeatureTypeItem m_Parent;
        private int m_NoOfInstances;
        private string m_SummationType;
        private string m_ModifyerOperand;
        private string m_ModifyerTextValue;
        private double m_ModifyerDoubleValue;

        public QTFeature(bool doSum, FeatureTypeItem feature, FeatureTypeItem parent, int noOfInstances, string summationType, string modifyerOperand, double modifyerDoubleValue)
        {
            m_DoSum = doSum;
            m_Feature = feature;
            m_Parent = parent;
            m_NoOfInstances = noOfInstances;
            m_SummationType = summationType;
            m_ModifyerOperand = modifyerOperand;
            m_ModifyerDoubleValue = modifyerDoubleValue;
            // A zero modifier gets blank text rather than "0", so a row without a modifier shows
            // an empty value cell. Any other number is formatted with the current culture; for
            // example, 2.5 gives "2.5".
            if (m_ModifyerDoubleValue == 0)
                m_ModifyerTextValue = "";
            else
                m_ModifyerTextValue =m_ModifyerDoubleValue.ToString();
        }

        public int FeatureId { get { return m_Feature.ID; } }

        public string FeatureName { get { return m_Feature.Name; } }

        public bool DoSum
        {
            get { return m_DoSum; }
            set { m_DoSum = value; }
        }

        public FeatureTypeItem Feature
        {
            get { return m_Feature; }
            set { m_Feature = value; }
        }

        public FeatureTypeItem Parent
        {
            get { return m_Parent; }
            set { m_Parent = value; }
        }

        public int NoOfInstances
        {
            get { return m_NoOfInstances; }
            set { m_NoOfInstances = value; }
        }

        public string SummationType
        {
            get { return m_SummationType; }
            set { m_SummationType = value; }
        }

        public string ModifyerOperand
        {
            get { return m_ModifyerOperand; }
            set { m_ModifyerOperand = value; }
        }

        public string ModifyerTextValue
        {
            get { return m_ModifyerTextValue; }
            set {
                    m_ModifyerTextValue = value;
                    // The result of TryParse is ignored. Text that does not parse, such as "abc",
                    // sets the double to 0 while the text keeps what was typed. Parsing uses the
                    // current culture.
                    double.TryParse(m_ModifyerTextValue, out m_ModifyerDoubleValue);
                }
        }

        public double ModifyerDoubleValue
        {
            get { return m_ModifyerDoubleValue; }
            set {
                m_ModifyerDoubleValue = value;
                // Setting the double always rewrites the text, so setting 0 here gives "0", unlike
                // the constructor, which leaves zero blank.
                m_ModifyerTextValue = m_ModifyerDoubleValue.ToString();
                }
        }


    }
}
