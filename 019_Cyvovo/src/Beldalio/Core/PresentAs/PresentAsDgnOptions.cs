/*
 * Holds option values: a background color, a flag for using geometry type as a suffix, a 3D flag
 * and a save file name. The constructor sets defaults through Reset. The background color can
 * later come from a window's type name or from a task tag, and the task-tag path also sets
 * Is3dWindow.
 */
using Cyvovo.Core.UI;
using Cyvovo.Beldalio.Core.PresentAs;
using Cyvovo.Novapoint.Core.UI.OSG;
using System;
using System.Drawing;

namespace Cyvovo.Beldalio.Core.PresentAs
{
    public class PresentAsDgnOptions
    {
        #region CONSTRUCTOR

        public PresentAsDgnOptions()
        {
            Reset();
        }

        #endregion

        #region PUBLIC

        public void Reset()
        {
            BgColor = Color.White;
            UseGemetryTypeAsSurfix = true;
            Is3dWindow = true;
            SaveFileName = String.Empty;
        }

        public void SetBgColorFromWindow(GraphicalWindow wnd)
        {
            string typeName = wnd.GetType().Name;
            // "2D" is checked before "3D", so a type name containing both uses the plan settings.
            // A name with neither takes the window's own BackColor and leaves Is3dWindow
            // unchanged.
            if (typeName.IndexOf("2D") >= 0)
                SetBgColorFromTaskTag("PLAN_PRESENTATION");
            else if (typeName.IndexOf("3D") >= 0)
                SetBgColorFromTaskTag("3D_PRESENTATION");
            else
                BgColor = wnd.BackColor;
        }

        public void SetBgColorFromTaskTag(string taskTag)
        {
            // A tag matching neither branch changes nothing, so the previous BgColor and
            // Is3dWindow stay.
            if ("PLAN_PRESENTATION" == taskTag)
            {
                BgColor = OSGPlanWindowSettings.Default.BackgroundColor; 
                Is3dWindow = false;
            }
            else if ("3D_PRESENTATION" == taskTag)
            {
                BgColor = OsgWindow3DSettings.Default.BackgroundColor;
                Is3dWindow = true;
            }
        }
        #endregion

        #region PROPERTIES
        
        public string SaveFileName { get; set; }

        public Color BgColor { get; set; }

        public bool UseGemetryTypeAsSurfix { get; set; }

        public bool Is3dWindow { get; set; }

        #endregion


    }
}
