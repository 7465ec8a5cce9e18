// Stand-in for the DWG import library (C++/CLI on Teigha's DWG reader: the Novapoint.ImportExport.DwgImport classes
// that 040's Reader read its files through), written for the reading half of that Reader. No DWG reader runs here:
// a drawing exchange file (DXF, the text form of a drawing) gives its points, lines and polylines with their layer;
// a binary DWG file gives no entities.

using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Cyvovo.Core.Math;

namespace Novapoint.ImportExport.DwgImport
{
    /// <summary>A point or a line (its points in order) of a drawing, on its layer.</summary>
    public class CadEntity
    {
        public bool IsPoint { get; set; }
        public string Layer { get; set; } = "0";
        public List<Point3D> Points { get; } = new List<Point3D>();
    }

    /// <summary>Reads the entities of a drawing file.</summary>
    public static class CadFileReader
    {
        /// <summary>The points and lines of the file's ENTITIES section (POINT, LINE, LWPOLYLINE, POLYLINE with its VERTEXes).</summary>
        public static List<CadEntity> Read(string fileName)
        {
            var entities = new List<CadEntity>();
            if (!string.Equals(Path.GetExtension(fileName), ".dxf", StringComparison.OrdinalIgnoreCase))
            {
                return entities;
            }
            string[] lines = File.ReadAllLines(fileName);
            CadEntity current = null;
            CadEntity polyline = null;
            double x = 0, y = 0, z = 0, x1 = 0, y1 = 0, z1 = 0, elevation = 0;
            string kind = null;
            for (int i = 0; i + 1 < lines.Length; i += 2)
            {
                int code = int.Parse(lines[i].Trim(), CultureInfo.InvariantCulture);
                string value = lines[i + 1].Trim();
                if (code == 0)
                {
                    Finish(kind, current, entities, ref polyline, x, y, z, x1, y1, z1);
                    kind = value;
                    x = y = z = x1 = y1 = z1 = elevation = 0;
                    current = new CadEntity { IsPoint = kind == "POINT" };
                    if (kind == "SEQEND" && polyline != null)
                    {
                        entities.Add(polyline);
                        polyline = null;
                    }
                    continue;
                }
                double number;
                double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out number);
                switch (code)
                {
                    case 8: current.Layer = value; break;
                    case 10: x = number; break;
                    case 20: y = number; if (kind == "LWPOLYLINE") current.Points.Add(new Point3D(x, y, elevation)); break;
                    case 30: z = number; break;
                    case 11: x1 = number; break;
                    case 21: y1 = number; break;
                    case 31: z1 = number; break;
                    case 38: elevation = number; break;
                }
            }
            Finish(kind, current, entities, ref polyline, x, y, z, x1, y1, z1);
            return entities;
        }

        /// <summary>Ends the entity read: a point, a line of two points, a polyline's points, or a vertex of the open polyline.</summary>
        private static void Finish(string kind, CadEntity entity, List<CadEntity> entities, ref CadEntity polyline, double x, double y, double z, double x1, double y1, double z1)
        {
            switch (kind)
            {
                case "POINT":
                    entity.Points.Add(new Point3D(x, y, z));
                    entities.Add(entity);
                    break;
                case "LINE":
                    entity.Points.Add(new Point3D(x, y, z));
                    entity.Points.Add(new Point3D(x1, y1, z1));
                    entities.Add(entity);
                    break;
                case "LWPOLYLINE":
                    entities.Add(entity);
                    break;
                case "POLYLINE":
                    polyline = entity;
                    break;
                case "VERTEX":
                    polyline?.Points.Add(new Point3D(x, y, z));
                    break;
            }
        }
    }
}
