using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Cyvovo.Core.Model;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// A model set (the binder) holds the models opened together and reports each model added or
    /// taken out, so the data manager can follow the current set; an unloaded model stays in the
    /// set as a proxy of its element in the binder file.
    /// </summary>
    public class ModelSetTests
    {
        private static UnloadedModelProxy SavedModel(string name, Guid id)
        {
            var document = new XmlDocument();
            document.LoadXml(string.Format("<QuadriModel modelid=\"{0}\" name=\"{1}\" filename=\"{1}.QuadriModel\"/>", id.ToString("B"), name));
            return new UnloadedModelProxy(document.DocumentElement, "", "/tmp");
        }

        [Fact]
        public void AModelAddedToTheSetIsReportedAndFound()
        {
            var set = new ModelSet();
            var added = new List<IModel>();
            var activated = new List<IModel>();
            set.ModelAdded += (sender, e) => added.Add(e.Model);
            set.ActiveModelChanged += (sender, e) => activated.Add(e.Model);
            UnloadedModelProxy model = SavedModel("Road", Guid.NewGuid());

            set.Models.Add(model);
            set.ActiveModel = model;

            Assert.Equal(new IModel[] { model }, added);
            Assert.Equal(new IModel[] { model }, activated);
            Assert.Same(model, set.FindModelsByType(typeof(ObjectModel)).Single());
            Assert.Empty(set.FindModelsByType(typeof(string)));
        }

        [Fact]
        public void UnloadingAModelPutsAProxyWithItsIdAndNameInItsPlace()
        {
            var set = new ModelSet();
            Guid id = Guid.NewGuid();
            UnloadedModelProxy model = SavedModel("Road", id);
            set.Models.Add(model);
            set.ActiveModel = model;
            var removed = new List<IModel>();
            var added = new List<IModel>();
            set.ModelRemoved += (sender, e) => removed.Add(e.Model);
            set.ModelAdded += (sender, e) => added.Add(e.Model);

            var proxy = new UnloadedModelProxy(model, "", "/tmp");
            set.Models[set.Models.IndexOf(model)] = proxy;

            Assert.Equal(new IModel[] { model }, removed);
            Assert.Equal(new IModel[] { proxy }, added);
            Assert.Null(set.ActiveModel);
            Assert.Equal(id, proxy.ModelId);
            Assert.Equal("Road", proxy.Name);
            Assert.Equal("QuadriModel", proxy.ModelElement.Name);
        }

        [Fact]
        public void ADestroyedModelLeavesTheSetAndIsReported()
        {
            var set = new ModelSet();
            UnloadedModelProxy road = SavedModel("Road", Guid.NewGuid());
            UnloadedModelProxy terrain = SavedModel("Terrain", Guid.NewGuid());
            set.Models.Add(road);
            set.Models.Add(terrain);
            set.ActiveModel = terrain;
            var removed = new List<IModel>();
            set.ModelRemoved += (sender, e) => removed.Add(e.Model);

            set.Destroy(terrain);
            set.Models.Clear();

            Assert.Equal(new IModel[] { terrain, road }, removed);
            Assert.Null(set.ActiveModel);
            Assert.Empty(set.Models);
        }
    }
}
