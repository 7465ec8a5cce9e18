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
