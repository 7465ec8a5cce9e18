/*
 * Turns a feature's geometry into a 2D polygon and passes it to a LocationalAttributeProducer,
 * which ties the feature to network elements by position. The private ConvertToPolygon and GetMBB
 * overloads reduce curve sets, design curves, point sets, surface patches, surfaces and solids to
 * Polygon2D outlines or bounding rectangles. The public single-feature method takes its search
 * distance, target net elements and overwrite flag from ClassifyObjectsToolOptions. The private
 * overload uses fixed settings and then forces line extents forward. The batch methods connect
 * only features from one model that have spatial attributes, and the progress variant counts and
 * logs the successes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyvovo.Core.Model;
using Cyvovo.Core.Log;
using log4net;

namespace Cyvovo.Novapoint.Core.NetworkTools
{
	partial class ConnectToNetElementBySpatial
	{
		#region Private Methods
		/// <summary>
		/// Concatenates the 2D line strings of every curve in set order into one polygon; an empty
		/// set gives null rather than an empty polygon.
		/// </summary>
		private Cyvovo.Core.Math.Polygon2D ConvertToPolygon(QuadriCurveSet curveSet)
		{
			if (curveSet.Count > 0)
			{
				Cyvovo.Core.Math.Polygon2D polygon = new Cyvovo.Core.Math.Polygon2D();
				for (int i = 0; i < curveSet.Count; i++)
				{
					Cyvovo.Core.Math.LineString2D linestring2d = curveSet.GetCurveAt(i).GetLineString2D();
					polygon.AddRange(linestring2d);
				}
				return polygon;
			}
			return null;
		}

		private Cyvovo.Core.Math.Polygon2D ConvertToPolygon(QuadriDesignCurve dsCurve)
		{
			// Samples the design curve through Get3DResult with argument 0.5 and keeps only the X
			// and Y of each point; a null or empty result gives null.
			List<Point3DAndLength> points = dsCurve.Get3DResult(0.5);
			if (points != null && points.Count > 0)
			{
				Cyvovo.Core.Math.Polygon2D polygon = new Cyvovo.Core.Math.Polygon2D();
				foreach (Point3DAndLength point in points)
				{
					polygon.Add(new Cyvovo.Core.Math.Point2D(point.point.X, point.point.Y));
				}

				return polygon;
			}
			return null;
		}

		/// <summary>
		/// Widens the axis-aligned box of the point set by any points already in polygon, then
		/// replaces polygon with a closed five-point ring. For points (1,2) and (4,0) and a null
		/// polygon, the ring is (1,0), (1,2), (4,2), (4,0), (1,0). An empty set returns false and
		/// leaves polygon as it was.
		/// </summary>
		private bool GetMBB(QuadriPointSet pointSet, ref Cyvovo.Core.Math.Polygon2D polygon)
		{
			if (pointSet.Count > 0)
			{
					// Starting at the opposite extremes lets the first point set both corners.
					Cyvovo.Core.Math.Point2D minPoint = new Cyvovo.Core.Math.Point2D(Double.MaxValue, Double.MaxValue);
					Cyvovo.Core.Math.Point2D maxPoint = new Cyvovo.Core.Math.Point2D(Double.MinValue, Double.MinValue);
					for (int i = 0; i < pointSet.Count; i++)
					{
						Cyvovo.Core.Math.Point2D currentPoint = pointSet.GetPointAt(i).GetPoint2D();
						minPoint.X = System.Math.Min(minPoint.X, currentPoint.X);
						minPoint.Y = System.Math.Min(minPoint.Y, currentPoint.Y);
						maxPoint.X = System.Math.Max(maxPoint.X, currentPoint.X);
						maxPoint.Y = System.Math.Max(maxPoint.Y, currentPoint.Y);
					}

					if (polygon != null)
					{
						foreach (Cyvovo.Core.Math.Point2D point in polygon)
						{
							minPoint.X = System.Math.Min(minPoint.X, point.X);
							minPoint.Y = System.Math.Min(minPoint.Y, point.Y);
							maxPoint.X = System.Math.Max(maxPoint.X, point.X);
							maxPoint.Y = System.Math.Max(maxPoint.Y, point.Y);
						}

						// The polygon is cleared only after its points have been folded into the
						// extremes, so the new rectangle still covers the earlier outline.
						polygon.Clear();
					}
					else
					{
						polygon = new Cyvovo.Core.Math.Polygon2D();
					}

					polygon.Add(minPoint);
					polygon.Add(new Cyvovo.Core.Math.Point2D(minPoint.X, maxPoint.Y));
					polygon.Add(maxPoint);
					polygon.Add(new Cyvovo.Core.Math.Point2D(maxPoint.X, minPoint.Y));
					polygon.Add(minPoint);

					return true;
			}
			return false;
		}

		/// <summary>
		/// Only the first patch of outer-boundary type is used: its TIN vertices go through the
		/// point-set overload, and that result is returned. A null or empty set, or a set without
		/// such a patch, gives false.
		/// </summary>
		private bool GetMBB(QuadriSurfacePatchSet patchSet, ref Cyvovo.Core.Math.Polygon2D polygon)
		{
			if (patchSet == null || patchSet.Count == 0)
			{
				return false;
			}

			Cyvovo.Core.Math.BoundingBox2D bounds = new Cyvovo.Core.Math.BoundingBox2D();

			for (int i = 0; i < patchSet.Count; i++)
			{
				QuadriSurfacePatch patch = patchSet.GetSurfacePatchAt(i);

				if (patch.GetSurfacePatchType() == QuadriSurfacePatchType.QuadriSurfacePatchOuterBoundary)
				{
					return GetMBB(patch.GetTinVertices(), ref polygon);
				}
			}

			return false;
		}

		/// <summary>
		/// Appends to polygon, creating it when null. The break after the switch leaves the loop,
		/// so only the first planar surface contributes. Non-planar surfaces are skipped, and
		/// boundary types other than None and CurveSet add nothing.
		/// </summary>
		private void ConvertToPolygon(QuadriSurfaceSet surfaceSet, ref Cyvovo.Core.Math.Polygon2D polygon)
		{
			for (int i = 0; i < surfaceSet.Count; i++)
			{
				QuadriSurface surface = surfaceSet.GetSurfaceAt(i);
				if (surface.GetSurfaceType() == QuadriSurfaceType.Planar)
				{
					QuadriSurfaceBoundaryType boundaryType = surface.GetSurfaceBoundaryType();
					switch (boundaryType)
					{
						case QuadriSurfaceBoundaryType.None:
							if (polygon == null)
							{
								polygon = new Cyvovo.Core.Math.Polygon2D();
							}
							polygon.AddRange(surface.GetPolygonAsLineString2D());
							break;
						case QuadriSurfaceBoundaryType.CurveSet:
							Cyvovo.Core.Math.Polygon2D p = ConvertToPolygon(surface.Curves);
							if (polygon == null)
							{
								polygon = p;
							}
							else
							{
								polygon.AddRange(p);
							}
							break;
					}
					break;
				}
			}
		}

		/// <summary>
		/// An extruded solid is reduced to its reference line, either a plain curve or a design
		/// curve depending on the reference line type. A revolved solid gathers the surfaces of
		/// every shell of every part into one polygon. Any other solid type gives null.
		/// </summary>
		private Cyvovo.Core.Math.Polygon2D ConvertToPolygon(QuadriSolid solid)
		{
			QuadriSolidType type = solid.GetSolidType();
			switch (type)
			{
				case QuadriSolidType.Extruded:
					{
						if (solid.GetSolidReferenceLineType() == QuadriSolidExtrusionLineType.QuadriSolidExtrusionLineCurve)
						{
							return ConvertToPolygon(solid.CurveReferenceLine);
						}
						else
						{
							return ConvertToPolygon(solid.DesignCurveReferenceLine);
						}
					}
				case QuadriSolidType.Revolved:
					{
						// Stays null until some shell yields a planar surface, so a revolved solid
						// with none gives null.
						Cyvovo.Core.Math.Polygon2D fullPolygon = null;
						for (int part = 0; part < solid.GetSolidPartCount(); part++)
						{
							for (int revolveIndex = 0; revolveIndex < solid.GetShellCount(part); revolveIndex++)
							{
								QuadriSurfaceSet set = solid.GetSurfaceAt(part, revolveIndex);
								ConvertToPolygon(set, ref fullPolygon);
							}
						}
						return fullPolygon;
					}

				default:
					return null;
			}
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Rejects read-only features and, unless overrideLoc is set, features that already have
		/// locational attributes, logging an error with the feature attached. Otherwise the
		/// extracted polygon is connected to the options' active net elements. Returns false when
		/// there is no geometry or when the producer throws QuadriModelNvdbException, which is
		/// logged rather than rethrown.
		/// </summary>
		public bool ConnectFeatureToNetElement(QuadriFeatureItem feature, ClassifyObjectsToolOptions opt, bool overrideLoc)
		{
			if (feature.ReadOnly)
			{
				UserLogManager.GetLogger("ConnectToSpatial").Error(new UserLogItem(int.MaxValue, string.Format(Resources.FeatureIsReadOnly, feature.ToString()))
						{
							Item = feature
						});
				return false;
			}

			if (!overrideLoc && feature.LocationalAttributes.Count > 0)
			{
				UserLogManager.GetLogger("ConnectToSpatial").Error(new UserLogItem(int.MaxValue, string.Format(Resources.FeatureAlreadyConnect2Network, feature.ToString()))
				{
					Item = feature
				});
				return false;
			}

			QuadriModel model = feature.Model;
			Cyvovo.Core.Math.Polygon2D polygon = ExtractGeometry(feature);

			// With no polygon there is nothing to connect, so false is returned without any log
			// entry.
			if (polygon != null)
			{
				global::Cyvovo.Novapoint.Core.Modeler.SpatialToNetworkFeature.LocationalAttributeProducer proc = new global::Cyvovo.Novapoint.Core.Modeler.SpatialToNetworkFeature.LocationalAttributeProducer(model);
				proc.GeometryEditorCopyExtentToAssociatedFeatures = false;
				proc.DistanceRatioToCloseRefLinks = 0;
				proc.DistanceToCloseRefLinks = 0;
				// Here the search distance comes from the tool options; the private overload fixes
				// it at 100.
				proc.SearchDistance = opt.ConnectToLinkSeqSearchDistance;
				proc.MultiLineExtentRecursionDepth = 25;
				proc.OverwriteLocationalAtributes = overrideLoc;

				try
				{
					// CreateConnection must run before CreateLocationalAttributes, which turns the
					// connections found into attributes on the feature.
					proc.CreateConnection(polygon, feature, opt.ActiveNetElements);
					proc.CreateLocationalAttributes(m_emptyComparerConnections, opt.ActiveNetElements);
				}
				catch (QuadriModelNvdbException nvdbException)
				{
					log4net.LogManager.GetLogger(typeof(global::Cyvovo.Novapoint.Core.Modeler.SpatialToNetworkFeature.LocationalAttributeProducer))
						.Error(nvdbException.Message, nvdbException);
					return false;
				}

				return true;
			}
			return false;
		}

		/// <summary>
		/// Skips features from other models and features without spatial attributes. The result of
		/// each connection is ignored, so failures show only in the error log.
		/// </summary>
		public void ConnectFeaturesToNetElement(IEnumerable<QuadriFeatureItem> features, ClassifyObjectsToolOptions opt, bool overrideLoc)
		{
			QuadriModel model = opt.CurrentModel;
			QuadriFeatureSet toMoveFeatures = model.Project.GetEmptyFeatureSet();

			foreach (QuadriFeatureItem feature in features)
			{
				if (feature.Model.Equals(model) && feature.SpatialAttributes.Count > 0)
				{
					ConnectFeatureToNetElement(feature, opt, overrideLoc);
				}
			}
		}

		/// <summary>
		/// Filters like the options-based overload, but targets the given net element set through
		/// the private overload with simplify false, which always overwrites existing locations.
		/// The number of successful connections is written to the user log.
		/// </summary>
		public void ConnectFeaturesToNetElement(IEnumerable<QuadriFeatureItem> features, QuadriNetElementSet netElement, QuadriModel model, bool overrideLoc, Cyvovo.Core.UI.Progress.IProgressItem item)
		{
			QuadriFeatureSet toMoveFeatures = model.Project.GetEmptyFeatureSet();
			int totCount = 0;
			// Features are enumerated an extra time to count them only when progress is reported;
			// otherwise totCount stays 0.
			if (item != null)
			{
				totCount = features.Count();
				item.StartProcess(totCount);
			}
			int connectedCount = 0;
			foreach (QuadriFeatureItem feature in features)
			{
				// Because of the short-circuit, a connection is attempted only for features in
				// this model that have spatial attributes.
				if (feature.Model.Equals(model) && feature.SpatialAttributes.Count > 0
					&& ConnectFeatureToNetElement(feature, netElement, false))
				{
					connectedCount++;
				}
				if (item != null)
				{
					item.PerformStep();
					item.SetMessage(string.Format(Resources.ConnectingProgress, connectedCount, totCount));
				}
				
			}
			UserLogManager.GetLogger("ConnectToSpatial").InfoFormat(Resources.ClassificationConnectToNetworkTool_Result, connectedCount);
		}

		/// <summary>
		/// Unlike the public overload, this one does not reject features that are already located.
		/// It overwrites their locations, uses a search distance of 100 and computes side position.
		/// Afterwards it sets line extents to the forward direction.
		/// </summary>
		bool ConnectFeatureToNetElement(QuadriFeatureItem feature, QuadriNetElementSet netElement, bool simplify)
		{

			if (feature.ReadOnly)
			{
				UserLogManager.GetLogger("ConnectToSpatial").Error(new UserLogItem(int.MaxValue, string.Format(Resources.FeatureIsReadOnly, feature.ToString()))
				{
					Item = feature
				});
				return false;
			}
			QuadriModel model = feature.Model;
			Cyvovo.Core.Math.Polygon2D polygon = ExtractGeometry(feature);

			if (polygon != null)
			{
				// With simplify on, a polygon of more than 100 points is replaced by just the two
				// corners of its bounds, min then max.
				if (simplify && polygon.Count > 100)
				{
					var bbox = polygon.GetBounds();
					var max = bbox.MaxPoint;
					var min = bbox.MinPoint;
					polygon.Clear();

					polygon.AddRange(new[] { min, max });
				}

				global::Cyvovo.Novapoint.Core.Modeler.SpatialToNetworkFeature.LocationalAttributeProducer proc = new global::Cyvovo.Novapoint.Core.Modeler.SpatialToNetworkFeature.LocationalAttributeProducer(model);
				proc.GeometryEditorCopyExtentToAssociatedFeatures = false;
				proc.DistanceRatioToCloseRefLinks = 0;
				proc.DistanceToCloseRefLinks = 0;
				proc.SearchDistance = 100;
				proc.MultiLineExtentRecursionDepth = 25;
				proc.OverwriteLocationalAtributes = true;
				proc.CalculateSidePosition = true;
				try
				{
					proc.CreateConnection(polygon, feature, netElement);
					proc.CreateLocationalAttributes(m_emptyComparerConnections, netElement);

					// Direction is forced forward only after the attributes exist, and only for
					// line extents at top level or directly inside a list extent; anything nested
					// deeper is left as produced.
					if (feature.HasLocationalAttributes())
					{
						QuadriLocationalAttributeSet locations = feature.LocationalAttributes;
						for (int i = 0; i < locations.Count; i++)
						{
							QuadriBaseLocationalAttribute loc = locations.GetLocationalAttributeAt(i);
							if (loc is QuadriLineExtentAttribute)
							{
								(loc as QuadriLineExtentAttribute).Direction = QuadriDirection.QuadriCurveDirectionForward;
							}
							else if (loc is QuadriListExtentAttribute)
							{
								QuadriListExtentAttribute p = loc as QuadriListExtentAttribute;
								for (int j = 0; j < p.List.Count; j++)
								{
									QuadriBaseLocationalAttribute l = p.List.GetLocationalAttributeAt(j);
									if (l is QuadriLineExtentAttribute)
									{
										(l as QuadriLineExtentAttribute).Direction = QuadriDirection.QuadriCurveDirectionForward;
									}
								}
							}
						}
					}
				}
				catch (QuadriModelNvdbException nvdbException)
				{
					log4net.LogManager.GetLogger(typeof(global::Cyvovo.Novapoint.Core.Modeler.SpatialToNetworkFeature.LocationalAttributeProducer))
						.Error(nvdbException.Message, nvdbException);
					return false;
				}

				return true;
			}
			return false;
		}

		/// <summary>
		/// One dictionary instance is passed to every CreateLocationalAttributes call made through
		/// this object.
		/// </summary>
		Dictionary<int, nvdb.IConnection> m_emptyComparerConnections = new Dictionary<int, nvdb.IConnection>();

		#endregion

	}
}
