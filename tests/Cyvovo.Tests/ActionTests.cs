/*
 * Tests the action system in three cases. An [ActionMethod] on a plain object becomes an action
 * that a bound menu item follows. An action runs with a parameter read from an Actions
 * configuration section. A menu item keeps a text it overrides. The first and third tests build
 * their own ActionManager. The second uses the running ApplicationBase.Instance, starts a
 * RibbonConfigurationTests.TestApplication only when none with a UI exists, and adds MiscActions'
 * actions only when they are not yet registered, so it can run after other tests in the same
 * process.
 */
using System.Xml;
using Cyvovo.Core.Actions;
using Cyvovo.Core.Actions.Configuration;
using Cyvovo.Core.Application;
using Cyvovo.Core.UI;
using log4net.Appender;
using log4net.Repository.Hierarchy;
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
        /// <summary>
        /// Target of the action: Save counts its runs in Saved and clears Dirty. CanSave, named by
        /// the third ActionMethod argument, lets the action run only while Dirty is true.
        /// </summary>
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
            // One action is made, since Save is the only method carrying the attribute.
            Assert.Equal(1, new ActionCreator(manager).MakeActionsFromObject(document));

            // Actions are found by the declaring type's full name, a dot and the method name.
            ActionBase action = manager.Find(typeof(Document).FullName + ".Save");
            Assert.NotNull(action);
            Assert.Equal("Save", action.Text);

            var item = new UiMenuItem("SaveItem", action);
            Assert.Equal("Save", item.Text);
            // Collects the change kinds told by Changed as flags, so each assert sees every kind
            // told since the last reset.
            ActionChangeType changes = ActionChangeType.None;
            action.Changed += (sender, e) => changes |= e.ChangeType;

            // Nothing to save: the update disables the action and the item bound to it.
            manager.Update();
            Assert.False(action.Enabled);
            Assert.False(item.Enabled);
            // Only Enabled is reported, since CanSave returned false with Dirty still at its
            // default of false.
            Assert.Equal(ActionChangeType.Enabled, changes);

            document.Dirty = true;
            manager.Update();
            Assert.True(item.Enabled);
            // Clicking the item runs Save through the action, so Saved goes from 0 to 1 and Dirty
            // back to false.
            item.PerformClick();
            Assert.Equal(1, document.Saved);

            // Changes made between BeginUpdate and EndUpdate are told once, together.
            changes = ActionChangeType.None;
            int told = 0;
            // A second handler counts how often Changed fires, apart from the flags the first
            // handler collects.
            action.Changed += (sender, e) => told++;
            action.BeginUpdate();
            action.Text = "Store";
            action.Checked = true;
            Assert.Equal(0, told);
            action.EndUpdate();
            Assert.Equal(1, told);
            // Both kinds arrive in that single event, and the bound item has taken over the new
            // text and check state.
            Assert.Equal(ActionChangeType.Text | ActionChangeType.Checked, changes);
            Assert.Equal("Store", item.Text);
            Assert.True(item.Checked);
        }

        [Fact]
        public void ActionMethodRunsWithTheParameterItsConfigurationGives()
        {
            ApplicationBase application = ApplicationBase.Instance;
            if (application?.UI == null)
            {
                // Started only when no application with a UI is running in this process; Start
                // returning false fails the test here.
                application = new RibbonConfigurationTests.TestApplication();
                Assert.True(application.Start(new string[0]));
            }
            string id = typeof(MiscActions).FullName + ".ShowMessage";
            if (application.ActionManager.Find(id) == null)
            {
                application.ActionCreator.MakeActionsFromClass(typeof(MiscActions));
            }
            var configuration = new XmlDocument();
            // The Param named message gives ShowMessage its argument when the action runs.
            configuration.LoadXml("<Actions><Action ID=\"" + id + "\"><Param Name=\"message\">Model saved</Param></Action></Actions>");
            new ActionsSectionHandler().Read(configuration.DocumentElement, "ActionTests");

            // The message goes to the user log (log4net logs nothing until its repository is configured).
            var log = new MemoryAppender();
            // The user log is the logger named UserLog. plus MiscActions' full name, in the
            // repository of MiscActions' assembly.
            var logger = (Logger)log4net.LogManager.GetLogger(typeof(MiscActions).Assembly, "UserLog." + typeof(MiscActions).FullName).Logger;
            bool configured = logger.Hierarchy.Configured;
            // The repository is marked configured so the appender receives events, and the old
            // flag is restored in finally for other tests.
            logger.Hierarchy.Configured = true;
            logger.AddAppender(log);
            try
            {
                application.ActionManager.Find(id).Execute();
            }
            finally
            {
                logger.RemoveAppender(log);
                logger.Hierarchy.Configured = configured;
            }
            // Exactly one event was logged, and its text is the configured parameter.
            Assert.Equal("Model saved", Assert.Single(log.GetEvents()).RenderedMessage);
        }

        [Fact]
        public void ItemKeepsWhatTheConfigurationOverrides()
        {
            var manager = new ActionManager();
            new ActionCreator(manager).MakeActionsFromObject(new Document());
            ActionBase action = manager.Find(typeof(Document).FullName + ".Save");

            // OverriddenActionProperties marks Text as the item's own, so the action's later text
            // change does not reach it while its tooltip still follows the action.
            var item = new UiMenuItem("SaveItem", action) { Text = "Save drawing", OverriddenActionProperties = ActionChangeType.Text };
            action.Text = "Store";
            action.ToolTip = "Stores it";
            Assert.Equal("Save drawing", item.Text);
            Assert.Equal("Stores it", item.Tooltip);
        }
    }
}
