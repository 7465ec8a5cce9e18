using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Xml;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// The drawing attributes of a rule are edited in the property grid and saved with the rule:
    /// a colour set in the grid is written and read back, a colour never set is not written.
    /// </summary>
    public class RenderDrawingAttributesTests
    {
        public sealed class RuleAttributes : DrawingAttrsBase
        {
            public override void Assign(DrawingAttributes source) { AssignCommon(source); }
            public override void Reset() { ResetCommon(); }
            public override void WriteToXML(XmlWriter xmlWriter) { WriteToXMLCommon(xmlWriter); }
            public override void ReadFromXML(XmlNode xmlNode) { ReadFromXMLCommon(xmlNode); }
        }

        private static string Saved(DrawingAttributes attributes)
        {
            var text = new StringWriter();
            using (XmlWriter writer = XmlWriter.Create(text, new XmlWriterSettings { OmitXmlDeclaration = true }))
            {
                writer.WriteStartElement("RenderHandler");
                attributes.WriteToXML(writer);
                writer.WriteEndElement();
            }
            return text.ToString();
        }

        [Fact]
        public void AColourEditedInThePropertyGridIsSavedWithTheRule()
        {
            var attributes = new RuleAttributes();
            Assert.DoesNotContain("<Color", Saved(attributes));

            using (var grid = new VisualHint.SmartPropertyGrid.PropertyGrid())
            {
                grid.SelectedObject = attributes;
                object shown = ((System.Windows.Forms.PropertyGrid)grid).SelectedObject;
                TypeDescriptor.GetProperties(shown)["Color"].SetValue(shown, Color.FromArgb(255, 200, 30, 40));
            }

            var document = new XmlDocument();
            document.LoadXml(Saved(attributes));
            var read = new RuleAttributes();
            read.ReadFromXML(document.DocumentElement);
            Assert.Equal(Color.FromArgb(255, 200, 30, 40).ToArgb(), read.Color.ToArgb());
        }
    }
}
