using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Cyvovo.Novapoint.Core.LinearReferences;

namespace Cyvovo.Novapoint.Core.UI.SegmentEditor
{
    /// <summary>
    /// Asks for a route by the road references: the line identifier values and the metres along the line, as
    /// "&lt;values&gt; m&lt;from&gt;-&lt;to&gt;" (e.g. "6 1 m0-2500"); on OK it tells where the route starts and ends on the
    /// network, or the stretches of reference links it covers.
    /// </summary>
    public class SLRSInformationForm : Form
    {
        private static readonly Regex Metres = new Regex(@"^m(\d+(?:[.,]\d+)?)(?:-(\d+(?:[.,]\d+)?))?$", RegexOptions.IgnoreCase);
        private readonly TextBox m_routeDef = new TextBox();

        public SLRSInformationForm()
        {
            Text = "Route by road reference";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ClientSize = new System.Drawing.Size(360, 70);
            m_routeDef.Dock = DockStyle.Top;
            FlowLayoutPanel buttons = new FlowLayoutPanel();
            buttons.Dock = DockStyle.Bottom;
            buttons.FlowDirection = FlowDirection.RightToLeft;
            buttons.AutoSize = true;
            Button cancel = new Button();
            cancel.Text = "Cancel";
            cancel.DialogResult = DialogResult.Cancel;
            Button ok = new Button();
            ok.Text = "OK";
            ok.Click += OnOk;
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            AcceptButton = ok;
            CancelButton = cancel;
            Controls.Add(m_routeDef);
            Controls.Add(buttons);
            FromPosition = new LinkPosition();
            ToPosition = new LinkPosition();
        }

        /// <summary>
        /// The reference system the route is told in.
        /// </summary>
        public LinearReferenceSystem LRS { get; set; }

        /// <summary>
        /// The route as typed.
        /// </summary>
        public string RouteDef
        {
            get { return m_routeDef.Text.Trim(); }
            set { m_routeDef.Text = value; }
        }

        /// <summary>
        /// Where the route starts.
        /// </summary>
        public LinkPosition FromPosition { get; private set; }

        /// <summary>
        /// Where the route ends.
        /// </summary>
        public LinkPosition ToPosition { get; private set; }

        /// <summary>
        /// The stretches of reference links the route covers when it lies on one line, else null (the route is
        /// searched between FromPosition and ToPosition).
        /// </summary>
        public List<QuadriLocationRefLinkSection> Extents { get; private set; }

