/*
 * Creates a curb stone with three points, with the road connection at index 1 and the pavement
 * connection at index 2. It then calls the curb stone editor's private add and remove handlers
 * through reflection, after setting the current point index. Adding at index 1 shifts both
 * connection indices up by one. Removing the point that the road connection marks sets the road
 * index to -1 and moves the pavement index down by one.
 */
using System;
using System.Reflection;
using CyvoVo.Novapoint.DomainSupport.Structure;
using PriveLia.Controls;
using structure;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// The curb stone editor: its connection points follow the points they mark when a point is
    /// added or removed before them.
    /// </summary>
    public class PriveLiaCurbStoneTests
    {
        [Fact]
        public unsafe void TheCurbStonesConnectionPointsKeepTheirPointsWhenPointsAreAddedAndRemoved()
        {
            BaseCurbStone curb = new BaseCurbStone(NativeRecord.New<CBaseCurbStone>());
            // The shape is a flat list of x, y pairs: (0, 0), (0.15, 0) and (0.15, 0.2).
            curb.GetShape().AddRange(new object[] { 0.0, 0.0, 0.15, 0.0, 0.15, 0.2 });
            curb.SetRoadConnectionPointIndex(1);
            curb.SetPavementConnectionPointIndex(2);

            using (CurbStoneControl editor = new CurbStoneControl(curb))
            {
                FieldInfo current = typeof(PriveLiaClassLibrary.Controls.PolyLineControl).GetField("m_CurrentPointIndex", BindingFlags.Instance | BindingFlags.NonPublic);
                current.SetValue(editor, 1);
                // With current point 1, the new point is (0.075, 0), the midpoint of points 0 and
                // 1, inserted at index 1.
                typeof(CurbStoneControl).GetMethod("m_AddNewPointMenuItem_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(editor, new object[] { null, EventArgs.Empty });
                Assert.Equal(new[] { 0.0, 0.0, 0.075, 0.0, 0.15, 0.0, 0.15, 0.2 }, curb.GetShape().ToArray(typeof(double)));
                Assert.Equal((2, 3), (curb.GetRoadConnectionPointIndex(), curb.GetPavementConnectionPointIndex()));

                current.SetValue(editor, 2);
                // After the insert, point 2 is the road connection. Removing it sets the road
                // index to -1 and moves the pavement index from 3 to 2, leaving three points, or
                // six values.
                typeof(CurbStoneControl).GetMethod("m_RemovePointMenuItem_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(editor, new object[] { null, EventArgs.Empty });
                Assert.Equal(6, curb.GetShape().Count);
                Assert.Equal((-1, 2), (curb.GetRoadConnectionPointIndex(), curb.GetPavementConnectionPointIndex()));
            }
        }
    }
}
