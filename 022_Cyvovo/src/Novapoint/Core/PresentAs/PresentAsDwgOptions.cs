using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using System.Drawing;
using Novapoint;
using Quadri.Math;
using Cyvovo.Novapoint.UserControls;
using Cyvovo.Beldalio.Core;
using Cyvovo.Beldalio.UserControls;

namespace Cyvovo.Novapoint.Core.PresentAs
{
	/// <summary>
	/// It is a option container for present as Dwg tool. Most of its properties are extension for their corresponding properties in presentAs tools.
	/// There are some special properties which concert those properties in presentAs tools to others form. For instance, BoundaryPtr converts Boundary <see cref="Quadri.Math.Polygon2D"/> to nint.
	/// </summary>
	public partial class PresentAsDwgOptions : IDisposable
	{
		#region Fields
		protected SamplingParameter m_sampling;
		protected unsafe Polygon2D* m_boundary;
		private bool m_drawIn3D;
		private bool m_useGlobalColor;
		private Color m_globalColor;
		private bool m_useByLayerColor;
		private PrefixOptionEnum m_prefixOption;
		private bool m_useGeometryTypeAsSuffix;
		private string m_nameSchema;
		private List<FieldCodeComposite> m_fieldCode;
		private string m_multifeildcodeseparator;
		private CustomLayerTable m_customLayerTable;
		private IO.LinearUnits m_unit;
		private bool m_doesNotExportUnClassifiedObject;
		#endregion

		#region Constructor/Destructor
		/// <summary>
		/// Creates the default option.
		/// By default, draw in 3d, do not use global color.
		/// </summary>
		public unsafe PresentAsDwgOptions()
		{
			m_drawIn3D = true;
			m_useGlobalColor = false;
			m_useByLayerColor = false;
			m_prefixOption = PrefixOptionEnum.NO_PREFIX;
			m_useGeometryTypeAsSuffix = true;
			m_fieldCode = new List<FieldCodeComposite>();
			m_multifeildcodeseparator = string.Empty;
			// The global colour is not set here and stays Color.Empty until GlobalColor is
			// assigned.
			m_customLayerTable = new CustomLayerTableByFeature();//by default, not edit layer name, layer name will be feature name
            m_sampling = new SamplingParameter();
            m_boundary = null;
			m_unit = IO.LinearUnits.UNKNOWN;
			m_doesNotExportUnClassifiedObject = false;
		}

		~PresentAsDwgOptions()
		{
			// Only the unmanaged release runs from the finalizer, because other managed objects
			// may already have been finalized.
			Dispose(false);
		}
		#endregion

		#region IDisposable Members
		private void ReleaseAllResources()
		{
			ReleaseUnmanagedResources();
		}

		/// <summary>
		/// Frees allocated resources.
		/// </summary>
		/// <param name="disposing"></param>
		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			// At present both branches end in ReleaseUnmanagedResources; the split keeps managed
			// clean-up out of the finalizer path.
			if (disposing)
				ReleaseAllResources();
			else
			{
				ReleaseUnmanagedResources();
			}
		}

