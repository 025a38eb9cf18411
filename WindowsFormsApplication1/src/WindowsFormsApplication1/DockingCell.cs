/*
 * Holds a start position, a count and a text value, all set together by the constructor and
 * exposed as read-write properties.
 */
using System.Windows.Forms;

namespace WindowsFormsApplication1
{
    public class DockingCell
    {
        public int Start { get => start; set => start = value; }
        public int Count { get => count; set => count = value; }
        public string Text { get => text; set => text = value; }

        int start;
        int count;
        string text;

        public DockingCell(int start, int count,string text)
        {
            this.start = start;
            this.count = count;
            this.text = text;
        }
    }
}
