using System;
using System.IO;
using System.Linq;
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

        /// <summary>The file of the shipped feature catalogue <paramref name="name"/> (Default, KOF, ...).</summary>
        protected static string ShippedCatalogue(string name)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Configuration", "Default", "FeatureCatalogs", name + ".xml");
        }

        /// <summary>Runs a part of the job on a new local model of the shipped default catalogue, as <see cref="OnModel"/>.</summary>
        protected void OnDefaultCatalogueModel(string name, Action<QuadriModel> run)
        {
            OnModel(ShippedCatalogue("Default"), name, run);
        }

        /// <summary>
        /// Runs a part of the job on a new local model of the <paramref name="catalogue"/> file, named <paramref name="name"/>,
        /// active in a binder of the job's folder; then cancels the active tool and lets go of the binder.
        /// </summary>
        protected void OnModel(string catalogue, string name, Action<QuadriModel> run)
        {
            Directory.CreateDirectory(Folder);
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

        /// <summary>
        /// Runs <paramref name="act"/>, answering the first modal form it shows: Mono's file dialog is given the
        /// <paramref name="file"/> (of the file type whose name starts with <paramref name="type"/>, where one is given)
        /// and its <paramref name="button"/> clicked; any other form (a message) is closed. The file dialog moves the
        /// current folder to the file's: it is put back (the test runner's relative paths need it). Gives back what the
        /// other form showed, or null.
        /// </summary>
        internal static string AnsweringFileDialog(string file, string button, Action act, string type = null)
        {
            string shown = null;
            var timer = new Timer { Interval = 50 };
            timer.Tick += (sender, e) =>
            {
                Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
                if (dialog == null)
                    return;
                timer.Stop();
                if (dialog.GetType().Name != "DialogForm")
                {
                    shown = dialog.Text + ": " + string.Join(" ", dialog.Controls.Cast<Control>().Select(c => c.Text));
                    dialog.Close();
                    return;
                }
                Control[] all = dialog.Controls.Cast<Control>().ToArray();
                if (type != null)
                {
                    ComboBox types = all.OfType<ComboBox>().First(box => box.DropDownStyle == ComboBoxStyle.DropDownList);
                    types.SelectedIndex = types.Items.Cast<object>().ToList().FindIndex(item => item.ToString().StartsWith(type));
                }
                all.OfType<ComboBox>().First(box => box.GetType() == typeof(ComboBox) && box.DropDownStyle != ComboBoxStyle.DropDownList).Text = file;
                all.OfType<Button>().First(b => b.Text.Replace("&", "") == button).PerformClick();
            };
            string current = Environment.CurrentDirectory;
            timer.Start();
            try
            {
                act();
            }
            finally
            {
                timer.Dispose();
                Environment.CurrentDirectory = current;
            }
            return shown;
        }

        /// <summary>The job, in the viewer's main window.</summary>
        protected abstract void Run();
    }
}
