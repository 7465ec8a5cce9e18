/*
 * Turns the output of drawing rules into a DWG drawing and keeps the layer-mapping XML that names
 * the drawing's layers. The constructor fills a table of presenters keyed by render handler class
 * id, and gives each one a back reference to this object. The DoConvert overloads load or reuse a
 * RenderManager, put layer names into m_names and an optional field-code index into m_objIndex,
 * then hand everything to the progress manager's worker. The BuildDrawingRulePresentAsInfo and
 * UpdatePresentAsNode routines walk a rule tree alongside an XML tree of PresentNode, Layer and
 * Children elements. They match existing elements by position and append new ones, so layer ids
 * already written are kept on later runs. Static helpers find the mapping file and convert layer
 * tables between XML and spreadsheet form.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using SI = System.Int32;
using SStr = System.String;
using log4net;
using Cyvovo.Core.Application;
using Cyvovo.Core.IO;
using Cyvovo.Core.Log;
using Cyvovo.Core.Model;
using Cyvovo.Core.UI;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Core.UI.Progress;
using Cyvovo.Novapoint.Core.IO;
using Cyvovo.Novapoint.Core.Tools.Utilities;
using Cyvovo.Novapoint.Toolkits;
using Cyvovo.Novapoint.UserControls;

namespace Cyvovo.Novapoint.Core.PresentAs
{
	#region class MapAsDwg
	public partial class MapAsDwg : IDisposable
	{
		#region static public members
		/// <summary>
		/// Static so that static helpers such as GetConfigFile and the spreadsheet converters can
		/// log through the same logger as the instance methods.
		/// </summary>
		public static ILog m_log = LogManager.GetLogger(typeof(MapAsDwg));
		/// <summary>
		/// User-facing log; the shown code writes to it only when a drawing rule file fails to
		/// parse during DTD-validated loading.
		/// </summary>
		public static IUserLog m_userLog = UserLogManager.GetLogger(typeof(MapAsDwg));
		#endregion
		
		#region protected
		/// <summary>
		/// (IPresentRenderHandlerAsDwg <--> RenderHandler) 
		/// </summary>
		protected Hashtable m_presenters; 
		/// <summary>
		/// Maps render handler objects to final layer name strings. The BuildNames routines and
		/// BuildNamesWithConfigWithTheme fill it, and GetName reads it back. The window-based
		/// DoConvert overload clears it before it rebuilds names.
		/// </summary>
		protected Hashtable m_names;
		/// <summary>
		/// Field-code index built from the options when IsFieldCodeLayer is set, or by
		/// CreateCodeIndex. It stays null otherwise, and GetCodeIndex returns it as is.
		/// </summary>
		protected ObjectCodeIndexWrapper m_objIndex;
		protected int m_layerIndex;
		/// <summary>
		/// Native drawing-database pointers. The constructor sets them all to null, and of these
		/// only m_transform is freed by ReleaseResources.
		/// </summary>
		protected unsafe OdDbLayerTable* m_layerTable;
		protected unsafe OdDbDatabase* m_db;
		protected unsafe OdDbBlockTableRecord* m_blockTableRec;
		/// <summary>
		/// Exposed read-only through Options; the constructor leaves it null.
		/// </summary>
		protected PresentAsDwgOptions m_options;
		protected unsafe ClipData* m_clipData;
		protected RenderManager m_submodelRenderMgr;		
		protected unsafe OdDbBlockTableRecord* m_blockDef;
		protected Dictionary<SStr, SStr> m_submodel2BlockName;
		/// <summary>
		/// Freed and reset to null in ReleaseResources, so a second release call skips it instead
		/// of freeing it twice.
		/// </summary>
		protected unsafe OdGeMatrix3d* m_transform;
		
		/// <summary>
		/// Accumulates time between BeginValidate and EndValidate calls. IsShouldValidate compares
		/// the total against one minute.
		/// </summary>
		protected Stopwatch m_validateCounter;

		protected HashSet<SI> m_exportedFeatureBySubModel;
		#endregion // protected
		
		/// <summary>
		/// Registers every default presenter in m_presenters under its own RenderHandlerClassId.
		/// Because the Hashtable indexer overwrites, a later presenter reporting the same class id
		/// replaces an earlier one instead of throwing. Each presenter also gets MapAsDWGObj set to
		/// this instance so it can reach shared state such as names and the field-code index.
		/// </summary>
		public unsafe MapAsDwg()
		{
			m_layerIndex = 0;
			m_layerTable = null;
			m_db = null;
			m_blockTableRec = null;
			m_options = null;
			m_clipData = null;
			m_submodelRenderMgr = null;			
			m_blockDef = null;
			m_transform = null;
			m_exportedFeatureBySubModel = null;
			m_objIndex = null;
			m_names = new Hashtable ();
			
			m_presenters = new Hashtable(); // (IPresentRenderHandlerAsDwg <--> RenderHandler)
			
			// Reused as the local for the last two presenter blocks; the earlier blocks declare
			// their own scoped locals.
			IPresentRenderHandlerAsDwg render;

			{
				// line render handler
				IPresentRenderHandlerAsDwg line = new DefaultOSGLinePresenter();
				// The key is the handler's class id, which lets a render handler's class be
				// matched to the presenter that can write it as DWG.
				m_presenters[line.RenderHandlerClassId] = line;
				// Back reference that gives the presenter access to the converter that owns it.
				line.MapAsDWGObj = this;
			}

			{
				// point render handler
				IPresentRenderHandlerAsDwg point = new DefaultOSGPointPresenter();
				m_presenters[point.RenderHandlerClassId] = point;
				point.MapAsDWGObj = this;
			}

			{
				// surface render handler
				IPresentRenderHandlerAsDwg surface = new DefaultOSGSurfacePresenter();
				m_presenters[surface.RenderHandlerClassId] = surface;
				surface.MapAsDWGObj = this;
			}

			{
				// text render handler
				IPresentRenderHandlerAsDwg text = new DefaultOSGTextPresenter();
				m_presenters[text.RenderHandlerClassId] = text;
				text.MapAsDWGObj = this;
			}

			{
				// text symbol render handler
				IPresentRenderHandlerAsDwg textsymbol = new DefaultOSGTextSymbolPresenter();
				m_presenters[textsymbol.RenderHandlerClassId] = textsymbol;
				textsymbol.MapAsDWGObj = this;
			}

			{
				// solid render handler
				IPresentRenderHandlerAsDwg solid = new DefaultOSGSolidPresenter();
				m_presenters[solid.RenderHandlerClassId] = solid;
				solid.MapAsDWGObj = this;
			}

			{
				// Default Pattern Style Line render handler
				IPresentRenderHandlerAsDwg patternStyleLine = new PatternStyleOSGPresenter();
				m_presenters[patternStyleLine.RenderHandlerClassId] = patternStyleLine;
				patternStyleLine.MapAsDWGObj = this;

			}
			{
				// Default Linestyle render handler
				IPresentRenderHandlerAsDwg linestylePresenter = new LineStyleOSGPresenter();
				m_presenters[linestylePresenter.RenderHandlerClassId] = linestylePresenter;
				linestylePresenter.MapAsDWGObj = this;
			}

			{
				// TIN render handler
				IPresentRenderHandlerAsDwg tin = new TinOSGPresenter();
				m_presenters[tin.RenderHandlerClassId] = tin;
				tin.MapAsDWGObj = this;
			}

			{
				// Default Vector symbols render handler
				IPresentRenderHandlerAsDwg symbol = new VectorSymbolOSGPresenter();
				m_presenters[symbol.RenderHandlerClassId] = symbol;
				symbol.MapAsDWGObj = this;

			}
			{
				// contour line render handler
				IPresentRenderHandlerAsDwg contourLineBase = new ContourLinesOSGHandlerPresenter();
				m_presenters[contourLineBase.RenderHandlerClassId] = contourLineBase;
				contourLineBase.MapAsDWGObj = this;

			}
			{
				// isoline render handler
				IPresentRenderHandlerAsDwg isoline = new IsolinesOSGHandlerPresenter();
				m_presenters[isoline.RenderHandlerClassId] = isoline;
				isoline.MapAsDWGObj = this;				
			}

			{
				// color stripe render handler
				render = new ColorStripeOSGPresenter();
				m_presenters[render.RenderHandlerClassId] = render;
				render.MapAsDWGObj = this;

			}

           {
				// GeoSuite borehole symbol render handler
				render = new GeoSuiteBoreholeSymbolPresenter();
				m_presenters[render.RenderHandlerClassId] = render;
				render.MapAsDWGObj = this;

			}

        }

		/// <summary>
		/// Shared release path for both Dispose branches. It resets m_transform to null after the
		/// native delete, so calling it again does not free the same block twice. GC.KeepAlive
		/// keeps this object reachable until the native free has completed.
		/// </summary>
		private unsafe void ReleaseResources()
		{
			IDisposable disposable = m_presenters as IDisposable;
			if (null != disposable)
			{
				disposable.Dispose();
			}
			OdGeMatrix3d* transform = m_transform;
			if (null != transform)
			{
				Module1.delete((void*)transform, 128UL);
				m_transform = null;
			}
			GC.KeepAlive(this);
		}
		
		/// <summary>
		/// Managed-dispose path; it currently does the same work as the unmanaged path by
		/// delegating to ReleaseResources.
		/// </summary>
		private void DisposeResources()
		{
			ReleaseResources();
		}

		#region DoConvert
		/// <summary>
		/// Perform Novapoint to Dwg conversion using the specified drawing rule, FeatureSet and NetElementSet with the specified options.
		/// Presentation layer names are extracted from the drawing rule.
		/// </summary>
		/// <param name="drawingRuleFile">The drawing rule.  The entire validation chain will be performed.</param>
		/// <param name="dataSet">The FeatureSet.</param>
		/// <param name="netSet">The NetElementSet.</param>
		/// <param name="dwgFilename">File to save result</param>
		/// <param name="options">Options to save as Dwg follow QuadriFeatureObjectsToDwgWindowOptions </param>
		/// <returns></returns>
		public bool DoConvert(string drawingRuleFile, QuadriFeatureSet dataSet, QuadriNetElementSet netSet, string dwgFilename, PresentAsDwgOptions options)
		{
			// A fresh manager owned by this call, so loading the rule file here does not touch any
			// window's render state.
			RenderManager renderManager = new RenderManager();
			try
			{
				// The reader args carry this manager's factory registry, so handlers created while
				// the XML is read are built through it. A load failure is logged and returns false
				// before any data is rendered.
				renderManager.DrawingRuleTree.ReadFromXML(drawingRuleFile, CreateRuleTreeReader(renderManager));
			}
			catch (Exception e)
			{
				m_log.Error("Error loading drawing rule", e);
				return false;
			}

			// Feature and net-element sets are each optional; when both are given, both are built
			// into the same manager.
			if (dataSet != null)
				renderManager.BuildDrawing(dataSet, true);

			if (netSet != null)
				renderManager.BuildDrawing(netSet, true);

			DrawingRuleTreeNode renderRootNode = renderManager.DrawingRuleTree.Root as DrawingRuleTreeNode;
			// Layer names come from the mapping file only when the option asks for it and the tree
			// root is a DrawingRuleTreeNode. Otherwise m_names is left as it is.
			if ((null != renderRootNode) && (options.IsLayerFromDrawingRule))
			{
				QuadriModel model = dataSet.Model;
				BuildNamesWithConfigWithTheme(renderRootNode, drawingRuleFile, options, model);
			}

			if (options.IsFieldCodeLayer == true)
			{
				QuadriModel model = dataSet.Model;
				String seperator = options.MultiFieldCodeSeparator;
				List<FieldCodeComposite> fieldCodes = options.FieldCodes;
				// The index is stored on the instance so that presenters reaching back through
				// MapAsDWGObj, or callers of GetCodeIndex, can look up codes during export.
				m_objIndex = FieldCodeComposite.BuildFieldCodeIndex(model, fieldCodes, seperator);

			}


			// A null render target means there are no cached scene nodes. CanRender then skips the
			// handler's own check and relies on the presenter alone.
			return DoConvert(renderManager, null, dwgFilename, options);
		}

		/// <summary>
		/// Perform Novapoint to Dwg conversion using the specified drawing rule, FeatureSet with the specified options.
		/// Presentation layer names are extracted from the drawing rule.
		/// </summary>
		/// <param name="drawingRuleFile">The drawing rule.  The entire validation chain will be performed.</param>
		/// <param name="dataSet">The FeatureSet.</param>
		/// <param name="dwgFilename">File to save result</param>
		/// <param name="options">Options to save as Dwg follow QuadriFeatureObjectsToDwgWindowOptions </param>
		/// <returns></returns>
		public bool DoConvert(string drawingRuleFile, QuadriFeatureSet dataSet, string dwgFilename, PresentAsDwgOptions options)
		{
			return this.DoConvert(drawingRuleFile, dataSet, null, dwgFilename, options);
		}
		
		/// <summary>
		/// Perform Novapoint to Dwg conversion using the specified dataWindow with the specified options.
		/// Presentation layer names are extracted from the dataWindow CurrentDrawingRule.
		/// </summary>
		/// <param name="dataWnd">The dataWindow represents the dataSet to save to Dwg.</param>
		/// <param name="dwgFileName">File to save result</param>
		/// <param name="options">Options to save as Dwg follow QuadriFeatureObjectsToDwgWindowOptions </param>
		/// <returns></returns>
		public bool DoConvert(GraphicalWindow dataWnd, string dwgFileName, PresentAsDwgOptions options)
		{
			// Defaults are supplied here so the two-argument overload, which passes null, still
			// works.
			if (null == options)
			{
				options = new PresentAsDwgOptions();
			}

			// Clears names left from an earlier conversion with this instance, so stale
			// handler-to-name pairs cannot leak into this drawing.
			m_names.Clear();
			RenderManager renderManager = dataWnd.RenderManager;
			DrawingRuleTreeNode renderRootNode = renderManager.DrawingRuleTree.Root as DrawingRuleTreeNode;
			QuadriModel qmodel = null;
			// The first displayed object set whose model has the expected type is used. If none
			// has one, the active model from the data manager is the fallback, which can still be
			// null.
			foreach (SourceDisplayDataPair dataSourcePair in dataWnd.Data)
			{
				qmodel = dataSourcePair.Display.ObjectSet.Model as QuadriModel;
				if (null != qmodel)
					break;
			}
			if (null == qmodel)
				qmodel = ApplicationBase.DataManager.ActiveModel as QuadriModel;

			// The drawing rule file name is needed to locate the matching layer-mapping file, so
			// this step also requires a current drawing rule.
			if ((null != renderRootNode) && (options.IsLayerFromDrawingRule) && (null != dataWnd.CurrentDrawingRule))
			{
				SStr drawingRuleFile = dataWnd.CurrentDrawingRule.FileName.FullName;
				BuildNamesWithConfigWithTheme(renderRootNode, drawingRuleFile, options, qmodel);
			}

			// Unlike the file-based overload, this guards against a null model before building the
			// index.
			if (options.IsFieldCodeLayer == true && null!=qmodel)
			{
				QuadriModel model = qmodel;
				String seperator = options.MultiFieldCodeSeparator;
				List<FieldCodeComposite> fieldCodes = options.FieldCodes;
				m_objIndex = FieldCodeComposite.BuildFieldCodeIndex(model, fieldCodes, seperator);

			}

			IRenderTarget renderTarget = null;
			// The target is looked up by property name through reflection. If the window type has
			// no OsgRenderTarget property, or its value is not an IRenderTarget, the conversion
			// runs without a node cache.
			PropertyInfo p = ((object)dataWnd).GetType().GetProperty("OsgRenderTarget");
			if (null != p)
			{
				renderTarget = p.GetValue(dataWnd) as IRenderTarget;
			}
			return DoConvert(renderManager, renderTarget, dwgFileName, options);
		}

		/// <summary>
		/// Perform Novapoint to Dwg conversion using the specified dataWindow with default options.
		/// Presentation layer names are extracted from the dataWindow CurrentDrawingRule.
		/// </summary>
		/// <param name="dataWnd">The dataWindow represents the dataSet to save to Dwg.</param>
		/// <param name="dwgFileName">File to save result</param>
		/// <returns></returns>
		public bool DoConvert(GraphicalWindow dataWnd, string dwgFileName)
		{
			return (DoConvert(dataWnd, dwgFileName, null));
		}

		/// <summary>
		/// The actual conversion function.
		/// RenderTarget serves as a cache for OsgNode to avoid redundant regeneration, if one is present. 
		/// </summary>
		/// <param name="renderManager">The renderList information </param>
		/// <param name="renderTarget">The renderTarget serve as a cache for OsgNode</param>
		/// <param name="dwgFileName">File to save result</param>
		/// <param name="options">options to save as dwg</param>
		/// <returns></returns>
		public bool DoConvert(RenderManager renderManager, IRenderTarget renderTarget, string dwgFileName, PresentAsDwgOptions options)
		{
			// The conversion runs through the application's progress manager as a visible,
			// top-most task. The worker receives all four inputs packed into one parameter object,
			// and the result is whatever StartProgress reports.
			IProgressManager pm = Cyvovo.Core.Application.ApplicationBase.Instance.ProgressManager;
			WorkerWithArgumentDelegate pWorker = new WorkerWithArgumentDelegate(DoConvertWithProgress);
			DoConvertParams convertParams = new DoConvertParams(renderManager, renderTarget, dwgFileName, options);
			return pm.StartProgress(ProgressFlags.Visible | ProgressFlags.MakeTop, pWorker, (object)convertParams);
		}
		#endregion // DoConvert

		#region BuildDrawingRulePresentAsInfo
		/// <summary>
		/// Recursive builder. For a DrawingRuleTreeNode it pairs each render handler that is not
		/// ignored with the next Layer element under presentAsNode, creating elements once the
		/// existing ones run out. It writes ClassID, className, name and defaultName, adds a
		/// PresentAsLayer to layerTable, and then recurses into the children, pairing them with
		/// PresentNode elements. A RuleThemeNode only recurses. Every path returns true, and
		/// exceptions while walking children are logged instead of thrown.
		/// </summary>
		private bool BuildDrawingRulePresentAsInfo(IRuleNode drawingRule, XmlElement presentAsNode, SStr parentPrefix, PrefixOptionEnum prefixOpt, bool useRenderHandlerAsSuffix, QuadriModel model, Configruation presentAsConfig, PresentAsLayerTable layerTable, Boolean buildPresentationLayer)
		{
			XmlElement layerNode = null;
			XmlElement childrenNode = null;
			IEnumerator<IRuleNode> iterator = null;
			IRuleNode subRuleNode = null;
			Exception excp = null;

			XmlElement childrenDataNode;
			PresentAsLayer layer;
			XmlDocument doc;

			// The rule's own text becomes the last part of the default layer name.
			SStr suffix = drawingRule.Text;
			SStr prefix = SStr.Empty;
			ConditionRuleNode conditionRuleNode = drawingRule as ConditionRuleNode;
			Boolean isModelGroup = false;
			if (null != conditionRuleNode)
			{
				ICondition condition = conditionRuleNode.Condition;
				if (null != condition)
				{
					Type type = condition.GetType();
					// Condition kinds are recognised by comparing full type names as strings, not
					// by type tests.
					if (type.FullName == "Cyvovo.Novapoint.Core.QuadriFeatureTypeGroupCondition")
					{
						// A prefix is taken only when the matching flag bit is set in prefixOpt.
						// For example, a group condition with OBJECT_GROUP_TYPE_NAME set yields
						// the group name followed by a dot.
						if ((prefixOpt & PrefixOptionEnum.OBJECT_GROUP_TYPE_NAME) != 0)
							prefix = GetPrefixName(condition, model);
					}
					else if (type.FullName == "Cyvovo.Novapoint.Core.QuadriFeatureTypeCondition")
					{
						if ((prefixOpt & PrefixOptionEnum.OBJECT_TYPE_NAME) != 0)
							prefix = GetPrefixName(condition, model);
					}
					else if (type.FullName == "Cyvovo.Core.Model.ModelTypeCondition")
					{
						// ModelType is read through reflection. When it names the model type, the
						// node is a model-level group: its handlers get no Layer elements, but its
						// children are still walked.
						PropertyInfo theModelTypeProperty = type.GetProperty("ModelType");
						Type modelType = theModelTypeProperty.GetValue(condition) as Type;
						if (null != modelType && modelType.FullName == "Cyvovo.Novapoint.Core.QuadriModel")
							isModelGroup = true;
					}
				}
			}
			// Prefixes build up down the tree. A parent prefix "Roads." plus this node's "Lane."
			// gives "Roads.Lane.", which is then passed on to the children.
			prefix = parentPrefix + prefix;
			doc = presentAsNode.OwnerDocument;

			DrawingRuleTreeNode drawingRuleTreeNode = drawingRule as DrawingRuleTreeNode;
			if (drawingRuleTreeNode != null)
			{
				XmlElement n;
				if (null == presentAsNode)
				{
					n = null;
				}
				else
				{
					// The first child may be some other element, so the walk moves forward to the
					// first Layer sibling if needed.
					n = presentAsNode.FirstChild as XmlElement;
				}
				layerNode = n;
				if (null != n)
				{
					if (n.Name != "Layer")
						layerNode = GoToNextSiblingElement(n, "Layer");
				}
				// When no Layer element exists, every handler gets a new element. Once existing
				// elements run out partway through, appendLayer flips to true for the rest.
				Boolean appendLayer = (layerNode == null);
                if (!isModelGroup)
				{
				foreach (RenderHandlerProxy rHandler in drawingRuleTreeNode.RenderHandlers)
				{
					Type type = rHandler.GetType();

					String handlerClassName = type.FullName;
					String handlerAssemblyName = type.Assembly.GetName().Name;
					String handlerTypeStr = String.Format("{0}, {1}", handlerClassName, handlerAssemblyName);

					String handlerType = rHandler.Type;

					// Ignored handlers do not use up a Layer element, so the stored elements line
					// up only with the handlers that are not ignored, in order.
					if (presentAsConfig.IsIgnoreRenderHandler(handlerTypeStr))
					{
						continue;
					}

					if (appendLayer)
					{
						layerNode = doc.CreateElement("Layer");
						// New layers get a fresh GUID id. Ids on existing elements are never
						// replaced, so a layer keeps its id across rebuilds.
						layerNode.SetAttribute("id", System.Guid.NewGuid().ToString());
						presentAsNode.AppendChild(layerNode);
					}
					else if (!layerNode.HasAttribute("id"))
					{
						layerNode.SetAttribute("id", System.Guid.NewGuid().ToString());
					}
					SStr name = presentAsConfig.GetNameByClassId(handlerType, null, model);
					// Strips the namespace, so "A.B.LineHandler" gives "LineHandler".
					handlerClassName = handlerClassName.Substring(handlerClassName.LastIndexOf(".") + 1);
					layerNode.SetAttribute("ClassID", handlerTypeStr);
					layerNode.SetAttribute("className", handlerClassName);
					layerNode.SetAttribute("name", name);

					layer = new PresentAsLayer(rHandler);
					layerTable.AddLayer(layer);
					layer.Id = layerNode.GetAttribute("id");

					// The stored defaultName attribute never includes the handler name, but the
					// in-memory DefaultName does when useRenderHandlerAsSuffix is set. With prefix
					// "Roads.", text "Edge" and name "Line", the attribute is "Roads.Edge" and
					// DefaultName is "Roads.EdgeLine".
					layerNode.SetAttribute("defaultName", prefix + suffix);
					if (useRenderHandlerAsSuffix)
					{
						layer.DefaultName = prefix + suffix + name;
					}
					else
						layer.DefaultName = prefix + suffix;

					// GetElementsByTagName searches all descendants of the Layer element. A
					// repeated schemaName overwrites the earlier entry in Schema2Name.
					foreach (XmlElement sNode in layerNode.GetElementsByTagName("NameSchema"))
					{
						SStr schemaName = sNode.GetAttribute("schemaName");
						if (!SStr.IsNullOrWhiteSpace(schemaName))
						{
							layer.Schema2Name[schemaName] = sNode.GetAttribute("layerName");
						}
					}

					// Moves to the next stored Layer element for the next handler; when none is
					// left, the following handlers append new ones.
					if (!appendLayer)
					{
						layerNode = GoToNextSiblingElement(layerNode, "Layer");
						appendLayer = (layerNode == null) ? (true) : (false);
					}
				}
				}
				// A Children element is created when missing, so that new child PresentNode
				// elements have a parent.
				childrenNode = presentAsNode.SelectSingleNode("Children") as XmlElement;
				if (null == childrenNode)
				{
					childrenNode = doc.CreateElement("Children");
					presentAsNode.AppendChild(childrenNode);
				}
				// create child rule node
				childrenDataNode = childrenNode.FirstChild as XmlElement;
				if (null != childrenDataNode)
				{
					if (childrenDataNode.Name != "PresentNode")
						childrenDataNode = GoToNextSiblingElement(childrenDataNode, "PresentNode");
				}
				// Same pairing rule as for layers: the n-th child rule uses the n-th existing
				// PresentNode, and new ones are appended after the existing ones run out.
				Boolean appendChildNode = (childrenDataNode == null);
				
				// When only reading names (buildPresentationLayer false) and the node still holds
				// unparsed child XML, recursion is skipped so the lazy children are not loaded.
				Boolean should = (!buildPresentationLayer && IsNodeChildrenInitialized(drawingRuleTreeNode)) ? false : true;

				if (should) try
				{
					// The node is cast to SequentialChildrenRuleNode; a failed cast or any error
					// during recursion is caught below and logged, and the method still returns
					// true.
					iterator = ((SequentialChildrenRuleNode)drawingRuleTreeNode).Children.GetEnumerator();

					while (iterator.MoveNext())
					{
						subRuleNode = iterator.Current;

						if (appendChildNode)
						{
							childrenDataNode = doc.CreateElement("PresentNode");
							childrenNode.AppendChild(childrenDataNode);
						}
						BuildDrawingRulePresentAsInfo(subRuleNode, childrenDataNode, prefix, prefixOpt, useRenderHandlerAsSuffix, model, presentAsConfig, layerTable, buildPresentationLayer);

						if (!appendChildNode)
						{
							childrenDataNode = GoToNextSiblingElement(childrenDataNode, "PresentNode");
							appendChildNode = (childrenDataNode == null) ? (true) : (false);
						}
					}
				}
				catch (Exception ex)
				{
					// Whatever was built before the failure stays in the XML tree and in
					// layerTable.
					excp = ex;
					m_log.Error(ex.Message, excp);
				}

				return true;
			}

			// for theme
			RuleThemeNode ruleTheme = drawingRule as RuleThemeNode;
			if (null != ruleTheme)
			{
				childrenNode = presentAsNode.SelectSingleNode("Children") as XmlElement;
				if (null == childrenNode)
				{
					childrenNode = doc.CreateElement("Children");
					presentAsNode.AppendChild(childrenNode);
				}
				// create child rule node
				childrenDataNode = childrenNode.FirstChild as XmlElement;
				if (null != childrenDataNode)
				{
					if (childrenDataNode.Name != "PresentNode")
						childrenDataNode = GoToNextSiblingElement(childrenDataNode, "PresentNode");
				}
				Boolean appendThemeNode = (childrenDataNode == null);

				// Same lazy-load check as for tree nodes.
				Boolean should = (!buildPresentationLayer && IsNodeChildrenInitialized(ruleTheme)) ? false : true;

				if (should) try
					{
						iterator = ((SequentialChildrenRuleNode)ruleTheme).Children.GetEnumerator();

						while (iterator.MoveNext())
						{
							subRuleNode = iterator.Current;

							if (appendThemeNode)
							{
								childrenDataNode = doc.CreateElement("PresentNode");
								childrenNode.AppendChild(childrenDataNode);
							}
							BuildDrawingRulePresentAsInfo(subRuleNode, childrenDataNode, prefix, prefixOpt, useRenderHandlerAsSuffix, model, presentAsConfig, layerTable, buildPresentationLayer);
							if (!appendThemeNode)
							{
								childrenDataNode = GoToNextSiblingElement(childrenDataNode, "PresentNode");
								appendThemeNode = (childrenDataNode == null) ? (true) : (false);
							}

						}
					}
					catch (Exception excp2)
					{
						m_log.Error(excp2.Message, excp2);
					}
			}
			return true;
		}

		/// <summary>
		/// Extract presentation layer names from specified drawing rule and save to the specified file
		/// </summary>
		/// <param name="drawingRule">The drawing rule tree</param>
		/// <param name="drawingRuleFile">The drawing rule file name</param>
		/// <param name="prefixOpt">options of render handlers</param>
		/// <param name="useRenderHandlerAsSuffix">Boolean, whether use render handler class name as suffix </param>
		/// <param name="model">the quadri model</param>
		/// <param name="layerTable">the layer table</param>
		/// <returns></returns>
		public bool BuildDrawingRulePresentAsInfo(IRuleNode drawingRule, String drawingRuleFile, PrefixOptionEnum prefixOpt, bool useRenderHandlerAsSuffix, QuadriModel model, PresentAsLayerTable layerTable)
		{
			// Asked for saving, so GetConfigFile may create the user folder or copy a legacy
			// mapping file into it. An empty result means folder creation failed, and the method
			// returns false.
			String configFile = GetConfigFile(drawingRuleFile, true);
			if (String.IsNullOrEmpty(configFile))
				return false;
			XmlDocument doc = new XmlDocument();
			XmlElement presentAsNode = null;
			// Set to false when loading fails, which sends the method down the rebuild path below.
			bool isConfigExist = File.Exists(configFile);
			{
				Exception exception = null;
				if (isConfigExist)
				{
					try
					{
						m_log.DebugFormat("Loading config file {0}", configFile);
						doc.Load(configFile);
						// load field code
						layerTable.getFieldCodeLayer();
					}
					catch (Exception exp)
					{
						exception = exp;
						m_log.ErrorFormat("Load layer table error", exception.Message);
						// Discards any partly loaded content, so GetFirstPresentNode creates a
						// fresh PresentAsDwg root.
						doc.RemoveAll();
						isConfigExist = false;
					}
				}

				// Returns the document root, creating a PresentAsDwg element when the document is
				// empty. Name schemas listed under it are registered in the table by their text.
				presentAsNode = GetFirstPresentNode(doc);
				foreach (XmlElement element in presentAsNode.SelectNodes("NameSchemas/NameSchema"))
				{
					if (!String.IsNullOrEmpty(element.InnerText))
					{
						layerTable.AddNameSchema(element.InnerText);
					}
				}
			}

			if (isConfigExist)
			{
				// ".//Layer" collects Layer elements at any depth, in document order.
				XmlNodeList layerList = presentAsNode.SelectNodes(".//Layer");
				bool valid = true;
				foreach (XmlElement layerNode in layerList)
				{
					String defaultName_attribute = "defaultName";
					// A single Layer without defaultName makes the whole file invalid. Layers
					// already added are then cleared and the table is rebuilt from the rule tree.
					// A file with no Layer elements at all still counts as valid.
					if (!layerNode.HasAttribute(defaultName_attribute))
					{
						valid = false;
						break;
					}

					// Layers read from the file carry no live render handler, only ids and names.
					PresentAsLayer layerClass = new PresentAsLayer(null);
					layerTable.AddLayer(layerClass);

					layerClass.Id = layerNode.GetAttribute("id");
					layerClass.DefaultName = layerNode.GetAttribute(defaultName_attribute);
					if (useRenderHandlerAsSuffix)
					{
						String name = layerNode.GetAttribute("name");
						// Here the handler name from the stored name attribute is appended
						// directly, with no separator.
						layerClass.DefaultName = layerClass.DefaultName + name;
					}

					foreach (XmlElement sNode in layerNode.GetElementsByTagName("NameSchema"))
					{
						String schemaName = sNode.GetAttribute("schemaName");
						if (!String.IsNullOrWhiteSpace(schemaName))
						{
							layerClass.Schema2Name[schemaName] = sNode.GetAttribute("layerName");
						}
					}
				}

				if (valid)
					return true;
				else
				{
					layerTable.ClearLayers();
				}
			}

			Configruation config = new Configruation();
			// The rebuild runs with buildPresentationLayer true, so children that are still lazy
			// are loaded. It adds to the document loaded above, or to the new empty root.
			BuildDrawingRulePresentAsInfo(drawingRule, presentAsNode, "", prefixOpt, useRenderHandlerAsSuffix, model, config, layerTable, true);

			try
			{
				// Save errors are only logged, so the method returns true even if the mapping file
				// could not be written.
				XmlWriterSettings settings = new XmlWriterSettings();
				settings.Indent = true;
				settings.CloseOutput = true;
				XmlWriter writer = XmlWriter.Create(configFile, settings);
				doc.Save(writer);
				writer.Close();
			}
			catch (Exception e)
			{
				m_log.Error(e.Message, e);                
			}

			return (true);
		}

		/// <summary>
		/// Extract presentation layer names from drawing rule file specified drawingRuleFilename and save to the specified file
		/// </summary>
		/// <param name="drawingRuleFile">The drawing rule file name</param>
		/// <param name="prefixOpt">options of render handlers</param>
		/// <param name="useRenderHandlerAsSuffix">Boolean, whether use render handler class name as suffix </param>
		/// <param name="model">the quadri model</param>
		/// <param name="layerTable">the layer table</param>
		/// <returns></returns>
		public bool BuildDrawingRulePresentAsInfo(String drawingRuleFile, PrefixOptionEnum prefixOpt, bool useRenderHandlerAsSuffix, QuadriModel model, PresentAsLayerTable layerTable)
		{
			// A separate manager keeps this rule tree apart from any open window.
			RenderManager renderManager = new RenderManager();
			try
			{
				renderManager.DrawingRuleTree.ReadFromXML(drawingRuleFile, CreateRuleTreeReader(renderManager));
			}
			catch (Exception e)
			{
				String message = e.Message;
				String top = "Load Drawing rule error";
				m_log.ErrorFormat(top, message);
				return false;
			}

			// Continues with the parsed tree root and the same file name, which is used to locate
			// the mapping file.
			return BuildDrawingRulePresentAsInfo(renderManager.DrawingRuleTree.Root, drawingRuleFile, prefixOpt, useRenderHandlerAsSuffix, model, layerTable);
		}

		/// <summary>
		/// Extract presentation layer names from drawing rule file and save to the stream
		/// </summary>
		/// <param name="drawingRuleFile">The drawing rule file name</param>
		/// <param name="model">the quadri model </param>
		/// <param name="config">the config file to save</param>
		/// <returns></returns>
		public bool BuildDrawingRulePresentAsInfo(String drawingRuleFile, QuadriModel model, String config)
		{
			// The target file is created or truncated before the drawing rule is read, so a false
			// result leaves it empty.
			TextWriter writer = File.CreateText(config);
			bool result = BuildDrawingRulePresentAsInfo(drawingRuleFile, model, writer);
			writer.Close();
			return result;
		}

		/// <summary>
		/// Extract presentation layer names from drawing rule file and save to the writer
		/// </summary>
		/// <param name="drawingRuleFile">The drawing rule file name</param>
		/// <param name="model">the quadri model </param>
		/// <param name="config">the config file to save</param>
		/// <returns></returns>
		public bool BuildDrawingRulePresentAsInfo(string drawingRuleFile, QuadriModel model, TextWriter config)
		{
			Cyvovo.Core.Configuration.XmlResolver resolver = null;
			XmlReaderSettings readerSettings = null;
			XmlReader reader = null;
			Exception temp = null;
			if (File.Exists(drawingRuleFile) == false)
				return false;

			XmlDocument docRoot = null;
			try
			{
				// DTD validation is resolved against the configured DTD folder. Validation
				// problems go to OnValidationEvent instead of being thrown; only malformed XML
				// raises the XmlException caught below.
				resolver = new Cyvovo.Core.Configuration.XmlResolver(ApplicationBase.Instance.Configuration.DtdFolder);
				readerSettings = new XmlReaderSettings();
				readerSettings.ValidationType = ValidationType.DTD;
				readerSettings.DtdProcessing = DtdProcessing.Parse;
				readerSettings.XmlResolver = resolver;
				readerSettings.CloseInput = true;

				readerSettings.ValidationEventHandler += new ValidationEventHandler(OnValidationEvent);
				m_log.DebugFormat("Loading drawing rule file {0}", drawingRuleFile);

				reader = XmlReader.Create(drawingRuleFile, readerSettings);
				docRoot = new XmlDocument();
				docRoot.Load(reader);
			}
			catch (XmlException exp)
			{
				temp = exp;
				string message = temp.Message;
				string top = "MapAsDwg.BuildDrawingRulePresentAsInfo: {0}";
				m_userLog.ErrorFormat(top, message);
				return false;
			}

			// The root of the drawing rule XML; its first RuleNode child is mirrored below.
			XmlElement ruleTreeNode = docRoot.DocumentElement;

			// Asked for reading, so no folder is created. A legacy path may be returned when the
			// user file is missing.
			string configFile = GetConfigFile(drawingRuleFile, false);
			XmlDocument docConfig = new XmlDocument();
			if (File.Exists(configFile))
			{
				m_log.DebugFormat("Loading config file {0}", configFile);
				docConfig.Load(configFile);

				// Gives every stored Layer element, at any depth, an id if it lacks one, so ids
				// exist before the tree is updated.
				foreach (XmlElement layerElement in docConfig.GetElementsByTagName("Layer"))
				{
					if (!layerElement.HasAttribute("id"))
					{
						layerElement.SetAttribute("id", System.Guid.NewGuid().ToString());
					}
				}

			}

			XmlElement presentAsNode = docConfig.DocumentElement;
			if (null == presentAsNode)
			{
				presentAsNode = docConfig.CreateElement("PresentAsDwg");
				docConfig.AppendChild(presentAsNode);
			}
			// Records the rule file's MD5 as hex in the root element; the value is refreshed on
			// every run.
			presentAsNode.SetAttribute("checksum", GetChecksum(drawingRuleFile));

			XmlNode nameSchemasNode = presentAsNode.SelectSingleNode("NameSchemas");
			if (null == nameSchemasNode)
			{
				nameSchemasNode = docConfig.CreateElement("NameSchemas");
				// NameSchemas is placed as the first child so it comes before the PresentNode
				// tree.
				if (presentAsNode.HasChildNodes)
				{
					presentAsNode.InsertBefore(nameSchemasNode, presentAsNode.FirstChild);
				}
				else
				{
					presentAsNode.AppendChild(nameSchemasNode);
				}
			}

			XmlElement ruleNode = null;
			// Only the first RuleNode child of the root is used; any further ones are ignored.
			foreach (XmlNode node in ruleTreeNode.ChildNodes)
			{
				XmlElement element = node as XmlElement;
				if (null != element)
				{
					if (element.Name == "RuleNode")
					{
						ruleNode = element;
						break;
					}
				}
			}

			if (null == ruleNode)
			{
				return false;
			}

			XmlElement currentPresentasNode = null;
			// Likewise only the first PresentNode under the root is matched to it.
			foreach (XmlNode node in presentAsNode.ChildNodes)
			{
				XmlElement element = node as XmlElement;
				if (null != element)
				{
					if (element.Name == "PresentNode")
					{
						currentPresentasNode = element;
						break;
					}
				}
			}
			if (null == currentPresentasNode)
			{
				currentPresentasNode = docConfig.CreateElement("PresentNode");
				presentAsNode.AppendChild(currentPresentasNode);
			}

			Configruation presentAsConfig = new Configruation();

			// UpdatePresentAsNode always returns true, so the document is saved whenever this
			// point is reached.
			if (UpdatePresentAsNode(ruleNode, currentPresentasNode, model, presentAsConfig))
			{
				docConfig.Save(config);
				return true;
			}

			return false;
		}

		public void BeginValidate()
		{
			m_validateCounter.Start();
		}

		public void EndValidate()
		{
			m_validateCounter.Stop();
		}

		/// <summary>
		/// Returns false whenever a block definition is set. Otherwise it returns true until the
		/// accumulated validation time reaches 60,000 ms: 59,999 ms still gives true, and 60,000
		/// gives false.
		/// </summary>
		public unsafe bool IsShouldValidate()
		{
			if (m_blockDef != null)
				return false;

			return m_validateCounter.ElapsedMilliseconds < (1000 * 60) ? true : false;
		}
		#endregion // BuildDrawingRulePresentAsInfo

		#region Properties
		/// <summary>
		/// The Options to save the output dwg 
		/// </summary>
		public PresentAsDwgOptions Options
		{
			get
			{ return m_options; }
		}
		#endregion //Properties

		#region UpdatePresentAsNode
		/// <summary>
		/// Mirrors one XML RuleNode into a PresentNode. It copies ClassID and Text, and adds,
		/// updates or removes the Condition element. It pairs RenderHandler elements with Layer
		/// elements in order and removes Layer elements left over beyond the handler count. It then
		/// recurses into the Children, and drops the stored Children element when the rule has
		/// none. It always returns true.
		/// </summary>
		private bool UpdatePresentAsNode(XmlElement ruleNode, XmlElement presentAsNode, QuadriModel model, Configruation presentAsConfig)
		{
			XmlElement childrenNode = null;
			XmlElement childrenDataNode;
			XmlElement conditionNode;
			XmlDocument doc = presentAsNode.OwnerDocument;

			SStr classId = ruleNode.GetAttribute("ClassID");
			presentAsNode.SetAttribute("ClassID", classId);
			SStr Text = ruleNode.GetAttribute("Text");
			presentAsNode.SetAttribute("name", Text);
			conditionNode = ruleNode.SelectSingleNode("Condition") as XmlElement;
			if (null != conditionNode)
			{
				classId = conditionNode.GetAttribute("ClassID");

				// The condition's display name is resolved from presentAsConfig using its class
				// id, its XML and the model.
				string className = presentAsConfig.GetNameByClassId(classId, conditionNode, model);

				XmlElement elem = presentAsNode.SelectSingleNode("Condition") as XmlElement;
				if (null == elem)
				{
					elem = doc.CreateElement("Condition");
					presentAsNode.AppendChild(elem);
				}

				elem.SetAttribute("ClassID", classId);
				elem.SetAttribute("name", className);
			}
			else
			{
				// A rule without a condition loses any Condition element left from an earlier run.
				XmlNode node = presentAsNode.SelectSingleNode("Condition");
				if (null != node)
				{
					presentAsNode.RemoveChild(node);
				}
			}

			// Only direct RenderHandler children are read; nested ones belong to child rules.
			XmlNodeList renderHandlerList = ruleNode.SelectNodes("RenderHandler");

			childrenDataNode = presentAsNode.FirstChild as XmlElement;
			if (null != childrenDataNode)
			{
				if (childrenDataNode.Name != "Layer")
					childrenDataNode = GoToNextSiblingElement(childrenDataNode, "Layer");
			}
			Boolean appendLayer = (childrenDataNode == null);

			foreach (XmlElement renderTypeNode in renderHandlerList)
			{
				if (appendLayer)
				{
					childrenDataNode = doc.CreateElement("Layer");
					childrenDataNode.SetAttribute("id", System.Guid.NewGuid().ToString());
					presentAsNode.AppendChild(childrenDataNode);
				}
				else if (!childrenDataNode.HasAttribute("id"))
				{
					childrenDataNode.SetAttribute("id", System.Guid.NewGuid().ToString());
				}
				
				SStr type = renderTypeNode.GetAttribute("ClassID");
				// ClassID must have the form "Namespace.Class, Assembly". "A.B.LineHandler, Lib"
				// gives "A.B.LineHandler" and then "LineHandler". A value with no comma makes
				// Substring throw.
				SStr className = type.Substring(0, type.IndexOf(","));
				className = className.Substring(className.LastIndexOf(".") + 1);
				childrenDataNode.SetAttribute("ClassID", type);
				childrenDataNode.SetAttribute("className",className );
				SStr name = presentAsConfig.GetNameByClassId(type, renderTypeNode, model);
                childrenDataNode.SetAttribute("name", name);

                if (!appendLayer)
				{
					childrenDataNode = GoToNextSiblingElement(childrenDataNode, "Layer");
					appendLayer = (childrenDataNode == null) ? (true) : (false);
				}
			}

			// Removes Layer elements beyond the handler count and keeps other siblings. With three
			// stored Layer elements and two handlers, the third is removed; with no handlers, all
			// of them go.
			if (!appendLayer && childrenDataNode != null)
			{
				do
				{
					if (childrenDataNode.Name == "Layer")
					{
						XmlElement
							temp = childrenDataNode.NextSibling as XmlElement;
						presentAsNode.RemoveChild(childrenDataNode);
						childrenDataNode = temp;
					}
					else
						childrenDataNode = childrenDataNode.NextSibling as XmlElement;
				} while (childrenDataNode != null);
			}

			XmlElement childrenRoot = ruleNode.SelectSingleNode("Children") as XmlElement;
			if (null != childrenRoot)
			{
				childrenNode = presentAsNode.SelectSingleNode("Children") as XmlElement;
				if (null == childrenNode)
				{
					childrenNode = doc.CreateElement("Children");
					presentAsNode.AppendChild(childrenNode);
				}
				childrenDataNode = childrenNode.FirstChild as XmlElement;
				if (null != childrenDataNode)
				{
					if (childrenDataNode.Name != "PresentNode")
						childrenDataNode = GoToNextSiblingElement(childrenDataNode, "PresentNode");
				}
				Boolean appendChildNode = (childrenDataNode == null);

				// Only RuleNode children take a PresentNode slot; other nodes under Children are
				// skipped.
				foreach (XmlNode node in childrenRoot.ChildNodes)
				{
					if (node.Name == "RuleNode")
					{
						XmlElement child = node as XmlElement;
						if (appendChildNode)
						{
							childrenDataNode = doc.CreateElement("PresentNode");
							childrenNode.AppendChild(childrenDataNode);
						}

						UpdatePresentAsNode(child, childrenDataNode, model, presentAsConfig);
						if (!appendChildNode)
						{
							childrenDataNode = GoToNextSiblingElement(childrenDataNode, "PresentNode");
							appendChildNode = (childrenDataNode == null) ? (true) : (false);
						}
					}
				}
			}
			else
			{
				// A rule with no Children drops any stored Children subtree.
				XmlNode removeNode = presentAsNode.SelectSingleNode("Children");
				if (null != removeNode)
					presentAsNode.RemoveChild(removeNode);
			}

			return true;
		}
		#endregion

		#region helper
		/// <summary>
		/// Scans the following siblings for the first element with the given name. The scan stops
		/// with null at the first sibling that is not an element, and whenever no match follows.
		/// </summary>
		private XElement GoToNextSiblingElement(XElement current, string tagName)
		{
			XElement next = current.NextNode as XElement;

			if (null != next)
			{
				do
				{
					if (next.Name == (XName)tagName)
						return next;

					next = next.NextNode as XElement;
				}
				while (null != next);
			}

			return null;
		}

		/// <summary>
		/// Same scan for XmlElement: a comment or other non-element sibling ends it with null, even
		/// if a matching element comes later.
		/// </summary>
		private XmlElement GoToNextSiblingElement(XmlElement current, string tagName)
		{
			XmlElement next = current.NextSibling as XmlElement;

			if (null != next)
			{
				do
				{
					if (next.Name == tagName)
						return next;

					next = next.NextSibling as XmlElement;
				}
				while (null != next);
			}

			return null;
		}

		/// <summary>
		/// Fallback naming used when there is no mapping file. Each handler gets the trimmed rule
		/// text, with no prefixes or suffixes. A rule with blank text leaves its handlers out of
		/// m_names. Child DrawingRuleTreeNodes are handled recursively, and errors while walking
		/// are logged.
		/// </summary>
		private void BuildNames(DrawingRuleTreeNode drawingRule)
		{
			IEnumerator<IRuleNode> iterator = null;
			DrawingRuleTreeNode currentNode = null;
			SStr suffix = drawingRule.Text.Trim();
			if (!String.IsNullOrEmpty(suffix))
			{
				foreach (IRenderHandler render in drawingRule.RenderHandlers)
				{
					m_names[render] = suffix;
				}
			}
			try
			{

				iterator = ((SequentialChildrenRuleNode)drawingRule).Children.GetEnumerator();
				while (iterator.MoveNext())
				{
					IRuleNode node = iterator.Current;
					currentNode = node as DrawingRuleTreeNode;
					if (null != currentNode)
					{
						BuildNames(currentNode);
					}
				}
			}
			catch (Exception excp)
			{
				m_log.Error(excp.Message, excp);
			}

		}

		/// <summary>
		/// Names each handler from its paired Layer element. It uses the layer name of the
		/// NameSchema matching nameSchema, or else the rule text, or else the handler's Name. It
		/// then adds the inherited prefix and, when enabled, "." plus the handler's display name.
		/// With prefix "Roads.", text "Edge" and display name "Line", the result is
		/// "Roads.Edge.Line".
		/// </summary>
		private void BuildNamesWithConfig(DrawingRuleTreeNode drawingRule, XmlElement presentNode, SStr nameSchema, PrefixOptionEnum prefixOpt, SStr parentPrefix, bool useRenderHandlerAsSuffix, QuadriModel model, Configruation presentAsConfig)
		{
			IEnumerator<IRuleNode> iterator = null;
			SStr suffix = drawingRule.Text.Trim();
			SStr name = SStr.Empty;
			SStr prefix = SStr.Empty;
			// The node must be a ConditionRuleNode, because the cast here throws for any other
			// type.
			ICondition condition = ((ConditionRuleNode)drawingRule).Condition;
            if (null != condition)
            { 
			    Type type = condition.GetType();
                if (type.FullName == "Cyvovo.Novapoint.Core.QuadriFeatureTypeGroupCondition")
			    {
				    if ((prefixOpt & PrefixOptionEnum.OBJECT_GROUP_TYPE_NAME) != 0)
					    prefix = GetPrefixName(condition, model);
			    }
                else if (type.FullName == "Cyvovo.Novapoint.Core.QuadriFeatureTypeCondition")
                {
				    if ((prefixOpt & PrefixOptionEnum.OBJECT_TYPE_NAME) != 0)
					    prefix = GetPrefixName(condition, model);
			    }
            }
			prefix = parentPrefix + prefix;

			XmlElement layerNode = null;
			if (null == presentNode)
			{
				presentNode = null;
			}
			else
			{
				layerNode = presentNode.FirstChild as XmlElement;
			}
			if (null != layerNode)
			{
				if (layerNode.Name != "Layer")
					layerNode = GoToNextSiblingElement(layerNode, "Layer");
			}

            SStr escapedSchema = nameSchema.Replace("&", "&amp;");
            escapedSchema = escapedSchema.Replace("'", "&apos;");
            escapedSchema = escapedSchema.Replace(">", "&gt;");
            escapedSchema = escapedSchema.Replace("<", "&lt;");
            escapedSchema = escapedSchema.Replace("\"", "&quot;");
			// The XPath is built only when a schema is named; without one, names fall back to rule
			// text or handler name.
			SStr schemaXpath;
			if (SStr.IsNullOrEmpty(nameSchema))
				schemaXpath = null;
			else
				schemaXpath = string.Format("NameSchema[@schemaName='{0}']",escapedSchema);

			foreach (RenderHandlerProxy rHandlerNode in drawingRule.RenderHandlers)
			{
				name = SStr.Empty;
				if (null != layerNode && !SStr.IsNullOrEmpty(nameSchema))
				{
					XmlElement schemaElem = layerNode.SelectSingleNode(schemaXpath) as XmlElement;
					if (null != schemaElem)
					{
						name = schemaElem.GetAttribute("layerName");						
					}
				}
				if (SStr.IsNullOrEmpty(name))
				{
					name = suffix;
				}
				
				SStr suffixRenderHandler = SStr.Empty;
				Type type = rHandlerNode.GetType();
				if (string.IsNullOrEmpty(name))
				{
					name = rHandlerNode.Name;
				}
				if (useRenderHandlerAsSuffix)
				{
					suffixRenderHandler = presentAsConfig.GetNameByClassId(rHandlerNode.Type, null, model);					
					if (!string.IsNullOrEmpty(suffixRenderHandler))
						suffixRenderHandler = "." + suffixRenderHandler;
				}
				if (!string.IsNullOrEmpty(name))
				{
					name = prefix + name + suffixRenderHandler;
					m_names[rHandlerNode] = name;
				}

				// The paired element moves forward once per handler, so the n-th handler always
				// reads the n-th stored Layer.
				if (null != layerNode)
				{
					layerNode = GoToNextSiblingElement(layerNode, "Layer");
				}
			}

			// Without a stored node, the whole subtree is named without mapping data.
			if (null == presentNode)
			{
				iterator = ((SequentialChildrenRuleNode)drawingRule).Children.GetEnumerator();
				
				while (iterator.MoveNext())
				{
					IRuleNode node = iterator.Current;
					DrawingRuleTreeNode currentNode = node as DrawingRuleTreeNode;
					if (null != currentNode)
					{
						BuildNamesWithConfig(currentNode, null, nameSchema, prefixOpt, prefix, useRenderHandlerAsSuffix, model, presentAsConfig);
					}
				}
			}
			else
			{
				XmlElement childrenNode = presentNode.SelectSingleNode("Children") as XmlElement;
				if (null == childrenNode)
				{
					iterator = ((SequentialChildrenRuleNode)drawingRule).Children.GetEnumerator();
					
					while (iterator.MoveNext())
					{
						IRuleNode node = iterator.Current;
						DrawingRuleTreeNode currentNode = node as DrawingRuleTreeNode;
						if (null != currentNode)
						{
                            BuildNamesWithConfig(currentNode, null, nameSchema, prefixOpt, prefix, useRenderHandlerAsSuffix, model, presentAsConfig);
						}
					}
				}
				else
				{
					// Child rules are paired by position with stored PresentNode elements. Once
					// those run out, the remaining children get null. A child that is not a
					// DrawingRuleTreeNode still uses up a slot.
					XmlElement children_pt = null;
					if (null != childrenNode)
					{
						children_pt = childrenNode.FirstChild as XmlElement;
						if (null != children_pt)
						{
							if (children_pt.Name != "PresentNode")
							{
								children_pt = GoToNextSiblingElement(children_pt, "PresentNode");
							}
						}

					}

					iterator = ((SequentialChildrenRuleNode)drawingRule).Children.GetEnumerator();
					while (iterator.MoveNext())
					{
						IRuleNode node = iterator.Current;
						DrawingRuleTreeNode currentNode = node as DrawingRuleTreeNode;
						if (null != currentNode)
						{
                            BuildNamesWithConfig(currentNode, children_pt, nameSchema, prefixOpt, prefix, useRenderHandlerAsSuffix, model, presentAsConfig);
						}
						if (null != children_pt)
							children_pt = GoToNextSiblingElement(children_pt, "PresentNode");
					}
				}
			}
		}


		/// <summary>
		/// Loads the mapping file for reading, starting at /PresentAsDwg/PresentNode. When the file
		/// or that node is missing, it falls back to plain rule-text names.
		/// </summary>
		private void BuildNamesWithConfig(DrawingRuleTreeNode drawingRule, SStr drawingRuleFile, SStr nameSchema, PrefixOptionEnum prefixOpt, bool useRenderHandlerAsSuffix, QuadriModel model)
		{
			String configFile = GetConfigFile(drawingRuleFile, false);
			if (!File.Exists(configFile))
			{
				BuildNames(drawingRule);
				return;
			}

			XmlDocument dataDoc = new XmlDocument();
			m_log.DebugFormat("Loading config file {0}", configFile);
			dataDoc.Load(configFile);
			XmlElement firstPresentNode = dataDoc.SelectSingleNode("/PresentAsDwg/PresentNode") as XmlElement;
			if (null == firstPresentNode)
			{
				BuildNames(drawingRule);
				return;
			}

			Configruation presentAsConfig = new Configruation();
			BuildNamesWithConfig(drawingRule, firstPresentNode, nameSchema, prefixOpt, string.Empty, useRenderHandlerAsSuffix, model, presentAsConfig);
		}

		/// <summary>
		/// Builds m_names for a conversion. The mapping file is loaded (looked up with forSave
		/// true), then a throwaway layer table is built through BuildDrawingRulePresentAsInfo. Each
		/// layer's handler is then mapped to either its default name or its name under the chosen
		/// schema. A missing or unreadable file falls back to BuildNames.
		/// </summary>
		private void BuildNamesWithConfigWithTheme(IRuleNode drawingRule, String drawingRuleFile, PresentAsDwgOptions option, QuadriModel model)
		{
			PresentAsLayerTable layerTable = new PresentAsLayerTable();
			Configruation presentAsConfig = new Configruation();
			String configFile = GetConfigFile(drawingRuleFile, true);
			if (!File.Exists(configFile))
			{
				BuildNames(drawingRule as DrawingRuleTreeNode);
				return;
			}

			XmlDocument dataDoc = new XmlDocument();
			Exception excetion = null;
			String filter = null;
			try
			{

				m_log.DebugFormat("Loading config file {0}", configFile);
				dataDoc.Load(configFile);
			}
			catch (Exception exp)
			{
				excetion = exp;
				String message = excetion.Message;
				String top = "Load layer table error";
				m_log.ErrorFormat(top, message);
				BuildNames(drawingRule as DrawingRuleTreeNode);
				return;
			}

			// load field code
            layerTable.getFieldCodeLayer();

			XmlElement firstPresentNode = GetFirstPresentNode(dataDoc);
			bool useRenderHandlerAsSuffix = option.UseGeometryTypeAsSuffix ? true : false;
			PrefixOptionEnum prefixOpt = option.PrefixOption;
			String emptyStr = String.Empty;
			// buildPresentationLayer is false here, so lazily held children are not loaded.
			// Elements added to the XML in memory are not saved.
			BuildDrawingRulePresentAsInfo(drawingRule, firstPresentNode, emptyStr, prefixOpt, useRenderHandlerAsSuffix, model, presentAsConfig, layerTable, false);

			// A blank or whitespace schema means default names are used.
			if (string.IsNullOrWhiteSpace(option.NameSchema))
			{
				foreach (var iterPresentAsLayer in layerTable.Layers)
				{
					if (iterPresentAsLayer.DefaultName != null)
						m_names[iterPresentAsLayer.RenderHandler] = iterPresentAsLayer.DefaultName;
				}
			}
			else
			{
				foreach (var iterPresentAsLayer in layerTable.Layers)
				{
					filter = String.Empty;
					// TryGetValue sets filter to null when the schema has no entry, so that
					// layer's handler is left out of m_names instead of getting an empty name.
					iterPresentAsLayer.Schema2Name.TryGetValue(option.NameSchema, out filter);
					if (filter != null)
						m_names[iterPresentAsLayer.RenderHandler] = filter;
				}
			}

		}

		/// <summary>
		/// Returns null both for handlers with no entry and for entries whose value is null.
		/// </summary>
		private string GetName(IRenderHandler render)
		{
			if (m_names.Contains(render))
			{
				Object value = m_names[render];
				if (null != value)
				{
					return value.ToString();
				}
			}
			return null;
		}

		/// <summary>
		/// Builds a prefix from a condition. A group condition gives "GroupName.". A feature-type
		/// condition gives the known type names joined by "-" plus a trailing dot: types 5 "Road"
		/// and 7 "Kerb" give "Road-Kerb.". Unknown ids are skipped, and if none resolve, or for any
		/// other condition type, the result is empty.
		/// </summary>
		private SStr GetPrefixName(ICondition condition, QuadriModel model)
		{
			SStr name;
			QuadriFeatureTypeItem featureTypeItem = null;
			QuadriFeatureTypeGroupCondition featureGroupTypeCondition = condition as QuadriFeatureTypeGroupCondition;
			if (null != featureGroupTypeCondition)
			{
				QuadriFeatureTypeGroupCollection groups = model.Project.FeatureTypeGroups;
				QuadriFeatureTypeGroup group = null;
				if (groups.TryGetGroup(featureGroupTypeCondition.FeatureTypeGroupId, ref group))
				{
					string tempSpan = ".";
					name = group.Name + tempSpan;
				}
				else
				{
					name = string.Empty;
				}
			}
			else
			{
				QuadriFeatureTypeCondition featureTypeCondition = condition as QuadriFeatureTypeCondition;
				if (null != featureTypeCondition)
				{
					ICollection<int> featureTypeIds = featureTypeCondition.FeatureTypeIds;
					if (featureTypeIds.Count > 0)
					{
						name = string.Empty;
						foreach (int featureTypeId in featureTypeIds)
						{
							featureTypeItem = null;
							if (model.Project.FeatureTypes.TryGetValue(featureTypeId, out featureTypeItem))
							{
								if (string.IsNullOrEmpty(name))
								{
									name = featureTypeItem.Name;
								}
								else
								{
									string name_featureTypeName = featureTypeItem.Name;
									string tempSeparator = "-";
									name = name + (tempSeparator + name_featureTypeName);
								}
							}
						}
						if (!string.IsNullOrEmpty(name))
							name = name + ".";
					}
					else
					{
						name = string.Empty;
					}
				}
				else
				{
					name = string.Empty;
				}
			}

			return name;
		}
		#endregion //helper
		#region Save and load field code
		/// <summary>
		/// Derives the mapping file name from the rule file name: "xDrawingRuleTree.xml" becomes
		/// "xLayerMapping.xml" and "xDrawingRuleTheme.xml" becomes "xLayerMappingTheme.xml". It
		/// then picks a location: a project rule folder, the folder next to a project rule, or a
		/// DWG subfolder of the user folder, with a legacy folder as the source for reads or a
		/// first save. It returns an empty string when the user folder cannot be created.
		/// </summary>
		private static String GetConfigFile(String drawingRuleFile, bool forSave)
		{
			// Replace the drawing rule xml format to dwg config format
			String filename = System.IO.Path.GetFileName(drawingRuleFile);
			int index = filename.LastIndexOf("DrawingRuleTree.xml", StringComparison.OrdinalIgnoreCase);
			const String DWG_TREE_XML = "LayerMapping.xml";
			const String THEME_TREE_XML = "LayerMappingTheme.xml";
			// The index must be greater than zero, so a file named exactly "DrawingRuleTree.xml"
			// keeps its own name. The suffix match ignores case.
			if (index > 0)
			{
				filename = filename.Substring(0, index) + DWG_TREE_XML;
			}
			else
			{
				index = filename.LastIndexOf("DrawingRuleTheme.xml", StringComparison.OrdinalIgnoreCase);
				if (index > 0)
				{
					filename = filename.Substring(0, index) + THEME_TREE_XML;
				}
			}

			// check project parameter file
			if (IsFileFromProjectRule(drawingRuleFile))
			{
				//get project rule file
				String fileInProject = GetProjectRuleFileFound(filename);
				if (!String.IsNullOrEmpty(fileInProject))
				{
					return fileInProject;
				}

				//can't find file in project, create path as rule file path
				String filePathAsRule = GetPathAsDrawingRulePath(filename, drawingRuleFile, forSave);
				// GetPathAsDrawingRulePath returns a path even when no file exists there. Project
				// rules therefore reach the user folder only if creating the rule folder failed.
				if (!String.IsNullOrEmpty(filePathAsRule))
				{
					return filePathAsRule;
				}
			}

			// save user defined settings in user folder
			const String PATH_NAME_FOR_MAP_AS_DWF = "DWG";            
			const String LEGACY_PATH_NAME = "PresentAS";
            SStr path = FilePathHelper.PathPresentAsUserDefined();
            path = Path.Combine(path, PATH_NAME_FOR_MAP_AS_DWF);
			String configFile = Path.Combine(path, filename);
			// For reads, a missing user file triggers the legacy lookup. The user path is still
			// returned when neither file exists, which is why callers check File.Exists.
			if ((forSave == false) && (System.IO.File.Exists(configFile) == false))
			{
				// see if one can retrieve config file from the legacy config path
				String novapointAppDataDir = NovapointConfiguration.AppConfigurationDirectory.FullName;
				if (drawingRuleFile.IndexOf(novapointAppDataDir) >= 0)
				{
					// The module name is the first path segment after the configuration directory.
					// For "<cfg>\Road\Rules\aDrawingRuleTree.xml" it is "Road", giving
					// "<cfg>\Road\PresentAS\aLayerMapping.xml". A rule file directly in <cfg> has
					// no backslash after it, so IndexOf returns -1 and Substring throws.
					String tmpSubString = drawingRuleFile.Substring(novapointAppDataDir.Length + 1);
					String moduleName = tmpSubString.Substring(0, tmpSubString.IndexOf('\\'));
					String oldDwgConfigFile = Path.Combine(novapointAppDataDir, moduleName, LEGACY_PATH_NAME, filename);
					if (System.IO.File.Exists(oldDwgConfigFile) == true)
					{
						configFile = oldDwgConfigFile;
					}
				}
				return configFile;
			}
			// check directory
			if (!System.IO.Directory.Exists(path))
			{
				try
				{
					System.IO.Directory.CreateDirectory(path);
				}
				catch (Exception exp)
				{
					m_log.Error("Exception while creating folder", exp);
					return SStr.Empty;
				}
			}

			// export
			if ((forSave == true) && System.IO.File.Exists(configFile) == false)
			{
				String novapointAppDataDir = NovapointConfiguration.AppConfigurationDirectory.FullName;
				if (drawingRuleFile.IndexOf(novapointAppDataDir) >= 0)
				{
					// see IF one can retrieve config file from the old config path 
					String tmpSubString = drawingRuleFile.Substring(novapointAppDataDir.Length + 1);
					String moduleName = tmpSubString.Substring(0, tmpSubString.IndexOf('\\'));
					String oldDwgConfigFile = Path.Combine(novapointAppDataDir, moduleName, LEGACY_PATH_NAME, filename);
					if (System.IO.File.Exists(oldDwgConfigFile) == true)
					{
						// We retrieved current config from the legacy settings folder
						System.IO.File.Copy(oldDwgConfigFile, configFile, true);
					}
				}
			}
			return configFile;
		}

		/// <summary>
		/// A plain substring test against the active model's path; the cast throws if the active
		/// model has a different type.
		/// </summary>
		private static bool IsFileFromProjectRule(String drawingRuleFile)
		{
			String projPath = ((QuadriModel)ApplicationBase.DataManager.ActiveModel).GetModelPath();

			return drawingRuleFile.Contains(projPath);
		}

		/// <summary>
		/// Folders are searched in the order returned, and the first existing file wins.
		/// </summary>
		private static String GetProjectRuleFileFound(String configFile)
		{
			List<String> projRuleFolders = ProjectRuleTaskHelper.GetProjectRuleFolders((QuadriModel)ApplicationBase.DataManager.ActiveModel);
			foreach (var folder in projRuleFolders)
			{
				String filePath = folder + "\\" + configFile;
				if (File.Exists(filePath))
					return filePath;
			}

			return null;
		}

		/// <summary>
		/// The rule's folder is created only when saving; a failed creation yields an empty string.
		/// </summary>
		private static String GetPathAsDrawingRulePath(String configFile, String drawingRuleFile, bool forSave)
		{
			String saveFileFolder = Path.GetDirectoryName(drawingRuleFile);
			if (forSave && !Directory.Exists(saveFileFolder))
			{
				try
				{
					Directory.CreateDirectory(saveFileFolder);
				}
				catch (Exception exp)
				{
					m_log.Error("Exception while creating folder", exp);
					return String.Empty;
				}
			}

			return Path.Combine(saveFileFolder, configFile);
		}

		/// <summary>
		/// The 16 MD5 bytes are written as 32 lowercase hex characters. "x2" pads single digits, so
		/// 0x0A becomes "0a".
		/// </summary>
		private SStr GetChecksum(SStr drawingRuleFile)
		{
			FileStream fs = new FileStream(drawingRuleFile, FileMode.Open, FileAccess.Read);
			byte[] md5 = System.Security.Cryptography.MD5.Create().ComputeHash(fs);
			fs.Close();
			StringBuilder sb = new StringBuilder();
			int i = 0;
			if (0 < md5.Length) do
			{
				byte b = md5[i];
				sb.Append(b.ToString("x2"));
				i = i + 1;
			} while (i < md5.Length);
			return sb.ToString();
		}

		private void OnValidationEvent(object sender, ValidationEventArgs args)
		{
			XmlSchemaException schemaException;
			SStr message = String.Empty;
			int pos = args.Exception.LinePosition;
			int line = args.Exception.LineNumber;
			String seperator = args.Message;
			message = String.Format("{0} Line {1}, pos {2}",seperator,line,pos);
			XmlSeverityType severity = args.Severity;
			if (severity != XmlSeverityType.Error)
			{
				if (severity == XmlSeverityType.Warning)
				{
					schemaException = args.Exception;
					m_log.Warn(message, schemaException);
				}
			}
			else
			{
				schemaException = args.Exception;
				m_log.Error(message, schemaException);
			}
		}

		/// <summary>
		/// Extract LayerTable from the xlsx
		/// </summary>
		/// <param name="xlsxFile">The specified file xlsx file</param>
		/// <param name="saveTo">The saved file name</param>
		/// <returns></returns>
		public static bool ExtractLayerTableFromXlsx(String xlsxFile, String saveTo)
		{
			Xlsx xlsx = new Xlsx();
			m_log.DebugFormat("Loading Xlsx file {0}", xlsxFile);
			if (xlsx.Load(xlsxFile))
			{
				List<String> rowData = xlsx.GetRow(0);
				if ((null != rowData) && (rowData.Count > 2))
				{
					String text1 = rowData[0];
					if ("LayerId" == text1)
					{
						String text2 = rowData[1];
						if ("LayerDefaultName" == text2)
						{
							List<String> row;
							int rowCount = xlsx.GetRowCount();
							XmlWriterSettings setting = new XmlWriterSettings();
							setting.Indent = true;
							setting.CloseOutput = true;
							XmlWriter writer = XmlWriter.Create(saveTo, setting);
							writer.WriteStartDocument();
							writer.WriteStartElement("LayerTable");
							writer.WriteStartElement("NameSchemas");
							int r;

							r = 2;
							if (r < rowData.Count)
							{
								do
								{
									String name = rowData[r];
									writer.WriteElementString("NameSchema", name);
									r = r + 1;
								}
								while (r < rowData.Count);
							}

							writer.WriteEndElement();
							writer.WriteStartElement("Layers");
							// Row 0 is the header, so data starts at row 1. Cells are indexed by
							// header width, so every row must be at least as wide as the header.
							for (int i = 1; i < rowCount; ++i)
							{
								row = xlsx.GetRow(i);
								writer.WriteStartElement("Layer");
								String id = row[0];
								writer.WriteAttributeString("id", id);
								String defaultName = row[1];
								writer.WriteAttributeString("defaultName", defaultName);
								int j = 2;
								if (2 < rowData.Count)
								{
									do
									{
										writer.WriteStartElement("NameSchema");
										String schemaName = rowData[j];
										writer.WriteAttributeString("schemaName", schemaName);
										String layerName = row[j];
										writer.WriteAttributeString("layerName", layerName);
										writer.WriteEndElement();
										j = j + 1;
									}
									while (j < rowData.Count);
								}


								writer.WriteEndElement();
							}
							writer.WriteEndElement();
							writer.WriteEndElement();
							writer.WriteEndDocument();
							writer.Close();
							return true;
						}
					}
				}
				return false;
			}
			return false;
		}
		/// <summary>
		/// Save LayerTable to xlsx file
		/// </summary>
		/// <param name="layerTableFile">The layer table file</param>
		/// <param name="xlsxFile">Save file to xlsx </param>
		/// <returns></returns>
		public static bool SaveLayerTableToXlsx(String layerTableFile, String xlsxFile)
		{
			try
			{
				XmlDocument doc = new XmlDocument();
				m_log.DebugFormat("Loading layerTable file {0}", layerTableFile);
				doc.Load(layerTableFile);

				Xlsx xlsx = new Xlsx();
				List<String> rowData = new List<String>();
				rowData.Add("LayerId");
				rowData.Add("LayerDefaultName");
				int schemaCount = 2;
				Dictionary<String, int> schemaOffSets = new Dictionary<string, int>();
				foreach (var schemaNode in doc.SelectNodes("LayerTable/NameSchemas/NameSchema"))
				{
					rowData.Add(((XmlNode)schemaNode).InnerText);
					// Maps each schema name to its column; a repeated name points at its later
					// column while the header keeps both.
					schemaOffSets[((XmlNode)schemaNode).InnerText] = schemaCount;
					schemaCount++;
				}
				xlsx.AppendRow(rowData);

				int i;
				XmlElement eleLayer;
				PresentAsLayer presLayer = null;
				int index;
				foreach (var layer in doc.SelectNodes("LayerTable/Layers/Layer"))
				{
					eleLayer = layer as XmlElement;
					presLayer = new PresentAsLayer(null);

					rowData[0] = eleLayer.GetAttribute("id");
					rowData[1] = eleLayer.GetAttribute("defaultName");
					// The same row list is reused for every layer, so schema cells are blanked
					// first; otherwise values from the previous layer would remain.
					for (i = 2; i < rowData.Count; ++i)
						rowData[i] = String.Empty;
					foreach (var schema in eleLayer.ChildNodes)
					{
						String name = ((XmlNode)schema).LocalName;
						if ("NameSchema" == name)
						{
							XmlElement schemaElem = schema as XmlElement;
							if (schemaOffSets.TryGetValue(schemaElem.GetAttribute("schemaName"), out index))
							{
								String layerName = schemaElem.GetAttribute("layerName");
								rowData[index] = layerName;
							}
						}
					}
					xlsx.AppendRow(rowData);
				}
				xlsx.Save(xlsxFile);
				return true;
			}
			catch (Exception excp)
			{
				String message = excp.Message;
				m_log.Error(message);
				return false;
			}
		}

		/// <summary>
		/// Save DrawingRule PresentAs info from the xml file
		/// </summary>
		/// <param name="drawingRuleFile">Specified file </param>
		/// <param name="saveFrom">The layerTable file path</param>
		/// <returns></returns>
		public bool SaveDrawingRulePresentAsInfo(String drawingRuleFile, String saveFrom)
		{
			try
			{
				PresentAsLayerTable layerTable = new PresentAsLayerTable();
				XmlDocument doc = new XmlDocument();
				m_log.DebugFormat("Loading saveFrom file {0}", saveFrom);
				doc.Load(saveFrom);

				foreach (var schema in doc.SelectNodes("LayerTable/NameSchemas/NameSchema"))
				{
					layerTable.AddNameSchema(((XmlNode)schema).InnerText);
				}

				foreach (var layerNode in doc.SelectNodes("LayerTable/Layers/Layer"))
				{
					XmlElement layerElement = layerNode as XmlElement;
					PresentAsLayer layerClass = new PresentAsLayer(null);
					layerTable.AddLayer(layerClass);
					layerClass.DefaultName = layerElement.GetAttribute("defaultName");
					layerClass.Id = layerElement.GetAttribute("id");
					foreach (var schema in layerElement.ChildNodes)
					{
						String name = ((XmlNode)schema).LocalName;
						if ("NameSchema" == name)
						{
							XmlElement schemaElem = schema as XmlElement;
							String layerName = schemaElem.GetAttribute("layerName");
							layerClass.Schema2Name[schemaElem.GetAttribute("schemaName")] = layerName;
						}
					}
				}
				return SaveDrawingRulePresentAsInfo(drawingRuleFile, layerTable);
			}
			catch (Exception exp)
			{
				String message = exp.Message;
				m_log.Error(message);
				return false;
			}
		}

		/// <summary>
		/// Save DrawingRule PresentAs info  with the information from the layerTable
		/// </summary>
		/// <param name="drawingRuleFile">Specified file </param>
		/// <param name="layerTable">The layerTable file </param>
		/// <returns></returns>
		public bool SaveDrawingRulePresentAsInfo(String drawingRuleFile, PresentAsLayerTable layerTable)
		{
			// Indexes the layers by id before handing over to the three-argument overload.
			Dictionary<String, PresentAsLayer> index = layerTable.CreateIndexByLayerId();

			return SaveDrawingRulePresentAsInfo(drawingRuleFile, layerTable, index);
		}
		#endregion

		#region FieldCode

		/// <summary>
		/// Create field code index based on the passed in field codes
		/// </summary>
		/// <param name="fieldCode">the field codes</param>
		/// <param name="separator">separator between multiple field codes</param>
		/// <param name="model">the quadri model</param>
		public void CreateCodeIndex(List<FieldCodeComposite> fieldCode, String separator, QuadriModel model)
		{
			// Replaces any earlier index; the conversion paths build theirs the same way from the
			// options.
			m_objIndex = FieldCodeComposite.BuildFieldCodeIndex(model, fieldCode, separator);
		}

		/// <summary>
		/// return FieldCode Index, if invalid, will return null
		/// </summary>
		/// <returns></returns>
		public ObjectCodeIndexWrapper GetCodeIndex()
		{
			return m_objIndex;
		}

		#endregion

		#region Create RuleTreeReader
		/// <summary>
		/// Create RuleTreeReader 
		/// </summary>
		/// <returns></returns>
		public RuleTreeReadArgsBase CreateRuleTreeReader(RenderManager renderManager)
		{
			RuleTreeReadArgsBase args = DrawingRuleToolkit.CreateDrawingRuleTreeReadArgs(DrawingRuleType.STANDARD);
			DrawingRuleTreeReadArgs readArgs = args as DrawingRuleTreeReadArgs;
			if (null != readArgs)
			{
				readArgs.FactoryRegistry = renderManager.RenderFactoryRegistry;
			}
			return args;
		}
		#endregion
		#region  Private Utility Function
		/// <summary>
		/// Despite its name, it returns the document root, creating a PresentAsDwg element when the
		/// document is empty.
		/// </summary>
		private System.Xml.Linq.XElement GetFirstPresentNode(System.Xml.Linq.XDocument presentAsDoc)
		{

			System.Xml.Linq.XElement presentAsNode = presentAsDoc.Root;
			if (null == presentAsNode)
			{
				presentAsNode = new System.Xml.Linq.XElement("PresentAsDwg");
				presentAsDoc.Add(presentAsNode);
			}
			return presentAsNode;
		}

		/// <summary>
		/// XmlDocument counterpart: returns the root element, appending a new PresentAsDwg root to
		/// an empty document.
		/// </summary>
		private XmlElement GetFirstPresentNode(XmlDocument presentAsDoc)
		{
			XmlElement presentAsNode = presentAsDoc.DocumentElement;
			if (null == presentAsNode)
			{
				presentAsNode = presentAsDoc.CreateElement("PresentAsDwg");
				presentAsDoc.AppendChild(presentAsNode);
			}
			return presentAsNode;
		}
		#endregion
		#region import fieldCodes implementation
		/// <summary>
		/// Reflection handle to a private field of SequentialChildrenRuleNode, looked up on first
		/// use and shared by all instances.
		/// </summary>
		protected static System.Reflection.FieldInfo m_UnitializedChildrenXmlElements = null;
		private bool SaveFieldCode(XmlDocument doc, PresentAsFieldCodeLayerName fieldCodeLayer)
		{
			return false;
		}
		private bool LoadFieldCode(QuadriModel model, XmlDocument doc, PresentAsFieldCodeLayerName fieldCodeLayer)
		{
			return false;
		}

		/// <summary>
		/// Check whether the RenderHandler can present the obj and whether the target can render the RenderHanlder
		/// </summary>
		/// <param name="renderHandler"></param>
		/// <param name="target"></param>
		/// <param name="obj"></param>
		/// <param name="presenter"></param>
		/// <returns></returns>
		private bool CanRender(RenderHandlerProxy renderHandler, IRenderTarget target, IObjectItem obj, IPresentRenderHandlerAsDwg presenter)
		{
			if (presenter.CanRender(obj))
			{
				if (null == target)
					return true;
				return renderHandler.CanRender(obj);
			}
			return false;
		}
		#endregion
		#region private protected helper
		/// <summary>
		/// Returns true when the node still holds a non-empty list of unparsed child XML elements,
		/// meaning its children are still pending despite the method's name. It returns false for
		/// other node types, when the field cannot be found, and for a null or empty list.
		/// </summary>
		protected static Boolean IsNodeChildrenInitialized(Object ruleNode)
		{
			SequentialChildrenRuleNode movingRuleNodeFDP = ruleNode as SequentialChildrenRuleNode;
			if (null == movingRuleNodeFDP) return false;

			if (m_UnitializedChildrenXmlElements == null)
			{
				m_UnitializedChildrenXmlElements = typeof(SequentialChildrenRuleNode).GetField("m_UnitializedChildrenXmlElements", BindingFlags.Instance | BindingFlags.NonPublic);
			}

			if (m_UnitializedChildrenXmlElements != null)
			{
				Object result = m_UnitializedChildrenXmlElements.GetValue(movingRuleNodeFDP);
				if (null == result) return false;
				List<XmlElement> result_pt = result as List<XmlElement>;
				return (((result_pt != null) && (result_pt.Count > 0)) ? (true) : (false));
			}

			return false;
		}

		/// <summary>
		/// True when building the presentation layer or when no child XML is pending; the same test
		/// is written inline in BuildDrawingRulePresentAsInfo.
		/// </summary>
		protected static Boolean ShouldLoadChildNode(Object ruleNode, Boolean buildPresentationLayer)
		{
			return ((!buildPresentationLayer && IsNodeChildrenInitialized(ruleNode)) ? (false) : (true));
		}
		#endregion

		#region IDisposable Members
		[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose(Boolean disposing)
		{
			if (disposing)
			{
				DisposeResources();
			}
			else
			{
				ReleaseResources();
			}
		}

		public void Dispose()
		{
			// Finalization is suppressed after an explicit dispose, because resources have already
			// been released.
			Dispose(true);
			System.GC.SuppressFinalize(this);
		}
		#endregion
	}
	#endregion
}
