using System;
using System.Runtime.ConstrainedExecution;
using System.Runtime.ExceptionServices;
using System.Drawing;
using System.Collections.Generic;

using log4net;

using Cyvovo.Core.Log;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Core.Model;
using Cyvovo.Core.Math;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.UI;
using Cyvovo.Novapoint.Core.IO;

// Do not use using for Novapoint.Core.UI.CadStyles because the LineStyle conflicts with
// System.Drawing.LineStyle. At the moment, dcm::LineStyle is use everywhere, we keep using it.
using dcm = Cyvovo.Novapoint.Core.UI.CadStyles;


namespace Cyvovo.Novapoint.Core.PresentAs.Dgn
{
    public class FontInfo
    {
        public string familyName;
        public double ratio;
        public bool isBold;
        public bool isItalic;
        public UInt32 fontEntryId;
    }

    /// <summary>
    /// Export options for the DGN target. Reset() restores a white background with the geometry
    /// type suffix and the 3D window both switched on.
    /// </summary>
    public class PresentAsDgnOptions
    {
        // Background color, reset to white by Reset().
        private Color m_bgColor;

        /// <summary>
        /// When true, getLevelName appends "_" plus the render handler name to the group name.
        /// </summary>
        private bool m_useGemetryTypeAsSurfix;
        private bool m_is3dWindow;

        public PresentAsDgnOptions(Color bgColor, bool useGemetryTypeAsSurfix, bool is3dWindow)
        {
            m_bgColor = bgColor;
            m_useGemetryTypeAsSurfix = useGemetryTypeAsSurfix;
            m_is3dWindow = is3dWindow;
        }

        public Color BgColor
        {
            get
            {
                return m_bgColor;
            }
            set
            {
                m_bgColor = value;
            }
        }

        public bool UseGemetryTypeAsSurfix
        {
            get
            {
                return m_useGemetryTypeAsSurfix;
            }
            set
            {
                m_useGemetryTypeAsSurfix = value;
            }
        }

        public bool Is3dWindow
        {
            get
            {
                return m_is3dWindow;
            }
            set
            {
                m_is3dWindow = value;
            }
        }

        public void Reset()
        {
            m_bgColor = Color.White;
            m_useGemetryTypeAsSurfix = true;
            m_is3dWindow = true;
        }
    }

    public unsafe partial class DgnRenderTarget : IRenderTarget, IDisposable
    {
        #region Public data members

        public OdDgDatabase *Database;
        public OdDgModel    *Model;
        public OdDgLevelTable *LevelTable;
        public OdDgMaterialTable *MaterialTable;
        public OdDgLineStyleTable *LsTable;
        public string FileName;

        #endregion
        #region Protected data members

        /// <summary>
        /// Keyed by handler reference. It is null until createLevelMapping runs, so getLevelName
        /// must not be called before that.
        /// </summary>
        protected Dictionary<IRenderHandler, DrawingRuleTreeNode> m_levelNameMapping;

        protected NativeDatabase *m_db;
        protected NativeModel *m_model;
        protected NativeLevelTable *m_levelTable;
        protected NativeMaterialTable *m_materialTable;
        protected NativeLineStyleTable *m_lsTable;

        // for level/mtr/ls indexing
        protected int m_levelIndex;
        protected int m_materialIndex;
        protected int m_lsIndex;

        protected ILog m_log;
        protected IUserLog m_userLog;

        protected PresentAsDgnOptions m_options;

        protected FontInfo m_defaultFont;

        // for CD3
        protected OdGeMatrix3d *m_transform;

        #endregion
        #region Private data members

        private ViewportBase m_viewport_;
        private DrawingArea m_drawingArea_;
        private CancelRendering m_CancelRendering;

        #endregion

        /// <summary>
        /// All native pointers start null. Only the loggers are created here.
        /// </summary>
        public DgnRenderTarget()
        {
            m_transform = null;
            m_log = null;
            m_userLog = null;
            m_levelNameMapping = null;

            Database = null;
            m_db = null;
            m_model = null;
            Model = null;
            LevelTable = null;
            m_levelTable = null;

            MaterialTable = null;
            m_materialTable = null;

            m_lsTable = null;
            LsTable = null;

            m_log = LogManager.GetLogger(typeof(DgnRenderTarget));
            m_userLog = UserLogManager.GetLogger(typeof(DgnRenderTarget));
        }

        #region Disposable
        ~DgnRenderTarget()
        {
            Dispose(false);
        }

        /// <summary>
        /// Releases the resources of the render target.
        /// </summary>
        /// <param name="disposing_">True if called from Dispose(), false if called from the finalizer.</param>
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing_)
        {
            // Both the Dispose and finalizer paths call CleanUp, so native state is handled the
            // same way whichever path runs.
            if (disposing_)
            {
                CleanUp();
            }
            else
            {
                CleanUp();
            }
        }

