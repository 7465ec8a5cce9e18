/*
 * Forms the base for markup tools. Construction registers an annotation task definition, Options
 * exposes the options passed in as MarkupToolOptionsBase, and activation is allowed only when the
 * active window is graphical. Subclasses such as the annotation tool supply the isSubTool flag and
 * options through the constructor.
 */
using System.Windows.Forms;
using Microsoft.Win32;
using Cyvovo.Novapoint.Core.IO;
using Cyvovo.Core.AccessManagement;
using Cyvovo.Core.Application;
using Cyvovo.Core.IO;
using Cyvovo.Core.Log;
using Cyvovo.Core.Math;
using Cyvovo.Core.Selection;
using Cyvovo.Core.Settings;
using Cyvovo.Core.Tools;
using Cyvovo.Core.UI;
using Cyvovo.Core.UI.Forms;

namespace Cyvovo.Novapoint.Tools
{
    #region MarkupToolBase

    public abstract class MarkupToolBase : Tool
    {
        #region ctor

        public MarkupToolBase(bool isSubTool, ToolOptions options)
            : base(isSubTool, options)
        {
            var tp = new AnnotationTaskSerializer();

            // Each constructed tool instance registers the serializer's Definition with the
            // Novapoint task performer registry, reading it through TaskSerializerBase.
            Cyvovo.Novapoint.Novapoint.TaskPerformerRegistry.Register(((Cyvovo.Novapoint.Core.TaskSerializerBase)tp).Definition);


        }

        #endregion

        #region Properties

        /// <summary>
        /// Options
        /// </summary>
        public new MarkupToolOptionsBase Options
        {
            // Hard cast: it throws InvalidCastException if the options given to the constructor
            // are not a MarkupToolOptionsBase.
            get { return (MarkupToolOptionsBase)base.Options; }
        }

        #endregion

        #region AbstractTool

        public override bool CanActivate(ToolActivationArgs args)
        {
            // Check if the ActiveWindow is a graphical window.
            var window = Cyvovo.Core.Application.ApplicationBase.Instance.UI.WindowManager.FindActiveWindow();
            // The as cast yields null both when no active window is found and when the window is
            // not a GraphicalWindow, so either case refuses activation.
            var graphical = window as Cyvovo.Core.UI.GraphicalWindow;

            if (graphical == null)
                return false;

            return true;
        }

        #endregion
    }

    #endregion



}