        private void OnOk(object sender, EventArgs e)
        {
            string errMsg;
            LinearReferenceQuery fromQuery;
            LinearReferenceQuery toQuery;
            if (!ParseQuery(LRS, RouteDef, out errMsg, out fromQuery, out toQuery))
            {
                MessageBox.Show(this, errMsg == null ? Properties.Resources.RouteDefEmpty : string.Format(Properties.Resources.UnableToParse, errMsg));
                return;
            }
            LinkPosition from = FromPosition;
            LinkPosition to = ToPosition;
            List<QuadriLocationRefLinkSection> extents;
            if (!FindPosition(LRS, fromQuery, ref from, toQuery, ref to, out extents))
            {
                MessageBox.Show(this, string.Format(Properties.Resources.UnableToParse, RouteDef));
                return;
            }
            FromPosition = from;
            ToPosition = to;
            Extents = extents;
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Reads a route "&lt;values&gt; m&lt;from&gt;[-&lt;to&gt;]": the values of the line identifier attributes in order
        /// (an enumerated value by its id or its text), then the metres. False with <paramref name="errMsg"/> null
        /// for an empty route, with the fault otherwise.
        /// </summary>
        public static bool ParseQuery(LinearReferenceSystem lrs, string routeDef, out string errMsg, out LinearReferenceQuery fromQuery, out LinearReferenceQuery toQuery)
        {
            errMsg = null;
            fromQuery = null;
            toQuery = null;
            string[] tokens = (routeDef ?? string.Empty).Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            if (tokens.Length == 0)
                return false;
            Match metres = Metres.Match(tokens[tokens.Length - 1]);
            if (!metres.Success)
            {
                errMsg = tokens[tokens.Length - 1];
                return false;
            }
            List<LineIdentifierAttributeDefinition> definitions = lrs.LineIdentifierDefinition.AttributeDefinitions;
            if (tokens.Length - 1 > definitions.Count)
            {
                errMsg = tokens[definitions.Count];
                return false;
            }
            LineIdentifierQuery lineQuery = lrs.CreateLineIdentifierQuery();
            for (int i = 0; i < tokens.Length - 1; i++)
            {
                LineIdentifierValue value = ParseValue(lrs, definitions[i], tokens[i]);
                if (value == null)
                {
                    errMsg = tokens[i];
                    return false;
                }
                lineQuery.SetValue(definitions[i], value);
            }
            double from = ParseMetres(metres.Groups[1].Value);
            double to = metres.Groups[2].Success ? ParseMetres(metres.Groups[2].Value) : from;
            fromQuery = new LinearReferenceQuery { LineIdentifierQuery = lineQuery, FromOffset = from, ToOffset = from };
            toQuery = new LinearReferenceQuery { LineIdentifierQuery = lineQuery, FromOffset = to, ToOffset = to };
            return true;
        }

        /// <summary>
        /// Finds where the route of the two queries starts and ends on the network. When both lie on one line, the
        /// stretches of reference links between them come in <paramref name="extents"/>; else it is null. False when
        /// either end lies on no line.
        /// </summary>
        public static bool FindPosition(LinearReferenceSystem lrs, LinearReferenceQuery fromQuery, ref LinkPosition from, LinearReferenceQuery toQuery, ref LinkPosition to, out List<QuadriLocationRefLinkSection> extents)
        {
            extents = null;
            LinearReferenceSequence start = FirstPoint(lrs.FindLinearReferences(fromQuery));
            LinearReferenceSequence end = FirstPoint(lrs.FindLinearReferences(toQuery));
            if (start == null || end == null)
                return false;
            from.Id = start.LinkExtents[0].Id;
            from.Position = start.LinkExtents[0].Start;
            to.Id = end.LinkExtents[0].Id;
            to.Position = end.LinkExtents[0].Start;
            if (start.Reference.FeatureId == end.Reference.FeatureId && fromQuery.FromOffset != toQuery.FromOffset)
            {
                LinearReferenceQuery stretch = new LinearReferenceQuery { LineIdentifierQuery = fromQuery.LineIdentifierQuery, FromOffset = fromQuery.FromOffset, ToOffset = toQuery.FromOffset };
                foreach (LinearReferenceSequence sequence in lrs.FindLinearReferences(stretch))
                {
                    if (sequence.Reference.FeatureId != start.Reference.FeatureId || sequence.IsEmpty)
                        continue;
                    extents = new List<QuadriLocationRefLinkSection>();
                    foreach (LinkExtent extent in sequence.LinkExtents)
                    {
                        extents.Add(new QuadriLocationRefLinkSection
                        {
                            NetElementId = extent.Id,
                            StartPosition = Math.Min(extent.Start, extent.End),
                            EndPosition = Math.Max(extent.Start, extent.End),
                            Direction = extent.End >= extent.Start ? QuadriDirection.Positive : QuadriDirection.Backward
                        });
                    }
                    break;
                }
            }
            return true;
        }

        private static LinearReferenceSequence FirstPoint(List<LinearReferenceSequence> sequences)
        {
            foreach (LinearReferenceSequence sequence in sequences)
            {
                if (!sequence.IsEmpty && sequence.IsPointReference)
                    return sequence;
            }
            return null;
        }

        private static LineIdentifierValue ParseValue(LinearReferenceSystem lrs, LineIdentifierAttributeDefinition definition, string token)
        {
            QuadriAttributeType type = lrs.ReferenceType.AttributeTypes.Find(definition.AttributeTypeId);
            int number;
            bool isNumber = int.TryParse(token, NumberStyles.Integer, CultureInfo.InvariantCulture, out number);
            if (type != null && type.IsEnumAttribute)
            {
                foreach (QuadriEnumValue legal in type.LegalValues)
                {
                    if ((isNumber && legal.Id == number) || string.Equals(legal.ToString(), token, StringComparison.OrdinalIgnoreCase)
                        || string.Equals(Convert.ToString(legal.GetShortValue(), CultureInfo.InvariantCulture), token, StringComparison.OrdinalIgnoreCase))
                        return new EnumIdValue(legal.Id);
                }
                return null;
            }
            return isNumber ? new IntegerValue(number) : null;
        }

        private static double ParseMetres(string text)
        {
            return double.Parse(text.Replace(',', '.'), CultureInfo.InvariantCulture);
        }
    }
}
