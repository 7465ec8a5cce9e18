/*
 * Exercises how ModelSet reports models being added, removed and made active, and how a
 * DataManager follows its current set. SavedModel builds an UnloadedModelProxy from a one-element
 * XML string, which gives a model with a chosen id and name. EmptyModel is a minimal ObjectModel
 * whose members return empty or null values. The tests add, replace, destroy and clear models and
 * record every event in lists. They then compare those lists with the expected order and check the
 * active model and the lookups by id or type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Cyvovo.Core.IO;
using Cyvovo.Core.Math;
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
            // The "B" format writes the GUID in braces, and the name fills both the name and
            // filename attributes.
            document.LoadXml(string.Format("<QuadriModel modelid=\"{0}\" name=\"{1}\" filename=\"{1}.QuadriModel\"/>", id.ToString("B"), name));
            // The proxy keeps this element; the third test reads its name back through
            // ModelElement.
            return new UnloadedModelProxy(document.DocumentElement, "", "/tmp");
        }

        /// <summary>A loaded model without objects.</summary>
        private sealed class EmptyModel : ObjectModel
        {
            /// <summary>
            /// A default box gives the model no extent.
            /// </summary>
            public override BoundingBox3D BoundingBox
            {
                get { return new BoundingBox3D(); }
            }

            public override string Name
            {
                get { return "Empty"; }
            }

            public override void Save()
            {
            }

            /// <summary>
            /// No test here runs a query, so null results are enough.
            /// </summary>
            public override IObjectSet RunQuery(IQuery query)
            {
                return null;
            }

            public override IObjectSet RunQueryInMemory(IQuery query)
            {
                return null;
            }

            public override List<IQuery> CreateDefaultQueries(bool selectAll)
            {
                return new List<IQuery>();
            }

            public override void WriteMetaToXml(XmlWriter xmlWriter, string basePath)
            {
            }
        }

        [Fact]
        public void TheDataManagerHoldsTheLoadedModelsOfTheCurrentSet()
        {
            var dataManager = new DataManager();
            var set = new ModelSet();
            var loaded = new EmptyModel();
            set.Models.Add(loaded);
            var added = new List<IModel>();
            var removed = new List<IModel>();
            int activeChanges = 0;
            dataManager.ModelAdded += (sender, e) => added.Add(e.Model);
            dataManager.ModelRemoved += (sender, e) => removed.Add(e.Model);
            dataManager.ActiveModelChanged += (sender, e) => activeChanges++;

            // The set already holds loaded when it becomes current, so the data manager reports
            // loaded as added at this assignment.
            dataManager.CurrentModelSet = set;
            var later = new EmptyModel();
            set.Models.Add(later);
            // An unloaded model stays out of the data manager.
            UnloadedModelProxy unloaded = SavedModel("Road", Guid.NewGuid());
            set.Models.Add(unloaded);
            // This is the only active change counted; the expected count of 1 shows that assigning
            // the set raised none.
            set.ActiveModel = later;
            // Removing loaded from the set reaches the data manager as ModelRemoved, so FindModel
            // no longer finds it.
            set.Models.Remove(loaded);

            // Expected results: added is loaded then later, with the unloaded proxy left out, and
            // removed is loaded alone.
            Assert.Equal(new IModel[] { loaded, later }, added);
            Assert.Equal(new IModel[] { loaded }, removed);
            Assert.Same(later, dataManager.FindModel(later.ModelId));
            Assert.Null(dataManager.FindModel(loaded.ModelId));
            Assert.Null(dataManager.FindModel(unloaded.ModelId));
            Assert.Same(later, dataManager.ActiveModel);
            Assert.Equal(1, activeChanges);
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

            // The proxy is added and also made active, so each list should hold it exactly once.
            set.Models.Add(model);
            set.ActiveModel = model;

            Assert.Equal(new IModel[] { model }, added);
            Assert.Equal(new IModel[] { model }, activated);
            // The proxy is found under its base type ObjectModel, while a lookup for string
            // matches nothing.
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

            // The new proxy is built from the existing one, taking over its id and name.
            var proxy = new UnloadedModelProxy(model, "", "/tmp");
            // Replacing the item by index raises ModelRemoved for the old model and ModelAdded for
            // the new one. Because the active model left the set, the active model is cleared.
            set.Models[set.Models.IndexOf(model)] = proxy;

            Assert.Equal(new IModel[] { model }, removed);
            Assert.Equal(new IModel[] { proxy }, added);
            Assert.Null(set.ActiveModel);
            Assert.Equal(id, proxy.ModelId);
            Assert.Equal("Road", proxy.Name);
            // The kept element is the QuadriModel element from SavedModel's XML.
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

            // Destroy removes terrain and reports it first, and Clear then removes road, so
            // removed holds terrain then road. Terrain was active, so the active model ends up
            // null.
            set.Destroy(terrain);
            set.Models.Clear();

            Assert.Equal(new IModel[] { terrain, road }, removed);
            Assert.Null(set.ActiveModel);
            Assert.Empty(set.Models);
        }
    }
}
