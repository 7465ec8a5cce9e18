/*
 * Exercises the visual node machinery with template objects. The factory's builders create a node
 * for each template or category and remember it, so it can be found by its object and torn down.
 * The tree control uses the same factory plus a child builder. It builds a row's children only
 * when the row is expanded and mirrors children added or removed through the factory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyvovo.Beldalio.Core.UI.Templates.Builders;
using Cyvovo.Core.Templates;
using Cyvovo.Core.UI.VisualNodes;
using Divelements.SandGrid;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// Visual nodes: the factory builds each object's node with the builder registered for it, and finds the shown
    /// nodes of an object again; a tree shows a node's children once it is expanded and follows the children added
    /// and removed.
    /// </summary>
    public class VisualNodesTests
    {
        /// <summary>
        /// Gives a category's templates as its children. HasChildren lets a row show that it has
        /// children before any are built.
        /// </summary>
        private class CategoryTemplates : NodeChildBuilderBase
        {
            public override Type ParentType => typeof(TemplateCategory);

            public override bool HasChildren(object parent, NodeFactory factory)
            {
                return ((TemplateCategory)parent).Templates.Any();
            }

            public override ICollection<NodeBase> BuildAll(object parent, NodeFactory factory)
            {
                // Each template is built through the factory, so its node is tracked and can later
                // be found or torn down.
                return ((TemplateCategory)parent).Templates.Select(factory.Build).ToList();
            }
        }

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
            // An object with no registered builder gives null.
            Assert.Null(factory.Build("not a template"));

            factory.TearDown(node);
            // Once torn down, the object has no tracked nodes, and FindNodes gives null rather
            // than an empty set.
            Assert.Null(factory.FindNodes(template));
        }

        [Fact]
        public void TreeShowsChildrenOnExpandAndFollowsChildrenAddedAndRemoved()
        {
            var category = new TemplateCategory("Roads");
            var road = new Template("Road");
            category.TemplateItems.Add(road);
            using (var tree = new VisualNodesTreeControl())
            {
                tree.NodeFactory.Builders.Add(new TemplateCategoryBuilder());
                tree.NodeFactory.Builders.Add(new TemplateBuilder());
                tree.NodeFactory.ChildBuilders.Add(new CategoryTemplates());

                tree.AddRootObject(category);
                GridRow categoryRow = tree.Rows.Single();
                Assert.Equal("Roads", categoryRow.Cells[0].Text);
                Assert.True(categoryRow.HasRows);
                // Before expanding, the row reports children but holds none.
                Assert.Empty(categoryRow.NestedRows);

                categoryRow.Expanded = true;
                Assert.Equal(new[] { "Road" }, categoryRow.NestedRows.Select(row => row.Cells[0].Text));

                // Adding through the factory appends a row to the already expanded category.
                tree.NodeFactory.BuildAndAddChild(category, new Template("Rail"));
                Assert.Equal(new[] { "Road", "Rail" }, categoryRow.NestedRows.Select(row => row.Cells[0].Text));

                tree.NodeFactory.TearDownAndRemoveChild(category, road);
                Assert.Equal(new[] { "Rail" }, categoryRow.NestedRows.Select(row => row.Cells[0].Text));
                // Removing through the factory also tears down the removed template's node.
                Assert.Null(tree.NodeFactory.FindNodes(road));
            }
        }
    }
}
