// Stand-in for the host CAD program's API (not the real host): polylines of straight and arc
// segments. Each vertex carries the bulge of the segment that starts there: 0 for a straight
// segment, else tan(included angle / 4), positive counter-clockwise.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using CamBam.Geom;

namespace CamBam.CAD
{
    public class PolylineItem
    {
        public Point3F Point;
        public double Bulge;

        public PolylineItem(Point3F point, double bulge)
        {
            Point = point;
            Bulge = bulge;
        }
    }

    public class Polyline : Entity
    {
        public List<PolylineItem> Points = new List<PolylineItem>();

        /// <summary>A closed polyline also has the segment from its last vertex back to its first.</summary>
        public bool Closed;

        public Point3F FirstPoint => Points[0].Point;

        public Point3F LastPoint => Points[Points.Count - 1].Point;

        public int NumSegments => Closed ? Points.Count : Points.Count - 1;

        Point3F End(int i) => Points[(i + 1) % Points.Count].Point;

        /// <summary>Segment i as an Arc2F, or null when it is straight.</summary>
        Arc2F Arc(int i)
        {
            double bulge = Points[i].Bulge;
            if (bulge == 0) return null;
            Point3F a = Points[i].Point, b = End(i);
            double dx = b.X - a.X, dy = b.Y - a.Y;
            // The centre lies off the chord's midpoint, to the left for a positive bulge.
            double off = (1 - bulge * bulge) / (4 * bulge);
            var center = new Point2F((a.X + b.X) / 2 - dy * off, (a.Y + b.Y) / 2 + dx * off);
            double radius = Math.Sqrt(dx * dx + dy * dy) * (1 + bulge * bulge) / (4 * Math.Abs(bulge));
            return new Arc2F(center, radius, Math.Atan2(a.Y - center.Y, a.X - center.X), 4 * Math.Atan(bulge));
        }

        /// <summary>An Arc2F for an arc segment, else a Line2F.</summary>
        public object GetSegment(int i)
        {
            Point3F a = Points[i].Point, b = End(i);
            return (object)Arc(i) ?? new Line2F(new Point2F(a.X, a.Y), new Point2F(b.X, b.Y));
        }

        public double SegmentLength(int i)
        {
            Arc2F arc = Arc(i);
            if (arc != null) return arc.Radius * Math.Abs(arc.Sweep);
            Point3F a = Points[i].Point, b = End(i);
            return Math.Sqrt((b.X - a.X) * (b.X - a.X) + (b.Y - a.Y) * (b.Y - a.Y) + (b.Z - a.Z) * (b.Z - a.Z));
        }

        internal double GetLength() => Enumerable.Range(0, NumSegments).Sum(SegmentLength);

        /// <summary>The point at fraction t of segment i.</summary>
        Point3F PointAt(int i, double t)
        {
            Point3F a = Points[i].Point, b = End(i);
            double z = a.Z + (b.Z - a.Z) * t;
            Arc2F arc = Arc(i);
            if (arc == null) return new Point3F(a.X + (b.X - a.X) * t, a.Y + (b.Y - a.Y) * t, z);
            double angle = arc.Start + arc.Sweep * t;
            return new Point3F(arc.Center.X + arc.Radius * Math.Cos(angle), arc.Center.Y + arc.Radius * Math.Sin(angle), z);
        }

        internal Point3F PointAtDistance(double distance)
        {
            for (int i = 0; i < NumSegments; i++)
            {
                double length = SegmentLength(i);
                if (distance <= length) return PointAt(i, length == 0 ? 0 : distance / length);
                distance -= length;
            }
            return Closed ? FirstPoint : LastPoint;
        }

        /// <summary>The part between the distances start and end along the polyline, as a new open polyline.</summary>
        public Polyline GetSegment(double start, double end)
        {
            var part = new Polyline();
            double position = 0;
            for (int i = 0; i < NumSegments; i++)
            {
                double length = SegmentLength(i);
                double from = Math.Max(start, position), to = Math.Min(end, position + length);
                if (to - from > 1e-9)
                {
                    double t0 = (from - position) / length, t1 = (to - position) / length;
                    // A piece starts where the one before it ended.
                    if (part.Points.Count == 0) part.Points.Add(new PolylineItem(PointAt(i, t0), 0));
                    part.Points[part.Points.Count - 1].Bulge = Math.Tan(Math.Atan(Points[i].Bulge) * (t1 - t0));
                    part.Points.Add(new PolylineItem(PointAt(i, t1), 0));
                }
                position += length;
            }
            if (part.Points.Count == 0) part.Points.Add(new PolylineItem(PointAtDistance(start), 0));
            return part;
        }

