/*
 * Turns selected curves into surfaces of revolution about the Y axis. main checks the selection
 * and facet count, records an undo point and adds the result to the active file.
 * SurfaceOfRevolution groups shapes into regions and revolves each outer curve, hole curve or
 * loose polyline into its own Surface. RevolvePolyline flattens arcs, copies the points once per
 * step at growing angles and stitches neighbouring copies with triangles.
 */
using System;
using System.Windows.Forms;
using CamBam.CAD;
using CamBam.Geom;
using CamBam.UI;
using System.Collections.Generic;
using CamBam.Util;

namespace Revolved_Extrude
{
	public class surface

	{
		/// <summary>
		/// Both the view and file are the active ones at each use, so a run works on the drawing in view.
		/// </summary>
		private static ICADView view { get { return CamBamUI.MainUI.ActiveView; } }
		private static CADFile myfile { get { return view.CADFile; } }

		public void main() {
			if ( view.SelectedEntities.Length == 0) {
                MessageBox.Show(TextTranslation.Translate("Please select one or more objects"));
				return;
			}
			// Copies must span at least two angles before they can enclose faces; an empty or bad
			// count entry arrives here as 0 and is rejected.
			if ( Params.RadialResolution < 2) {
                MessageBox.Show(TextTranslation.Translate("Radial Facet Count must be > 1"));
				return;
			}
			CamBamUI.MainUI.UndoBuffer.AddUndoPoint("Adding Revolved Surface");
			CamBamUI.MainUI.UndoBuffer.Add(myfile.ActiveLayer.Entities);

			myfile.Add(SurfaceOfRevolution(view.SelectedEntities, Params.RadialResolution, Params.Tolerance, Params.Invert));
			view.RefreshView();
		}
		public static List<Entity> SurfaceOfRevolution(object shapes, int steps, double t, bool invertfaces) {
			ShapeList shapelist  = new ShapeList();
			ShapeList regionlist = new ShapeList();
			Region currentregion = new Region();
			Surface outersurface = new Surface();
			Surface holesurface  = new Surface();
			List<Entity> reslist = new List<Entity>();
			shapelist.ApplyTransformations = true;
			// Accepts either a layer name, which takes that layer's entities, or an entity array
			// such as the view selection.
			if(shapes is string ) {
				shapelist.AddEntities(myfile.Layers[(string)shapes].Entities);
			} else {
				Entity[] entitylist = shapes as Entity[];
				foreach (Entity ent in entitylist) {
					shapelist.AddEntity(ent);
				}
			}
			regionlist = shapelist.DetectRegions();
			foreach (ShapeListItem entity in regionlist) {
				if ( entity.Shape is Region) {
					currentregion = entity.Shape as Region;
					outersurface  = RevolvePolyline(currentregion.OuterCurve, steps, t, invertfaces);
					reslist.Add(outersurface);
					foreach (Polyline hole in currentregion.HoleCurves) {
						holesurface = RevolvePolyline(hole, steps, t, invertfaces);
						reslist.Add(holesurface);
					}
				} else {
					outersurface = RevolvePolyline(entity.Shape as Polyline, steps, t, invertfaces);
					reslist.Add(outersurface);
				}
			}
			return reslist;
		}

		public static Surface RevolvePolyline(Polyline poly, int steps, double t, bool invertfaces) {
			Surface revsurface = new Surface();
			List<TriangleFace> pfaceslist;
			Polyline lpoly = new Polyline();
			Matrix4x4F rotmatrix = new Matrix4x4F();
			Point3F point;
			int points = 0;
			int lastpoint = 0;
			int pointb = 0;
			int stepb = 0;
			double rotation = 0, stepangle = 0;
			bool reverse = false;

			// Example: 200 steps gives 2π/200, about 0.0314 rad, and copy i sits at i times that
			// angle.
			stepangle = 2 * Math.PI / steps;
			lpoly = poly.RemoveArcs(t);
			points = lpoly.Points.Count;
			// A closed curve gets one extra here, so the face loop also emits the segment from the
			// last point back to point 0.
			lastpoint = points;
			if (lpoly.Closed) lastpoint++;
			revsurface.Points = new Point3FArray(points * steps, true);
			// need same number of faces as points from the start of a segment to the end of the next segment.
			pfaceslist = new List<TriangleFace>((points - 1) * 2 * steps);
  			// now rotate the points steps times
			rotation = 0;
			for (int i = 0; i < steps; i++) {
				rotmatrix = Matrix4x4F.RotationY(rotation);
				for (int j = 0; j < points; j++) {
					if (j < points || !lpoly.Closed) {
						point = lpoly.Points[j].Point;
						point *= rotmatrix;
						revsurface.Points.Add(point);
					}
					// Vertex j of copy i is stored at points*i+j, and the wraps to 0 join the last
					// point to the first and the last copy to the first. Example: a closed curve
					// with 4 points and 3 steps gives 12 vertices and 4×2×3 = 24 faces.
					if (j < points - 1) pointb = j + 1; else pointb = 0;
					if (i < steps - 1) stepb = i + 1; else stepb = 0;

					if (j < lastpoint - 1 && i < steps) {
						pfaceslist.Add(new TriangleFace(points * i + j, points * i + pointb, points * stepb + pointb));
						pfaceslist.Add(new TriangleFace(points * i + j, points * stepb + pointb, points * stepb + j));
					}
				}
				rotation += stepangle;
			}
			revsurface.Faces = pfaceslist.ToArray();

			// Faces are flipped when the flattened curve runs counter-clockwise, and Invert
			// reverses that choice.
			reverse = lpoly.Direction == RotationDirection.CCW;
			if (invertfaces) reverse = !reverse;
			if (reverse) revsurface.InvertFaces();
            return revsurface;
		}
	}
}
