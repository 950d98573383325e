/*
 * Tests run the UOX3 exporter through the designer's own menu. Each export test loads the plug-in
 * into a DesignerForm and clicks Misc > UOX3 Exporter. While that click blocks, a timer fills in
 * the modal save dialog. The file written is read back and compared with the Script constant or
 * checked for its ending. Find walks the dialog's controls to locate the file name box and the
 * button to press.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using GumpStudio;
using GumpStudio.Elements;
using Ultima;
using Xunit;

public class UOX3Tests
{
    [Fact]
    public void PluginInfoNamesTheFormatAndItsVersion()
    {
        UOX3 plugin = new UOX3();

        Assert.Equal("UOX3", plugin.Name);
        Assert.Equal("1.0", plugin.GetPluginInfo().Version);
    }

    [Fact]
    public void ExportWritesEachPageElementFlagAndCallback()
    {
        DesignerForm df = Program.Design();
        // Quotes, a backslash and line breaks in text are escaped in its string literal.
        ((GroupElement)df.Stacks[1]).Elements.AddRange(new BaseElement[] {
            new ButtonElement { Location = new Point(200, 170), NormalID = 4017, Param = 6, Code = "x" },
            new LabelElement { Location = new Point(20, 110), Text = "Say \"hi\"\r\nC:\\", Hue = new Hue(0) },
            new TextEntryElement { Location = new Point(20, 130), Width = 150, Height = 20, Hue = new Hue(0), InitialText = "\"a\"", ID = 7 },
            new HTMLElement { Location = new Point(20, 150), Width = 200, Height = 20, HTML = "<a href=\"x\">\nb</a>" } });
        // Export clicks only a menu item with the exporter's text, so Load has to come first.
        new UOX3().Load(df);

        // Every GumpProperties flag starts true, so each flag line in Script is written commented
        // out with "//".
        Assert.Equal(Script, Export(df, "Save"));

        // The flags that are not allowed are written live, and a second export lists its items once.
        df.GumpProperties.Closeable = df.GumpProperties.Disposeable = df.GumpProperties.Moveable = false;
        // Only the three flag lines lose their "//". NoResize stays commented, because none of
        // these properties controls it.
        string flagged = Script.Replace("//\tmyGump.NoClose", "\tmyGump.NoClose").Replace("//\tmyGump.NoDispose", "\tmyGump.NoDispose").Replace("//\tmyGump.NoMove", "\tmyGump.NoMove");
        Assert.Equal(flagged, Export(df, "Save"));
    }

    [Fact]
    public void ExportWithoutCallbackItemsOrWithCancelledDialog()
    {
        DesignerForm df = new DesignerForm();
        GroupElement page = new GroupElement();
        page.Elements.Add(new LabelElement { Text = "Hi", Hue = new Hue(5) });
        df.Stacks.Add(page);
        new UOX3().Load(df);

        string text = Export(df, "Save");
        // A label takes no ID, so the page has no callback items and no onGumpPress function is
        // written.
        Assert.EndsWith("}\n//\t\t***** No Callback Items *****\n\n\n", text);
        Assert.DoesNotContain("onGumpPress", text);

        // Pressing Cancel writes no file, so Export returns null.
        Assert.Null(Export(df, "Cancel"));
    }

    // Picks Misc > UOX3 Exporter, types a new file name in the save dialog and clicks the button;
    // returns what was written there, or null when nothing was.
    static string Export(DesignerForm df, string button)
    {
        // A new GUID name means File.Exists can only see what this export wrote.
        string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".js");
        // With System.Windows.Forms imported, this is the Forms timer. Its ticks run on the UI
        // thread through the message loop that the modal dialog keeps running while PerformClick
        // is still blocked.
        Timer timer = new Timer { Interval = 100 };
        timer.Tick += delegate
        {
            // Until the dialog is open, no form has both controls, so the tick returns and fires
            // again 100 ms later.
            foreach (Form dialog in Application.OpenForms)
            {
                Button click = Find<Button>(dialog, b => b.Text == button);
                // This match takes only an exact ComboBox whose text is still empty. The first one
                // found is treated as the file name box.
                ComboBox name = Find<ComboBox>(dialog, c => c.GetType() == typeof(ComboBox) && c.Text == "");
                if (click == null || name == null)
                    continue;
                // Stopping the timer first means later ticks can't fill the dialog or click a
                // second time.
                timer.Stop();
                name.Text = file;
                click.PerformClick();
                return;
            }
        };
        timer.Start();
        // PerformClick returns only after the exporter's handler, including its dialog, has
        // finished, so the file check below sees the finished result.
        foreach (MenuItem item in df.mnuMisc.MenuItems)
            if (item.Text == "UOX3 Exporter")
                item.PerformClick();
        if (!File.Exists(file))
            return null;
        string text = File.ReadAllText(file);
        File.Delete(file);
        return text;
    }

    /// <summary>
    /// Search is depth-first in Controls order. Each child is tested first and then searched
    /// inside, so a button inside a panel is still found.
    /// </summary>
    static T Find<T>(Control parent, Predicate<T> match) where T : Control
    {
        foreach (Control c in parent.Controls)
        {
            T found = c is T && match((T)c) ? (T)c : Find(c, match);
            if (found != null)
                return found;
        }
        return null;
    }

    /// <summary>
    /// In this verbatim string, "" stands for one quote. Each button's arguments depend on its
    /// type: the reply with Param 5 gives 1, 0, 5, and the page-switch gives 0, 1, 0. The
    /// page-switch button is the only element in the design with no ID line and no case. Reply
    /// button 6 has no Code, so its case holds only break.
    /// </summary>
    const string Script = @"function showGump(myChar, mySock)
{
	var myGump = new Gump;
	myGump.AddPage( 0 );
	myGump.AddBackground( 0, 0, 300, 200, 9200 );
	myGump.AddCheckerTrans( 10, 10, 280, 30 );
	myGump.AddText( 20, 15, 1153, ""Welcome"" );
	myGump.AddGump( 20, 50, 100 );
	myGump.AddTiledGump( 60, 50, 40, 20, 2624 );
	myGump.AddPicture( 110, 50, 3823 );
	myGump.AddHTMLGump( 20, 80, 200, 40, 1, 0, ""<b>Hello</b>"" );
	myGump.AddXMFHTMLGump( 20, 130, 200, 20, 1011036, 0, 1 );
	myGump.AddButton( 240, 170, 4005, 0, 1, 0 );
	myGump.AddPage( 1 );
	myGump.AddCheckbox( 20, 20, 210, 1, 2 );
	myGump.AddRadio( 20, 50, 208, 0, 3 );
	myGump.AddTextEntry( 20, 80, 150, 20, 0, 4, 0, ""name"" );
	myGump.AddButton( 240, 170, 4023, 1, 0, 5 );
	myGump.AddButton( 200, 170, 4017, 1, 0, 6 );
	myGump.AddText( 20, 110, 0, ""Say \""hi\""\r\nC:\\"" );
	myGump.AddTextEntry( 20, 130, 150, 20, 0, 7, 0, ""\""a\"""" );
	myGump.AddHTMLGump( 20, 150, 200, 20, 0, 0, ""<a href=\""x\"">\nb</a>"" );
//	myGump.NoClose();
//	myGump.NoDispose();
//	myGump.NoMove();
//	myGump.NoResize();
	myGump.Send( mySock );
	myGump.Free();
}




// CheckBox ID: 2 Page: 1
// RadioButton ID: 3 Page: 1
// TextEntry ID: 4 Page: 1
// Button ID: 5 Page: 1
// Button ID: 6 Page: 1
// TextEntry ID: 7 Page: 1






function onGumpPress( pSock, pButton, gumpData )
{
	switch ( pButton )
	{

		case 5: // Button: 5 Page: 1
			pSock.SysMessage( ""Saved"" );
			pSock.CloseGump();
		break;
		case 6: // Button: 6 Page: 1
		break;
		default:
		break;
	}
}

";
}