        /// <summary>The same path the other way round.</summary>
        public void Reverse()
        {
            int n = Points.Count;
            var bulges = Points.Select(p => p.Bulge).ToArray();
            Points.Reverse();
            for (int k = 0; k < n; k++)
                Points[k].Bulge = Closed || k < n - 1 ? -bulges[(2 * n - 2 - k) % n] : 0;
        }

        /// <summary>The vertices with, for each arc, the points where it turns through a quadrant.</summary>
        IEnumerable<PointF> Outline()
        {
            for (int i = 0; i < Points.Count; i++)
            {
                yield return new PointF((float)Points[i].Point.X, (float)Points[i].Point.Y);
                Arc2F arc = i < NumSegments ? Arc(i) : null;
                if (arc == null) continue;
                for (int q = -8; q <= 8; q++)
                {
                    double t = (q * Math.PI / 2 - arc.Start) / arc.Sweep;
                    if (t > 0 && t < 1)
                        yield return new PointF((float)(arc.Center.X + arc.Radius * Math.Cos(q * Math.PI / 2)), (float)(arc.Center.Y + arc.Radius * Math.Sin(q * Math.PI / 2)));
                }
            }
        }

        /// <summary>The XY bounds, arcs included.</summary>
        public void GetExtents(ref PointF min, ref PointF max)
        {
            var outline = Outline().ToList();
            min = new PointF(outline.Min(p => p.X), outline.Min(p => p.Y));
            max = new PointF(outline.Max(p => p.X), outline.Max(p => p.Y));
        }

        /// <summary>A new polyline, each arc replaced by straight segments that stray from it by at most tolerance.</summary>
        public Polyline RemoveArcs(double tolerance)
        {
            var flat = new Polyline { Closed = Closed };
            for (int i = 0; i < Points.Count; i++)
            {
                flat.Points.Add(new PolylineItem(Points[i].Point, 0));
                Arc2F arc = i < NumSegments ? Arc(i) : null;
                if (arc == null) continue;
                // A chord turning through angle a strays radius * (1 - cos(a / 2)) from its arc.
                double step = 2 * Math.Acos(Math.Max(-1, 1 - tolerance / arc.Radius));
                int pieces = Math.Max(1, (int)Math.Ceiling(Math.Abs(arc.Sweep) / step));
                for (int k = 1; k < pieces; k++)
                    flat.Points.Add(new PolylineItem(PointAt(i, (double)k / pieces), 0));
            }
            return flat;
        }

        /// <summary>The enclosed area, positive when the outline runs counter-clockwise.</summary>
        internal double Area()
        {
            double area = 0;
            for (int i = 0; i < NumSegments; i++)
            {
                Point3F a = Points[i].Point, b = End(i);
                area += (a.X * b.Y - b.X * a.Y) / 2;
                Arc2F arc = Arc(i);
                if (arc != null) area += arc.Radius * arc.Radius * (arc.Sweep - Math.Sin(arc.Sweep)) / 2;
            }
            return area;
        }

        public RotationDirection Direction => Area() >= 0 ? RotationDirection.CCW : RotationDirection.CW;

        /// <summary>Whether the point lies inside the closed outline, its arcs flattened.</summary>
        internal bool Contains(Point3F p)
        {
            List<PolylineItem> v = RemoveArcs(1e-4).Points;
            bool inside = false;
            for (int i = 0, j = v.Count - 1; i < v.Count; j = i++)
            {
                Point3F a = v[i].Point, b = v[j].Point;
                if ((a.Y > p.Y) != (b.Y > p.Y) && p.X < a.X + (p.Y - a.Y) * (b.X - a.X) / (b.Y - a.Y))
                    inside = !inside;
            }
            return inside;
        }

        public override string ToString() =>
            "Polyline " + (Closed ? "closed " : "") + string.Join(" ", Points.Select(p =>
                Number(p.Point.X) + "," + Number(p.Point.Y) + (p.Bulge == 0 ? "" : "," + Number(p.Bulge))));
    }
}
