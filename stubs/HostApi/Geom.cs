// Stand-in for the host CAD program's API (not the real host): points, vectors, lines, arcs,
// matrices and point lists.
using System;
using System.Collections.Generic;
using CamBam.CAD;

namespace CamBam.Geom
{
    public struct Point3F : IEquatable<Point3F>
    {
        public double X, Y, Z;

        public Point3F(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public bool Equals(Point3F p) => X == p.X && Y == p.Y && Z == p.Z;

        public override bool Equals(object obj) => obj is Point3F p && Equals(p);

        public override int GetHashCode() => X.GetHashCode() ^ (Y.GetHashCode() * 397) ^ (Z.GetHashCode() * 7919);
    }

    public struct Point2F
    {
        public double X, Y;

        public static readonly Point2F Undefined = new Point2F(double.NaN, double.NaN);

        public Point2F(double x, double y)
        {
            X = x;
            Y = y;
        }

        public bool IsUndefined => double.IsNaN(X) || double.IsNaN(Y);
    }

    public struct Line3F
    {
        public Point3F p1, p2;

        public Line3F(Point3F a, Point3F b)
        {
            p1 = a;
            p2 = b;
        }
    }

    public struct Line2F
    {
        public Point2F p1, p2;

        public Line2F(Point2F a, Point2F b)
        {
            p1 = a;
            p2 = b;
        }

        /// <summary>
        /// Segments crossing at one point give that point as p1 and an undefined p2; segments that
        /// don't meet give an undefined p1; overlapping segments give the overlap.
        /// </summary>
        public static Line2F Intersect(Line2F a, Line2F b)
        {
            var none = new Line2F(Point2F.Undefined, Point2F.Undefined);
            double dx1 = a.p2.X - a.p1.X, dy1 = a.p2.Y - a.p1.Y;
            double dx2 = b.p2.X - b.p1.X, dy2 = b.p2.Y - b.p1.Y;
            double rx = b.p1.X - a.p1.X, ry = b.p1.Y - a.p1.Y;
            double den = dx1 * dy2 - dy1 * dx2;
            if (den != 0)
            {
                double t = (rx * dy2 - ry * dx2) / den, u = (rx * dy1 - ry * dx1) / den;
                if (t < 0 || t > 1 || u < 0 || u > 1) return none;
                return new Line2F(new Point2F(a.p1.X + t * dx1, a.p1.Y + t * dy1), Point2F.Undefined);
            }
            // Parallel: they meet only on one line, along the longer segment's direction.
            if (rx * dy1 - ry * dx1 != 0 || rx * dy2 - ry * dx2 != 0) return none;
            bool alongA = dx1 * dx1 + dy1 * dy1 >= dx2 * dx2 + dy2 * dy2;
            double dx = alongA ? dx1 : dx2, dy = alongA ? dy1 : dy2, len2 = dx * dx + dy * dy;
            if (len2 == 0) return rx == 0 && ry == 0 ? new Line2F(a.p1, Point2F.Undefined) : none;
            Func<Point2F, double> at = p => ((p.X - a.p1.X) * dx + (p.Y - a.p1.Y) * dy) / len2;
            double lo = Math.Max(Math.Min(at(a.p1), at(a.p2)), Math.Min(at(b.p1), at(b.p2)));
            double hi = Math.Min(Math.Max(at(a.p1), at(a.p2)), Math.Max(at(b.p1), at(b.p2)));
            if (lo > hi) return none;
            var start = new Point2F(a.p1.X + lo * dx, a.p1.Y + lo * dy);
            return new Line2F(start, lo == hi ? Point2F.Undefined : new Point2F(a.p1.X + hi * dx, a.p1.Y + hi * dy));
        }
    }

    /// <summary>An arc about Center from angle Start (radians), turning Sweep (positive counter-clockwise).</summary>
    public class Arc2F
    {
        public Point2F Center;
        public double Radius, Start, Sweep;

        public Arc2F(Point2F center, double radius, double start, double sweep)
        {
            Center = center;
            Radius = radius;
            Start = start;
            Sweep = sweep;
        }
    }

    public enum RotationDirection { CW, CCW }

    public struct Vector3F
    {
        public double X, Y, Z;

        public Vector3F(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public Vector3F(Point3F from, Point3F to) : this(to.X - from.X, to.Y - from.Y, to.Z - from.Z) { }

        public static double DotProduct(Vector3F a, Vector3F b) => a.X * b.X + a.Y * b.Y + a.Z * b.Z;

        public static Vector3F CrossProduct(Vector3F a, Vector3F b) =>
            new Vector3F(a.Y * b.Z - a.Z * b.Y, a.Z * b.X - a.X * b.Z, a.X * b.Y - a.Y * b.X);
    }

    /// <summary>A transformation applied to a point as a row vector: point * matrix.</summary>
    public class Matrix4x4F
    {
        readonly double[,] m = { { 1, 0, 0, 0 }, { 0, 1, 0, 0 }, { 0, 0, 1, 0 }, { 0, 0, 0, 1 } };

        public static Matrix4x4F Translation(Point3F offset)
        {
            var t = new Matrix4x4F();
            t.m[3, 0] = offset.X;
            t.m[3, 1] = offset.Y;
            t.m[3, 2] = offset.Z;
            return t;
        }

        /// <summary>A right-handed turn about the Y axis.</summary>
        public static Matrix4x4F RotationY(double radians)
        {
            var r = new Matrix4x4F();
            r.m[0, 0] = r.m[2, 2] = Math.Cos(radians);
            r.m[2, 0] = Math.Sin(radians);
            r.m[0, 2] = -Math.Sin(radians);
            return r;
        }

        public static Point3F operator *(Point3F p, Matrix4x4F t)
        {
            double[,] m = t.m;
            return new Point3F(
                p.X * m[0, 0] + p.Y * m[1, 0] + p.Z * m[2, 0] + m[3, 0],
                p.X * m[0, 1] + p.Y * m[1, 1] + p.Z * m[2, 1] + m[3, 1],
                p.X * m[0, 2] + p.Y * m[1, 2] + p.Z * m[2, 2] + m[3, 2]);
        }
    }

    public class Point3FArray : List<Point3F>
    {
        public Point3FArray() { }

        public Point3FArray(Point3FArray points) : base(points) { }

        /// <summary>An empty array with room for capacity points.</summary>
        public Point3FArray(int capacity, bool unused) : base(capacity) { }
    }

    public class PointList
    {
        public List<Point3F> Points = new List<Point3F>();

        public void Add(Point3F p) => Points.Add(p);
    }

    public static class PointListUtils
    {
        /// <summary>
        /// n points evenly spaced by length: an open polyline from its first point to its last, both
        /// included; a closed one from its first point round, without repeating it.
        /// </summary>
        public static PointList CreatePointlistFromPolyline(Polyline poly, int n)
        {
            var list = new PointList();
            double length = poly.GetLength();
            int spaces = poly.Closed ? n : n - 1;
            for (int k = 0; k < n; k++)
                list.Add(poly.PointAtDistance(spaces == 0 ? 0 : length * k / spaces));
            return list;
        }
    }
}
