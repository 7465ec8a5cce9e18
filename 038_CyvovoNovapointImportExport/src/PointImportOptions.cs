/*
 * Holds three point-import settings: whether to turn points into a point cloud, the minimum point
 * count for a cloud, and the maximum distance between nearest points. The defaults are false, 100
 * and 0.5, and Reset restores exactly these field initializer values.
 */
namespace Cyvovo.Novapoint.ImportExport
{
    public class PointImportOptions
    {
        protected bool m_convert2PointCloud = false;
        protected int m_minimumNumPointInCloud = 100;
        protected double m_maxDisBetween2NearestPoints = 0.5;

        public void Reset(){
            m_convert2PointCloud = false;
            m_minimumNumPointInCloud = 100;
            m_maxDisBetween2NearestPoints = 0.5;
        }

        /// <summary>
        /// Copies all three fields from o; a null o throws NullReferenceException.
        /// </summary>
        public void Assign(PointImportOptions o)
        {
            m_minimumNumPointInCloud = o.m_minimumNumPointInCloud;
            m_convert2PointCloud = o.m_convert2PointCloud;
            m_maxDisBetween2NearestPoints = o.m_maxDisBetween2NearestPoints;
        }

        /// <summary>
        /// The setters store values without any range checks, so for example a negative count or
        /// distance is kept as given.
        /// </summary>
        public bool Convert2PointCloud
        {
            get { return m_convert2PointCloud; }
            set { m_convert2PointCloud = value; }
        }

        public int MinimumNumPointInCloud
        {
            get { return m_minimumNumPointInCloud; }
            set { m_minimumNumPointInCloud = value; }
        }

        public double MaxDisBetween2NearestPoints
        {
            get { return m_maxDisBetween2NearestPoints; }
            set { m_maxDisBetween2NearestPoints = value; }
        }
    }
}
