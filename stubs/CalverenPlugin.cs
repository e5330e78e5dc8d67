// Stand-in for the CAD program's plug-in API (namespace Calveren.Plugin), which no registry
// serves. The CAD program is not rebuilt: the objects live in one drawing kept in memory,
// Drawing.Objects, which is this stand-in's screen. A polyline holds its points, a solid the
// outlines it was lofted from; moves and turns act on every point held.
using System;
using System.Collections.Generic;
namespace Calveren.Plugin
{
    public struct Point
    {
        public double x;
        public double y;
        public double z;

        public Point(double x, double y, double z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public class DrawingObject
    {
        public List<Point[]> Outlines = new List<Point[]>();
        public bool Closed;
        public Dictionary<string, string> XData = new Dictionary<string, string>();
        public byte[] Color;
    }

    public static class Drawing
    {
        public static readonly SortedDictionary<ulong, DrawingObject> Objects = new SortedDictionary<ulong, DrawingObject>();
        private static ulong lastId;

        internal static ulong Add(DrawingObject obj)
        {
            Objects.Add(++lastId, obj);
            return lastId;
        }
    }

    public static class CCreateObject
    {
        public static unsafe ulong CreatePline(ref Point first, int count, bool closed)
        {
            var points = new Point[count];
            fixed (Point* p = &first)
            {
                for (int i = 0; i < count; i++)
                {
                    points[i] = p[i];
                }
            }
            var pline = new DrawingObject { Closed = closed };
            pline.Outlines.Add(points);
            return Drawing.Add(pline);
        }

        public static unsafe ulong LoftSolid(ref ulong first, int count)
        {
            var solid = new DrawingObject();
            fixed (ulong* ids = &first)
            {
                for (int i = 0; i < count; i++)
                {
                    foreach (var outline in Drawing.Objects[ids[i]].Outlines)
                    {
                        solid.Outlines.Add((Point[])outline.Clone());
                    }
                }
            }
            return Drawing.Add(solid);
        }

        public static void ObjectDelete(ulong id)
        {
            Drawing.Objects.Remove(id);
        }

        public static void ObjectTransform_Z(ulong id, double angle)
        {
            double cos = Math.Cos(angle);
            double sin = Math.Sin(angle);
            ChangePoints(id, p => new Point(p.x * cos - p.y * sin, p.x * sin + p.y * cos, p.z));
        }

        public static void ObjectMove(ulong id, Point from, Point to)
        {
            ChangePoints(id, p => new Point(p.x + to.x - from.x, p.y + to.y - from.y, p.z + to.z - from.z));
        }

        private static void ChangePoints(ulong id, Func<Point, Point> change)
        {
            foreach (var outline in Drawing.Objects[id].Outlines)
            {
                for (int i = 0; i < outline.Length; i++)
                {
                    outline[i] = change(outline[i]);
                }
            }
        }
    }

    public static class Tools
    {
        public static void AddXData(ulong id, string key, string value)
        {
            Drawing.Objects[id].XData[key] = value;
        }

        public static void SetObjectColor(ulong id, byte r, byte g, byte b)
        {
            Drawing.Objects[id].Color = new byte[] { r, g, b };
        }
    }
}
