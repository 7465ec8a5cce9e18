/*
 * Holds surface-import method settings, gives them defaults, copies them from another instance,
 * and writes and reads two of them as XML elements. Deserialize is called at one reader position
 * at a time by a caller walking the document, and returns whether it consumed either element.
 */
using System.Globalization;
using System.Xml;

namespace Cyvovo.Novapoint.ImportExport
{
  public class MethodOption
  {
    #region constructor

    public MethodOption() { }

    #endregion

    #region public methods

    public void Reset()
    {
      ResolutionVisible = false;
      UseInsertionPoint = true;
      Resolution = 0.1;
      // Brings the saved copy into step with the flag just set, so both start out true.
      UseInsertionPointTempSave = UseInsertionPoint;
      DoCreateAllSurfacePatchesWithTin = true;
    }

    public void Assign(MethodOption other)
    {
      this.UseInsertionPoint = other.UseInsertionPoint;
      this.Resolution = other.Resolution;
      UseInsertionPointTempSave = UseInsertionPoint;
      DoCreateAllSurfacePatchesWithTin = other.DoCreateAllSurfacePatchesWithTin;
    }

    public bool UseInsertionPoint { get; set; }

    public double Resolution { get; set; }

    public bool ResolutionVisible { get; set; }

    public bool UseInsertionPointTempSave { get; set; }

    public bool DoCreateAllSurfacePatchesWithTin { get; set; }


    #endregion

    #region de-/serialize

    public void Serialize(ref XmlWriter xmlWriter)
    {
      CultureInfo cultureEN = CultureInfo.CreateSpecificCulture("en-US");
      xmlWriter.WriteElementString("Resolution", this.Resolution.ToString(cultureEN));
      xmlWriter.WriteElementString("CreateAllSurfacePatchesWithTin", 
                                    DoCreateAllSurfacePatchesWithTin.ToString(cultureEN));
    }

    public bool Deserialize(XmlReader xmlReader)
    {
      System.Globalization.NumberStyles numberStyle = System.Globalization.NumberStyles.AllowDecimalPoint;
      System.Globalization.CultureInfo cultureENGB = System.Globalization.CultureInfo.CreateSpecificCulture("en-US");

      bool recognizedTag = false;
      string strTmp;
      double dblTmp;

      if (xmlReader.Name == "Resolution")
      {
        strTmp = xmlReader.ReadElementString();
        // AllowDecimalPoint alone rejects signs, exponents and group separators, so "-0.5" or
        // "1e-3" fails to parse. Resolution then keeps its previous value, and the element still
        // counts as recognized.
        if (double.TryParse(strTmp, numberStyle, cultureENGB, out dblTmp))
        {
          this.Resolution = dblTmp;
        }
        recognizedTag = true;
      }

      // ReadElementString leaves the reader on the following node, so when that node is
      // CreateAllSurfacePatchesWithTin it is consumed in the same call.
      if (xmlReader.Name == "CreateAllSurfacePatchesWithTin")
      {
        strTmp = xmlReader.ReadElementString();
        // bool.ToString writes "True" or "False" in any culture, so this reads back what Serialize
        // wrote; any other text gives false.
        DoCreateAllSurfacePatchesWithTin = (strTmp == "True");
        recognizedTag = true;
      }
      return recognizedTag;
    }
    #endregion
  }
}
