using System.Drawing;

namespace WindowsFormsApplication1
{
    public static class gloval
    {
        /// <summary>
        /// A colour name such as "Orange"; an unknown name gives a colour with all parts 0.
        /// </summary>
        public static Color get_color(string colorName)
        {
            return Color.FromName(colorName);
        }

        /// <summary>
        /// A size x size picture filled with the named colour, with text drawn centred at y_offset
        /// when draw_text is set; height returns the picture's height.
        /// </summary>
        public static Bitmap get_bitmap(int size, string text, string color, bool draw_text, ref int height, int y_offset)
        {
            Bitmap bi = new Bitmap(size, size);
            using (Graphics g = Graphics.FromImage(bi))
            using (SolidBrush back = new SolidBrush(get_color(color)))
            {
                g.FillRectangle(back, 0, 0, size, size);
                g.DrawRectangle(Pens.Gray, 0, 0, size - 1, size - 1);
                if (draw_text)
                {
                    StringFormat sf = new StringFormat();
                    sf.Alignment = StringAlignment.Center;
                    sf.LineAlignment = StringAlignment.Center;
                    using (Font font = new Font(FontFamily.GenericSansSerif, size / 3f, GraphicsUnit.Pixel))
                    {
                        g.DrawString(text, font, Brushes.Black, new RectangleF(0, y_offset, size, size - y_offset), sf);
                    }
                }
            }
            height = size;
            return bi;
        }
    }
}
