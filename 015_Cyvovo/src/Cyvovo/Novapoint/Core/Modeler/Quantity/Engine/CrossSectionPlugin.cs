/*
 * Shared base for cross-section quantity plugins: PreProcess reads the cross-section direction
 * from the plugin's string parameter and stores it for later steps, which read it back through
 * GetType(). Four unsafe GetValue hooks, one per section item kind, return 0.0 unless a subclass
 * overrides them. The horizontal-length and true-length plugins at the end differ only in the
 * plugin name they register.
 */
using Novapoint.Core.IO.VolumeDefinitionHandler;
using Cyvovo.Novapoint.Core;
using Quadri.Math;
using System;
using Cyvovo.Core.Exceptions;
using Cyvovo.Core.Math;
using Cyvovo.Novapoint.Core.Modeler.Quantity.Model;
using Cyvovo.Novapoint.Core.Modeler.Sections;
using static Cyvovo.Novapoint.Core.Modeler.Quantity.Model.BoundarySections;
using CrossSection = Cyvovo.Novapoint.Core.Modeler.Quantity.Model.CrossSection;

namespace Cyvovo.Novapoint.Core.Modeler.Quantity.Engine
{
  partial class CrossSectionPlugin : BaseCalculationPlugin
  {
    protected double position;
    private CrossSectionType crosssectionType;


    /// <summary>
    /// Lets subclasses register under their own name; both constructors pass true as overridePlugin
    /// and start with an Undefined direction.
    /// </summary>
    protected CrossSectionPlugin(string name)
      : base(name , true)
    {
      #region Valid
      try
      {
        crosssectionType = CrossSectionType.Undefined;
      }
      catch
      {
        Dispose(true);
        throw;
      }
      #endregion
    }

    public CrossSectionPlugin()
      : base("CrossSection" , true)
    {
      #region Valid
      try
      {
        crosssectionType = CrossSectionType.Undefined;
      }
      catch
      {
        Dispose(true);
        throw;
      }
      #endregion
    }

    protected override void PreProcess(CalculationParamSet @params)
    {
      crosssectionType = GetType(@params);
    }

    /// <summary>
    /// Each GetValue overload takes a raw pointer, so overrides and callers must be compiled with
    /// unsafe code enabled.
    /// </summary>
    protected unsafe virtual double GetValue(IPoint2DSectionItem* lineSectionItem)
    {
      var value = 0.0;
      return value;
    }

    protected unsafe virtual double GetValue(IPointSectionItem* pointSectionItem)
    {
      var value = 0.0;
      return value;
    }

    protected unsafe virtual double GetValue(ISurfaceSectionItem* surfaceSectionItem)
    {
      var value = 0.0;
      return value;
    }

    protected unsafe virtual double GetValue(ILineSectionItem* lineSectionItem)
    {
      var value = 0.0;
      return value;
    }

    /// <summary>
    /// Upper-cases the parameter once SkipSegments tokens are removed and matches by substring, so
    /// FromTopOfSolid wins when both words appear; fromTopOfSolid,SkipSegments yields
    /// FromTopOfSolid, and a parameter naming neither yields Undefined.
    /// </summary>
    private CrossSectionType GetType(CalculationParamSet @params)
    {
      #region Define variables
      string item;
      #endregion

      #region init variables
      item = GetStringParam(@params).ToUpper();
      var crosssectionType = CrossSectionType.Undefined;
      #endregion

      #region method body
      if (item.Contains("FROMTOPOFSOLID"))
        crosssectionType = CrossSectionType.FromTopOfSolid;
      else if (item.Contains("FROMBOTTOMOFSOLID"))
        crosssectionType = CrossSectionType.FromBottomOfSolid;
      else
        crosssectionType = CrossSectionType.Undefined;

      return crosssectionType;
      #endregion
    }

    /// <summary>
    /// Returns the direction stored by PreProcess, which stays Undefined until Process has run.
    /// </summary>
    protected CrossSectionType GetType()
    {
      #region declar variables
      CrossSectionType returnValue = crosssectionType;
      #endregion

      #region method body
      return returnValue;
      #endregion
    }
  }
  class CrossSectionHorLengthPlugin : CrossSectionPlugin
  {
    public CrossSectionHorLengthPlugin()
      : base("CrossSectionHorLength")
    {
    }
  }
  class CrossSectionTrueLengthPlugin : CrossSectionPlugin
  {
    public CrossSectionTrueLengthPlugin()
      : base("CrossSectionTrueLength")
    {
    }
  }
}
