using System.Resources;
using System.Windows.Forms;

namespace WindowsFormsApplication1
{
    // The task schedule control of task_schedule_form.
    public class scheduling_input_with_cardinals : UserControl
    {
        public void set_datagridview_from_singleA(singleA SingleA, ResourceManager rm, Form1 form1, bool phase_mode)
        {
        }
        public void set_default_cell_width(int w)
        {
        }
        public void save_data_grid()
        {
        }
    }
}
