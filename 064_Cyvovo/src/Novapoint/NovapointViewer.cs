/*
 * Sets up the read-only viewer variant of the application. The constructor stores the license and
 * environment and marks the application category as viewer. OnInitConfiguration then reads the
 * parsed command line, turns the AutoCAD connection off and registers a configuration service.
 */
using System;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.Licensing;
using Cyvovo.Novapoint.Properties;
using Cyvovo.Novapoint.Service.Server;
using Cyvovo.Core;
using Cyvovo.Core.Application;
using Cyvovo.Core.UI.Configuration;


namespace Cyvovo.Novapoint
{
    public class NovapointViewer : Novapoint
    {
        public static readonly int ApplicationID = 1006;

        public NovapointViewer(NovapointLicense license, NovapointEnvironment environment)
        {
            this.NovapointLicense = license;
            this.Environment = environment;

            ApplicationBase.ApplicationCategory = ApplicationCategory.Viewer;
            this.QuadriForWindowsForm.Icon = Resources.Appl_Icon_48_24_16;
        }

        public override bool OnInitConfiguration()
        {
            var npCommandline = CommandLine as NovapointCommandLineInterpreter;
            // Initialization needs a NovapointCommandLineInterpreter, and any other command line
            // type stops it with an exception rather than a false return.
            if (npCommandline == null)
                throw new ArgumentException("Failed to create command line object. Check args!");

            //NovapointViewer is only for viewing data and no AutoCAD connection is permitted
            npCommandline.NoAutoCad = true;

            // NoAutoCad is set before the debug settings and the splash receive npCommandline, so
            // both see the AutoCAD connection already disabled.
            DebugSettings = new NovapointDebugSettings(npCommandline, Environment.FeatureToggles);
            
            Cyvovo.Novapoint.QuadriForWindowsForm.SetupSplash(npCommandline);
            ServiceManager.Instance.AddService(
                typeof(NovapointConfiguration),
                new NovapointConfiguration(new[] { new ApplicationVersionDescription("Brimeto", "QuadriViewer", "24.00", "QuadriViewer") }));
            return true;
        }

        /// <summary>
        /// Gets the collective object representing NovapointViewer instance
        /// </summary>
        public new static NovapointViewer Instance
        {
            // The as cast gives null when a different variant, such as NovapointProfesional, is
            // the running instance.
            get { return ApplicationBase.Instance as NovapointViewer; }
        }
    }
}
