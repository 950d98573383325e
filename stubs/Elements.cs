// Stand-in for the host designer's gump elements, written from what UOX3.cs reads: each element
// carries its values and the Type text that the exporter compares, with no drawing or canvas.
using System.Collections;
using System.Drawing;
using Ultima;

namespace GumpStudio.Elements
{
    public enum ButtonTypeEnum { Reply, PageSwitch }

    public enum HTMLElementType { HTML, Localized }

    public class BaseElement
    {
        public BaseElement(string type) { Type = type; }
        public string Type { get; protected set; }
        public Point Location { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
    }

    public class LabelElement : BaseElement
    {
        public LabelElement() : base("Label") { }
        public string Text { get; set; }
        public Hue Hue { get; set; }
    }

    public class ImageElement : BaseElement
    {
        public ImageElement() : base("Image") { }
        public int GumpID { get; set; }
    }

    public class TiledElement : BaseElement
    {
        public TiledElement() : base("Tiled Image") { }
        public int GumpID { get; set; }
    }

    public class BackgroundElement : BaseElement
    {
        public BackgroundElement() : base("Background") { }
        public int GumpID { get; set; }
    }

    public class CheckboxElement : BaseElement
    {
        public CheckboxElement() : base("Checkbox") { }
        public bool Checked { get; set; }
        public int CheckedID { get; set; }
        public int Group { get; set; }
    }

    public class RadioElement : CheckboxElement
    {
        public RadioElement() { Type = "Radio Button"; }
        public int Value { get; set; }
    }

    public class ItemElement : BaseElement
    {
        public ItemElement() : base("Item") { }
        public int ItemID { get; set; }
    }

    public class TextEntryElement : BaseElement
    {
        public TextEntryElement() : base("Text Entry") { }
        public Hue Hue { get; set; }
        public string InitialText { get; set; }
        public int ID { get; set; }
    }

    public class ButtonElement : BaseElement
    {
        public ButtonElement() : base("Button") { }
        public int NormalID { get; set; }
        public ButtonTypeEnum ButtonType { get; set; }
        public int Param { get; set; }
        public string Code { get; set; }
    }

    public class HTMLElement : BaseElement
    {
        public HTMLElement() : base("HTML") { }
        public bool ShowBackground { get; set; }
        public bool ShowScrollbar { get; set; }
        public HTMLElementType TextType { get; set; }
        public string HTML { get; set; }
        public int CliLocID { get; set; }
    }

    public class GroupElement : BaseElement
    {
        public GroupElement() : base("Group") { }
        public ArrayList Elements = new ArrayList();

        // Every element in the group, each nested group followed by its own elements.
        public ArrayList GetElementsRecursive()
        {
            ArrayList all = new ArrayList();
            foreach (BaseElement be in Elements)
            {
                all.Add(be);
                if (be is GroupElement)
                    all.AddRange(((GroupElement)be).GetElementsRecursive());
            }
            return all;
        }
    }
}
