using System;
using System.Collections.Generic;
using System.Globalization;

namespace Cyvovo.Novapoint.Core.LinearReferences
{
    /// <summary>
    /// A linear reference system of a project: positions along the roads told by the road references, the features
    /// of one feature type of its catalogue.
    /// </summary>
    public class LinearReferenceSystem
    {
        internal LinearReferenceSystem(QuadriProject project, QuadriFeatureTypeItem referenceType)
        {
            Project = project;
            ReferenceType = referenceType;
        }

        /// <summary>
        /// The project the system tells positions in.
        /// </summary>
        public QuadriProject Project { get; private set; }

        /// <summary>
        /// The feature type of the road references.
        /// </summary>
        public QuadriFeatureTypeItem ReferenceType { get; private set; }

        /// <summary>
        /// What identifies a line of the system: the enumerated and integer attribute types of the references, in
        /// the order of the catalogue.
        /// </summary>
        public LineIdentifierDefinition LineIdentifierDefinition
        {
            get
            {
                if (m_lineIdentifierDefinition == null)
                {
                    List<LineIdentifierAttributeDefinition> definitions = new List<LineIdentifierAttributeDefinition>();
                    QuadriAttributeTypeSet types = ReferenceType.AttributeTypes;
                    for (int i = 0; i < types.Count; i++)
                    {
                        QuadriAttributeType type = types[i];
                        if (type.ValueType == QuadriAttributeValueType.Enum || type.ValueType == QuadriAttributeValueType.Int)
                            definitions.Add(new LineIdentifierAttributeDefinition(ReferenceType.FeatureTypeId, type.Id, type.Name));
                    }
                    m_lineIdentifierDefinition = new LineIdentifierDefinition(definitions);
                }
                return m_lineIdentifierDefinition;
            }
        }

        /// <summary>
        /// A query for lines by their identifier, with no value set yet.
        /// </summary>
        public LineIdentifierQuery CreateLineIdentifierQuery()
        {
            return new LineIdentifierQuery();
        }

        /// <summary>
        /// The identifier of every line of the system, each once, as text.
        /// </summary>
        public List<string> FindAllUniqueLineIdentifiers()
        {
            List<string> identifiers = new List<string>();
            foreach (QuadriFeatureItem reference in GetReferences())
            {
                string identifier = FormatLineIdentifier(reference);
                if (!identifiers.Contains(identifier))
                    identifiers.Add(identifier);
            }
            return identifiers;
        }

        /// <summary>
        /// The linear references of the stretches (or points) of reference links: for each, the references that run
        /// over it, with the metres from the start of their line where the stretch begins and ends.
        /// </summary>
        public List<LinearReferenceSequence> FindLinearReferences(List<LinkExtent> linkExtents)
        {
            List<LinearReferenceSequence> sequences = new List<LinearReferenceSequence>();
            List<QuadriFeatureItem> references = GetReferences();
            foreach (LinkExtent extent in linkExtents)
            {
                double extentFrom = Math.Min(extent.Start, extent.End);
                double extentTo = Math.Max(extent.Start, extent.End);
                foreach (QuadriFeatureItem reference in references)
                {
                    double offset = 0;
                    foreach (QuadriLineExtentAttribute line in GetLines(reference))
                    {
                        double linkLength = line.RefLink.Length;
                        double from = Math.Max(extentFrom, Math.Min(line.Start, line.End));
                        double to = Math.Min(extentTo, Math.Max(line.Start, line.End));
                        if (line.RefLink.NetElementId == extent.Id && from <= to)
                        {
                            double fromOffset = offset + Math.Abs(from - line.Start) * linkLength;
                            double toOffset = offset + Math.Abs(to - line.Start) * linkLength;
                            LinearReferenceSequence sequence = new LinearReferenceSequence(reference, Math.Min(fromOffset, toOffset), Math.Max(fromOffset, toOffset));
                            sequence.LinkExtents.Add(new LinkExtent(extent.Id, from, to));
                            sequences.Add(sequence);
                        }
                        offset += Math.Abs(line.End - line.Start) * linkLength;
                    }
                }
            }
            return sequences;
        }

