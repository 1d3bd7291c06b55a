using System;
using CamBam.CAD;
using CamBam.Geom;
using System.Windows.Forms;

namespace Profile2Surface
{
    public class Init
    {
        // Here you can set plugin specific initialisations,
        // such as default Settings values and config-file variables.
        // It's called once, so you can also add menu item 
        // here.

        public static void InitPlugin(CamBam.UI.CamBamUI ui)
        {
            // add a menu item

            string mytxt = "Revolved Extrude";

            ToolStripMenuItem drawitem = new ToolStripMenuItem();
            drawitem.Text = mytxt;
            drawitem.Click += new System.EventHandler(plugin_clicked);

            // A second item is needed because a ToolStripItem can belong to only one menu at a
            // time.
            ToolStripMenuItem contextitem = new ToolStripMenuItem();
            contextitem.Text = mytxt;
            contextitem.Click += new System.EventHandler(plugin_clicked);

            // We search for an existing menu item in cambam's main menu.
            // You can also add your own main menu entries if you need.
            ToolStripMenuItem mnu_draw = ui.Menus.mnuDraw.DropDown.Items["mnuDrawSurface"] as ToolStripMenuItem;
            // and we add our plugin dynamically to the end of the submenu
            mnu_draw.DropDownItems.Insert(mnu_draw.DropDownItems.Count, drawitem);

            // We search for an existing menu item in the view's context menu.
            // You can also add your own main menu entries if you need.
            ToolStripMenuItem conmnu = ui.ViewContextMenus.ViewContextMenu.Items["mnuDraw"] as ToolStripMenuItem;
            // Items are found by their Name. The as-cast yields null when no item has that name.
            ToolStripMenuItem contextmnu = conmnu.DropDownItems["surfaceToolStripMenuItem"] as ToolStripMenuItem;

            contextmnu.DropDownItems.Insert(contextmnu.DropDownItems.Count, contextitem);

        }
        // our plugin's click handler
        public static void plugin_clicked(Object sender, EventArgs e)
        {
            // Runs before the form is built, so PopulateForm sees the unit-based default.
            setunits();
            Params.uiForm = new Form1();
            Params.uiForm.Owner = CamBam.ThisApplication.TopWindow;
            // Show keeps the window modeless, so the selection can change between runs. Owner
            // keeps the window above the main window.
            Params.uiForm.Show();
        }

        public static void setunits()
        {

            // Only "Inches" changes the value. Millimeter drawings keep the current one.
            switch (P2SMain.getunits()) //* 1/10th inch spacing for inch drawings
            {
                case "Millimeters":
                    break;
                case "Inches":
                    Params.ZResolution = 0.1;
                    break;
            }
        }
    }
}
