/*
 * Exports the active graphical window to a DWG file. PresentAsDwgToolOptions holds the export
 * options and the target file name. Its Reset restores the defaults: 3D drawing on, global and
 * by-layer color off, geometry-type suffix on and an empty file name. PresentAsDwgTool registers
 * an options subtool in SetupSubTools and can activate only when the active model is a
 * QuadriModel. On Confirm it checks the file name, finds the active window and runs
 * MapAsDwg.DoConvert with the stored settings.
 */
namespace Cyvovo.Novapoint.Core.PresentAs
{
    using log4net;
    using System.Collections.Generic;
    using Cyvovo.Core.Application;
    using Cyvovo.Core.Tools;
    using Cyvovo.Core.UI;
    using Cyvovo.Novapoint;

    public class PresentAsDwgToolOptions : ToolOptions
    {
        private PresentAsDwgOptions m_options;
        private string m_fileName;

        public PresentAsDwgOptions Options
        {
            get { return m_options; }
            set { m_options = value; }
        }

        public string FileName
        {
            get { return m_fileName; }
            set { m_fileName = value; }
        }

        public override void Reset()
        {
            // An existing Options object is kept, so only these four flags and the file name are
            // reset.
            if (null == Options)
                Options = new PresentAsDwgOptions();
            Options.DrawIn3D = true;
            Options.UseGlobalColor = false;
            Options.UseByLayerColor = false;
            Options.UseGeometryTypeAsSuffix = true;

            FileName = string.Empty;
        }
    }

    public class PresentAsDwgToolOptionsTool : Tool
    {
        public PresentAsDwgToolOptionsTool() : base(true, new PresentAsDwgToolOptions())
        {
        }

        public new PresentAsDwgToolOptions Options
        {
            get { return base.Options as PresentAsDwgToolOptions; }
        }
    }

    // Actual tool
    public class PresentAsDwgTool : ComprehensiveTool
    {
        private PresentAsDwgToolOptionsTool m_optionsTool;

        public PresentAsDwgTool()
        {
        }

        protected override void SetupSubTools(IList<ToolBase> subTools)
        {
            // Confirm reads m_optionsTool, which is assigned only here, so SetupSubTools must run
            // before Confirm.
            m_optionsTool = new PresentAsDwgToolOptionsTool();
            subTools.Add(m_optionsTool);
        }

        public override bool CanActivate(ToolActivationArgs args)
        {
            return null != ApplicationBase.DataManager.ActiveModel as QuadriModel;
        }

        protected override void Confirm(ref bool doConfirm)
        {
            var app = ApplicationBase.Instance;

            var logger = ApplicationBase.GetUserLogger(typeof(PresentAsDwgTool));

            var optionsTool = m_optionsTool;
            var options = optionsTool.Options;
            // Stays false on every early exit, so the tool confirms only after a conversion call
            // has returned.
            doConfirm = false;

            if (string.IsNullOrWhiteSpace(options.FileName))
            {
                logger.Fatal("Please enter file name.");
                return;
            }

            // The as cast yields null when no window is active or the active one is not a
            // GraphicalWindow, which sends control to the error branch.
            GraphicalWindow window = app.UI.WindowManager.FindActiveWindow() as GraphicalWindow;
            if (null != window) { 
                var tool = new MapAsDwg();
                tool.DoConvert(window, options.FileName, options.Options);
                tool.Dispose();
                doConfirm = true;
            }
            else {
                logger.Fatal("There's not active window or active window is not supported.");
            }
            
        }
    }
}
