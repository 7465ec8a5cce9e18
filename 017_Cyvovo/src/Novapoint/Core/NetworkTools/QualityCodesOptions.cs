/*
 * Holds a quality method code and a quality accuracy value, which Reset sets back to defaults and
 * Assign copies from another instance.
 */
namespace Cyvovo.Novapoint.Core.NetworkTools
{
    public class QualityCodesOptions
    {
        private int m_QualityMethod;
        private double m_QualityAccuracy;

        public QualityCodesOptions()
        {
            // Uses Reset so that new instances and reset ones start from the same defaults.
            Reset();
        }

        public void Reset()
        {
            m_QualityMethod = 45;
            m_QualityAccuracy = 200;
        }

        public void Assign(QualityCodesOptions other)
        {
            // Passing a null other throws NullReferenceException before any field changes.
            m_QualityMethod = other.m_QualityMethod;
            m_QualityAccuracy = other.m_QualityAccuracy;
        }


        public int QualityMethod
        {
            get { return m_QualityMethod; }
            set { m_QualityMethod = value; }
        }

        public double QualityAccuracy
        {
            get { return m_QualityAccuracy; }
            set { m_QualityAccuracy = value; }
        }
    }
}
