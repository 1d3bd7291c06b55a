/*
 * Checks Revolved_Extrude, which revolves selected polylines and circles about the Y axis. It is
 * reached through its dialog and also through surface.SurfaceOfRevolution called directly with a
 * layer name. The Run and RunAgain helpers fill Radial Facet Count, Tolerance and Invert Faces and
 * click Run, so several surfaces can come from one dialog and be read back from Host.Surfaces in
 * order. CheckClosed uses Host.EdgeUses, a count of how many faces share each edge, to require a
 * closed surface.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CamBam.CAD;
using CamBam.UI;
using Revolved_Extrude;
using Xunit;

namespace Tests
{
    public class RevolvedExtrudeTests
    {
        /// <summary>Opens Revolved_Extrude's dialog, sets it, clicks Run and returns the dialog.</summary>
        static Form1 Run(string radialCount, decimal tolerance = 0.01m, bool invert = false)
        {
            var form = Host.Open<Form1>(1);
            return RunAgain(form, radialCount, tolerance, invert);
        }

        static Form1 RunAgain(Form1 form, string radialCount, decimal tolerance = 0.01m, bool invert = false)
        {
            form.Radialresbox.Text = radialCount;
            form.ToleranceBox.Value = tolerance;
            form.InvertCB.Checked = invert;
            form.RunButton.PerformClick();
            return form;
        }

        /// <summary>Checks the faces and that the surface is closed: every edge is shared by two faces.</summary>
        static void CheckClosed(Surface s)
        {
            Host.Check(s);
            // A single key of 2 means no edge borders just one face, which would be an open
            // border, and none is shared by three or more.
            Assert.Equal(new[] { 2 }, Host.EdgeUses(s).Keys);
        }

        [Fact]
        public void OpenPolylineRevolvesAboutY()
        {
            Host.Run(() =>
            {
                Host.Load("polyline 0,0 10,0 10,20 0,20");
                Host.Select(0);
                Run("200");
                Surface s = Host.Surfaces.Single();
                // 4 profile points × 200 facets give 800 points, and 3 segments × 200 × 2
                // triangles give 1200 faces, so the axis points at X 0 also become full rings.
                Assert.Equal(800, s.Points.Count);
                Assert.Equal(1200, s.Faces.Length);
                var (min, max) = Host.Check(s);
                Host.Near(-10, min.X); Host.Near(10, max.X);
                Host.Near(0, min.Y); Host.Near(20, max.Y);
                // X and Z both span -10..10 while Y keeps the profile's 0..20, which shows the
                // profile turns about Y.
                Host.Near(-10, min.Z); Host.Near(10, max.Z);
                Assert.Contains(s, Host.View.Items.Cast<Entity>());
                Assert.Equal(new[] { "Adding Revolved Surface" }, Host.UndoPoints);
                // After the user opens another drawing, Run works on that drawing's view.
                ICADView first = Host.UI.ActiveView;
                try
                {
                    // Swapping ActiveView checks that Run uses whichever view is active, and the
                    // finally restores the first view for the checks after it.
                    Host.UI.ActiveView = new CADView(new CADFile());
                    Host.Load("polyline 0,0 5,0 5,10 0,10");
                    Host.Select(0);
                    Run("200");
                    Host.Near(5, Host.Check(Host.Surfaces.Single()).max.X);
                }
                finally { Host.UI.ActiveView = first; }
                // Back on the first view, Host.Surfaces holds only its own surface, so the second
                // Run added nothing there.
                Assert.Single(Host.Surfaces);
            });
        }

        [Fact]
        public void ClosedOutlineFacesOutwardUnlessInverted()
        {
            Host.Run(() =>
            {
                // The two outlines are the same rectangle wound in opposite directions.
                Host.Load("polyline closed 5,0 10,0 10,20 5,20", "polyline closed 5,0 5,20 10,20 10,0");
                Host.Select(0);
                var form = Run("200");
                Host.Select(1);
                RunAgain(form, "200");
                Host.Select(0);
                RunAgain(form, "200", invert: true);
                foreach (Surface s in Host.Surfaces)
                {
                    Assert.Equal(800, s.Points.Count);
                    // A closed outline has 4 segments, giving 4 × 200 × 2 = 1600 faces.
                    Assert.Equal(1600, s.Faces.Length);
                    CheckClosed(s);
                }
                // A ring of outer radius 10, inner 5 and height 20 holds 4712.
                double[] volumes = Host.Surfaces.Select(Host.Volume).ToArray();
                // Faceting makes the volume slightly smaller than π × (10² − 5²) × 20 ≈ 4712.4,
                // hence the range rather than an exact value.
                Assert.InRange(volumes[0], 4700, 4713);
                Host.Near(volumes[0], volumes[1]);
                // Equal volumes for both windings and a negated one with Invert mean the winding
                // doesn't change which way the faces point, but Invert does.
                Host.Near(-volumes[0], volumes[2]);
                // The dialog opens again with the Invert Faces that Run would use.
                form.CloseButton.PerformClick();
                Assert.True(Host.Open<Form1>(1).InvertCB.Checked);
            });
        }

        [Fact]
        public void OutlineInsideAnotherGivesOuterAndHoleSurfaces()
        {
            Host.Run(() =>
            {
                Host.Load("polyline closed 5,0 15,0 15,20 5,20", "polyline closed 8,5 12,5 12,15 8,15");
                // Both outlines are selected together. One Run gives the outer surface first and
                // the hole second, seen as max X 15 then 12.
                Host.Select(0, 1);
                Run("100");
                Assert.Equal(new[] { 15.0, 12.0 }, Host.Surfaces.Select(s => Math.Round(Host.Check(s).max.X, 6)));
                Host.Surfaces.ForEach(CheckClosed);
            });
        }

        [Fact]
        public void CircleBecomesATorusFlattenedToTheTolerance()
        {
            Host.Run(() =>
            {
                Host.Load("circle 20,0 10");
                Host.Select(0);
                var form = Run("100", 0.01m);
                RunAgain(form, "100", 0.001m);
                Surface coarse = Host.Surfaces[0], fine = Host.Surfaces[1];
                // The smaller tolerance needs more points to follow the circle.
                Assert.True(fine.Points.Count > coarse.Points.Count);
                CheckClosed(coarse);
                var (min, max) = Host.Check(fine);
                // The fine surface's extremes lie within 0.01 of 25 in X and Z and of 5 in Y, and
                // min Z mirrors max X because of the revolution.
                Assert.InRange(max.X, 24.99, 25);
                Assert.InRange(min.Z, -25, -24.99);
                Assert.InRange(max.Y, 4.99, 5);
            });
        }

        [Fact]
        public void SeveralShapesShareOneUndoPoint()
        {
            Host.Run(() =>
            {
                Host.Load("polyline 0,0 10,0 10,20 0,20", "polyline closed 30,0 40,0 40,5", "circle 20,0 10");
                Host.Select(0, 1, 2);
                // One Run over an open polyline, a closed outline and a circle gives three
                // surfaces but only a single undo point.
                Run("20");
                Assert.Equal(3, Host.Surfaces.Count);
                Assert.Equal(new[] { "Adding Revolved Surface" }, Host.UndoPoints);
            });
        }

        [Fact]
        public void RunNeedsASelectionAndTwoFacets()
        {
            Host.Run(() =>
            {
                Host.Load("polyline 0,0 10,0 10,20 0,20");
                // This first Run happens before anything is selected. The next two give a count of
                // 1 and an empty box, and both are refused with the same message.
                var form = Run("200");
                Host.Select(0);
                RunAgain(form, "1");
                RunAgain(form, "");
                Assert.Equal(new[] { "Please select one or more objects", "Radial Facet Count must be > 1", "Radial Facet Count must be > 1" }, Host.Messages);
                Assert.Empty(Host.Surfaces);
                // Refused runs record no undo point.
                Assert.Empty(Host.UndoPoints);
            });
        }

        [Fact]
        public void LayerCallRevolvesEachOutlineOfThatLayerOnce()
        {
            Host.Run(() =>
            {
                Host.Load("layer Other", "polyline closed 0,0 1,0 1,1",
                    "layer LAYER NAME",
                    "polyline closed 10,0 30,0 30,30 10,30", "polyline closed 12,2 28,2 28,28 12,28", "polyline closed 14,4 26,4 26,26 14,26",
                    "polyline closed 40,0 41,0 41,1", "polyline closed 42,0 43,0 43,1",
                    "polyline 50,0 51,0 51,1", "polyline 52,0 53,0 53,1");
                // Called directly, without the dialog or a selection. The Other layer's outline,
                // with max X 1, must not appear in the result.
                List<Entity> surfaces = surface.SurfaceOfRevolution("LAYER NAME", 10, 0.01, false);
                // Three nested, two side by side and two open outlines: one surface each.
                var outer = surfaces.Cast<Surface>().Select(s => Math.Round(Host.Check(s).max.X, 6)).OrderBy(x => x);
                // Sorted max X values come from three nested outlines (26, 28, 30), two side by
                // side (41, 43) and two open ones (51, 53). Having exactly seven values shows no
                // outline was revolved twice.
                Assert.Equal(new[] { 26.0, 28, 30, 41, 43, 51, 53 }, outer);
            });
        }
    }
}
