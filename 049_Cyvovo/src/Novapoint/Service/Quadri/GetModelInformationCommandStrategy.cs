/*
 * Converts parts of a QuadriModel into ModelInfo structures: the project's coordinate reference
 * system ids and library, the model's 3D bounding box as two corner Points, and the
 * area-of-interest polygon as a list of Points. Each helper reads the model directly and builds a
 * new result, so the helpers can be called in any order.
 */
using System;
using System.Collections.Generic;
using log4net;
using Cyvovo.Novapoint.Service.Server.CommandStrategies;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Service.Commands;
using Cyvovo.Novapoint.Service.SMOL;

namespace Cyvovo.Novapoint.Service.Quadri
{
  public class GetModelInformationCommandStrategy : ServerCommandInvokerStrategy
  {
    protected static ILog m_log = LogManager.GetLogger(typeof(GetModelInformationCommandStrategy));

    public GetModelInformationCommandStrategy()
    {
    }

    protected ModelInfo.CrsInfo GetCrsInfo(QuadriModel model)
    {
      ModelInfo.CrsInfo retVal = new ModelInfo.CrsInfo();

      retVal.ProjectedCrsId = model.Project.CRS.ProjectedCrsId;
      retVal.VerticalCrsId = model.Project.CRS.VerticalCrsId;
      retVal.CompoundCrsId = model.Project.CRS.CompoundCrsId;
      retVal.Library = model.Project.CRS.Library;

      return retVal;
    }

    protected ModelInfo.Bbox GetBbox(QuadriModel model)
    {
      ModelInfo.Bbox retVal;

      // MinPoint becomes LowerLeft and MaxPoint becomes UpperRight, with X, Y and Z copied
      // unchanged.
      Cyvovo.Core.Math.BoundingBox3D bbox = model.BoundingBox;

      Cyvovo.Core.Math.Point3D lowerLeft = bbox.MinPoint;
      Cyvovo.Core.Math.Point3D upperRight = bbox.MaxPoint;

      retVal = new ModelInfo.Bbox();
      retVal.LowerLeft = new Point(lowerLeft.X, lowerLeft.Y, lowerLeft.Z);
      retVal.UpperRight = new Point(upperRight.X, upperRight.Y, upperRight.Z);

      return retVal;
    }

    protected ModelInfo.Aoi GetAoi(QuadriModel model)
    {
      ModelInfo.Aoi retVal;

      Cyvovo.Core.Math.Polygon2D polygon = model.Information.AreaOfInterest;

      retVal = new ModelInfo.Aoi();
      retVal.Polygon = new System.Collections.Generic.List<Point>();

      for (var cornerNo = 0; cornerNo < polygon.Count; ++cornerNo)
      {
        var point = polygon[cornerNo];

        // The polygon is 2D, so every corner gets the fixed Z of -999999.0; an empty polygon gives
        // an empty list.
        retVal.Polygon.Add(new Point(point.X, point.Y, -999999.0));
      }

      return retVal;
    }
  }
}
