/*
 * Turns a pair of relative positions on a network link into station text such as
 * "1,020.000m-1,100.000m". If the link resolves to an alignment, the alignment computes both
 * stations directly. Otherwise a shared query fetches the link's features of one configured type.
 * Each position is then measured from the start station stored on the first feature whose extent
 * covers it. A side that cannot be placed stays blank around the dash, and an empty string means
 * neither side was placed.
 */
using UtilFunc = Cyvovo.Beldalio.Core.UI.SegmentEditor.UtilFunc;
namespace Cyvovo.Novapoint.Core.UI.SegmentEditor
{
    using Cyvovo.Novapoint.Core.UI.SegmentEditor;
    using System.Text;

    internal class AlignmentLinearReferenceSystem
    {
        const int AlignmentFeatureTypeId = 1002001;
        const int StartStationAttrTypeId = 1002007;

        /// <summary>
        /// Built once by the static constructor and shared by every instance and call; it selects
        /// only the alignment feature type, not all types.
        /// </summary>
        static QuadriFeatureQuery m_fQuery = null;


        static AlignmentLinearReferenceSystem()
        {
            m_fQuery = new QuadriFeatureQuery();
            m_fQuery.SelectAll = false;
            SelectedFeatureTypeCollection sftypes = m_fQuery.SelectedFeatureTypes;
            sftypes.Add(AlignmentFeatureTypeId).SelectionMode = FeatureTypeSelectionMode.ModelOverride;
        }

        public string Format(QuadriRefLink refLink, double relStart, double relTo)
        {
            QuadriAlignment align = QuadriAlignment.Create(refLink);
            bool bStationStart_Found = false;
            bool bStationTo_Found = false;

            double posMeterStart = 0;
            double posMeterTo = 0;

            if (align != null)	// the refLink is being an alignment
            {
                posMeterStart = align.ComputeStation(relStart);
                posMeterTo = align.ComputeStation(relTo);
                bStationStart_Found = true;
                bStationTo_Found = true;
            }
            else
            {

                // With no matching feature on the link there is nothing to measure from, so the
                // result is an empty string.
                QuadriFeatureSet founds = refLink.GetFeatures(m_fQuery);
                if (founds == null || founds.Count == 0) return string.Empty;

                double linkLength = refLink.Length;
                for (int k = 0; k < founds.Count; k++)
                {
                    QuadriFeatureItem f = founds.GetItem(k);
                    double relFStart = 0;
                    double relFTo = 0;
                    if (UtilFunc.GetLineExtent(f, refLink, ref relFStart, ref relFTo))
                    {
                        // -1 marks that this feature's start station has not been read yet, so a
                        // feature covering both ends is looked up only once.
                        double SAtPOB = -1;

                        // Bounds are inclusive and a side already placed is never overwritten, so
                        // a position on the boundary of two features takes the earlier one in the
                        // set.
                        if (!bStationStart_Found && relStart >= relFStart && relStart <= relFTo)
                        {
                            bStationStart_Found = true;
                            SAtPOB = this.FindStartAtPOB(f);
                            // Example: relStart 0.25 inside a feature spanning 0.2 to 0.6 of a 400
                            // m link whose start station is 1000 gives 1000 + 0.05 * 400 = 1020.
                            posMeterStart = SAtPOB + (relStart - relFStart) * linkLength;
                        }

                        if (!bStationTo_Found && relTo >= relFStart && relTo <= relFTo)
                        {
                            bStationTo_Found = true;

                            if (SAtPOB < 0) SAtPOB = this.FindStartAtPOB(f);
                            posMeterTo = SAtPOB + (relTo - relFStart) * linkLength;
                        }

                        if (bStationStart_Found & bStationTo_Found) break;
                    }
                }
            }

            if (bStationStart_Found | bStationTo_Found)
            {
                StringBuilder sb = new StringBuilder();
                if (bStationStart_Found)
                {
                    sb.Append(posMeterStart.ToString("N3"));
                    sb.Append('m');
                }
                // The dash is always written, so an unplaced start yields text like "-1,100.000m"
                // and an unplaced end yields "1,020.000m-".
                sb.Append('-');
                if (bStationTo_Found)
                {
                    sb.Append(posMeterTo.ToString("N3"));
                    sb.Append('m');
                }
                return sb.ToString();
            }
            else
            {
                return string.Empty;
            }
        }
        /// <summary>
        /// Returns the double value of the start-station attribute, or 0 when the attribute is
        /// absent or holds another type.
        /// </summary>
        private double FindStartAtPOB(QuadriFeatureItem feature)
        {
            QuadriAttributeSet attrs = feature.Attributes;
            QuadriBaseAttribute attr;
            if (attrs.TryGetAttribute(StartStationAttrTypeId, out attr))
            {
                QuadriDoubleAttribute sattr = attr as QuadriDoubleAttribute;
                if (sattr != null) return sattr.Value;
            }

            return 0;
        }
    }
}
