using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Cyvovo.Core.FSM;
using Cyvovo.Core.Math;
using Cyvovo.Novapoint.Core.UI.OSG;

namespace Cyvovo.Novapoint.Core.UI
{
    /// <summary>
    /// A mouse or key event of a 3D view, as its map handlers hand it to an editing state machine:
    /// where the mouse is on the screen and in the world, what lies under it, and the view's scale.
    /// </summary>
    public class OSGParamArgs : FSMStateArgs
    {
        public OSGParamArgs()
        {
            IntersectionInfo = new OsgIntersectionInfo();
        }

        public int MouseScreenX { get; set; }

        public int MouseScreenY { get; set; }

        public Point3D MouseWorldCoords { get; set; }

        /// <summary>
        /// The objects under the mouse.
        /// </summary>
        public OsgIntersectionInfo IntersectionInfo { get; set; }

        /// <summary>
        /// The ids of the drawings under the mouse, nearest first.
        /// </summary>
        public List<ulong> IntersectedFeatureIDs
        {
            get { return IntersectionInfo.IntersectedFeatures.Select(data => data.NodeID).ToList(); }
        }

        /// <summary>
        /// World units per screen pixel at the mouse: a pick tolerance in pixels times this is one in metres.
        /// </summary>
        public double ScaleFactor { get; set; }

        /// <summary>
        /// The lowest and highest height of the view's scene.
        /// </summary>
        public double MinZ { get; set; }

        public double MaxZ { get; set; }

        /// <summary>
        /// The overlay of the view that raised the event.
        /// </summary>
        public OsgHudRef HUD { get; set; }

        /// <summary>
        /// The key pressed, in the view's key codes.
        /// </summary>
        public int RawKey { get; set; }

        /// <summary>
        /// Set by the handler to tell the view how the event was handled.
        /// </summary>
        public int ExitCode { get; set; }

        private static readonly Dictionary<string, IntPtr> s_modelCaches = new Dictionary<string, IntPtr>();

        /// <summary>
        /// The renderer's cache of drawn model objects for the named view ("CAD" for the editing views), made on
        /// first request and kept for the program's run.
        /// </summary>
        public static unsafe void* getModelCache(string name)
        {
            lock (s_modelCaches)
            {
                IntPtr cache;
                if (!s_modelCaches.TryGetValue(name, out cache))
                {
                    cache = Marshal.AllocHGlobal(sizeof(ModelCache));
                    *(ModelCache*)cache = new ModelCache();
                    s_modelCaches[name] = cache;
                }
                return (void*)cache;
            }
        }
    }
}
