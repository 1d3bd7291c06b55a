// Stand-in for the host CAD program's API (not the real host): the drawing with its layers, its
// entities (circles and surfaces here, polylines in Polyline.cs), and shape lists with regions.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using CamBam.Geom;

namespace CamBam.CAD
{
    public enum Units { Millimeters, Inches }

    public class EntityList : List<Entity> { }

    public class Layer
    {
        public string Name;
        public EntityList Entities = new EntityList();
    }

    public class LayerList : List<Layer>
    {
        public Layer this[string name] => Find(layer => layer.Name == name);
    }

    public class CADFile
    {
        public LayerList Layers = new LayerList();
        public bool Modified;
        public Units DrawingUnits = Units.Millimeters;

        /// <summary>The first layer.</summary>
        public Layer ActiveLayer => Layers[0];

        public void Add(Entity entity) => ActiveLayer.Entities.Add(entity);

        public void Add(List<Entity> entities) => ActiveLayer.Entities.AddRange(entities);

        public void Open(string path) => Load(File.ReadAllLines(path));

        /// <summary>
        /// Replaces the drawing with the one in lines: "units Inches|Millimeters", "layer NAME",
        /// "polyline [closed] X,Y[,BULGE] ..." and "circle X,Y DIAMETER", one a line.
        /// </summary>
        public void Load(IEnumerable<string> lines)
        {
            Layers.Clear();
            DrawingUnits = Units.Millimeters;
            foreach (string line in lines)
            {
                string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 0) continue;
                if (words[0] == "units")
                    DrawingUnits = (Units)Enum.Parse(typeof(Units), words[1]);
                else if (words[0] == "layer")
                    Layers.Add(new Layer { Name = line.Trim().Substring(5).Trim() });
                else if (words[0] == "polyline")
                {
                    var poly = new Polyline { Closed = words.Length > 1 && words[1] == "closed" };
                    foreach (string vertex in words.Skip(poly.Closed ? 2 : 1))
                    {
                        double[] v = Numbers(vertex);
                        poly.Points.Add(new PolylineItem(new Point3F(v[0], v[1], 0), v.Length > 2 ? v[2] : 0));
                    }
                    LastLayer().Entities.Add(poly);
                }
                else if (words[0] == "circle")
                {
                    double[] c = Numbers(words[1]);
                    LastLayer().Entities.Add(new Circle { Center = new Point3F(c[0], c[1], 0), Diameter = Numbers(words[2])[0] });
                }
                else
                    throw new FormatException("Not a drawing line: " + line);
            }
            LastLayer();
        }

        /// <summary>The layer that loaded entities go on; with no layer line, one is made.</summary>
        Layer LastLayer()
        {
            if (Layers.Count == 0) Layers.Add(new Layer { Name = "Default" });
            return Layers[Layers.Count - 1];
        }

        static double[] Numbers(string text) => text.Split(',').Select(n => double.Parse(n, CultureInfo.InvariantCulture)).ToArray();
    }

    public abstract class Entity
    {
        protected static string Number(double value) => value.ToString("0.###", CultureInfo.InvariantCulture);
    }

    public class Circle : Entity
    {
        public Point3F Center;
        public double Diameter;

        /// <summary>One closed polyline of two half-circle arcs, at the centre's Z.</summary>
        public Polyline[] ConvertToPolylines(bool unused)
        {
            var poly = new Polyline { Closed = true };
            poly.Points.Add(new PolylineItem(new Point3F(Center.X + Diameter / 2, Center.Y, Center.Z), 1));
            poly.Points.Add(new PolylineItem(new Point3F(Center.X - Diameter / 2, Center.Y, Center.Z), 1));
            return new[] { poly };
        }

        public override string ToString() => "Circle " + Number(Center.X) + "," + Number(Center.Y) + " " + Number(Diameter);
    }

    public class TriangleFace
    {
        public int A, B, C;

        public TriangleFace(int a, int b, int c)
        {
            A = a;
            B = b;
            C = c;
        }
    }

    public class Surface : Entity
    {
        public Point3FArray Points = new Point3FArray();
        public TriangleFace[] Faces = new TriangleFace[0];

        public void GetExtrema(ref Point3F min, ref Point3F max)
        {
            min = new Point3F(Points.Min(p => p.X), Points.Min(p => p.Y), Points.Min(p => p.Z));
            max = new Point3F(Points.Max(p => p.X), Points.Max(p => p.Y), Points.Max(p => p.Z));
        }

        public void ApplyTransformation(Matrix4x4F matrix)
        {
            for (int i = 0; i < Points.Count; i++)
                Points[i] *= matrix;
        }

        public void InvertFaces()
        {
            foreach (TriangleFace face in Faces)
            {
                int b = face.B;
                face.B = face.C;
                face.C = b;
            }
        }

        public override string ToString()
        {
            if (Points.Count == 0) return "Surface 0 points, " + Faces.Length + " faces";
            Point3F min = new Point3F(), max = new Point3F();
            GetExtrema(ref min, ref max);
            return "Surface " + Points.Count + " points, " + Faces.Length + " faces, X " + Number(min.X) + ".." + Number(max.X)
                + ", Y " + Number(min.Y) + ".." + Number(max.Y) + ", Z " + Number(min.Z) + ".." + Number(max.Z);
        }
    }

    /// <summary>A closed outline with the closed outlines directly inside it.</summary>
    public class Region
    {
        public Polyline OuterCurve;
        public List<Polyline> HoleCurves = new List<Polyline>();
    }

    public class ShapeListItem
    {
        public object Shape;
    }

    public class ShapeList : List<ShapeListItem>
    {
        public bool ApplyTransformations;

        /// <summary>Polylines enter as they are, a circle as its polyline; other entities are left out.</summary>
        public void AddEntity(Entity entity)
        {
            if (entity is Circle circle) entity = circle.ConvertToPolylines(false)[0];
            if (entity is Polyline) Add(new ShapeListItem { Shape = entity });
        }

        public void AddEntities(IEnumerable<Entity> entities)
        {
            foreach (Entity entity in entities) AddEntity(entity);
        }

        /// <summary>
        /// Closed outlines inside an even number of others are outers; each takes the outlines
        /// directly inside it as holes and becomes a Region. Other outlines stay plain polylines.
        /// </summary>
        public ShapeList DetectRegions()
        {
            List<Polyline> closed = this.Select(item => item.Shape as Polyline).Where(p => p != null && p.Closed).ToList();
            Dictionary<Polyline, List<Polyline>> around = closed.ToDictionary(p => p, p => closed.Where(o => o != p && o.Contains(p.FirstPoint)).ToList());
            Dictionary<Polyline, Polyline> parent = closed.ToDictionary(p => p, p => around[p].OrderBy(o => Math.Abs(o.Area())).FirstOrDefault());
            var regions = new ShapeList();
            foreach (ShapeListItem item in this)
            {
                var poly = item.Shape as Polyline;
                if (!closed.Contains(poly))
                    regions.Add(item);
                else if (around[poly].Count % 2 == 0)
                {
                    List<Polyline> holes = closed.Where(h => parent[h] == poly).ToList();
                    regions.Add(holes.Count == 0 ? item : new ShapeListItem { Shape = new Region { OuterCurve = poly, HoleCurves = holes } });
                }
            }
            return regions;
        }
    }
}