        /// <summary>
        /// The place on the network of the stretch (or point) the query tells, on each line its identifier query
        /// picks: the stretches of reference links between the query's metres from the start of the line. A line
        /// shorter than the query's start gives an empty sequence.
        /// </summary>
        public List<LinearReferenceSequence> FindLinearReferences(LinearReferenceQuery query)
        {
            List<LinearReferenceSequence> sequences = new List<LinearReferenceSequence>();
            double fromOffset = Math.Min(query.FromOffset, query.ToOffset);
            double toOffset = Math.Max(query.FromOffset, query.ToOffset);
            foreach (QuadriFeatureItem reference in GetReferences())
            {
                if (query.LineIdentifierQuery != null && !query.LineIdentifierQuery.Matches(reference))
                    continue;
                LinearReferenceSequence sequence = new LinearReferenceSequence(reference, query.FromOffset, query.ToOffset);
                double offset = 0;
                foreach (QuadriLineExtentAttribute line in GetLines(reference))
                {
                    double linkLength = line.RefLink.Length;
                    double lineLength = Math.Abs(line.End - line.Start) * linkLength;
                    double from = Math.Max(fromOffset, offset);
                    double to = Math.Min(toOffset, offset + lineLength);
                    if (from <= to && linkLength > 0 && !(sequence.IsPointReference && !sequence.IsEmpty))
                    {
                        double sign = line.End >= line.Start ? 1 : -1;
                        sequence.LinkExtents.Add(new LinkExtent(line.RefLink.NetElementId,
                            line.Start + sign * (from - offset) / linkLength, line.Start + sign * (to - offset) / linkLength));
                    }
                    offset += lineLength;
                }
                sequences.Add(sequence);
            }
            return sequences;
        }

        /// <summary>
        /// The text of each sequence: the identifier of its line and the metres it runs between ("m100-250", or
        /// "m100" for a point), in the order asked for.
        /// </summary>
        public List<string> Format(List<LinearReferenceSequence> sequences, FormatDetailLevel detailLevel, FormatOrder order)
        {
            List<LinearReferenceSequence> ordered = new List<LinearReferenceSequence>(sequences);
            ordered.Sort((a, b) => a.FromOffset.CompareTo(b.FromOffset));
            List<string> texts = new List<string>(ordered.Count);
            foreach (LinearReferenceSequence sequence in ordered)
            {
                string metres = sequence.IsPointReference
                    ? string.Format(CultureInfo.InvariantCulture, "m{0:0}", sequence.FromOffset)
                    : string.Format(CultureInfo.InvariantCulture, "m{0:0}-{1:0}", sequence.FromOffset, sequence.ToOffset);
                string identifier = FormatLineIdentifier(sequence.Reference);
                texts.Add(identifier.Length == 0 ? metres : identifier + " " + metres);
            }
            return texts;
        }

        /// <summary>
        /// The values of the reference's line identifier attributes, separated by blanks.
        /// </summary>
        private string FormatLineIdentifier(QuadriFeatureItem reference)
        {
            List<string> values = new List<string>();
            foreach (LineIdentifierAttributeDefinition definition in LineIdentifierDefinition.AttributeDefinitions)
            {
                QuadriBaseAttribute attribute;
                if (reference.Attributes.TryGetAttribute(definition.AttributeTypeId, out attribute) && attribute.GetValue() != null)
                    values.Add(Convert.ToString(attribute.GetValue(), CultureInfo.InvariantCulture));
            }
            return string.Join(" ", values);
        }

        /// <summary>
        /// The road references of the project.
        /// </summary>
        private List<QuadriFeatureItem> GetReferences()
        {
            QuadriFeatureSet set = Project.GetFeaturesByType(ReferenceType.FeatureTypeId, true);
            List<QuadriFeatureItem> references = new List<QuadriFeatureItem>(set.Count);
            for (int i = 0; i < set.Count; i++)
                references.Add(set.GetItemFromIndex(i));
            return references;
        }

        /// <summary>
        /// The stretches of reference links a reference runs along, in the order of its locations (its line from
        /// start to end).
        /// </summary>
        private static List<QuadriLineExtentAttribute> GetLines(QuadriFeatureItem reference)
        {
            List<QuadriLineExtentAttribute> lines = new List<QuadriLineExtentAttribute>();
            foreach (QuadriBaseLocationalAttribute loc in reference.LocationalAttributes.GetThisAndSubLocationalAttributes())
            {
                QuadriLineExtentAttribute line = loc as QuadriLineExtentAttribute;
                if (line != null && line.RefLink != null)
                    lines.Add(line);
            }
            return lines;
        }

        private LineIdentifierDefinition m_lineIdentifierDefinition;
    }
}
