// Test helper: the stand-in host on its own UI thread with both plug-ins loaded, shared by every
// test because the host's main window and the plug-ins' settings are static. A timer closes the message
// boxes that the plug-ins show and records their texts.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using CamBam.CAD;
using CamBam.Geom;
using CamBam.UI;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    static class Host
    {
        public static CamBamUI UI;
        public static readonly List<string> Messages = new List<string>();

        static void Start()
        {
            var ready = new ManualResetEventSlim();
            var thread = new Thread(() =>
            {
                UI = new CamBamUI();
                Profile2Surface.Init.InitPlugin(UI);
                Revolved_Extrude.Init.InitPlugin(UI);
                var timer = new System.Windows.Forms.Timer { Interval = 20 };
                timer.Tick += (s, e) => CloseMessageBoxes();
                timer.Start();
                UI.Shown += (s, e) => ready.Set();
                Application.Run(UI);
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            ready.Wait();
        }

        static void CloseMessageBoxes()
        {
            foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
            {
                Messages.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
                box.Close();
            }
        }

        /// <summary>Runs the test on the UI thread, then closes the dialogs it left open.</summary>
        public static void Run(Action test)
        {
            if (UI == null) Start();
            Exception error = null;
            UI.Invoke((Action)(() =>
            {
                try { test(); }
                catch (Exception e) { error = e; }
                foreach (Form dialog in UI.OwnedForms) dialog.Close();
            }));
            if (error != null) ExceptionDispatchInfo.Capture(error).Throw();
        }

        public static ListBox View => (ListBox)UI.ActiveView;

        public static string Log => UI.Controls["log"].Text;

        /// <summary>Replaces the drawing, as a file of these lines would, and clears the selection and messages.</summary>
        public static void Load(params string[] lines)
        {
            UI.ActiveView.CADFile.Load(lines);
            View.ClearSelected();
            UI.ActiveView.RefreshView();
            UI.UndoBuffer.Recorded.Clear();
            Messages.Clear();
        }

        public static void Select(params int[] lines)
        {
            View.ClearSelected();
            foreach (int line in lines) View.SetSelected(line, true);
        }

        /// <summary>Clicks the item-th "Revolved Extrude" item of Draw > Surface and returns the dialog it opened.</summary>
        public static T Open<T>(int item) where T : Form
        {
            var surfaceMenu = (ToolStripMenuItem)UI.Menus.mnuDraw.DropDownItems["mnuDrawSurface"];
            surfaceMenu.DropDownItems.Cast<ToolStripItem>().Where(i => i.Text == "Revolved Extrude").ElementAt(item).PerformClick();
            return UI.OwnedForms.OfType<T>().Last();
        }

        public static void ForgetSettings()
        {
            Registry.CurrentUser.DeleteSubKeyTree(@"Software\VB and VBA Program Settings\CBPlug_Poly2Surface", false);
            Registry.CurrentUser.DeleteSubKeyTree(@"Software\CBPlug_Poly2Surface", false);
        }

        public static List<Surface> Surfaces => UI.ActiveView.CADFile.Layers.SelectMany(l => l.Entities).OfType<Surface>().ToList();

        public static string[] UndoPoints => UI.UndoBuffer.Recorded.OfType<string>().ToArray();

        /// <summary>Checks that each face has three different points of the surface, and returns the extents.</summary>
        public static (Point3F min, Point3F max) Check(Surface s)
        {
            foreach (TriangleFace f in s.Faces)
            {
                Assert.All(new[] { f.A, f.B, f.C }, i => Assert.InRange(i, 0, s.Points.Count - 1));
                Assert.Equal(3, new[] { f.A, f.B, f.C }.Distinct().Count());
            }
            Point3F min = new Point3F(), max = new Point3F();
            s.GetExtrema(ref min, ref max);
            return (min, max);
        }

        public static void Near(double expected, double actual) => Assert.InRange(actual, expected - 1e-6, expected + 1e-6);

        /// <summary>How many faces use each edge, counted by the number of edges of each use count.</summary>
        public static Dictionary<int, int> EdgeUses(Surface s) =>
            s.Faces.SelectMany(f => new[] { (f.A, f.B), (f.B, f.C), (f.C, f.A) })
                .GroupBy(e => (Math.Min(e.Item1, e.Item2), Math.Max(e.Item1, e.Item2)))
                .GroupBy(g => g.Count()).ToDictionary(g => g.Key, g => g.Count());

        /// <summary>The volume enclosed, summed over the faces: positive when they face outwards.</summary>
        public static double Volume(Surface s) => s.Faces.Sum(f =>
        {
            Point3F a = s.Points[f.A], b = s.Points[f.B], c = s.Points[f.C];
            return Vector3F.DotProduct(new Vector3F(a.X, a.Y, a.Z), Vector3F.CrossProduct(new Vector3F(b.X, b.Y, b.Z), new Vector3F(c.X, c.Y, c.Z))) / 6;
        });
    }
}
