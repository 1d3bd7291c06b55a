/*
 * Exercises the plug-ins through Host, with each test body running inside Host.Run. The tests open
 * or load a drawing and check what the main window, its two Draw menus and the two dialogs show.
 * The dialog tests call Host.ForgetSettings first, so stored values from earlier tests don't carry
 * over. They then close and reopen a dialog to check that its boxes come back with the values last
 * typed.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Tests
{
    public class HostTests
    {
        [Fact]
        public void ExampleDrawingIsListed()
        {
            Host.Run(() =>
            {
                Host.UI.ActiveView.CADFile.Open("example.txt");
                Host.UI.ActiveView.RefreshView();
                // Items are compared by their ToString text in drawing order, so a change to an
                // entity's ToString format breaks this test even if the drawing loads the same.
                Assert.Equal(new[]
                {
                    "Polyline 0,5 10,5 10,25 0,25", "Polyline 0,0 10,0,1 10,20 0,20",
                    "Polyline closed 5,0 15,0 15,20 5,20", "Polyline closed 8,5 12,5 12,15 8,15", "Circle 20,0 10",
                }, Host.View.Items.Cast<object>().Select(e => e.ToString()));
                Assert.Equal(new[] { "Profiles", "Outlines" }, Host.UI.ActiveView.CADFile.Layers.Select(l => l.Name));
            });
        }

        [Fact]
        public void BothMenusEndWithProfile2SurfaceThenRevolvedExtrude()
        {
            Host.Run(() =>
            {
                // The context menu's Draw item is looked up by name key, and its Surface submenu
                // uses a different key from the main menu's mnuDrawSurface.
                var draw = (ToolStripMenuItem)Host.UI.ViewContextMenus.ViewContextMenu.Items["mnuDraw"];
                foreach (var surface in new[] { Host.UI.Menus.mnuDraw.DropDownItems["mnuDrawSurface"], draw.DropDownItems["surfaceToolStripMenuItem"] })
                {
                    var items = ((ToolStripMenuItem)surface).DropDownItems.Cast<ToolStripItem>().ToList();
                    // Both submenus end with two items titled "Revolved Extrude", so the checks
                    // below tell them apart only by the form each click opens: Profile2Surface for
                    // the second-to-last and Revolved_Extrude for the last.
                    Assert.Equal(new[] { "Revolved Extrude", "Revolved Extrude" }, items.Skip(items.Count - 2).Select(i => i.Text));
                    items[items.Count - 2].PerformClick();
                    // OwnedForms.Last() must be the form the click just opened, so this also needs
                    // each dialog to be owned by the main window.
                    Assert.IsType<Profile2Surface.Form1>(Host.UI.OwnedForms.Last());
                    items[items.Count - 1].PerformClick();
                    Assert.IsType<Revolved_Extrude.Form1>(Host.UI.OwnedForms.Last());
                }
            });
        }

        [Fact]
        public void ProfileDialogStartsFromUnitsAndKeepsItsSettings()
        {
            Host.Run(() =>
            {
                Host.ForgetSettings();
                // ZResolution is set on Params before loading to show that, with no units line,
                // the dialog starts from this value ("2") and a radial count of 100.
                Profile2Surface.Params.ZResolution = 2;
                Host.Load("polyline 0,0 1,0");
                var form = Host.Open<Profile2Surface.Form1>(0);
                Assert.Same(Host.UI, form.Owner);
                Assert.Equal("2", form.ZResolutionBox.Text);
                Assert.Equal("100", form.Radialresbox.Text);
                form.CloseButton.PerformClick();

                Host.ForgetSettings();
                // With a "units Inches" line and forgotten settings, the dialog starts at 0.1
                // instead, so the starting Z value follows the drawing's units.
                Host.Load("units Inches", "polyline 0,0 1,0");
                form = Host.Open<Profile2Surface.Form1>(0);
                Assert.Equal("0.1", form.ZResolutionBox.Text);
                form.ZResolutionBox.Text = "0.25";
                form.Radialresbox.Text = "36";
                form.CloseButton.PerformClick();

                // Reopening after Close, without ForgetSettings, shows the last typed values
                // rather than the unit-based defaults.
                form = Host.Open<Profile2Surface.Form1>(0);
                Assert.Equal("0.25", form.ZResolutionBox.Text);
                Assert.Equal("36", form.Radialresbox.Text);
            });
        }

        [Fact]
        public void ProfileDialogRejectsLettersButNotAnEmptyBox()
        {
            Host.Run(() =>
            {
                Host.Load("polyline 0,0 1,0");
                var form = Host.Open<Profile2Surface.Form1>(0);
                // Clearing a box raises no message, while text that isn't a number raises one per
                // box, hence the two messages expected below.
                form.ZResolutionBox.Text = "";
                form.Radialresbox.Text = "";
                Assert.Empty(Host.Messages);
                form.ZResolutionBox.Text = "abc";
                form.Radialresbox.Text = "x";
                Assert.Equal(new[] { "Not a valid number format", "Not a valid number format" }, Host.Messages);
            });
        }

        [Fact]
        public void RevolvedDialogHasItsIconAndKeepsItsSettings()
        {
            Host.Run(() =>
            {
                Host.ForgetSettings();
                Host.Load("polyline 0,0 1,0");
                var form = Host.Open<Revolved_Extrude.Form1>(1);
                Assert.NotNull(form.Icon);
                Assert.Same(Host.UI, form.Owner);
                // ToleranceBox takes a decimal Value while Radialresbox is text, so only the text
                // box can receive letters, as tested at the end.
                form.ToleranceBox.Value = 0.005m;
                form.Radialresbox.Text = "48";
                form.CloseButton.PerformClick();

                form = Host.Open<Revolved_Extrude.Form1>(1);
                Assert.Equal(0.005m, form.ToleranceBox.Value);
                Assert.Equal("48", form.Radialresbox.Text);
                form.Radialresbox.Text = "abc";
                Assert.Equal(new[] { "Not a valid number format" }, Host.Messages);
            });
        }
    }
}
