/*
 * Holds the state of one export to a 3D PDF: the file name, options, occlusion filter, cancel
 * flag, progress item and a native PRC file pointer. Initialize stores the file name and options
 * and takes the rule tree root. SetRenderManager must run before DoExport, which hands this target
 * to the render manager and reports progress. EndRendering then closes the PRC groups that are
 * still open and frees the native file. CancelExport sets a shared flag that DoExport reads after
 * rendering.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Xml;
using log4net;
using Cyvovo.Core.Math;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Core.UI.Progress;
using Cyvovo.Novapoint.Core.IO;
using Cyvovo.Novapoint.Core.UI;
namespace Cyvovo.Novapoint.Core.PresentAs.Pdf3D;
public class Pdf3DRenderTarget : IRenderTarget
{
	private DrawingArea m_drawingArea;

	private ViewportBase m_viewport;

	private DrawingRuleTreeNode m_ruleTree;

	public Point3D Center;

	private IDrawingCache m_drawingCache;

	/// <summary>
	/// This class never assigns it. EndRendering destroys and frees it when it is non-null.
	/// </summary>
	public unsafe oPRCFile* m_prcFile;

	private VRPresentationTaskSerializer.ImageResolutionConcepts m_terrainTexturePixelSizeMode;

	private double m_terrainTexturePixelSize;

	/// <summary>
	/// EndRendering makes one ClosePrcFile call for each entry and then clears the list.
	/// </summary>
	public readonly List<DrawingRuleTreeNode> m_ActiveGroupsPath = new List<DrawingRuleTreeNode>();

	/// <summary>
	/// EndGroup pops a name and closes a PRC group only while this stack is non-empty.
	/// </summary>
	private readonly Stack<string> m_Groups = new Stack<string>();

	private static ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

	private DefaultCancelRenderingImpl m_bCancel;

	private PresentAsPdf3DOptions m_options;

	private string FileName;

	private IProgressItem m_progressItem;

	/// <summary>
	/// When this is non-null at EndRendering, one extra ClosePrcFile call is made before the groups
	/// are closed.
	/// </summary>
	private IRenderHandler m_LatestRH;

	private RenderManager m_renderManager;

	private OcclusionRenderFilter m_occlusionRenderFilter;

	private string m_ActiveGroup;

	public virtual DrawingArea DrawingArea
	{
		get
		{
			return m_drawingArea;
		}
		set
		{
			m_drawingArea = value;
		}
	}

	public virtual ViewportBase Viewport
	{
		get
		{
			return m_viewport;
		}
		set
		{
			m_viewport = value;
		}
	}

	public virtual DrawingRuleTreeNode RuleTree
	{
		get
		{
			return m_ruleTree;
		}
		set
		{
			m_ruleTree = value;
		}
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public bool Initialize(string pdfFileName, PresentAsPdf3DOptions options, RenderManager renderMgr, OcclusionRenderFilter occlusionFilter)
	{
		// A null, empty or whitespace name returns false and leaves all state as it was.
		if (string.IsNullOrWhiteSpace(pdfFileName))
		{
			return false;
		}
		FileName = pdfFileName;
		m_options = options;
		m_occlusionRenderFilter = occlusionFilter;
		// The boundary goes to the filter only when both the filter and a boundary exist.
		if ((object)m_occlusionRenderFilter != null && (object)options.GetBoundary() != null)
		{
			m_occlusionRenderFilter.setPolygonBoundary2D(options.GetBoundary());
		}
		// A fresh cancel object on each Initialize keeps an earlier cancellation from carrying
		// over.
		m_bCancel = new DefaultCancelRenderingImpl();
		DrawingRuleTree drawingRuleTree = renderMgr.DrawingRuleTree;
		RuleTree = drawingRuleTree.Root as DrawingRuleTreeNode;
		m_ActiveGroup = null;
		return true;
	}

	public void Close()
	{
	}

	public unsafe void EndGroup()
	{
		if (m_Groups.Count > 0)
		{
			Module1.ClosePrcFile(m_prcFile);
			// The active group becomes the name that was pushed most recently.
			m_ActiveGroup = m_Groups.Pop();
		}
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public bool DoExport(IProgressItem pItem)
	{
		m_progressItem = pItem;
		// Progress runs on a scale of 100. One step is taken before rendering, and the full 100 is
		// added only when the export is not canceled.
		pItem.StartProcess(100L);
		m_progressItem.PerformStep();
		pItem.SetMessage("Exporting to 3D PDF...");
		// m_renderManager comes only from SetRenderManager.
		m_renderManager.Render(this);
		if (m_bCancel.IsCanceled)
		{
			return false;
		}
		pItem.PerformStep(100L);
		return true;
	}

	public PresentAsPdf3DOptions Options => m_options;

	public virtual unsafe void EndRendering()
	{
		if (m_LatestRH != null)
		{
			Module1.ClosePrcFile(m_prcFile);
			m_LatestRH = null;
		}
		// Each node stands for one open group, so the node itself is not read.
		foreach (DrawingRuleTreeNode item in m_ActiveGroupsPath)
		{
			Module1.ClosePrcFile(m_prcFile);
		}
		m_ActiveGroupsPath.Clear();
		Module1.IsPrcFileOpen(m_prcFile);
		oPRCFile* prcFile = m_prcFile;
		if (prcFile != null)
		{
			// The PRC file is destroyed before its memory is released.
			Module1.DestroyPrcFile(prcFile);
			Module1.delete((void*)prcFile, 760uL);
		}
	}

	public virtual IDrawingCache DrawingCacheRegister
	{
		get
		{
			return m_drawingCache;
		}
		set
		{
			m_drawingCache = value;
		}
	}

	public virtual CancelRendering CancelRendering => m_bCancel;

	public OcclusionRenderFilter OccFilter => m_occlusionRenderFilter;

	public IProgressItem ProgressItem => m_progressItem;

	public void CancelExport()
	{
		m_bCancel.IsCanceled = true;
	}

	public void SetRenderManager(RenderManager rm)
	{
		m_renderManager = rm;
	}

	public VRPresentationTaskSerializer.ImageResolutionConcepts TerrainTexturePixelSizeMode => m_terrainTexturePixelSizeMode;

	public double TerrainTexturePixelSize
	{
		get
		{
			return m_terrainTexturePixelSize;
		}
		set
		{
			m_terrainTexturePixelSize = value;
		}
	}

	/// <summary>
	/// A missing child node gives 0, and so does text that fails to parse, because TryParse sets
	/// result to 0 on failure. Invariant culture with NumberStyles.Any reads "1,234.5" as 1234.5,
	/// whatever the user's locale.
	/// </summary>
	private static double ReadDoubleFromXML(XmlNode xml, string nodeName)
	{
		if (xml[nodeName] == null)
		{
			return 0.0;
		}
		double result = 0.0;
		double.TryParse(xml[nodeName].InnerText, NumberStyles.Any, NumberFormatInfo.InvariantInfo, out result);
		return result;
	}
}
