#nullable disable annotations

using log4net;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// An alignment: a reference link together with the feature (its reference feature, the alignment's line) it was
    /// made from.
    /// </summary>
    public class QuadriAlignment : QuadriBase
    {
        /// <summary>
        /// The alignment of <paramref name="refLink"/>, or null when the link was made from no feature.
        /// </summary>
        public static QuadriAlignment Create(QuadriRefLink refLink)
        {
            if (null == refLink || !refLink.IsAlive)
            {
                return null;
            }
            int featureId = refLink.ReferenceFeatureId;
            if (0 == featureId)
            {
                return null;
            }
            return new QuadriAlignment(refLink, featureId);
        }

        /// <summary>
        /// The reference link of the alignment.
        /// </summary>
        public QuadriRefLink RefLink
        {
            get
            {
                EnsureNotDisposed();
                return m_RefLink;
            }
        }

        /// <summary>
        /// The feature the alignment's reference link was made from (it may have been deleted since).
        /// </summary>
        public QuadriFeatureItem ReferenceFeature
        {
            get
            {
                EnsureNotDisposed();
                if (null == m_ReferenceFeature)
                {
                    m_ReferenceFeature = new QuadriFeatureItem(Model, Project, m_ReferenceFeatureId, !Project.NativeData.Features.ContainsKey(m_ReferenceFeatureId));
                }
                return m_ReferenceFeature;
            }
        }

        private QuadriAlignment(QuadriRefLink refLink, int referenceFeatureId)
            : base(refLink.Model, refLink.Project)
        {
            m_RefLink = refLink;
            m_ReferenceFeatureId = referenceFeatureId;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && null != m_ReferenceFeature)
            {
                m_ReferenceFeature.Dispose();
                m_ReferenceFeature = null;
            }
            base.Dispose(disposing);
        }

        private static ILog m_Log = LogManager.GetLogger(typeof(QuadriAlignment));
        private readonly QuadriRefLink m_RefLink;
        private readonly int m_ReferenceFeatureId;
        private QuadriFeatureItem m_ReferenceFeature;
    }
}
