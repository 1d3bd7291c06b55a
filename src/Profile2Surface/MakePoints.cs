/*
 * Turns a 2D profile polyline into rings of 3D points for the revolve. MakeProfilePoints walks the
 * polyline segment by segment and returns its vertices, with arcs subdivided by
 * Params.ZResolution. MakePolarPoints then sweeps each of those points around a vertical axis at
 * Params.Min into one ring, stacking the rings in profile order. AlignSurface later moves the
 * finished surface in Z according to Params.Z_align.
 */
using CamBam.UI;
using CamBam.Geom;
using CamBam.CAD;

namespace Profile2Surface
{
    class MakePoints
    {
        ICADView view = CamBamUI.MainUI.ActiveView;
        CADFile myfile = CamBamUI.MainUI.ActiveView.CADFile;

        public PointList MakeProfilePoints(Polyline inpoly)
        {
            PointList returnpoints = new PointList();
            PointList arcpoints = new PointList();
            Polyline segment = new Polyline();
            int segcount = inpoly.NumSegments;
            object type;
            double start = 0;
            double end = 0;
            double dist;

            returnpoints.Points.Clear();
            // The start point is added once; each segment then adds only its interior and end
            // points, so joints are not doubled.
            returnpoints.Add(inpoly.FirstPoint);

            for (int i=0; i < segcount; i++)
            {
                type = inpoly.GetSegment(i);
                dist = inpoly.SegmentLength(i);
                end = start + dist;
                
                segment = inpoly.GetSegment(start, end);

                if (type.GetType().ToString() == "CamBam.Geom.Arc2F")
                {
                    // An arc gets one point per ZResolution of its length, plus one. Length 5 with
                    // ZResolution 2 gives (int)2.5+1 = 3 points, and PointsRemove leaves 1, since
                    // both ends are added elsewhere. A straight segment adds only its end.
                    arcpoints = PointListUtils.CreatePointlistFromPolyline(segment, (int)(dist / Params.ZResolution) + 1);
                    arcpoints = PointsRemove(arcpoints);
                    foreach (Point3F p in arcpoints.Points)
                        returnpoints.Add(p);
                }

                returnpoints.Add(segment.LastPoint);
                start = start + dist;
                
            }
            
            return returnpoints;
        }

        public PointList MakePolarPoints(PointList profilepoints)
        {
            PointList ringpoints = new PointList();
            PointList circlepoints = new PointList();
            double diameter = 0;

            foreach (Point3F p in profilepoints.Points)
            {
                // The point's X distance from Min.X becomes the ring radius and its Y becomes the
                // ring's Z height. Points at or left of Min.X, including the first profile point
                // itself, give no ring.
                diameter = ((p.X - Params.Min.X) * 2);

                Circle c = new Circle();
                Polyline[] circlepolys = new Polyline[1];

                
                if (diameter > 0)
                {
                    c.Center = new Point3F(
                            Params.Min.X,
                            Params.Min.Y,
                            p.Y);
                    c.Diameter = diameter;
                    
                    circlepolys = c.ConvertToPolylines(false);
                    // Each ring is sampled with RadialResolution as its point count; P2SMain
                    // indexes the rings in blocks of that size.
                    circlepoints = PointListUtils.CreatePointlistFromPolyline(circlepolys[0], Params.RadialResolution);
                    foreach (Point3F p3 in circlepoints.Points)
                    {
                        ringpoints.Add(p3);
                    }
                    
                }
            }
            return ringpoints;
        }

        private PointList PointsRemove(PointList pl)
        {
            PointList newpl = new PointList();

            newpl.Points.Clear();

            // Copies all but the first and last points; a list of two or fewer points yields an
            // empty list.
            for (int i = 1; i < pl.Points.Count - 1;i++ )
                newpl.Add(pl.Points[i]);

            return newpl;
        }

        public void AlignSurface(Surface s)
        {
            Point3F suMin = new Point3F();
            Point3F suMax = new Point3F();

            s.GetExtrema(ref suMin, ref suMax);

            // With 1 the top moves to Z 0, with 2 the bottom moves to Z 0, and with 3 the surface
            // stays in place. ClearanceOffset comes from the extrema read before any move.
            switch (Params.Z_align)
            {
                case 1:
                    s.ApplyTransformation(Matrix4x4F.Translation(new Point3F(0, 0, -suMax.Z)));
                    Params.ClearanceOffset = 0;
                    break;
                case 2:
                    s.ApplyTransformation(Matrix4x4F.Translation(new Point3F(0, 0, -suMin.Z)));
                    Params.ClearanceOffset = suMax.Z;
                    break;
                case 3:
                    Params.ClearanceOffset = suMax.Z;
                    break;
            }
            
        }
    }
}
