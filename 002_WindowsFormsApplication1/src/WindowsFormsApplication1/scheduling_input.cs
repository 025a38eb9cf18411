using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace WindowsFormsApplication1
{
    // The schedule input control around data_grid: what a click enters, and the undo stack.
    public class scheduling_input : UserControl
    {
        // One grid cell's shift entry, kept for undo.
        public class ShiftLevelPos
        {
            public ShiftLevel SL;
            public int i;
            public int j;
            public Color C;
            public ShiftLevelPos(ShiftLevel SL_, int i_, int j_, Color C_)
            {
                SL = SL_;
                i = i_;
                j = j_;
                C = C_;
            }
            public ShiftLevelPos(ShiftLevel SL_, int i_, int j_) : this(SL_, i_, j_, Color.White)
            {
            }
        }
        // One undo step; all_cells marks a whole-grid snapshot.
        public class undo_class
        {
            public List<ShiftLevelPos> lists;
            public int top_row;
            public int left_col;
            public bool all_cells;
            public undo_class(List<ShiftLevelPos> lists_, int top_row_, int left_col_, bool all_cells_)
            {
                lists = lists_;
                top_row = top_row_;
                left_col = left_col_;
                all_cells = all_cells_;
            }
        }
    }
}