		/// <summary>
		/// Frees allocated resources.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			// The finalizer is suppressed after an explicit Dispose, so the release does not run a
			// second time from the finalizer.
			System.GC.SuppressFinalize(this);
		}
		#endregion

			#region Properties

		/// <summary>
		/// Specifies whether the resulting DWG file should be 3D or not.
		/// </summary>
		public bool DrawIn3D
		{
			get { return m_drawIn3D; }
			set { m_drawIn3D = value; }
		}

		/// <summary>
		/// Specifies whether the resulting DWG file should use the global color.
		/// </summary>
		public bool UseGlobalColor
		{
			get { return m_useGlobalColor; }
			set { m_useGlobalColor = value; }
		}

		/// <summary>
		/// Specify what color will be used if use global color.
		/// </summary>
		public Color GlobalColor
		{
			get { return m_globalColor; }
			set { m_globalColor = value; }
		}

		/// <summary>
		/// Specifies whether the resulting DWG file should set every objects ByLayer for color property. 
		/// By doing this the DWG will automatically inherit the correct color from the layer.
		/// </summary>
		public bool UseByLayerColor
		{
			get { return m_useByLayerColor; }
			set { m_useByLayerColor = value; }
		}

		/// <summary>
		/// Each alignment or corridor object name/description is preceded by its containing alignment object name/description.
		/// This option control prefix character.
		/// </summary>
		public PrefixOptionEnum PrefixOption
		{
			get { return m_prefixOption; }
			set { m_prefixOption = value; }
		}

		/// <summary>
		/// In general, alignment or corridor object name/description will be added to end of each line on 
		/// resulting dgn as a kind of suffix. However, when there are multiple objects on one location, 
		/// it is impossible to show these information.
		/// </summary>
		public bool UseGeometryTypeAsSuffix
		{
			get { return m_useGeometryTypeAsSuffix; }
			set { m_useGeometryTypeAsSuffix = value; }
		}

		/// <summary>
		/// The name schema to be used.
		/// </summary>
		public string NameSchema
		{
			get { return m_nameSchema; }
			set { m_nameSchema = value; }
		}

		/// <summary>
		/// Table of Fieldcodes.
		/// </summary>
		public List<FieldCodeComposite> FieldCodes
		{
			get { return m_fieldCode; }
			set { m_fieldCode = value; }
		}

		/// <summary>
		/// String containing the separator between field codes.
		/// </summary>
		public string MultiFieldCodeSeparator
		{
			get { return m_multifeildcodeseparator; }
			set { m_multifeildcodeseparator = value; }
		}

		public CustomLayerTable CustomLayerTable
		{
			get { return m_customLayerTable; }
			set { m_customLayerTable = value; }
		}

		/// <summary>
		/// Adaptive Sampling operator manage arc in alignment and 3Dpline with fix length straight definition.
		/// </summary>
		public SamplingParameter Sampling { get { return m_sampling; } }

		/// <summary>
		/// Unit informations
		/// </summary>
		public IO.LinearUnits Unit { get { return m_unit; } set { m_unit = value; } }

		public MeasurementSystem MeasurementSys { get; set; }

		/// <summary>
		/// If true, do not export object which has no geometry type valid.
		/// </summary>
		public bool DoesNotExportUnClassifiedObject
		{
			get { return m_doesNotExportUnClassifiedObject; }
			set { m_doesNotExportUnClassifiedObject = value; }
		}
		/// <summary>
		/// Check if FieldCode Layer option is on or not.
		/// </summary>
		public bool IsFieldCodeLayer
		{
			// Setting this to false does nothing; the schema changes only when another layer
			// option is set to true.
			get { return m_nameSchema == "<FIELDCODE>"; }
			set { if (value) { m_nameSchema = "<FIELDCODE>"; } }
		}
		/// <summary>
		/// Check if Feature Layer option is on or not.
		/// </summary>
		public bool IsFeatureLayer
		{
			// Setting this to false does nothing, as with IsFieldCodeLayer.
			get { return m_nameSchema == "<CUSTOM_LAYER_TABLE_BY_FEATURE>"; }
			set { if (value) { m_nameSchema = "<CUSTOM_LAYER_TABLE_BY_FEATURE>"; } }
		}
		/// <summary>
		/// Check if Drawing Rule Layer option is on or none.
		/// </summary>
		public bool IsLayerFromDrawingRule
		{
			// The schema is never set in the constructor, so a fresh instance starts as null and
			// reports the drawing-rule layer option.
			get { return !IsFeatureLayer && !IsFieldCodeLayer; }
		}
		#endregion

		#region Public methods

		/// <summary>
		/// Convert current set of Field Codes to XML string.
		/// </summary>
		/// <returns></returns>
		public string FieldCodeToXml()
		{
			string separator = m_multifeildcodeseparator;
			return SaveFieldCode(m_fieldCode, separator);
		}

		/// <summary>
		/// Try to parse XML string to set of Field Codes.
		/// </summary>
		/// <param name="model"></param>
		/// <param name="xml"></param>
		/// <returns></returns>
		public bool RestoreFieldCodeFromXml(QuadriModel model, string xml)
		{
			// Empty or whitespace input clears the list and counts as success, but the existing
			// separator is kept.
			if (string.IsNullOrWhiteSpace(xml))
			{
				m_fieldCode.Clear();
				return true;
			}
			else
			{
				// If the XML fails to parse, the list is left untouched, false is returned and the
				// separator becomes null.
				string separator = null;
				bool res = LoadFieldCode(model, xml, m_fieldCode, ref separator);
				m_multifeildcodeseparator = separator;
				return res;
			}
		}

		/// <summary>
		/// Convert current custom layer table to XML string.
		/// </summary>
		/// <returns></returns>
		public string AttributeFormatToXml()
		{
			// An empty or missing table gives null rather than an empty document;
			// RestoreAttributeFormatFromXml treats null as "clear only".
			CustomLayerTable table = m_customLayerTable;
			if (null != table && !table.IsEmpty)
				return m_customLayerTable.Serialize();

			return null;
		}

		/// <summary>
		/// Try to parse XML string to custom layer table.
		/// </summary>
		/// <returns></returns>
		public bool RestoreAttributeFormatFromXml(string attribXml)
		{
			// The table is cleared even when the input is empty, so restoring null leaves an empty
			// table. This method always returns true.
			m_customLayerTable.Clear();
			if (!string.IsNullOrWhiteSpace(attribXml))
				m_customLayerTable.Deserialize(attribXml);

			return true;
		}
		#endregion

		#region Dependent properties

		/// <summary>
		/// Convert boundary object to nint.
		/// </summary>
		public unsafe nint BoundaryPtr
		{
			get
			{
				// A null boundary gives IntPtr.Zero.
				IntPtr ptr = new IntPtr(m_boundary);
				return ptr;
			}
		}

		public string MeasurementName
		{
			get
			{
				// Every system other than Imperial is reported as "Metric".
				if (MeasurementSys == MeasurementSystem.Imperial)
					return "Imperial";
				else
					return "Metric";
			}

			set
			{
				// The comparison ignores case, and any other value, including null, selects
				// Metric.
				if (string.Compare(value, "Imperial", true) == 0)
					MeasurementSys = MeasurementSystem.Imperial;
				else
					MeasurementSys = MeasurementSystem.Metric;
			}
		}
			#endregion

		  #region Field Code

			#region Save
			/// <summary>
			///  Save field code to XmlDocument
			/// </summary>
			/// <param name="doc">document which output would put into.</param>
			/// <param name="fieldCode">field code to be saved.</param>
			/// <param name="separator">field code separator.</param>
			/// <returns></returns>
			public static bool SaveFieldCode(XmlDocument doc, List<FieldCodeComposite> fieldCode, string separator)
			{
				// Any existing "FieldCode" node is reused; otherwise a new one becomes the root's
				// first child.
				XmlElement fieldCodeRoot = doc.DocumentElement.SelectSingleNode("FieldCode") as XmlElement;
				if (null == fieldCodeRoot)
				{
					fieldCodeRoot = doc.CreateElement("FieldCode");
					doc.DocumentElement.InsertBefore(fieldCodeRoot, doc.DocumentElement.FirstChild);
				}
				else
				{
					// RemoveAll clears the old attributes as well as the child nodes, so a stale
					// separator cannot survive.
					fieldCodeRoot.RemoveAll();
				}

				// A null list still leaves an empty "FieldCode" node in the document.
				if (fieldCode != null)
				{
					// An absent attribute loads back as string.Empty, so null and empty separators
					// both come back as empty.
					if (string.IsNullOrEmpty(separator))
					{
						fieldCodeRoot.RemoveAttribute("separator");
					}
					else
					{
						fieldCodeRoot.SetAttribute("separator", separator);
					}

					foreach (FieldCodeComposite cc in fieldCode)
					{
						XmlElement node = doc.CreateElement("Code");
						fieldCodeRoot.AppendChild(node);

						foreach (FieldCodeElement fce in cc.Elements)
						{
							XmlElement subNode = doc.CreateElement("CodeElement");
							node.AppendChild(subNode);

							string prefix = fce.Prefix;
							subNode.SetAttribute("fcPrefix", prefix);
							string postfix = fce.Postfix;
							subNode.SetAttribute("fcPostfix", postfix);
							// The task GUID is stored so the loader can look the task up again in
							// the model.
							string guid = ((QuadriTaskDefinition)fce.FieldCodeValue.Task).GUID.ToString();
							subNode.SetAttribute("fcsTaskGUID", guid);
							string fieldcode = ((FieldCodeProperty)fce.FieldCodeValue.FieldCodeProperty).ToString();
							subNode.SetAttribute("fcsTaskProperty", fieldcode);
						}
					}
				}

				return true;
			}

		  /// <summary>
		  /// Convert input field code to string.
		  /// saveFieldCode(XmlDocument doc, List<FieldCodeComposite> fieldCode, string separator) encapsulated the sub call of SaveFieldCode.
		  /// </summary>
		  /// <param name="fieldCode"></param>
		  /// <param name="separator"></param>
		  /// <returns></returns>
		  public static string SaveFieldCode(List<FieldCodeComposite> fieldCode, string separator)
		  {
			  XmlDocument doc = new XmlDocument();
			  // The root name is arbitrary; the loader only looks for its "FieldCode" child.
			  doc.LoadXml("<?xml version=\"1.0\" encoding=\"UTF-8\"?><FileCodes/>");
			  if (SaveFieldCode(doc, fieldCode, separator))
			  {
				  XmlWriterSettings xmlCfg = new XmlWriterSettings();
				  // No indentation keeps the result on a single line.
				  xmlCfg.Indent = false;
				  StringWriter fieldCodeString = new StringWriter();
				  XmlWriter writer = XmlWriter.Create(fieldCodeString, xmlCfg);
				  doc.Save(writer);
				  // The writer is closed before the text is read so that all buffered output
				  // reaches the StringWriter.
				  writer.Close();
				  fieldCodeString.Flush();
				  return fieldCodeString.ToString();
			  }
			  return string.Empty;
		  }
			#endregion

			#region Load
		  /// <summary>
		  /// Convert input string to fieldCode based on model.
		  /// </summary>
		  /// <param name="model">Quadri model object.</param>
		  /// <param name="xml">string for parsing.</param>
		  /// <param name="fieldCode">parsing output.</param>
		  /// <param name="separator">field code separator.</param>
		  /// <returns></returns>
		  public static bool LoadFieldCode(QuadriModel model, string xml, List<FieldCodeComposite> fieldCode, ref string separator)
		  {
			  try
			  {
				  XmlDocument doc = new XmlDocument();
				  doc.LoadXml(xml);
				  return LoadFieldCode(model, doc, fieldCode, ref separator);
			  }
			  catch (Exception)
			  {
				  return false;
			  }
		  }

		  /// <summary>
		  /// Actually parsing function.
		  /// </summary>
		  /// <param name="model"></param>
		  /// <param name="doc"></param>
		  /// <param name="fieldCode"></param>
		  /// <param name="separator"></param>
		  /// <returns></returns>
		  public static bool LoadFieldCode(QuadriModel model, XmlDocument doc, List<FieldCodeComposite> fieldCode, ref string separator)
		  {
			  // Only a direct "FieldCode" child of the root is read, so the root's own name does
			  // not matter when loading.
			  XmlElement fieldcodeNode = doc.DocumentElement.SelectSingleNode("FieldCode") as XmlElement;
			  // The output list and separator are reset even when no "FieldCode" node exists, so a
			  // document without one yields an empty list and an empty separator.
			  fieldCode.Clear();
			  separator = string.Empty;
			  if (null != fieldcodeNode)
			  {
				  if (fieldcodeNode.HasAttribute("separator"))
				  {
					  separator = fieldcodeNode.GetAttribute("separator");
				  }

				  // GetElementsByTagName matches all descendants, not only direct children.
				  foreach (XmlElement node in fieldcodeNode.GetElementsByTagName("Code"))
				  {
					  FieldCodeComposite cc = new FieldCodeComposite();

					  foreach (XmlElement subNode in node.GetElementsByTagName("CodeElement"))
					  {
						  string sGUID = subNode.GetAttribute("fcsTaskGUID");
						  string sCurveProp = subNode.GetAttribute("fcsTaskProperty");
						  Guid id;
						  // A code element with an unparsable GUID, a task not found in the model
						  // or an unknown property name is skipped silently.
						  if (Guid.TryParse(sGUID, out id))
						  {

							  QuadriTaskDefinition taskDef = model.TaskTree.TaskIndex.FindTaskDefinition(id);
							  if (taskDef != null)
							  {
								  FieldCodeProperty fieldCodeProp = FieldCodeProperty.NONE;
								  // Properties are written with the enum's ToString, so names
								  // parse back here. Enum.TryParse also accepts a numeric string.
								  if (Enum.TryParse<FieldCodeProperty>(sCurveProp, out fieldCodeProp))
								  {
									  FieldCodeValue fcv = new FieldCodeValue((QuadriCompositeTaskDefinition)taskDef, fieldCodeProp);
									  FieldCodeElement fce = new FieldCodeElement(subNode.GetAttribute("fcPrefix"), subNode.GetAttribute("fcPostfix"), fcv);
									  cc.Add(fce);
								  }

							  }
						  }
					  }

					  // A code whose elements were all skipped is still added, as an empty
					  // composite.
					  fieldCode.Add(cc);
				  }
			  }
			  return true;
		  }
		  #endregion
		  #endregion
	}
}
