/*
 * Appends a Revolved Extrude entry to the Draw > Surface menu and to the surface submenu of the
 * view context menu. Either entry opens a new modeless Form1, owned by the main window and kept in
 * Params.uiForm.
 */
using System;
using CamBam.CAD;
using CamBam.Geom;
using CamBam.UI;
using System.Windows.Forms;

namespace Revolved_Extrude
{
	public class Init
	{
		public static void InitPlugin(CamBamUI ui)
		{
			string menuText = "Revolved Extrude";
			var menuItem = new ToolStripMenuItem();
			menuItem.Text = menuText;
			menuItem.Click += new System.EventHandler(plugin_clicked);

			var contextmenuItem = new ToolStripMenuItem();
			contextmenuItem.Text = menuText;
			contextmenuItem.Click += new System.EventHandler(plugin_clicked);

			// Items are found by name through as-casts, so a lookup gives null if no menu item has
			// that name.
			ToolStripMenuItem drawsurfacemenu = ui.Menus.mnuDraw.DropDown.Items["mnuDrawSurface"] as ToolStripMenuItem;
			drawsurfacemenu.DropDownItems.Insert(drawsurfacemenu.DropDownItems.Count, menuItem);

			ToolStripMenuItem contextmenu = ui.ViewContextMenus.ViewContextMenu.Items["mnuDraw"] as ToolStripMenuItem;
			ToolStripMenuItem contextsurface = contextmenu.DropDownItems["surfaceToolStripMenuItem"] as ToolStripMenuItem;
			contextsurface.DropDownItems.Insert(contextsurface.DropDownItems.Count, contextmenuItem);
		
		}
		public static void plugin_clicked(object sender, EventArgs e) {
			Params.uiForm = new Form1();
			Params.uiForm.Owner = CamBam.ThisApplication.TopWindow;
			Params.uiForm.Show();
		}
	}
}
