#nullable disable annotations

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// The rest of QuadriTurnExtentAttribute: the node turned through and the sections entered from and exited to.
    /// </summary>
    public partial class QuadriTurnExtentAttribute
    {
        /// <summary>
        /// The node the turn goes through, or null.
        /// </summary>
        public QuadriNetNode Node
        {
            get
            {
                nvdb.NetElementData netElement;
                int nodeId = NativeAttribute.NetElementId;
                if (0 == nodeId || !Project.NativeData.NetElements.TryGetValue(nodeId, out netElement) || !netElement.IsNode)
                {
                    return null;
                }
                return new QuadriNetNode(Model, Project, nodeId);
            }
            set
            {
                NativeAttribute.NetElementId = null == value ? 0 : value.NetElementId;
                MarkChanged();
            }
        }

        /// <summary>
        /// The net elements of the turn in its order: the reference link it comes from, the node, the reference link
        /// it goes to (those the project holds).
        /// </summary>
        public QuadriNetElementSet NetElements
        {
            get
            {
                nvdb.LocationalAttributeData native = NativeAttribute;
                System.Collections.Generic.List<nvdb.NetElementData> netElements = new System.Collections.Generic.List<nvdb.NetElementData>();
                foreach (int id in new int[] { native.EntryNetElementId, native.NetElementId, native.ExitNetElementId })
                {
                    nvdb.NetElementData netElement;
                    if (0 != id && Project.NativeData.NetElements.TryGetValue(id, out netElement))
                    {
                        netElements.Add(netElement);
                    }
                }
                return QuadriNetElementSet.Create(Model, Project, netElements);
            }
        }

        /// <summary>
        /// Where on the reference link it comes from the turn lies (relative position).
        /// </summary>
        public double GetEntryLocation()
        {
            return NativeAttribute.EntryStart;
        }

        /// <summary>
        /// Where on the reference link it goes to the turn lies (relative position).
        /// </summary>
        public double GetExitLocation()
        {
            return NativeAttribute.ExitStart;
        }

        /// <summary>
        /// Puts the turn's entry at <paramref name="location"/> on <paramref name="refLink"/>.
        /// </summary>
        public void SetEntryLocation(QuadriRefLink refLink, double location)
        {
            nvdb.LocationalAttributeData native = NativeAttribute;
            native.EntryNetElementId = null == refLink ? 0 : refLink.NetElementId;
            native.EntryStart = CheckPosition(location, "location");
            native.EntryEnd = native.EntryStart;
            MarkChanged();
        }

        /// <summary>
        /// Puts the turn's exit at <paramref name="location"/> on <paramref name="refLink"/>.
        /// </summary>
        public void SetExitLocation(QuadriRefLink refLink, double location)
        {
            nvdb.LocationalAttributeData native = NativeAttribute;
            native.ExitNetElementId = null == refLink ? 0 : refLink.NetElementId;
            native.ExitStart = CheckPosition(location, "location");
            native.ExitEnd = native.ExitStart;
            MarkChanged();
        }

        /// <summary>
        /// The section of a reference link the turn comes from.
        /// </summary>
        public QuadriLocationRefLinkSection GetEntryRefLinkSection()
        {
            nvdb.LocationalAttributeData native = NativeAttribute;
            return CreateSection(native.EntryNetElementId, native.EntryStart, native.EntryEnd);
        }

        /// <summary>
        /// The section of a reference link the turn goes to.
        /// </summary>
        public QuadriLocationRefLinkSection GetExitRefLinkSection()
        {
            nvdb.LocationalAttributeData native = NativeAttribute;
            return CreateSection(native.ExitNetElementId, native.ExitStart, native.ExitEnd);
        }

        /// <summary>
        /// The turn as its entry and exit sections.
        /// </summary>
        public override object GetValue()
        {
            return new QuadriLocationRefLinkSection[] { GetEntryRefLinkSection(), GetExitRefLinkSection() };
        }

        /// <summary>
        /// Gives the turn its entry and exit sections (two <see cref="QuadriLocationRefLinkSection"/>s).
        /// </summary>
        public override void SetValue(object value)
        {
            QuadriLocationRefLinkSection[] sections = (QuadriLocationRefLinkSection[])value;
            nvdb.LocationalAttributeData native = NativeAttribute;
            native.EntryNetElementId = sections[0].NetElementId;
            native.EntryStart = CheckPosition(sections[0].StartPosition, "value");
            native.EntryEnd = CheckPosition(sections[0].EndPosition, "value");
            native.ExitNetElementId = sections[1].NetElementId;
            native.ExitStart = CheckPosition(sections[1].StartPosition, "value");
            native.ExitEnd = CheckPosition(sections[1].EndPosition, "value");
            MarkChanged();
        }

        public override bool Equals(QuadriBaseLocationalAttribute other)
        {
            QuadriTurnExtentAttribute otherInstance = other as QuadriTurnExtentAttribute;
            if (null == otherInstance)
            {
                return false;
            }
            nvdb.LocationalAttributeData native = NativeAttribute;
            nvdb.LocationalAttributeData otherNative = otherInstance.NativeAttribute;
            return native.NetElementId == otherNative.NetElementId
                && native.EntryNetElementId == otherNative.EntryNetElementId && native.EntryStart == otherNative.EntryStart && native.EntryEnd == otherNative.EntryEnd
                && native.ExitNetElementId == otherNative.ExitNetElementId && native.ExitStart == otherNative.ExitStart && native.ExitEnd == otherNative.ExitEnd;
        }

        /// <summary>
        /// True when <paramref name="value"/> lies between <paramref name="location1"/> and
        /// <paramref name="location2"/> (in either order), ends included.
        /// </summary>
        private static bool IsBetweenOrEqual(double value, double location1, double location2)
        {
            return value >= System.Math.Min(location1, location2) && value <= System.Math.Max(location1, location2);
        }

        private QuadriLocationRefLinkSection CreateSection(int netElementId, double start, double end)
        {
            QuadriLocationRefLinkSection section = new QuadriLocationRefLinkSection();
            section.NetElementId = netElementId;
            section.StartPosition = start;
            section.EndPosition = end;
            QuadriRefLink refLink = GetRefLink(netElementId);
            if (null != refLink)
            {
                section.NetElementLength = refLink.Length2D;
            }
            return section;
        }
    }
}
