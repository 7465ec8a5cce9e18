/*
 * Converts location filters between Quadri location shapes and a LocationQuery that holds
 * free-shape polygons and reflink sections. Each Add helper appends at most one shape from the
 * Quadri side into a LocationQuery. ReplaceLocationQuery writes a whole LocationQuery back into a
 * selection's feature query. Points leaving as LocationQuery points gain a fixed Z, and points
 * coming back drop Z, so a round trip keeps only X and Y.
 */
using System;
using System.Windows.Forms;
using Cyvovo.Core.Application;
using Cyvovo.Novapoint.Core;
using log4net;
using Cyvovo.Novapoint.Service.Commands;
using Cyvovo.Novapoint.Service.Server.CommandStrategies;
using Cyvovo.Core;
using Cyvovo.Novapoint.Core.LinearReference;
using Cyvovo.Novapoint.Core.Toolkits;


namespace Cyvovo.Novapoint.Service.Quadri
{
	/// <summary>
	/// Summary description for LocationQueryCommandStrategy.
	/// </summary>
	public class LocationQueryCommandStrategy: ServerCommandInvokerStrategy
	{
		protected static ILog m_log = log4net.LogManager.GetLogger(typeof(LocationQueryCommandStrategy));

		public LocationQueryCommandStrategy()
		{
		}

		/// <summary>
		/// Does nothing when the shape or its line string is null; otherwise it adds exactly one
		/// free shape, even if the line string has no points.
		/// </summary>
		private static void AddFreeShapeToLocationQuery(QuadriLocationFreeShape quadriFreeShape, LocationQuery locationQuery)
		{
			if (quadriFreeShape !=null && quadriFreeShape.LineStringShape != null)
			{
				LocationQuery.FreeShape freeShape = new LocationQuery.FreeShape();
				Point outPoint;
				foreach (Cyvovo.Core.Math.Point2D inPoint in quadriFreeShape.LineStringShape)
				{
					// Point2D carries no height, so every point gets the fixed Z -999999d;
					// ReplaceLocationQuery ignores Z when converting back.
					outPoint = new Point(inPoint.X, inPoint.Y, -999999d);
					freeShape.Polygon.Add(outPoint);
				}
				locationQuery.FreeShapes.Add(freeShape);
			}
		}

		/// <summary>
		/// Copies the start position, end position and net element id into a new section; a null
		/// section adds nothing.
		/// </summary>
		private static void AddRefLinkSectionToLocationQuery(QuadriLocationRefLinkSection quadriReflinkSection, LocationQuery locationQuery)
		{
			if (quadriReflinkSection != null)
			{
				LocationQuery.ReflinkSection reflinkSection = new LocationQuery.ReflinkSection();
				reflinkSection.FromPosition = quadriReflinkSection.StartPosition;
				reflinkSection.ToPosition = quadriReflinkSection.EndPosition;
				reflinkSection.ReflinkId = quadriReflinkSection.NetElementId;
				locationQuery.ReflinkSections.Add(reflinkSection);
			}
		}

		private static void ReplaceLocationQuery(QuadriSelection selection, LocationQuery locationQuery)
		{
			// Clearing first makes this a replacement rather than a merge: shapes already on the
			// query are lost even when locationQuery is empty.
			selection.FeatureQuery.LocationShapes.Clear();

			foreach (LocationQuery.FreeShape freeShape in locationQuery.FreeShapes)
			{
				// Free shapes whose polygon is null or empty are not carried over, while every
				// reflink section below is added without such a check.
				if (freeShape.Polygon != null && 0 < freeShape.Polygon.Count)
				{
					QuadriLocationFreeShape quadriFreeShape = selection.FeatureQuery.LocationShapes.Add(LocationShapeType.LocationShapeFreeShape) as QuadriLocationFreeShape;
					Cyvovo.Core.Math.LineString2D lineString = new Cyvovo.Core.Math.LineString2D();
					foreach (Point inPoint in freeShape.Polygon)
					{
						Cyvovo.Core.Math.Point2D outPoint = new Cyvovo.Core.Math.Point2D(inPoint.X, inPoint.Y);
						lineString.Add(outPoint);
					}
					quadriFreeShape.LineStringShape = lineString;
				}
			}

			foreach (LocationQuery.ReflinkSection reflinkSection in locationQuery.ReflinkSections)
			{
				// Reflink sections are appended after all free shapes, copying positions and id
				// one to one.
				QuadriLocationRefLinkSection QuadriReflinkSection = selection.FeatureQuery.LocationShapes.Add(LocationShapeType.LocationShapeReflinkSection) as QuadriLocationRefLinkSection;
				QuadriReflinkSection.StartPosition = reflinkSection.FromPosition;
				QuadriReflinkSection.EndPosition = reflinkSection.ToPosition;
				QuadriReflinkSection.NetElementId = reflinkSection.ReflinkId;
			}
		}
	}
}
