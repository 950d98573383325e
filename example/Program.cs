// Does the host designer's part: opens a small two-page design, creates the UOX3 plug-in, loads
// it into the designer window and runs that window, where Misc > UOX3 Exporter writes the script.
using System;
using System.Drawing;
using System.Windows.Forms;
using GumpStudio;
using GumpStudio.Elements;
using Ultima;

public static class Program
{
    /// <summary>
    /// Windows Forms needs its UI thread in a single-threaded apartment, both for Application.Run
    /// and for the common dialogs that run on that thread.
    /// </summary>
    [STAThread]
    public static void Main()
    {
        DesignerForm df = Design();
        UOX3 plugin = new UOX3();

        // Load has to run before Application.Run. The tests find the "UOX3 Exporter" item under
        // mnuMisc only after calling Load.
        plugin.Load(df);
        // With the values the tests assert, the title reads "Loaded: UOX3 1.0".
        df.Text = "Loaded: " + plugin.Name + " " + plugin.GetPluginInfo().Version;
        Application.Run(df);
    }

    /// <summary>
    /// The tests also build their design here and compare the export against a fixed script, so any
    /// value changed below changes that expected script.
    /// </summary>
    public static DesignerForm Design()
    {
        GroupElement first = new GroupElement();
        GroupElement second = new GroupElement();
        GroupElement nested = new GroupElement();
        DesignerForm df = new DesignerForm();

        // Each element becomes one script line, in list order. The plain BaseElement comes out as
        // AddCheckerTrans( 10, 10, 280, 30 ), and the page-switch button with Param 1 as
        // AddButton( 240, 170, 4005, 0, 1, 0 ).
        first.Elements.AddRange(new BaseElement[] {
            new BackgroundElement { Location = new Point(0, 0), Width = 300, Height = 200, GumpID = 9200 },
            new BaseElement("Alpha Area") { Location = new Point(10, 10), Width = 280, Height = 30 },
            new LabelElement { Location = new Point(20, 15), Text = "Welcome", Hue = new Hue(1153) },
            new ImageElement { Location = new Point(20, 50), GumpID = 100 },
            new TiledElement { Location = new Point(60, 50), Width = 40, Height = 20, GumpID = 2624 },
            new ItemElement { Location = new Point(110, 50), ItemID = 3823 },
            new HTMLElement { Location = new Point(20, 80), Width = 200, Height = 40, ShowBackground = true, HTML = "<b>Hello</b>" },
            new HTMLElement { Location = new Point(20, 130), Width = 200, Height = 20, ShowScrollbar = true, TextType = HTMLElementType.Localized, CliLocID = 1011036 },
            new ButtonElement { Location = new Point(240, 170), NormalID = 4005, ButtonType = ButtonTypeEnum.PageSwitch, Param = 1 } });
        // GetElementsRecursive lists this group and then its own elements, so the radio is written
        // on page 1, between the checkbox and the text entry.
        nested.Elements.Add(new RadioElement { Location = new Point(20, 50), CheckedID = 208, Value = 3 });
        second.Elements.AddRange(new BaseElement[] {
            new CheckboxElement { Location = new Point(20, 20), Checked = true, CheckedID = 210, Group = 2 },
            nested,
            new TextEntryElement { Location = new Point(20, 80), Width = 150, Height = 20, Hue = new Hue(0), InitialText = "name", ID = 4 },
            new ButtonElement { Location = new Point(240, 170), NormalID = 4023, Param = 5, Code = "pSock.SysMessage( \"Saved\" );\npSock.CloseGump();" } });
        // The order of Stacks is the page order: first gives AddPage( 0 ) and second gives
        // AddPage( 1 ).
        df.Stacks.Add(first);
        df.Stacks.Add(second);
        return df;
    }
}
