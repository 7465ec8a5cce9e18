using Cyvovo.Core.Actions;
using Cyvovo.Core.UI;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// Actions: a method marked [ActionMethod] becomes an action that runs it, asks its
    /// AllowedToRun method whether it may run, and tells its listeners (and the menu or ribbon
    /// items bound to it) when it changes.
    /// </summary>
    public class ActionTests
    {
        public class Document
        {
            public int Saved;
            public bool Dirty;

            [ActionMethod("Save", "Saves the document", "CanSave")]
            public void Save()
            {
                Saved++;
                Dirty = false;
            }

            public bool CanSave()
            {
                return Dirty;
            }
        }

        [Fact]
        public void ActionMethodBecomesActionThatRunsAndReportsItsChanges()
        {
            var manager = new ActionManager();
            var document = new Document();
            Assert.Equal(1, new ActionCreator(manager).MakeActionsFromObject(document));

            ActionBase action = manager.Find(typeof(Document).FullName + ".Save");
            Assert.NotNull(action);
            Assert.Equal("Save", action.Text);

            var item = new UiMenuItem("SaveItem", action);
            Assert.Equal("Save", item.Text);
            ActionChangeType changes = ActionChangeType.None;
            action.Changed += (sender, e) => changes |= e.ChangeType;

            // Nothing to save: the update disables the action and the item bound to it.
            manager.Update();
            Assert.False(action.Enabled);
            Assert.False(item.Enabled);
            Assert.Equal(ActionChangeType.Enabled, changes);

            document.Dirty = true;
            manager.Update();
            Assert.True(item.Enabled);
            item.PerformClick();
            Assert.Equal(1, document.Saved);

            // Changes made between BeginUpdate and EndUpdate are told once, together.
            changes = ActionChangeType.None;
            int told = 0;
            action.Changed += (sender, e) => told++;
            action.BeginUpdate();
            action.Text = "Store";
            action.Checked = true;
            Assert.Equal(0, told);
            action.EndUpdate();
            Assert.Equal(1, told);
            Assert.Equal(ActionChangeType.Text | ActionChangeType.Checked, changes);
            Assert.Equal("Store", item.Text);
            Assert.True(item.Checked);
        }

        [Fact]
        public void ItemKeepsWhatTheConfigurationOverrides()
        {
            var manager = new ActionManager();
            new ActionCreator(manager).MakeActionsFromObject(new Document());
            ActionBase action = manager.Find(typeof(Document).FullName + ".Save");

            var item = new UiMenuItem("SaveItem", action) { Text = "Save drawing", OverriddenActionProperties = ActionChangeType.Text };
            action.Text = "Store";
            action.ToolTip = "Stores it";
            Assert.Equal("Save drawing", item.Text);
            Assert.Equal("Stores it", item.Tooltip);
        }
    }
}
