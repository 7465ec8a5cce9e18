/*
 * Bundles the adapter's read settings (insertion point, layers, method option and global
 * coordinate system) and converts them to and from one XML string rooted at
 * SketchupAdapterOptions. Serialize hands a single XmlWriter to each part's serializer in a fixed
 * order. Deserialize builds fresh parts and lets every part's reader try each element it meets. It
 * then derives OutputMatrix from the global coordinate settings and installs the new parts.
 */
using Cyvovo.Core.UI.Filters;
using Cyvovo.Core.UI.CoordinateSelection;
using Cyvovo.Novapoint.Tools;
using Cyvovo.Core.Math;
using System.IO;
using System.Xml;
using System.Globalization;

namespace Cyvovo.Novapoint.ImportExport
{
  public class ReadOptions : ReadOptionsBase
  {
    #region constructor

    public ReadOptions()
      : base()
    {
      GlobalCRS = new SkpGlobalCoordinate();
    }

    #endregion

    #region public methods

    public override void Reset()
    {
      // An existing insertion-point selection is kept; only a missing one is created. A new one
      // gets a uniform 0.0254 scale on all three axes, rotation vector (0, 0, 1) and the ORIGIN
      // transformation.
      if (InsertionPointControlUserSelection == null)
      {
        InsertionPointControlUserSelection = new InsertionPointControlUserSelection();
        double factor = 0.0254;
        this.InsertionPointControlUserSelection.ScaleFactor = new Vec3D(factor, factor, factor);
        this.InsertionPointControlUserSelection.RotationVector = new Vec3D(0, 0, 1);
        this.InsertionPointControlUserSelection.TransMethod = InsertionPointCalculations.TransformationMethod.ORIGIN;
      }
            
      // Layer and method options are reset only when present; unlike GlobalCRS, a null one stays
      // null.
      if (LayerControlUserSelection != null)
      {
        LayerControlUserSelection.Reset();
      }

      if (MethodOption != null)
      {
        MethodOption.Reset();
      }

      if (GlobalCRS != null)
        GlobalCRS.Reset();
      else
        GlobalCRS = new SkpGlobalCoordinate();

      base.Reset();
    }

    public void Assign(ReadOptions other)
    {
      // Copies into the existing objects through their own Assign, so this instance's three parts
      // must already be non-null. OutputMatrix and GlobalCRS are left unchanged.
      this.InsertionPointControlUserSelection.Assign(other.InsertionPointControlUserSelection);
      this.LayerControlUserSelection.Assign(other.LayerControlUserSelection);
      this.MethodOption.Assign(other.MethodOption);
    }

    #endregion

    #region properties

    public InsertionPointControlUserSelection InsertionPointControlUserSelection { get; set; }

    public LayerControlUserSelection LayerControlUserSelection { get; set; }

    public Matrix3D OutputMatrix { get; set; }

    public MethodOption MethodOption { get; set; }

    public SkpGlobalCoordinate GlobalCRS { get; set; }

    #endregion

    #region de-/serialize

    public override void Dispose()
    {

    }
    

    public override string Serialize()
    {
      CultureInfo cultureEN = CultureInfo.CreateSpecificCulture("en-US");

      StringWriter sw = new StringWriter();
      XmlWriter xmlWriter = XmlWriter.Create(sw);

      xmlWriter.WriteStartElement("SketchupAdapterOptions");

      this.MethodOption.Serialize(ref xmlWriter);
      CoordinateOptionsHelper.Serialize(ref xmlWriter, this.InsertionPointControlUserSelection);
      LayerOptionsHelper.Serialize(ref xmlWriter, this.LayerControlUserSelection);
      CoordinateOptionsHelper.SerializeGlobalCRSOptions(ref xmlWriter, this.GlobalCRS);

      xmlWriter.WriteEndElement();
      // Flush and Close push any buffered output into the StringWriter before its text is read.
      xmlWriter.Flush();
      xmlWriter.Close();
      sw.Flush();

      string theXmlString = sw.ToString();
      return theXmlString;
    }

    public override bool Deserialize(string serializedAdapterSpecificOptions)
    {
      if (string.IsNullOrWhiteSpace(serializedAdapterSpecificOptions)) return false;

      StringReader sr = new StringReader(this.SerializedAdapterSpecificOptions);
      XmlReader xmlReader = XmlReader.Create(sr);

      InsertionPointControlUserSelection newICOptions = new InsertionPointControlUserSelection();
      MethodOption newMethodOption = new MethodOption();
      LayerControlUserSelection newLayerOption = new LayerControlUserSelection();
      SkpGlobalCoordinate newGlobalCrs = new SkpGlobalCoordinate();

      // Each element node is offered to all four readers in turn. A reader that consumes an
      // element advances the reader, so the next one sees the following node.
      while (xmlReader.Read())
      {
        if (xmlReader.NodeType == XmlNodeType.Element)
        {
          newMethodOption.Deserialize(xmlReader);
          CoordinateOptionsHelper.Deserialize(ref xmlReader, ref newICOptions);          
          LayerOptionsHelper.Deserialize(ref xmlReader, ref newLayerOption);
          CoordinateOptionsHelper.DeserializeGlobalCRSOptions(ref xmlReader, ref newGlobalCrs);
        }
      }

      // Runs on the newly read insertion-point selection before it replaces the current one.
      CoordinateOptionsHelper.CalculateOutputMatrix(ref newICOptions);

      // Parts are replaced wholesale, so a setting missing from the XML takes a newly constructed
      // object's value rather than keeping the old one.
      this.InsertionPointControlUserSelection = newICOptions;
      this.MethodOption = newMethodOption;
      this.LayerControlUserSelection = newLayerOption;

      Matrix3D output = new Matrix3D();
      // OutputMatrix comes from the global coordinate settings, filled into a new Matrix3D by
      // reference.
      CoordinateOptionsHelper.CalculateCrsOutputMatrix(newGlobalCrs, ref output);
      this.GlobalCRS = newGlobalCrs;
      this.OutputMatrix = output;

      return true;
    }

    #endregion
  }
}
