using System.Collections.Generic;
using Cyvovo.Core.Interaction;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// Edits of a binder: a state machine queues its edit commands, runs them as one composite
    /// command through the binder's edit manager, and the user undoes and redoes them.
    /// </summary>
    public class EditManagerTests
    {
        private sealed class RecordingCommand : ICommand
        {
            private readonly string m_Name;
            private readonly List<string> m_Log;

            public RecordingCommand(string name, List<string> log)
            {
                m_Name = name;
                m_Log = log;
            }

            public void Execute()
            {
                m_Log.Add("do " + m_Name);
            }

            public void Undo()
            {
                m_Log.Add("undo " + m_Name);
            }
        }

        [Fact]
        public void QueuedCommandsRunAsOneStepAndAreUndoneInReverseOrder()
        {
            var log = new List<string>();
            var queue = new List<ICommand> { new RecordingCommand("a", log), new RecordingCommand("b", log) };
            var editManager = new EditManager();

            editManager.Execute(new CompositeCommand(queue));
            // The machine empties its queue once the commands ran; the composite keeps its own.
            queue.Clear();
            editManager.Undo();
            editManager.Redo();

            Assert.Equal(new[] { "do a", "do b", "undo b", "undo a", "do a", "do b" }, log);
        }

        [Fact]
        public void ANewEditDropsTheEditsThatWereUndone()
        {
            var log = new List<string>();
            var editManager = new EditManager();

            editManager.Execute(new RecordingCommand("a", log));
            editManager.Undo();
            editManager.Execute(new RecordingCommand("b", log));
            editManager.Redo();
            editManager.Undo();
            editManager.Undo();

            Assert.Equal(new[] { "do a", "undo a", "do b", "undo b" }, log);
        }
    }
}
