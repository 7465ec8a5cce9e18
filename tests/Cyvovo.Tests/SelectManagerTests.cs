/*
 * Tests the shared selection manager with a minimal selectable Feature that is equal by Id, and an
 * EvenCondition that admits only even ids. Each test resets the manager's selection, condition and
 * handler, because SelectManager.Instance is shared across tests. Together they cover one change
 * report per call, reports deferred between BeginUpdate and EndUpdate, and a condition that keeps
 * objects out or drops them from the selection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyvovo.Core.Model;
using Cyvovo.Core.Selection;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// The selection: the views and tools hand the selection manager the objects the user chose,
    /// and the tools that follow the selection hear each change.
    /// </summary>
    public class SelectManagerTests
    {
        /// <summary>
        /// Equality and ordering use Id alone, so a new Feature with the same id counts as the same
        /// object.
        /// </summary>
        private sealed class Feature : ISelectableObject
        {
            public Feature(int id)
            {
                Id = id;
            }

            public int Id { get; }

            public int CompareTo(IObjectBase other)
            {
                // Casts its argument, so comparing with an object that is not a Feature throws.
                return Id.CompareTo(((Feature)other).Id);
            }

            public bool Equals(IObjectBase other)
            {
                return other is Feature feature && feature.Id == Id;
            }
        }

        /// <summary>
        /// Matches only Features with even ids. The XML methods write and read nothing.
        /// </summary>
        private sealed class EvenCondition : BaseCondition
        {
            public override bool Match(object item)
            {
                return item is Feature feature && feature.Id % 2 == 0;
            }

            public override string Description
            {
                get { return "Even"; }
            }

            public override void WriteToXML(System.Xml.XmlWriter xmlWriter)
            {
            }

            public override void ReadFromXML(System.Xml.XmlNode xmlNode)
            {
            }
        }

        private static List<int> Ids(ReadOnlySelectionSet selection)
        {
            // The ids of the current selection in the order AllObjectItems gives them.
            return selection.AllObjectItems.Cast<Feature>().Select(feature => feature.Id).ToList();
        }

        [Fact]
        public void EachChangeOfTheSelectionIsReported()
        {
            SelectManager manager = SelectManager.Instance;
            // The selection is cleared before the handler is attached, so this clear is not
            // reported.
            manager.ClearCurrentSelection();
            var reported = new List<List<int>>();
            EventHandler<SelectionChangedEventArgs> handler = (sender, e) => reported.Add(Ids(e.Selection));
            manager.CurrentSelectionChanged += handler;
            try
            {
                manager.ItemChosen(new Feature(1), ItemCombinationMethod.Replace);
                manager.ItemChosen(new Feature(2), ItemCombinationMethod.Add);
                // Feature 1 is selected, so it is deselected, leaving [2]. SetCurrent then
                // replaces the whole selection with [3].
                manager.ItemChosen(new Feature(1), ItemCombinationMethod.DeselectIfSelected);
                manager.MultipleItemsChosen(new[] { new SelectedItemBase(new Feature(3)) }, ItemCombinationMethod.SetCurrent);
                manager.ClearCurrentSelection();

                Assert.Equal(new[] { new[] { 1 }, new[] { 1, 2 }, new[] { 2 }, new[] { 3 }, new int[0] },
                             reported.Select(ids => ids.ToArray()).ToArray());
            }
            finally
            {
                manager.CurrentSelectionChanged -= handler;
            }
        }

        [Fact]
        public void AnUpdateIsReportedOnceAndTheConditionKeepsOtherObjectsOut()
        {
            SelectManager manager = SelectManager.Instance;
            manager.ClearCurrentSelection();
            var reported = new List<int>();
            EventHandler<SelectionChangedEventArgs> handler = (sender, e) => reported.Add(e.SelectableObjectCount);
            manager.CurrentSelectionChanged += handler;
            // With the condition set, odd ids are refused.
            manager.SelectCondition = new EvenCondition();
            try
            {
                manager.BeginUpdate();
                // Replace with 1 and 2 keeps only 2 under the condition. Adding 4 gives [2, 4].
                manager.MultipleItemsChosen(new[] { new SelectedItemBase(new Feature(1)), new SelectedItemBase(new Feature(2)) }, ItemCombinationMethod.Replace);
                manager.ItemChosen(new Feature(4), ItemCombinationMethod.Add);
                // The same object chosen again is not selected twice.
                manager.ItemChosen(new Feature(4), ItemCombinationMethod.Addition);
                // Removing 2 leaves [4]. Nothing is reported before EndUpdate.
                manager.ItemChosen(new Feature(2), ItemCombinationMethod.Remove);
                Assert.Empty(reported);
                manager.EndUpdate();

                // One report is made for the whole update, counting the single selected object.
                Assert.Equal(new[] { 1 }, reported);
                Assert.Equal(new[] { 4 }, Ids(manager.CurrentSelection));
                // Contains finds a new Feature(4) because equality is by Id.
                Assert.True(manager.CurrentSelection.Contains(new Feature(4)));
                Assert.False(manager.IsItemSelectable(new Feature(5)));
            }
            finally
            {
                manager.SelectCondition = null;
                manager.CurrentSelectionChanged -= handler;
                manager.ClearCurrentSelection();
            }
        }

        [Fact]
        public void ATaskToolsConditionDropsTheObjectsItDoesNotAllowFromTheSelection()
        {
            SelectManager manager = SelectManager.Instance;
            // Features 1 to 4 are selected before the handler is attached, so that selection is
            // not counted.
            manager.MultipleItemsChosen(new[] { 1, 2, 3, 4 }.Select(id => new SelectedItemBase(new Feature(id))), ItemCombinationMethod.Replace);
            int reported = 0;
            EventHandler<SelectionChangedEventArgs> handler = (sender, e) => reported++;
            manager.CurrentSelectionChanged += handler;
            try
            {
                // As the network edit tools do on entering: set their condition, then drop what it refuses.
                manager.SelectCondition = new EvenCondition();
                manager.ClearUnselectableItems();
                // The second call finds nothing to drop. The one counted report covers the
                // condition being set and both calls.
                manager.ClearUnselectableItems();

                Assert.Equal(new[] { 2, 4 }, Ids(manager.CurrentSelection));
                Assert.Equal(1, reported);
            }
            finally
            {
                manager.SelectCondition = null;
                manager.CurrentSelectionChanged -= handler;
                manager.ClearCurrentSelection();
            }
        }
    }
}
