using System;
using Cyvovo.Novapoint.Core.UI;
using Cyvovo.Novapoint.Core.UI.OSG;
using Cyvovo.Core.FSM;
using Cyvovo.Beldalio.Core.UI;
using System.Windows.Forms;
using System.Threading;
using Cyvovo.Core.Model;
using Cyvovo.Core.Application;
using Cyvovo.Core;
using Cyvovo.Novapoint.Core.Modeler.TopologyNetwork;
using Cyvovo.Core.Math;
using System.Drawing;

namespace Cyvovo.Novapoint.Core.Network.PickGeometryFSM
{
    /// <summary>
    /// Provide all the network related operation
    /// Use to elect or snap network geometry objects.
    /// </summary>
    public abstract class FSM : FiniteStateMachine, IDisposable
    {
        // Make a static object so that it doesn't need to recreate to drawing tools when needed
        protected static BasicDrawingTool m_DrawingTool = null;
        protected LocationalHelper m_lhp;

        public FSM(String gvFileName)
            : base()
        {
            LastValidOsgArgs = null;
            CurrentOsgArgs = null;
            Init(gvFileName);
        }
        /// <summary>
        /// The last Valid OsgEditEventArgs,Sometimes it is very
        /// important some time you use OsgEditionHelper.getCoordinate() 
        /// it will returen null because  of no enter osg objects
        /// so LastValidArgs is ini coun the object has enter
        /// this Property record the laste press of mouse
        /// </summary>
        public OSGParamArgs LastValidOsgArgs { get; set; }
        /// <summary>
        /// The current mouse move , if the mouse hovers Osg object.
        /// OsgChangedArgs will non-null , other it will return nul
        /// little different with Last
        /// </summary>
        public OSGParamArgs CurrentOsgArgs { get; set; }

        /// <summary>
        /// Keeps the current and the last valid osg arguments in step with the state arguments.
        /// </summary>
        public override FSMStateArgs CurrentArgs
        {
            set
            {
                base.CurrentArgs = value;
                // Args that are not OSGParamArgs set CurrentOsgArgs to null. LastValidOsgArgs
                // keeps the previous value, so it may be older than the current state.
                CurrentOsgArgs = value as OSGParamArgs;
                if (null != CurrentOsgArgs)
                {
                    LastValidOsgArgs = CurrentOsgArgs;
                }
            }
        }

        /// <summary>
        /// The tool is static, so all FSM instances share it. ClearHighLight(true) on one instance
        /// clears the drawings of every other instance too.
        /// </summary>
        public BasicDrawingTool DrawingTool
        {
            get
            {
                if (null == m_DrawingTool)
                {
                    m_DrawingTool = new BasicDrawingTool();
                }
                return m_DrawingTool;
            }
        }
        public LocationalHelper LHP
        {
            get { return m_lhp; }
        }

        /// <summary>
        ///  basically solve the delay bug 
        ///  when the state change , we need re-add the link point to mouse's points
        /// </summary>
        public bool RecalculateNearestLinkSeq { get; set; }

        /// <summary>
        /// Enable the tool tips
        /// </summary>
        /// <param name="enable"></param>
        public void EnableToolTip(bool enable)
        {
            OsgEditionHelper.EnableTooltip(enable);
            // Disabling also hides a tooltip that is already showing, so it does not stay on
            // screen after editing ends.
            if (!enable)
            {
                OsgEditionHelper.HideTooltip();
            }
        }
        /// <summary>
        /// Show tool tips, if it is enabled.
        /// </summary>
        /// <param name="msg"></param>
        public void ShowToolTip(String msg)
        {
            OsgEditionHelper.HandleTooltip(msg);
        }
        /// <summary>
        /// Hide the tool tips
        /// </summary>
        public void HideToolTip()
        {
            OsgEditionHelper.HideTooltip();
        }

