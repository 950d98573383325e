// Stand-in for the art library's hue type: a hue number, which formats as that number.
namespace Ultima
{
    public class Hue
    {
        public Hue(int index) { Index = index; }
        public int Index { get; }
        public override string ToString() { return Index.ToString(); }
    }
}
