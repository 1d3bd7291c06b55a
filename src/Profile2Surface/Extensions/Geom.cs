/*
 * Extension helpers that flatten CamBam 3D points and lines to 2D and test whether two lines cross
 * in the XY plane.
 */
using CamBam.Geom;

namespace Profile2Surface.Extensions
{
    public static class Geom
    {

        private const double TOL = 1.0E-10;

        public static Point2F To2D(this Point3F p)
        {
            return new Point2F(p.X, p.Y);
        }

        public static Line2F To2D(this Line3F line)
        {
            return new Line2F(To2D(line.p1), To2D(line.p2));
        }

        public static bool Intersects(this Line2F a, Line2F b)
        {
            Line2F l = Line2F.Intersect(a, b);
            // Returns true only when the result of Intersect has a defined first point and an
            // undefined second point.
            return !l.p1.IsUndefined && l.p2.IsUndefined;
        }

        public static bool IntersectsXY(this Line3F a, Line3F b)
        {
            return a.To2D().Intersects(b.To2D());
        }
    }
}
