// Stand-in for the host CAD program's API (not the real host): its main window with the Draw menu,
// a view that lists the drawing's entities for selection, the view's context menu and a log pane.
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using CamBam.CAD;

namespace CamBam.UI
{
    public class CamBamUI : Form
    {
        public static CamBamUI MainUI;

        public ICADView ActiveView;
        public UndoBuffer UndoBuffer = new UndoBuffer();
        public MainMenus Menus = new MainMenus();
        public ViewContextMenus ViewContextMenus = new ViewContextMenus();
        internal TextBox log = new TextBox { Name = "log", Multiline = true, ReadOnly = true, Dock = DockStyle.Bottom, Height = 120, ScrollBars = ScrollBars.Vertical };

        public CamBamUI()
        {
            MainUI = this;
            Text = "Host stand-in";
            Width = 800;
            Height = 500;
            var view = new CADView(new CADFile()) { Dock = DockStyle.Fill, ContextMenuStrip = ViewContextMenus.ViewContextMenu };
            ActiveView = view;
            var bar = new MenuStrip();
            bar.Items.Add(Menus.mnuDraw);
            MainMenuStrip = bar;
            Controls.Add(view);
            Controls.Add(log);
            Controls.Add(bar);
        }
    }

    public class MainMenus
    {
        public ToolStripMenuItem mnuDraw = DrawMenu("mnuDrawSurface");

        internal static ToolStripMenuItem DrawMenu(string surfaceName)
        {
            var draw = new ToolStripMenuItem("&Draw") { Name = "mnuDraw" };
            draw.DropDownItems.Add(new ToolStripMenuItem("Surface") { Name = surfaceName });
            return draw;
        }
    }

    public class ViewContextMenus
    {
        public ContextMenuStrip ViewContextMenu = new ContextMenuStrip();

        public ViewContextMenus()
        {
            ViewContextMenu.Items.Add(MainMenus.DrawMenu("surfaceToolStripMenuItem"));
        }
    }

    public interface ICADView
    {
        CADFile CADFile { get; }
        Entity[] SelectedEntities { get; }
        void RefreshView();
    }

    /// <summary>Lists every entity of the drawing, one a line; the user selects one or more.</summary>
    public class CADView : ListBox, ICADView
    {
        public CADView(CADFile file)
        {
            CADFile = file;
            SelectionMode = SelectionMode.MultiExtended;
            IntegralHeight = false;
        }

        public CADFile CADFile { get; }

        public Entity[] SelectedEntities => SelectedItems.Cast<Entity>().ToArray();

        /// <summary>Lists the entities again, keeping the selection.</summary>
        public void RefreshView()
        {
            Entity[] selected = SelectedEntities;
            BeginUpdate();
            Items.Clear();
            foreach (Layer layer in CADFile.Layers)
                foreach (Entity entity in layer.Entities)
                    Items.Add(entity);
            foreach (int line in selected.Select(Items.IndexOf).Where(line => line >= 0))
                SetSelected(line, true);
            EndUpdate();
        }
    }

    /// <summary>Records undo points and the entities saved with them; the stand-in has no undo command.</summary>
    public class UndoBuffer
    {
        public readonly List<object> Recorded = new List<object>();

        public void AddUndoPoint(string name) => Recorded.Add(name);

        public void Add(object entities) => Recorded.Add(entities is EntityList list ? new List<Entity>(list) : entities);
    }
}
