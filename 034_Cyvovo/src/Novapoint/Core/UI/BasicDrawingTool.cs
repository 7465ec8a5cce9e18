using System;
using System.Collections.Generic;
using System.Linq;
using Cyvovo.Core.Math;
using Cyvovo.Novapoint.Core.UI.OSG;

namespace Cyvovo.Novapoint.Core.UI
{
    /// <summary>
    /// The temporary drawing an editing tool makes over the view it works in: the points, lines and
    /// cross lines it draws while the user edits (no objects of the model), each known by its id; the
    /// grips it shows to be dragged; the last drawing can be undone and redone. A drawing needs the
    /// view's event (its <see cref="OSGParamArgs"/>): without one nothing is drawn.
    /// </summary>
    public class BasicDrawingTool
    {
        /// <summary>The id a drawing call returns when it drew nothing.</summary>
        private const ulong NotDrawn = ulong.MaxValue;

        private readonly List<Drawing> m_Drawings = new List<Drawing>();
        private readonly Stack<Drawing> m_Undone = new Stack<Drawing>();
        private ulong m_LastId;

        /// <summary>Draws a point (a <see cref="Point3D"/>) as a dot of the size, in the colour.</summary>
        /// <param name="update">Whether the view draws it at once.</param>
        /// <returns>The id of the drawing; ulong.MaxValue when nothing was drawn.</returns>
        public ulong point(OSGParamArgs args, ValueType point, double size, ValueType color, bool update)
        {
            return Add(args, DrawingKind.Point, new List<Point3D> { (Point3D)point }, size, color, update);
        }

        /// <summary>Draws a line through the points, in the colour.</summary>
        /// <returns>The id of the drawing; ulong.MaxValue when there is no view or fewer than two points.</returns>
        public ulong polyline(OSGParamArgs args, List<Point3D> points, ValueType color, bool update)
        {
            if (points == null || points.Count < 2)
                return NotDrawn;
            return Add(args, DrawingKind.Line, new List<Point3D>(points), 1.0, color, update);
        }

        /// <summary>Draws a line of the size across the direction line, through the point (a <see cref="Point3D"/>, e.g. where a line is split).</summary>
        /// <returns>The id of the drawing; ulong.MaxValue when nothing was drawn.</returns>
        public ulong crossLine(OSGParamArgs args, ValueType through, Line3D direction, double size, ValueType color, bool update)
        {
            Point3D point = (Point3D)through;
            Vec3D along = direction.End - direction.Start;
            if (along.Length == 0.0)
                return NotDrawn;
            Vec3D across = new Vec3D(-along.Y, along.X, 0.0);
            across = across.Length == 0.0 ? new Vec3D(1.0, 0.0, 0.0) : across.Normalize() * (size / 2.0);
            return Add(args, DrawingKind.Line, new List<Point3D> { point - across, point + across }, 1.0, color, update);
        }

        /// <summary>Sets the stipple pattern (16 bits, a set bit drawn) of the index-th line drawn.</summary>
        public void setLineStyle(OSGParamArgs args, uint index, int pattern)
        {
            Drawing line = m_Drawings.Where(drawing => drawing.Kind == DrawingKind.Line).ElementAtOrDefault((int)index);
            if (args == null || line == null)
                return;
            line.Stipple = pattern;
            OsgWindow.RequestRedraw();
        }

        /// <summary>Shows the drawing as a grip the user can drag.</summary>
        public void showGrip(OSGParamArgs args, ulong id)
        {
            showGrip(args, new Dictionary<ulong, ulong> { { id, id } });
        }

        /// <summary>Shows the drawings whose ids are the keys as grips; the others show none.</summary>
        public void showGrip(OSGParamArgs args, Dictionary<ulong, ulong> ids)
        {
            if (args == null)
                return;
            foreach (Drawing drawing in m_Drawings)
                drawing.IsGrip = ids.ContainsKey(drawing.Id);
            OsgWindow.RequestRedraw();
        }

        /// <summary>Moves the drawing (a grip being dragged) to the point (a <see cref="Point3D"/>).</summary>
        public void moveGrip(OSGParamArgs args, ulong id, ValueType to)
        {
            Point3D point = (Point3D)to;
            Drawing drawing = m_Drawings.FirstOrDefault(d => d.Id == id);
            if (args == null || drawing == null)
                return;
            Vec3D move = point - drawing.Points[0];
            for (int i = 0; i < drawing.Points.Count; i++)
                drawing.Points[i] = drawing.Points[i] + move;
            OsgWindow.RequestRedraw();
        }

        /// <summary>Gets the number of lines drawn.</summary>
        public int numLines(OSGParamArgs args)
        {
            return m_Drawings.Count(drawing => drawing.Kind == DrawingKind.Line);
        }

        /// <summary>Takes the last drawing away; <see cref="redo"/> draws it again.</summary>
        public void undo(OSGParamArgs args)
        {
            if (m_Drawings.Count == 0)
                return;
            m_Undone.Push(m_Drawings[m_Drawings.Count - 1]);
            m_Drawings.RemoveAt(m_Drawings.Count - 1);
            OsgWindow.RequestRedraw();
        }

        /// <summary>Draws the drawing taken away last again.</summary>
        public void redo(OSGParamArgs args)
        {
            if (m_Undone.Count == 0)
                return;
            m_Drawings.Add(m_Undone.Pop());
            OsgWindow.RequestRedraw();
        }

        /// <summary>Takes the drawing away.</summary>
        public void remove(OSGParamArgs args, ulong id)
        {
            if (m_Drawings.RemoveAll(drawing => drawing.Id == id) > 0)
                OsgWindow.RequestRedraw();
        }

        /// <summary>Takes every drawing away.</summary>
        public void clear()
        {
            m_Drawings.Clear();
            m_Undone.Clear();
            OsgWindow.RequestRedraw();
        }

        private ulong Add(OSGParamArgs args, DrawingKind kind, List<Point3D> points, double size, ValueType color, bool update)
        {
            if (args == null)
                return NotDrawn;
            var drawing = new Drawing { Id = ++m_LastId, Kind = kind, Points = points, Size = size, Color = color, Stipple = 0xFFFF };
            m_Drawings.Add(drawing);
            m_Undone.Clear();
            if (update)
                OsgWindow.RequestRedraw();
            return drawing.Id;
        }

        private enum DrawingKind
        {
            Point,
            Line
        }

        /// <summary>One drawing: a point or a line, in its colour, size and stipple, maybe shown as a grip.</summary>
        private sealed class Drawing
        {
            public ulong Id;
            public DrawingKind Kind;
            public List<Point3D> Points;
            public double Size;
            public ValueType Color;
            public int Stipple;
            public bool IsGrip;
        }
    }
}
