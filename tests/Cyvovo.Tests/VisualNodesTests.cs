using Cyvovo.Beldalio.Core.UI.Templates.Builders;
using Cyvovo.Core.Templates;
using Cyvovo.Core.UI.VisualNodes;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// Visual nodes: the factory builds each object's node with the builder registered for it, and finds the shown
    /// nodes of an object again.
    /// </summary>
    public class VisualNodesTests
    {
        [Fact]
        public void FactoryBuildsTheNodeOfTheRegisteredBuilderAndFindsItByItsObject()
        {
            var factory = new NodeFactory();
            factory.Builders.Add(new TemplateCategoryBuilder());
            factory.Builders.Add(new TemplateBuilder());
            var template = new Template("Road");

            NodeBase node = factory.Build(template);

            Assert.Equal("Road", node.Text);
            Assert.Same(template, node.Tag);
            Assert.Same(node, Assert.Single(factory.FindNodes(template)));
            Assert.Null(factory.Build("not a template"));

            factory.TearDown(node);
            Assert.Null(factory.FindNodes(template));
        }
    }
}
