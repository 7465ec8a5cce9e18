using System;
using System.IO;
using System.Windows.Forms;
using Cyvovo.Beldalio.Core;
using Cyvovo.Core.Application;
using Cyvovo.Novapoint.Core;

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

        /// <summary>
        /// Runs a part of the job on a new local model of the shipped default catalogue, named <paramref name="name"/>, active
        /// in a binder of the job's folder; then cancels the active tool and lets go of the binder.
        /// </summary>
        protected void OnDefaultCatalogueModel(string name, Action<QuadriModel> run)
        {
            Directory.CreateDirectory(Folder);
            string catalogue = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Configuration", "Default", "FeatureCatalogs", "Default.xml");
            using (var binder = new Binder(Path.Combine(Folder, "Project" + Binder.FileExtension)))
            {
                QuadriModel model = QuadriModel.CreateNew(Path.Combine(Folder, name + QuadriModel.FileExtension), new QuadriProjectCreateArgs { TypeRegistryFileName = catalogue }, QuadriModelCategory.Local);
                binder.Models.Add(model);
                binder.ActiveModel = model;
                ApplicationBase.DataManager.CurrentModelSet = binder;
                try
                {
                    run(model);
                }
                finally
                {
                    ApplicationBase.Instance.ToolManager.CancelActiveTool();
                    ApplicationBase.DataManager.CurrentModelSet = null;
                }
            }
        }

        /// <summary>The job, in the viewer's main window.</summary>
        protected abstract void Run();
    }
}
