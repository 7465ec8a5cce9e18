#nullable disable annotations

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// The rest of QuadriLineExtentAttribute: the stretch of a reference link (start and end positions, 0 to 1) and
    /// the direction it is given.
    /// </summary>
    public partial class QuadriLineExtentAttribute
    {
        /// <summary>
        /// The reference link the extent lies on, or null.
        /// </summary>
        public QuadriRefLink RefLink
        {
            get
            {
                return GetRefLink(NativeAttribute.NetElementId);
            }
            set
            {
                NativeAttribute.NetElementId = null == value ? 0 : value.NetElementId;
                MarkChanged();
            }
        }

        /// <summary>
        /// The lane of the extent, as text.
        /// </summary>
        public string Lane
        {
            get
            {
                return NativeAttribute.Lane;
            }
            set
            {
                NativeAttribute.Lane = value ?? string.Empty;
                MarkChanged();
            }
        }

        /// <summary>
        /// The lanes the extent lies in.
        /// </summary>
        public System.Collections.Generic.List<string> Lanes
        {
            get
            {
                return NativeAttribute.Lanes;
            }
            set
            {
                NativeAttribute.Lanes = value ?? new System.Collections.Generic.List<string>();
                MarkChanged();
            }
        }

        /// <summary>
        /// Where the extent starts along its reference link (0 to 1).
        /// </summary>
        public double Start
        {
            get
            {
                return NativeAttribute.Start;
            }
            set
            {
                NativeAttribute.Start = CheckPosition(value, "value");
                MarkChanged();
            }
        }

        /// <summary>
        /// Where the extent ends along its reference link (0 to 1).
        /// </summary>
        public double End
        {
            get
            {
                return NativeAttribute.End;
            }
            set
            {
                NativeAttribute.End = CheckPosition(value, "value");
                MarkChanged();
            }
        }

        /// <summary>
        /// The direction along the reference link the extent is given.
        /// </summary>
        public QuadriDirection Direction
        {
            get
            {
                return (QuadriDirection)NativeAttribute.Direction;
            }
            set
            {
                NativeAttribute.Direction = (int)value;
                MarkChanged();
            }
        }

        /// <summary>
        /// Where the extent starts, in metres along its reference link (0 without one).
        /// </summary>
        public double StartMeter
        {
            get
            {
                QuadriRefLink refLink = RefLink;
                return null == refLink ? 0.0 : Start * refLink.Length2D;
            }
        }

        /// <summary>
        /// Where the extent ends, in metres along its reference link (0 without one).
        /// </summary>
        public double EndMeter
        {
            get
            {
                QuadriRefLink refLink = RefLink;
                return null == refLink ? 0.0 : End * refLink.Length2D;
            }
        }

        /// <summary>
        /// The side of the reference link the extent lies on.
        /// </summary>
        public QuadriSidePosition SidePosition
        {
            get
            {
                return (QuadriSidePosition)NativeAttribute.SidePosition;
            }
            set
            {
                NativeAttribute.SidePosition = (int)value;
                MarkChanged();
            }
        }

        /// <summary>
        /// The extent as a section on its reference link.
        /// </summary>
        public override object GetValue()
        {
            nvdb.LocationalAttributeData native = NativeAttribute;
            return new QuadriSectionOnRefLink(native.NetElementId, native.Start, native.End, (QuadriDirection)native.Direction);
        }

        /// <summary>
        /// Places the extent on a section of a reference link (a <see cref="QuadriSectionOnRefLink"/>).
        /// </summary>
        public override void SetValue(object value)
        {
            QuadriSectionOnRefLink section = (QuadriSectionOnRefLink)value;
            nvdb.LocationalAttributeData native = NativeAttribute;
            native.NetElementId = section.NetElementId;
            native.Start = section.RelativeStartPosition;
            native.End = section.RelativeEndPosition;
            native.Direction = (int)section.Direction;
            MarkChanged();
        }

        public override bool Equals(QuadriBaseLocationalAttribute other)
        {
            QuadriLineExtentAttribute otherInstance = other as QuadriLineExtentAttribute;
            if (null == otherInstance)
            {
                return false;
            }
            nvdb.LocationalAttributeData native = NativeAttribute;
            nvdb.LocationalAttributeData otherNative = otherInstance.NativeAttribute;
            return native.NetElementId == otherNative.NetElementId && native.Start == otherNative.Start
                && native.End == otherNative.End && native.Direction == otherNative.Direction;
        }

        public override bool IsInLockSection()
        {
            nvdb.LocationalAttributeData native = NativeAttribute;
            return Project.IsInLockSection(native.NetElementId, native.Start, native.End);
        }
    }
}
