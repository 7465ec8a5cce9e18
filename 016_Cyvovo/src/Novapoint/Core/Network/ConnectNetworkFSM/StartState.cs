/*
 * Starts a connect session by rebuilding the machine's link list from the edited link and the
 * current selection. It then computes the plan crossings of each pair of links once, so the
 * picking state only has to compare the cursor against these stored points. The tool tip asks for
 * a pick point or for another link, depending on whether at least two links are available.
 */
using System.Collections.Generic;
using Cyvovo.Core.FSM;
using Cyvovo.Core.Math;
using Cyvovo.Novapoint.Core.Modeler.TopologyNetwork;

namespace Cyvovo.Novapoint.Core.Network.ConnectNetworkFSM
{
	internal class StartState : FSMStartState
	{
		public StartState()
			: base("ConnectNetwork StartState")
		{
        }

        /// <summary>
        /// Takes the link edited and the selected ones as the links to connect, and the points where they cross
        /// as the places they can be connected at.
        /// </summary>
        protected override void ExecuteAction(FSMStateArgs args)
        {
            FSM fsm = this.FSM as FSM;
            if (null == fsm)
                return;
            // Cleared first so that re-entering the start state does not stack links from an
            // earlier round.
            fsm.RefLinks.Clear();
            QuadriRefLink edited = fsm.EditItem as QuadriRefLink;
            if (null != edited)
                fsm.RefLinks.Add(edited);
            foreach (QuadriRefLink refLink in Helper.GetSelectedRefLinks())
            {
                // Duplicates are judged by NetElementId, so the edited link is not added again
                // when it is also selected.
                if (!fsm.RefLinks.Exists(link => link.NetElementId == refLink.NetElementId))
                    fsm.RefLinks.Add(refLink);
            }
            LineString3D crossings = new LineString3D();
            for (int i = 0; i < fsm.RefLinks.Count; i++)
            {
                // j starts past i, so each pair is handled once: three links give the pairs 0–1,
                // 0–2 and 1–2.
                for (int j = i + 1; j < fsm.RefLinks.Count; j++)
                    AddCrossings(fsm.RefLinks[i].GetPoints(0.0, 1.0), fsm.RefLinks[j].GetPoints(0.0, 1.0), crossings);
            }
            fsm.IntersectedPoints = crossings;
            fsm.EnableToolTip(true);
            fsm.ShowToolTip(fsm.RefLinks.Count > 1 ? Resources.PickToConnect : Resources.SelectAnotherRefLink);
        }

        /// <summary>
        /// Adds the points where the two lines cross in plan (at the height of the first).
        /// </summary>
        private static void AddCrossings(List<double[]> line, List<double[]> other, LineString3D crossings)
        {
            for (int i = 1; i < line.Count; i++)
            {
                for (int j = 1; j < other.Count; j++)
                {
                    // Each point is read as x, y and z, so every array from GetPoints needs at
                    // least three entries.
                    double[] a = line[i - 1], b = line[i], c = other[j - 1], d = other[j];
                    // This is the cross product of the two segment directions; near zero means the
                    // segments are parallel or collinear, and they are skipped, so overlapping
                    // collinear pieces add no crossing.
                    double denominator = (b[0] - a[0]) * (d[1] - c[1]) - (b[1] - a[1]) * (d[0] - c[0]);
                    if (System.Math.Abs(denominator) < 1e-12)
                        continue;
                    double t = ((c[0] - a[0]) * (d[1] - c[1]) - (c[1] - a[1]) * (d[0] - c[0])) / denominator;
                    double u = ((c[0] - a[0]) * (b[1] - a[1]) - (c[1] - a[1]) * (b[0] - a[0])) / denominator;
                    // t and u are the fractions along each segment, and both within 0..1 means the
                    // segments meet. For a=(0,0), b=(2,0), c=(1,-1), d=(1,1) the denominator is 4
                    // and t=u=0.5, giving (1,0) with the height halfway between a and b. The
                    // bounds are inclusive, so a crossing at a shared vertex can be added once for
                    // each adjacent segment.
                    if (t >= 0.0 && t <= 1.0 && u >= 0.0 && u <= 1.0)
                        crossings.Add(new Point3D(a[0] + t * (b[0] - a[0]), a[1] + t * (b[1] - a[1]), a[2] + t * (b[2] - a[2])));
                }
            }
        }
	}
}
