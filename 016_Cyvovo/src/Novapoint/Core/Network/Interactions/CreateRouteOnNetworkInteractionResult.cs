/*
 * Interaction result carrying a route as a net element query whose location shapes are the
 * reference link sections. Results can be merged with Append, and CreateSectionSet builds one from
 * a sequence of sections.
 */
using Cyvovo.Core.Interaction;

namespace Cyvovo.Novapoint.Core.Network.Interactions
{
    public partial class CreateRouteOnNetworkInteractionResult : Cyvovo.Core.Interaction.InteractionResult
    {
        public CreateRouteOnNetworkInteractionResult(QuadriNetElementQuery query)
        {
            RefLinkSections = query;
        }

        public int NumRefLinkSection
        {
            get
            {
                // Zero when no query is held; otherwise the number of its location shapes.
                return (null == RefLinkSections) ? 0 : RefLinkSections.LocationShapes.Count;
            }
        }

        public void Append(Cyvovo.Novapoint.Core.Network.Interactions.CreateRouteOnNetworkInteractionResult other)
        {
            // other must not be null; its query's shapes are added one by one rather than its
            // query being kept.
            Append(other.RefLinkSections);
        }

        /// <summary>
        /// Adds the location shapes of <paramref name="query"/> to this result's sections; with no
        /// sections yet, the query becomes them.
        /// </summary>
        public void Append(QuadriNetElementQuery query)
        {
            if (null == query)
                return;
            if (null == RefLinkSections)
            {
                // The given query object itself is kept, so later appends also add shapes to the
                // caller's query. Example: holding 2 shapes and appending a query with 3 leaves 5
                // here.
                RefLinkSections = query;
                return;
            }
            foreach (QuadriLocationShapeBase shape in query.LocationShapes)
                RefLinkSections.LocationShapes.Add(shape);
        }

        /// <summary>
        /// A route made of the reference link sections <paramref name="sections"/>, in their order.
        /// </summary>
        public static CreateRouteOnNetworkInteractionResult CreateSectionSet(System.Collections.Generic.IEnumerable<QuadriLocationRefLinkSection> sections)
        {
            QuadriNetElementQuery query = new QuadriNetElementQuery();
            // SelectAllLocations is switched off and the sections are added in enumeration order;
            // an empty sequence gives a result with NumRefLinkSection 0.
            query.SelectAllLocations = false;
            foreach (QuadriLocationRefLinkSection section in sections)
                query.LocationShapes.Add(section);
            return new CreateRouteOnNetworkInteractionResult(query);
        }

        public QuadriNetElementQuery RefLinkSections { get; set; }

        public class Section
        {
            #region Data
            public int RefLinkId = 0;
            public double Start = 0.0;
            public double End = 1.0;
            public bool IsExclude = false;
            #endregion
        }
    }
}
