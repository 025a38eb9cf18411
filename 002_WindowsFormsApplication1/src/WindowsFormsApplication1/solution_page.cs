using System.Collections.Generic;
using System.Resources;
using System.Windows.Forms;

namespace WindowsFormsApplication1
{
    // One solution, shown on one tab of solution_form.
    public class solution_page : UserControl
    {
        private TabPage tp;
        private int index;
        private solution_form owner;
        private int default_cell_width = 40;

        public solution_page(TabPage tp_, int index_, solution_form owner_)
        {
            tp = tp_;
            index = index_;
            owner = owner_;
        }
        public void set_datagridview_from_singleA(singleA SingleA, int index_, ResourceManager rm, solution sol, Form1 form1, double split1, double split2)
        {
        }
        public void excel_export(bool phase_mode)
        {
        }
        public void set_cell_size(int w)
        {
        }
        public void set_split1_distance(double dis)
        {
        }
        public void set_split2_distance(double dis)
        {
        }
        public void set_grid1_commands(List<command_options> co)
        {
        }
        public void set_grid2_commands(List<command_options> co)
        {
        }
        public void set_default_font(bool b)
        {
        }
        public void set_default_cell_width(int w)
        {
            default_cell_width = w;
        }
        public int get_default_cell_width()
        {
            return default_cell_width;
        }
    }
}
