/*
 * Builds a reference link type from an inline XML element through the configuration section
 * handler and checks that its values reach the NewLinkTool it exposes. A padded number is
 * accepted, while unparsable or missing numbers fall back to fixed values.
 */
using System;
using System.Xml;
using Cyvovo.Core.Configuration;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.Network;
using Cyvovo.Novapoint.Core.Network.Tools;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// Road network editing: the configured ref link types set up the tools that draw new links.
    /// </summary>
    public class NetworkEditingTests
    {
        /// <summary>
        /// Wraps the XML in a document and passes its root element to the handler, returning
        /// whatever Read produces so each caller casts it.
        /// </summary>
        private static object ReadRefLinkType(string xml)
        {
            XmlDocument document = new XmlDocument();
            document.LoadXml(xml);
            // The handler is given a fresh ResourceAssemblyMap before anything is read.
            RefLinkTypeTemplateSectionHandler handler = new RefLinkTypeTemplateSectionHandler { ResourceAssemblyMap = new ResourceAssemblyMap() };
            return handler.Read(document.DocumentElement);
        }

        [Fact]
        public void AConfiguredRefLinkTypeSetsUpItsDrawingToolAndMissingOrBadNumbersTakeTheDefaults()
        {
            RefLinkTypeInfo info = (RefLinkTypeInfo)ReadRefLinkType(
                "<RefLinkType ClassID=\"Cyvovo.Novapoint.Core.Network.Tools.NewLinkTool, Cyvovo.Novapoint\">" +
                "<Name>Ramp</Name><RefLinkPartType>DetailedPart</RefLinkPartType><TopologyLevel> 2 </TopologyLevel>" +
                "<GeometryObjectType>7x</GeometryObjectType><CategoryTypeId>12</CategoryTypeId><Lane>1</Lane></RefLinkType>");

            Assert.Equal("Ramp", info.Name);
            Assert.Equal(2, info.TopologyLevel);
            // The text "7x" does not parse, so 7001 is used.
            Assert.Equal(7001, info.GeometryObjectType);
            // With no DetailedLevelTypeId element present, the value is 0.
            Assert.Equal(0, info.DetailedLevelTypeId);
            Assert.Equal(12, info.CategoryTypeId);

            // The tool that draws links of the type carries the same settings.
            NewLinkTool tool = info.Tool;
            Assert.Equal("Ramp", tool.ToolID);
            Assert.Equal(QuadriRefLinkPartType.DetailedPart, tool.RefLinkPartType);
            Assert.Equal(2, tool.TopologyLevel);
            Assert.Equal(7001, tool.GeometryObjectType);
            // The tool holds the category as a double, so 12 becomes 12.0.
            Assert.Equal(12.0, tool.CategoryTypeId);
            // Lane passes through as the text "1", not as a number.
            Assert.Equal("1", tool.Lane);

            // Only RefLinkType elements are read.
            Assert.Throws<ArgumentException>(() => ReadRefLinkType("<RefLinkTypes />"));
        }
    }
}
