using System.Collections.Generic;
using log4net;
using Cyvovo.Core.Math;
using Cyvovo.Core.Exceptions;
using System.Xml.Serialization;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// Describes a section of one net element by relative positions; this type has no geometry.
    /// </summary>
    public class QuadriLocationRefLinkSection : QuadriLocationShapeBase
    {
        /// <summary>
        /// The sections of the network <paramref name="feature"/> stands on: one for each of its line extents, or, for
        /// a feature located by none, the whole of each reference link made from it.
        /// </summary>
        public static List<QuadriLocationRefLinkSection> CreateMultipleFromFeature(QuadriFeatureItem feature)
        {
            List<QuadriLocationRefLinkSection> sections = new List<QuadriLocationRefLinkSection>();
            nvdb.ProjectData project = feature.Project.NativeData;
            foreach (nvdb.LocationalAttributeData extent in project.Features[feature.FeatureId].LocationalAttributes)
            {
                nvdb.NetElementData netElement;
                if (nvdb.ExtentType.Line == extent.ExtentType && project.NetElements.TryGetValue(extent.NetElementId, out netElement))
                {
                    QuadriLocationRefLinkSection section = new QuadriLocationRefLinkSection();
                    section.NetElementId = extent.NetElementId;
                    section.StartPosition = extent.Start;
                    section.EndPosition = extent.End;
                    section.NetElementLength = QuadriNetElementSet.Create(feature.Model, feature.Project, new[] { netElement }).GetItem(0).Length2D;
                    sections.Add(section);
                }
            }
            if (0 == sections.Count)
            {
                QuadriNetElementSet netElements = feature.GetConnectedNetElements();
                for (int i = 0; i < netElements.Count; i++)
                {
                    QuadriNetElementItem netElement = netElements.GetItem(i);
                    if (netElement is QuadriRefLink)
                    {
                        QuadriLocationRefLinkSection section = new QuadriLocationRefLinkSection();
                        section.NetElementId = netElement.NetElementId;
                        section.NetElementLength = netElement.Length2D;
                        sections.Add(section);
                    }
                }
            }
            return sections;
        }

        /// <summary>
        /// Create new location ref link
        /// </summary>
        public QuadriLocationRefLinkSection()
        {
            m_NetElementId = 0;
            // With StartPosition 0 and EndPosition 1, a new section spans the whole element.
            m_StartPosition = 0.0f;
            m_EndPosition = 1.0;
            m_NetElementLength = 0.0;
            m_Direction = QuadriDirection.DIRECTION_NULL_T;
            m_Lane = null;
            m_SidePosition = QuadriSidePosition.SIDEPOS_NULL_T;
        }

        /// <summary>
        /// Access to the shape type
        /// </summary>
        public override LocationShapeType ShapeType { get { return LocationShapeType.NetElement; } }

        /// <summary>
        /// Returns null. Ref-link location do not have a shape (yet).
        /// </summary>
        public override Polygon2D Shape { get { return null; } }

        /// <summary>
        /// Returns null. Ref-link location do not have a shape (yet).
        /// </summary>
        public override LineString2D LineStringShape { get { return null; } }

        /// <summary>
        /// The refenrence ID of the ref link
        /// </summary>
        public int NetElementId
        {
            get
            {
                return m_NetElementId;
            }
            set
            {
                // Setters raise NotifyChange only on an actual change, so assigning the same value
                // stays quiet.
                if (value != m_NetElementId)
                {
                    m_NetElementId = value;
                    NotifyChange();
                }
            }
        }

        /// <summary>
        /// Start position of the section, 0.0 to 1.0
        /// </summary>
        public double StartPosition
        {
            get
            {
                return m_StartPosition;
            }
            set
            {
                if (value != m_StartPosition)
                {
                    m_StartPosition= value;
                    NotifyChange();
                }
            }
        }

        /// <summary>
        /// End position of the section, 0.0 to 1.0
        /// </summary>
        public double EndPosition
        {
            get
            {
                return m_EndPosition;
            }
            set
            {
                if (value != m_EndPosition)
                {
                    m_EndPosition = value;
                    NotifyChange();
                }
            }
        }

        /// <summary>
        /// Net element length
        /// </summary>
        public double NetElementLength
        {
            get
            {
                return m_NetElementLength;
            }
            set
            {
                if (value != m_NetElementLength)
                {
                    m_NetElementLength = value;
                    NotifyChange();
                }
            }
        }

        /// <summary>
        /// Direction of the betweem start and end
        /// </summary>
        public QuadriDirection Direction
        {
            get
            {
                return m_Direction;
            }
            set
            {
                if (value != m_Direction)
                {
                    m_Direction = value;
                    NotifyChange();
                }
            }
        }

        /// <summary>
        /// Lane attribute value (xml format)
        /// </summary>
        public string Lane
        {
            get
            {
                return m_Lane;
            }
            set
            {
                if (value != m_Lane)
                {
                    m_Lane = value;
                    NotifyChange();
                }
            }
        }

        /// <summary>
        /// SidePosition / SidePos
        /// </summary>
        public QuadriSidePosition SidePosition
        {
            get
            {
                return m_SidePosition;
            }
            set
            {
                if (value != m_SidePosition)
                {
                    m_SidePosition = value;
                    NotifyChange();
                }
            }
        }

        /// <summary>
        /// The IsEqual-function compares the values that are copied from the "other" np-object (not Quadri's IdEqual function)
        /// </summary>
        /// <param name="other"></param>
        /// <returns>True if values are equal</returns>
        public bool IsEqualRefLinkSection(QuadriLocationRefLinkSection other)
        {
            if (null == other)
            {
                // `this` is never null inside an instance method, so this branch always returns
                // false.
                if (null == this) return true;
                return false;
            }
            if (null == this) return false;
            // NetElementLength is not compared, so sections that differ only in length are equal.
            // The doubles use exact equality, so 0.1+0.2 differs from 0.3.
            if (other.NetElementId == m_NetElementId &&
                other.StartPosition == m_StartPosition &&
                other.EndPosition == m_EndPosition &&
                other.Direction == m_Direction &&
                other.Lane == m_Lane &&
                other.Exclude == Exclude &&
                other.SidePosition == SidePosition)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Equivalent to the IdEqual-function of the np-object to compare location shape classes
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public override bool IsEqualLocationShape(QuadriLocationShapeBase other)
        {
            if (null == this)
            {
                if (null == other) return true;
                return false;
            }
            // A shape of a different type becomes null through `as` and compares unequal.
            return IsEqualRefLinkSection(other as QuadriLocationRefLinkSection);
        }

        /// <summary>
        /// Create new object of this type with same values (Not reference) as this instance
        /// </summary>
        /// <returns>New object that can be used to compare equality</returns>
        public override QuadriLocationShapeBase Clone()
        {
            // Exclude is not copied, yet IsEqualRefLinkSection compares it, so a clone can compare
            // unequal to its source.
            QuadriLocationRefLinkSection result = new QuadriLocationRefLinkSection();
            result.NetElementId = NetElementId;
            result.StartPosition = StartPosition;
            result.EndPosition = EndPosition;
            result.NetElementLength = NetElementLength;
            result.Direction = Direction;
            result.Lane = Lane;
            result.SidePosition = SidePosition;

            return result;
        }

        /// <summary>
        /// Convenience method to debug output the content.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return string.Format("QuadriLocationRefLinkSection ID {0} ({1} - {2})", m_NetElementId , m_StartPosition, m_EndPosition);
        }

        static ILog m_Log = LogManager.GetLogger(typeof(QuadriLocationRefLinkSection));

        #region private:
        private int m_NetElementId;
        private double m_StartPosition;
        private double m_EndPosition;
        private double m_NetElementLength;
        private QuadriDirection m_Direction;
        private string m_Lane;
        private QuadriSidePosition m_SidePosition;
        #endregion private:
    }
}
