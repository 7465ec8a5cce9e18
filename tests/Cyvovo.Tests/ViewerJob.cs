using System;
using System.IO;
using System.Windows.Forms;
using Cyvovo.Core.Application;

namespace Cyvovo.Tests
{
    /// <summary>
    /// A job made in a <see cref="ViewerDomain"/>: once the viewer's main window is shown it runs, notes an error it
    /// meets, leaves the viewer by Exit and deletes its folder.
    /// </summary>
    public abstract class ViewerJob : MarshalByRefObject
    {
        /// <summary>A folder of the job's own in the temporary folder (the job makes it), deleted once it has run.</summary>
        protected readonly string Folder;

        protected ViewerJob()
        {
            Folder = Path.Combine(Path.GetTempPath(), GetType().Name + "_" + Guid.NewGuid().ToString("N"));
        }

        public string[] Result { get; protected set; }

        public string Error { get; private set; }

        public void RunWhenShown()
        {
            var timer = new Timer { Interval = 200 };
            timer.Tick += (sender, e) =>
            {
                if (ApplicationBase.Instance?.MainForm == null || !ApplicationBase.Instance.MainForm.Visible)
                    return;
                timer.Stop();
                try
                {
                    Run();
                }
                catch (Exception ex)
                {
                    Error = ex.ToString();
                }
                finally
                {
                    ApplicationBase.Exit();
                    try { Directory.Delete(Folder, true); } catch (IOException) { }
                }
            };
            timer.Start();
        }

        /// <summary>The job, in the viewer's main window.</summary>
        protected abstract void Run();
    }
}
