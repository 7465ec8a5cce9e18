/*
 * Extends the segmentation so that setting a reference link also adds the link's reference link
 * parts as ranges, splitting the seeded segment at part boundaries and attaching each part. Parts
 * with an end date are skipped, and so are parts whose length along the link is tiny. The outer
 * class logs the tiny parts to the user log, while the nested variant skips them silently.
 */
using System;
using System.Collections.Generic;
using Cyvovo.Novapoint.Core.UI.SegmentEditor.Error;
using Cyvovo.Core.Log;
using Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties;
using System.Windows.Forms;

namespace Cyvovo.Novapoint.Core.UI.SegmentEditor
{
    public class SegmentationWithLinkAlgorithm : SegmentationAlgorithm
    {
        /// <summary>
        /// Passing a link here runs the overriding SetRefLink, and through it AddRefLinkPart, from
        /// the base constructor.
        /// </summary>
        public SegmentationWithLinkAlgorithm(QuadriRefLink refLink = null) : base(refLink)
        {
        }

        public override void SetRefLink(QuadriRefLink refLink, QuadriLocationRefLinkSection includeSection = null)
        {
            base.SetRefLink(refLink, includeSection);
            AddRefLinkPart();
        }
        /// <summary>
        /// Parts are added in the order the part set returns them, and Add fits each one into the
        /// sorted segment list.
        /// </summary>
        protected virtual void AddRefLinkPart()
        {
            IUserLog log = SegmentEditorControl.UserLog;
            QuadriRefLinkPartSet set = m_refLink.GetRefLinkParts();
            int count = set.Count;
            double lenRef = m_refLink.Length;

            Dictionary<double, SegmentInfor> keyDict = new Dictionary<double, SegmentInfor>();

            // A non-positive link length is replaced by 1, so the length test then compares
            // relative positions alone.
            if (0 >= lenRef)
                lenRef = 1;

            for (int i = 0; i < count; i++)
            {
                QuadriRefLinkPart part = set.GetItem(i);
                if (part.EndDate.HasValue)
                    continue;
                double curFrom = part.StartPort.Location;
                double curTo = part.EndPort.Location;
                // Rejects parts that are 0.001 or shorter along the link; for example,
                // 0.2..0.2000015 on a link of length 500 gives 0.00075.
                if (System.Math.Abs(curTo - curFrom) * lenRef <= 0.001)
                {
                    IUserLogItem err = new UserLogItem(int.MaxValue, String.Format(Resources.ZeroLengthRefLinkPart, part, m_refLink))
                    {
                        Item = part
                    };
                    log.Error(err);
                    continue;
                }
                if (keyDict.ContainsKey(curFrom))
                {
                    IUserLogItem err = new UserLogItem(int.MaxValue, String.Format(Resources.OverlapRefLinkPart, part, m_refLink))
                    {
                        Item = part
                    };
                    log.Error(err);
                    continue;
                }
                // Parts outside the include section are dropped here. Add clips the range again,
                // which leaves an already clipped range unchanged.
                if (!validateRange(ref curFrom, ref curTo))
                    continue;
                Add(curFrom, curTo, null, part);
            }
        }

        /// <summary>
        /// Loads parts the same way as the outer class but writes nothing to the user log for the
        /// parts it skips; its constructor requires a reference link.
        /// </summary>
        public class SegmentationWithNewLinkAlgorithm : SegmentationWithLinkAlgorithm
        {
            public SegmentationWithNewLinkAlgorithm(QuadriRefLink refLink) : base(refLink)
            {
            }

            protected override void AddRefLinkPart()
            {
                QuadriRefLinkPartSet set = m_refLink.GetRefLinkParts();
                int count = set.Count;
                double lenRef = m_refLink.Length;

                Dictionary<double, SegmentInfor> keyDict = new Dictionary<double, SegmentInfor>();

                if (0 >= lenRef)
                    lenRef = 1;

                for (int i = 0; i < count; i++)
                {
                    QuadriRefLinkPart part = set.GetItem(i);                    
                    if (part.EndDate.HasValue)
                        continue;
                    double curFrom = part.StartPort.Location;
                    double curTo = part.EndPort.Location;
                    if (System.Math.Abs(curTo - curFrom) * lenRef <= 0.001)
                    {
                        continue;
                    }
                    if (keyDict.ContainsKey(curFrom))
                    {
                        continue;
                    }
                    if (!validateRange(ref curFrom, ref curTo))
                        continue;
                    Add(curFrom, curTo, null, part);
                }
            }
        }      
    }

    /// <summary>
    /// Holds a net element id, start and end positions and a reference link part as public fields.
    /// </summary>
    public struct NetElementSegment
    {
        public int netElementID;
        public double start;
        public double end;
        public QuadriRefLinkPart refLinkPart;
        public NetElementSegment(int _netEId, double _start, double _end, QuadriRefLinkPart _refLinkPart)
        {
            this.netElementID = _netEId;
            this.start = _start;
            this.end = _end;
            this.refLinkPart = _refLinkPart;
        }
    }
}
