/*
 * Describes a numbering run as a named bundle: a visitor that writes values, a condition for
 * visiting features, a ref-link matcher and navigation options. The static constructor builds two
 * ready-made tools, Delstrekning and Sekvens. They share one matcher instance and one visit
 * condition instance, but differ in the attribute they write, their start and step, their writer
 * and their branch priority.
 */
using Cyvovo.Beldalio.Core;
using Cyvovo.Novapoint.Core.UI.SegmentEditor.Networks.TopoNumbering;

namespace Cyvovo.Beldalio.Core.UI.SegmentEditor.Networks.TopoNumbering
{
    public class NumberingTool
    {
        public static NumberingTool Delstrekning = null;
        public static NumberingTool Sekvens = null;
        static NumberingTool()
        {
            // Matcher for feature type 915 with three attribute type ids; this one instance is
            // given to both tools.
            SingleFeatureRefLinkMatcher m = new SingleFeatureRefLinkMatcher()
            {
                FeatureTypeId = 915
            };
            m.AddAttrTypeId(11277);
            m.AddAttrTypeId(11276);
            m.AddAttrTypeId(11278);

            SingleAttrVisitIf visitCond = new SingleAttrVisitIf()
            {
                AttrTypeId = 11281
            };
            // Writes through DirectWriter(false), using a visitor that gives each net element one
            // value and writes a fixed value at depth 0.
            Delstrekning = new NumberingTool()
            {
                Name = Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.NumberingDelstrekning,
                Visitor = new IncrementVisitorWithFixValueInBranch()
                {
                    AttributeTypeId = 11284,
                    Start = 10,
                    Step = 10,
                    Writer = new DirectWriter(false)
                },
                VisitCondition = visitCond,
                Matcher = m,
                Options = new OneFeatureTypeNavigateOptions(916)
                {
                    Priority = NavigatePriority.MainBranch
                },                
            };            

            // Numbers 1000, 2000, 3000 and so on, and the CachedWriter fits these values around
            // values the features already hold. NextValue advances Start in place on this static
            // visitor, so a later run continues from where the last one stopped unless Start is
            // set again.
            Sekvens = new NumberingTool()
            {
                Name = Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.NumberingSekvens,
                Visitor = new IncrementVisitor()
                {
                    AttributeTypeId = 11282,
                    Start = 1000,                
                    Step = 1000,
                    Writer = new CachedWriter(false /*override existing*/)
                },
                VisitCondition = visitCond,
                Matcher = m,
                Options = new OneFeatureTypeNavigateOptions(916)
                {
                    Priority = NavigatePriority.SubBranch
                },                
            };            
        }
        public string Name;
        public Visitor Visitor;
        public VisitIf VisitCondition;
        public RefLinkMatcher Matcher;
        public NavigateOptions Options;

        /// <summary>
        /// Returns Name, so the tool can be shown directly in lists.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
    }
}
