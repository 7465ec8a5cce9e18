/*
 * Converts polylines into entries of a native curve set and curve-type set. A polyline's segments
 * are split into runs of consecutive straight segments or consecutive bulged (arc) segments. Each
 * run is packed into a flat list of doubles and handed to the line-string or arc-string builder.
 * Helpers also start a task execution labelled with the current local time and build a feature
 * query for one model with SelectAll turned off. Dispose follows the usual pattern, and a
 * finalizing call reaches only the unmanaged cleanup.
 */
using System;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Service;
using Cyvovo.Novapoint.Service.Server.CommandStrategies;

namespace Cyvovo.Novapoint.Service.Quadri
{
	public partial class SendCurvesToTaskDefinitionCommandStrategy : ServerCommandInvokerStrategy, IDisposable
	{
		protected log4net.ILog m_log;

		public SendCurvesToTaskDefinitionCommandStrategy()
		{
			m_log = log4net.LogManager.GetLogger(typeof(SendCurvesToTaskDefinitionCommandStrategy));
		}

		private void disposeManaged()
		{
			disposeUnmanaged();
		}

		private void disposeUnmanaged()
		{
		}

		private QuadriTaskExecution createNewTaskExecution(QuadriTaskDefinition taskDefinition)
		{
			DateTime now = DateTime.Now;
			return taskDefinition.CreateNewExecution(now.ToString("yyyy-MM-dd HH:mm:ss"));
		}

		private QuadriFeatureQuery createInputQuery(Guid modelID)
		{
			QuadriFeatureQuery result = new QuadriFeatureQuery(modelID);
			result.SelectAll = false;
			return result;
		}

		/// <summary>
		/// Returns true as soon as any vertex has a bulge outside 0.005 of zero. An empty polyline,
		/// or one whose bulges are all near zero, gives false.
		/// </summary>
		private bool isArcString(Polyline curve)
		{
			bool result = false;
			using (System.Collections.Generic.List<PolylineVertex>.Enumerator enumerator = curve.Vertices.GetEnumerator())
			{
				if (enumerator.MoveNext())
				{
					while (global::Quadri.Math.Numbers.compare(enumerator.Current.Bulge, global::Quadri.Math.Numbers.CompareOperator.Equal, 0.0, 0.005))
					{
						if (!enumerator.MoveNext())
						{
							return result;
						}
					}
					result = true;
				}
				return result;
			}
		}

		private unsafe void createPolylineCurveSet(nvdb.CurveSet* nvdbCurveSet, nvdb.CurveTypeSet* nvdbCurveTypeSet, Polyline curve)
		{
			System.Collections.Generic.List<double> list = null;
			System.Collections.Generic.List<System.Collections.Generic.List<double>> list2 = new System.Collections.Generic.List<System.Collections.Generic.List<double>>();
			// Closing adds the first vertex to the end of the caller's own vertex list, so the
			// wrap-around segment is emitted as well.
			if (curve.Closed && curve.Vertices.Count > 0)
			{
				curve.Vertices.Add(curve.Vertices[0]);
			}
			// Segment i runs from vertex i to vertex i+1 and is typed by vertex i's bulge: 1.0 for
			// straight, -1.0 for arc.
			for (int i = 0; i < curve.Vertices.Count - 1; i++)
			{
				double num;
				if (global::Quadri.Math.Numbers.compare(curve.Vertices[i].Bulge, global::Quadri.Math.Numbers.CompareOperator.Equal, 0.0, 0.0000000001))
				{
					num = 1.0;
				}
				else
				{
					num = -1.0;
				}
				// list is still null on the first pass, but the Count check short-circuits before
				// list[0] is read. A new run starts whenever the segment type differs from the
				// current run's flag.
				if (0 == list2.Count || !global::Quadri.Math.Numbers.compare(num, global::Quadri.Math.Numbers.CompareOperator.Equal, list[0], 0.005))
				{
					list = new System.Collections.Generic.List<double>();
					list2.Add(list);
					if (global::Quadri.Math.Numbers.compare(num, global::Quadri.Math.Numbers.CompareOperator.Equal, 1.0, 0.005))
					{
						list.Add(1.0);
					}
					else
					{
						list.Add(-1.0);
					}
					list.Add(curve.Vertices[i].X);
					list.Add(curve.Vertices[i].Y);
					list.Add(curve.Vertices[i].Z);
				}
				// Arc runs store the bulge before each end point, so a run is [flag, start xyz,
				// then per segment (bulge) end xyz]. For example, vertices A,B (bulge 0), C (bulge
				// 0.5), D give [1,A,B,C] and [-1,C,0.5,D].
				if (global::Quadri.Math.Numbers.compare(list[0], global::Quadri.Math.Numbers.CompareOperator.Equal, -1.0, 0.005))
				{
					list.Add(curve.Vertices[i].Bulge);
				}
				list.Add(curve.Vertices[i + 1].X);
				list.Add(curve.Vertices[i + 1].Y);
				list.Add(curve.Vertices[i + 1].Z);
			}
			System.Collections.Generic.List<System.Collections.Generic.List<double>>.Enumerator enumerator = list2.GetEnumerator();
			// With fewer than two vertices no run exists and nothing is built.
			if (!enumerator.MoveNext())
			{
				return;
			}
			do
			{
				System.Collections.Generic.List<double> current = enumerator.Current;
				if (global::Quadri.Math.Numbers.compare(current[0], global::Quadri.Math.Numbers.CompareOperator.Equal, 1.0, 0.005))
				{
					createLineStringFromElementInfoList(nvdbCurveSet, nvdbCurveTypeSet, current);
				}
				else
				{
					createArcStringFromElementInfoList(nvdbCurveSet, nvdbCurveTypeSet, current);
				}
			}
			while (enumerator.MoveNext());
		}

		[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				// disposeManaged itself calls disposeUnmanaged, so each path runs the unmanaged
				// step exactly once.
				disposeManaged();
				return;
			}
			disposeUnmanaged();
		}

		public sealed override void Dispose()
		{
			Dispose(true);
			System.GC.SuppressFinalize(this);
		}
	}
}