        /// <summary>
        /// After the FSM Loaded by the GV file.
        /// Each State instance value will by OnPropertyChange 
        /// we should know wich is changed.
        /// Do no call the onFSMProperty change
        /// </summary>
        /// <param name="propName"></param>
        /// <param name="propValue"></param>
        override public void OnPropertyChanged(string propName, object propValue)
        {
            // Only "gvFile" is acted on. Setting it reloads the state graph from that path, and
            // other properties are ignored.
            if (propName == "gvFile")
            {
                base.LoadFromGv(propValue as string);
            }
        }

        /// <summary>
        /// Create instance of LocationalHelper  
        /// </summary>
        virtual public void CreateLocationalHelper()
        {
            // The helper is built with no object. LHP returns null until this method has been
            // called.
            m_lhp = new LocationalHelper((IObjectItem)null, null);
        }

        /// <summary>
        /// Clear user custormized drawing.
        /// Delete all the high light objects , hide tooltip.
        /// </summary>
        virtual public void ClearEditing()
        {
            // This undoes Init, which enabled tooltips and turned selection off. Selection is
            // turned back on here.
            ClearHighLight(true);
            EnableToolTip(false);
            OsgEditionHelper.EnableSelection(true, true);
        }

        /// <summary>
        /// Clear the draw highlight visual elements
        /// </summary>
        /// <param name="clearAllDrawing">
        /// if True: all the drawings will be cleared
        /// else :only the drawings drawn by OsgEditionHelper.drawPoint method will be cleared 
        /// </param>
        virtual public void ClearHighLight(bool clearAllDrawing)
        {
            OsgEditionHelper.ClearHighLight();
            if (clearAllDrawing)
            {
                DrawingTool.clear();
            }
        }
        /// <summary>
        /// Draw the highlight current mouse position.
        /// Which help you to show the mouse position.
        /// </summary>
        /// <param name="point"></param>
        public void DrawHighLightPoint(ValueType point)
        {
            Color color = Color.Yellow;

            // Two points are drawn at the same position, a size-10 yellow one and then a size-16
            // red one. Both rely on LastValidOsgArgs, so the position comes from the last OSG args
            // seen.
            this.DrawingTool.point(LastValidOsgArgs,
                                    point,
                                    10,
                                    color,
                                    true);

            color = Color.Red;

            DrawingTool.point(LastValidOsgArgs,
                                   point, 16, color, true);
        }
    
        /// <summary>
        /// Sleep for a while, this is used for test the delayed point update
        /// when the mouse move is too fast. lik dragging.
        /// </summary>
        public void Sleep()
        {
            // This blocks the calling thread for 500 ms. On the UI thread the window stops
            // responding for that time.
            Thread.Sleep(500);
        }
        /// <summary>
        /// Bring the current window to active. Most of time we show another 
        /// dialogbox when the FSM is active, this will make the 3d window non-active.
        /// </summary>
        public void EnsureCanActive()
        {
            // Focus is set only when the active window is an OsgWindow. Otherwise nothing happens.
            OsgWindow window = ApplicationBase.Instance.UI.WindowManager.FindActiveWindow() as OsgWindow;

            if (null != window)
            {
                window.Focus();
            }
        }


        /// <summary>
        ///   //ensure the file is valid before read from it.
        /// </summary>
        /// <param name="gvFileName"></param>
        virtual protected void Init(String gvFileName)
        {
            //if the whole path name is not input.
            //make the path to the configuation FSM path.
            if (!System.IO.File.Exists(gvFileName))
            {
                // A name that does not exist as given is looked up under the application's
                // Configuration\FSMs folder, for example "Pick.gv" becomes
                // AppPath\Configuration\FSMs\Pick.gv. The new path is not checked again before
                // loading.
                gvFileName = EnvironmentBase.AppPath + @"\Configuration\FSMs\" + gvFileName;
            }
            base.LoadFromGv(gvFileName);

            //init some property to default value.
            this.RecalculateNearestLinkSeq = true;

            EnableToolTip(true);
            // Selection stays off while this FSM runs, until ClearEditing turns it back on.
            OsgEditionHelper.EnableSelection(false, false);
        }

        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions()]
        protected virtual void Dispose(bool disposing)
        {
        }

        /// <summary>
        /// Sealed so that subclasses release their resources by overriding Dispose(bool).
        /// </summary>
        public sealed override void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
