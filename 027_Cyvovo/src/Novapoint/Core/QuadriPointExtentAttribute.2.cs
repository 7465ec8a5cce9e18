#nullable disable annotations

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// The rest of QuadriPointExtentAttribute: the position on a reference link (0 to 1).
    /// </summary>
    public partial class QuadriPointExtentAttribute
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
        /// Where the extent lies along its reference link (0 to 1).
        /// </summary>
        public double Location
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
        /// Where the extent lies, in metres along its reference link (0 without one).
        /// </summary>
        public double LocationMeter
        {
            get
            {
                QuadriRefLink refLink = RefLink;
                return null == refLink ? 0.0 : Location * refLink.Length2D;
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
        /// The extent as a position on its reference link.
        /// </summary>
        public override object GetValue()
        {
            nvdb.LocationalAttributeData native = NativeAttribute;
            return new QuadriPositionOnRefLink(native.NetElementId, native.Start);
        }

        /// <summary>
        /// Places the extent at a position on a reference link (a <see cref="QuadriPositionOnRefLink"/>).
        /// </summary>
        public override void SetValue(object value)
        {
            QuadriPositionOnRefLink position = (QuadriPositionOnRefLink)value;
            nvdb.LocationalAttributeData native = NativeAttribute;
            native.NetElementId = position.NetElementId;
            native.Start = CheckPosition(position.RelativePosition, "value");
            MarkChanged();
        }

        public override bool Equals(QuadriBaseLocationalAttribute other)
        {
            QuadriPointExtentAttribute otherInstance = other as QuadriPointExtentAttribute;
            if (null == otherInstance)
            {
                return false;
            }
            return NativeAttribute.NetElementId == otherInstance.NativeAttribute.NetElementId && NativeAttribute.Start == otherInstance.NativeAttribute.Start;
        }

        public override bool IsInLockSection()
        {
            nvdb.LocationalAttributeData native = NativeAttribute;
            return Project.IsInLockSection(native.NetElementId, native.Start, native.Start);
        }
    }
}
