// Stand-in start for the host CAD program (not the real host): opens the drawing given as the first
// argument in the host's main window, loads both plug-ins and runs the window.
using System;
using System.Windows.Forms;
using CamBam.UI;

static class Program
{
    [STAThread]
    static void Main(string[] args)
    {
        var ui = new CamBamUI();
        ui.ActiveView.CADFile.Open(args[0]);
        ui.ActiveView.RefreshView();
        Profile2Surface.Init.InitPlugin(ui);
        Revolved_Extrude.Init.InitPlugin(ui);
        Application.Run(ui);
    }
}
