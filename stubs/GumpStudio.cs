// Stand-in for the host designer's plug-in API, written from what UOX3.cs calls: the designer
// window with its Misc menu, the open design's pages and gump properties, and the plug-in base.
using System.Collections;
using System.Windows.Forms;

namespace GumpStudio
{
    public class DesignerForm : Form
    {
        public MenuItem mnuMisc = new MenuItem("Misc");

        // One GroupElement per gump page, in page order.
        public ArrayList Stacks = new ArrayList();

        public GumpProperties GumpProperties = new GumpProperties();

        public DesignerForm()
        {
            Menu = new MainMenu(new MenuItem[] { mnuMisc });
        }
    }

    public class GumpProperties
    {
        public bool Closeable = true;
        public bool Disposeable = true;
        public bool Moveable = true;
    }
}

namespace GumpStudio.Plugins
{
    public class PluginInfo
    {
        public string AuthorEmail, AuthorName, Description, PluginName, Version;
    }

    public abstract class BasePlugin
    {
        public abstract string Name { get; }

        public abstract PluginInfo GetPluginInfo();

        public virtual void Load(DesignerForm df)
        {
        }
    }
}