        /// <summary>
        /// IDisposable interface implementation.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // Take the instance off the finalization queue.
            GC.SuppressFinalize(this);
        }
        #endregion

        /// <summary>
        /// Initialize the DGN output device as render target.
        /// Takes a Novapoint 3D model and its spatial reference to
        /// initialize the output device and create the map, level, color and other needed
        /// objects in the internal maps.
        /// 
        /// This method has to be called before the actual rendering takes place.
        /// </summary>
        /// <param name="dgnFileName"></param>
        /// <param name="bgColor"></param>
        /// <param name="useGemetryTypeAsSurfix"></param>
        /// <param name="is3dWindow"></param>
        /// <param name="model"></param>
        /// <param name="renderMgr"></param>
        public bool Initialize(string dgnFileName, Color bgColor, bool useGemetryTypeAsSurfix, bool is3dWindow, 
            QuadriModel model, RenderManager renderMgr)
        {
            // The total 3D model length units
            // Use in order to set M_pUoR values inside the DGN database
            var modelUnits = UnitUtil.Instance.GetLinearUnit(model);

            // Units come from the model so the DGN database is set up in the model's own linear
            // unit rather than the meter default.
            return Initialize(dgnFileName, bgColor, useGemetryTypeAsSurfix, is3dWindow, modelUnits, renderMgr);
        }

        /// <summary>
        /// Initialize the DGN output device as render target.
        /// 
        /// This method has to be called before the actual rendering takes place.
        /// </summary>
        /// <param name="dgnFileName"></param>
        /// <param name="bgColor"></param>
        /// <param name="useGemetryTypeAsSurfix"></param>
        /// <param name="is3dWindow"></param>
        /// <param name="renderMgr"></param>
        public bool Initialize(string dgnFileName, Color bgColor, bool useGemetryTypeAsSurfix, bool is3dWindow, RenderManager renderMgr)
        {
            // Initialize with LinearUnits.Meter, i.e - M_pUoR will be 1000.0
            // See coordinate system description inside the DGN file format documentation
            return Initialize(dgnFileName, bgColor, useGemetryTypeAsSurfix, is3dWindow, LinearUnits.Meter, renderMgr);
        }

        #region IRenderTarget member methods implementation
        public virtual CancelRendering CancelRendering
        {
            get
            {
                // Created on first access. The same instance is returned from then on.
                if (m_CancelRendering == null)
                {
                    m_CancelRendering = new DefaultCancelRenderingImpl();
                }
                return m_CancelRendering;
            }
        }

        public virtual ViewportBase Viewport
        {
            get
            {
                return m_viewport_;
            }
            set
            {
                m_viewport_ = value;
            }
        }

        public virtual DrawingArea DrawingArea
        {
            get
            {
                return m_drawingArea_;
            }
            set
            {
                m_drawingArea_ = value;
            }
        }

        public virtual void BeginRendering()
        {
            // Level, material and line style counters restart at zero for every rendering pass.
            m_levelIndex = 0;
            m_materialIndex = 0;
            m_lsIndex = 0;
        }

        public virtual void EndRendering()
        {
        }
        #endregion

        /// <summary>
        /// DGN present options 
        /// </summary>
        public PresentAsDgnOptions Options
        {
            get
            {
                return m_options;
            }
        }
         
        /// <summary>
        /// Creates the mapping between the processed model's (Novapoint) RuleTree-root (top-most) level name 
        /// and the renderhandler for that particular level. The mapping is saved ONLY for DrawingRuleTreeNode's.
        /// </summary>
        /// <param name="renderMgr"></param>
        protected void createLevelMapping(RenderManager renderMgr)
        {
            RuleTree drawingRuleTree = null;

            // Since RenderHandler is a reference type, we can use it as the key for hashtable.
            m_levelNameMapping = new System.Collections.Generic.Dictionary<IRenderHandler, DrawingRuleTreeNode>();

            // If the tree has no root, the map stays empty and every handler falls back to its own
            // Name as the level name.
            drawingRuleTree = renderMgr.DrawingRuleTree;
            if (drawingRuleTree.Root != null)
            {
                // create level mapping for the root node
                createLevelMappingForNode(drawingRuleTree.Root);
            }
        }

        /// <summary>
        /// Creates the mapping between the processed model's (Novapoint) level name 
        /// and the renderhandler for that particular level. The mapping is saved ONLY for DrawingRuleTreeNode's.
        /// </summary>
        /// <param name="node">The subnode to process - node[n] which will be enumerated by createLevelMapping()</param>
        protected void createLevelMappingForNode(IRuleNode node)
        {
            DrawingRuleTreeNode nodeAsWrapperNode = null;
            RenderHandlerProxy renderHandlerProxy = null;
            IRenderHandler rh = null;

            renderHandlerProxy = null;
            rh = null;
       
            // Nodes that are not DrawingRuleTreeNode are skipped together with their whole
            // subtree, because children are only visited below.
            nodeAsWrapperNode = node as DrawingRuleTreeNode;
            if(null != nodeAsWrapperNode)
            {
                // A handler reached twice makes Dictionary.Add throw ArgumentException. On the
                // non-proxy path that exception leaves this method.
                foreach (IRenderHandler rhe in nodeAsWrapperNode.RenderHandlers)
                {
                    renderHandlerProxy = rhe as RenderHandlerProxy;

                    // check if we have a proxy and so need to initialize the actual render handler first
                    if (null != renderHandlerProxy)
                    {
                        try
                        {
                            // The proxy is resolved against this target. A null result is not
                            // mapped, so that handler keeps its own Name as the level name.
                            rh = renderHandlerProxy.RenderHandler(this);
                            if (null != rh)
                            {
                                // Store the association between the render handler and the drawing rule tree node.
                                // Since the render handler is a reference type and the mapping is not modified after 
                                // this point ( up to this method execution) we can reference internally this obj for consistency.
                                m_levelNameMapping.Add(rh, nodeAsWrapperNode);
                            }
                        }
                        catch (Exception e)
                        {
                            // This also catches a duplicate-key error from Add, so a failing proxy
                            // is logged and skipped without stopping the walk.
                            m_log.Error(e.Message, e);
                        }
                    }
                    else
                    {
                        // Store the association between the render handler and the drawing rule tree node.
                        // Because we don't use a proxy we are sure the renderHandler was initialized
                        // as IRenderHandler.
                        m_levelNameMapping.Add(rhe, nodeAsWrapperNode);
                    }
                }

                // Recursively create mapping for all children of the branch node.
                foreach (IRuleNode child in nodeAsWrapperNode.Children)
                {
                    // Recursion depth equals the depth of the rule tree.
                    createLevelMappingForNode(child);
                }
            }
        }

        /// <summary>
        /// Returns the level name for a given IRenderHandler (ODA render handler)
        /// Indirect mapping between the ODA render handler and the level(node) name
        /// </summary>
        /// <param name="renderHandler"></param>
        /// <returns></returns>
        public string getLevelName(IRenderHandler renderHandler)
        {
            string levelName = null;
            DrawingRuleTreeNode node = null;

            // Default is the type of the render handler
            levelName = renderHandler.Name;
            node = null;

            // With node text "Road" and handler Name "Line", the result is "Road_Line" with the
            // suffix option on and "Road" with it off. Blank or whitespace-only text gives "Line".
            if (m_levelNameMapping.TryGetValue(renderHandler, out node))
            {
                // Use the object group name in the IDGN files.
                if (false == string.IsNullOrWhiteSpace(node.Text))
                {
                    levelName = node.Text;
                    if (true == m_options.UseGemetryTypeAsSurfix)
                    {
                        // Use the name as a surfix
                        levelName = levelName + "_" + renderHandler.Name;
                    }
                }
            }

            return levelName;
        }

        public uint getColorIndex(int r, int g, int b)
        {
            uint returnValue = default(uint);
            // Packs the colour as 0x00BBGGRR. Each component is cut to its low 8 bits first, so
            // 256 becomes 0 and -1 becomes 255. For example, r=255, g=128, b=0 gives 0x000080FF.
            returnValue = Module1.ccn(Database, (((byte)r) | ((uint)((byte)g)) << 8) | ((uint)((byte)b)) << 16);
            // Keeps this object reachable until the native call has returned, so the finalizer
            // (which calls CleanUp) cannot run while Database is still in use.
            GC.KeepAlive(this);
            return returnValue;
        }

        public void createLineStyle(ref LineStyleRecordHandle newLs, IRenderHandler renderHandler, dcm.LineStyle* dcmLs, bool useUniqueIndex)
        {
            LineStyleRecordHandle myNewLs = default(LineStyleRecordHandle);
            string levelName = null;
            bool ownsNewLs = false;

            // The level name comes from the handler mapping, so createLevelMapping must have run
            // first.
            levelName = this.getLevelName(renderHandler);

            // some render handlers don't use line styles (e.g.4 TrimSurfaceRenderHandler)
            createLineStyle(ref myNewLs, levelName, dcmLs, useUniqueIndex);

            try
            {
                try
                {
                    // The new handle wraps the same object as the temporary one, which is then
                    // disposed.
                    newLs = new LineStyleRecordHandle(myNewLs.GetObject());
                    ownsNewLs = true;
                }
                finally
                {
                    myNewLs.Dispose();
                }
                // Once the temporary is released without error, ownership passes to the caller. If
                // disposing the temporary throws, ownsNewLs is still true and newLs is disposed
                // before the exception leaves.
                ownsNewLs = false;
            }
            finally
            {
                if (ownsNewLs)
                    newLs.Dispose();
            }
        }
    }
}
