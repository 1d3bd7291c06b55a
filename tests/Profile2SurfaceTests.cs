/*
 * Checks the surfaces that Profile2Surface's dialog builds from one selected polyline: point and
 * face counts, bounds, open edges, undo points and messages. The Run and RunAgain helpers fill the
 * dialog and click Run. Because RunAgain reuses an open dialog, one test can make several surfaces
 * in a row and read them back from Host.Surfaces in the order they were added.
 */
using System.Linq;
using CamBam.CAD;
using Xunit;

namespace Tests
{
    public class Profile2SurfaceTests
    {
        /// <summary>Opens Profile2Surface's dialog, sets it, clicks Run and returns the dialog.</summary>
        static Profile2Surface.Form1 Run(string zSize, string radialCount, int align = 0)
        {
            var form = Host.Open<Profile2Surface.Form1>(0);
            return RunAgain(form, zSize, radialCount, align);
        }

        static Profile2Surface.Form1 RunAgain(Profile2Surface.Form1 form, string zSize, string radialCount, int align = 0)
        {
            form.ZResolutionBox.Text = zSize;
            form.Radialresbox.Text = radialCount;
            // align picks the alignment box by index: 0 is ZUpperCB, 1 is ZLowerCB and 2 is
            // ZNoneCB.
            new[] { form.ZUpperCB, form.ZLowerCB, form.ZNoneCB }[align].Checked = true;
            form.RunButton.PerformClick();
            return form;
        }

        [Fact]
        public void ProfileOnTheAxisGivesClosedBottomAndOpenTop()
        {
            Host.Run(() =>
            {
                Host.Load("polyline 0,5 10,5 10,25 0,25");
                Host.Select(0);
                Run("2", "100");
                Surface s = Host.Surfaces.Single();
                // The 201 points are one point where the profile meets the axis plus two rings of
                // 100. The 300 faces are a 100-triangle fan plus a 200-triangle band between the
                // rings.
                Assert.Equal(201, s.Points.Count);
                Assert.Equal(300, s.Faces.Length);
                var (min, max) = Host.Check(s);
                Host.Near(-10, min.X); Host.Near(10, max.X);
                Host.Near(-5, min.Y); Host.Near(15, max.Y);
                // With the default upper alignment, the 20-unit-tall profile ends at Z 0 and
                // reaches down to -20.
                Host.Near(-20, min.Z); Host.Near(0, max.Z);
                // The fan and each band's closing facet leave only the top ring's 100 edges open.
                Assert.Equal(new[] { 1, 2 }, Host.EdgeUses(s).Keys.OrderBy(k => k));
                Assert.Equal(100, Host.EdgeUses(s)[1]);
                Assert.Equal(new[] { "Add Surface", "Align Surface" }, Host.UndoPoints);
                Assert.Contains(s, Host.View.Items.Cast<Entity>());
                Assert.Equal("Surface 201 points, 300 faces, X -10..10, Y -5..15, Z -20..0", s.ToString());
            });
        }

        [Fact]
        public void EachRunAddsASurfaceWithItsOwnSettings()
        {
            Host.Run(() =>
            {
                Host.Load("polyline 0,5 10,5 10,25 0,25");
                Host.Select(0);
                // Index 1 picks ZLowerCB, so the first surface sits on Z 0..20. The second run
                // uses 2, ZNoneCB, and keeps the profile's own 5..25.
                var form = Run("2", "100", 1);
                RunAgain(form, "2", "50", 2);
                // Run leaves the dialog open, so it can be run again with new settings.
                Assert.True(form.Visible);
                Surface lower = Host.Surfaces[0], none = Host.Surfaces[1];
                Assert.Equal(201, lower.Points.Count);
                // With 50 radial facets the counts become 1 + 2 × 50 = 101 points and 50 + 100 =
                // 150 faces.
                Assert.Equal(101, none.Points.Count);
                Assert.Equal(150, none.Faces.Length);
                var (min, max) = Host.Check(lower);
                Host.Near(0, min.Z); Host.Near(20, max.Z);
                (min, max) = Host.Check(none);
                Host.Near(5, min.Z); Host.Near(25, max.Z);
                // Each Run records two undo points, adding then aligning, so two runs give two
                // pairs.
                Assert.Equal(new[] { "Add Surface", "Align Surface", "Add Surface", "Align Surface" }, Host.UndoPoints);
                // The dialog opens again with the alignment that Run would use.
                form.CloseButton.PerformClick();
                Assert.True(Host.Open<Profile2Surface.Form1>(0).ZNoneCB.Checked);
            });
        }

        [Fact]
        public void ArcGetsARingAboutEveryZFacetSize()
        {
            Host.Run(() =>
            {
                // A half circle of length 31.4 bulging out to X 20.
                Host.Load("polyline 0,0 10,0,1 10,20 0,20");
                Host.Select(0);
                var form = Run("2", "100");
                RunAgain(form, "5", "100");
                // Rings at (10,0) and (10,20), with 14 inside the arc at Z Facet Size 2 and 5 at 5.
                Assert.Equal(new[] { 1601, 701 }, Host.Surfaces.Select(s => s.Points.Count));
                // 3100 is a 100-triangle fan plus 15 bands of 200 between the 16 rings. 1300 is
                // 100 + 6 × 200 for 7 rings.
                Assert.Equal(new[] { 3100, 1300 }, Host.Surfaces.Select(s => s.Faces.Length));
                var (min, max) = Host.Check(Host.Surfaces[0]);
                // Facets cut across the arc, so max X may sit slightly below the bulge's 20 but
                // never above it.
                Assert.InRange(max.X, 19.9, 20);
                Host.Near(-20, min.Z);
            });
        }

        [Fact]
        public void ProfileStartingAwayFromTheAxisIsReversedFirst()
        {
            Host.Run(() =>
            {
                // The first polyline holds the second one's points in reverse order, starting away
                // from the axis at X 10.
                Host.Load("polyline 10,25 10,5 0,5", "polyline 0,5 10,5 10,25");
                Host.Select(0);
                Run("2", "100");
                Assert.Contains("Reversing Line", Host.Log);
                Host.Select(1);
                Run("2", "100");
                Surface reversed = Host.Surfaces[0], plain = Host.Surfaces[1];
                // Points are sorted before comparing, so only their positions must match, not
                // their order.
                Assert.Equal(plain.Points.OrderBy(p => p.X).ThenBy(p => p.Y).ThenBy(p => p.Z), reversed.Points.OrderBy(p => p.X).ThenBy(p => p.Y).ThenBy(p => p.Z));
                Assert.Equal(plain.Faces.Length, reversed.Faces.Length);
                // Only the first run logs the reversal, exactly once, because the second polyline
                // already starts on the axis.
                Assert.Equal(1, Host.Log.Split('\n').Count(l => l.Trim() == "Reversing Line"));
            });
        }

        [Fact]
        public void RunNeedsExactlyOnePolyline()
        {
            Host.Run(() =>
            {
                Host.Load("polyline 0,5 10,5 10,25", "polyline 0,0 5,0", "circle 0,0 10");
                var form = Host.Open<Profile2Surface.Form1>(0);
                // Three refused selections: nothing, two polylines, and a circle alone.
                foreach (int[] selection in new[] { new int[0], new[] { 0, 1 }, new[] { 2 } })
                {
                    Host.Select(selection);
                    form.RunButton.PerformClick();
                }
                // Each click gives the same message and adds no surface.
                Assert.Equal(Enumerable.Repeat("Select one Polyline", 3), Host.Messages);
                Assert.Empty(Host.Surfaces);
            });
        }
    }
}
