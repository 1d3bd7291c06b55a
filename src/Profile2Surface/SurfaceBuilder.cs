/*
 * Collects triangles into a CamBam Surface, sharing vertices between faces. AddPoint dedupes
 * points by exact Point3F equality into one index list, and AddFacet orients each triangle against
 * Front. Build copies the faces and points into a new Surface, then resets the builder for reuse.
 */
using System.Collections.Generic;
using System.Linq;
using CamBam.CAD;
using CamBam.Geom;

namespace Profile2Surface
{
	public class SurfaceBuilder
	{
		private Point3FArray _points;
		private List<TriangleFace> _faces;
		private Dictionary<Point3F, int> _pointIndexes;
		
		public Vector3F Front { get; set; }
		
		public SurfaceBuilder()
		{
		    _points = new Point3FArray();
		    _pointIndexes = new Dictionary<Point3F, int>();
		    _faces = new List<TriangleFace>();
		}
		
		public void AddFacets(Point3F a, Point3F b, Point3F c, Point3F d)
		{
			var diag = new Line3F(a, d);
			var diag2 = new Line3F(b, c);
			
			AddFacet(a, b, c);
			// Triangle a,b,c is always added. If lines a–d and b–c cross in XY, the other half of
			// the quad is b,c,d; otherwise it is a,c,d.
			if (Extensions.Geom.IntersectsXY(diag, diag2))
			{					
				AddFacet(b, c, d);
			}
			else
			{	
				AddFacet(a, c, d);
			}
		}
		
		public void AddFacet(Point3F a, Point3F b, Point3F c)
		{
		    int i = AddPoint(a);
		    int j = AddPoint(b);
		    int k = AddPoint(c);
		    if (CorrectPermutation(a, b, c))
		    {
		        _faces.Add(new TriangleFace(i, j, k));
		    }
		    else
		    {
		        _faces.Add(new TriangleFace(i, k, j));
		    }
		}
		
		public Surface Build()
		{
		    var s = new Surface();
		    s.Faces = _faces.ToArray();
		    s.Points = new Point3FArray(_points);
		    Reset();
		    return s;
		}
		
		public void Reset()
		{
			_faces.Clear();
			_points.Clear();
		    _pointIndexes.Clear();
		}
		
		internal int AddPoint(Point3F point)
		{
			int index;
			if (!_pointIndexes.TryGetValue(point, out index))
			{
				index = _points.Count;
				_points.Add(point);
				_pointIndexes.Add(point, index);
			}
			return index;
		}
		
		internal bool CorrectPermutation(Point3F a, Point3F b, Point3F c)
		{
			// Keeps the order a,b,c when the cross product of Vector3F(a,b) and Vector3F(a,c)
			// points along Front. Otherwise, including a zero result, b and c are swapped.
			double d = Vector3F.DotProduct(Vector3F.CrossProduct(new Vector3F(a, b), new Vector3F(a, c)), Front);
			if (d == 0.0) return false;
			return d > 0;
		}
	}

}
