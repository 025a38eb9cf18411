/*
 * Hosts a scheduling grid control in a window. The grid is filled from a singleA object, using
 * text from a resource manager, and grid edits are written back when the form loses focus. On load
 * the form restores its saved window position and applies Form1's default schedule cell width. On
 * closing it saves the position and clears Form1's task_scheduling_form1 reference.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;


namespace WindowsFormsApplication1
{
    public partial class task_schedule_form : Form
    {
        public task_schedule_form(singleA SingleA_, System.Resources.ResourceManager rm_,Form1 f)
        {
            form1 = f;
            rm = rm_;
            SingleA = SingleA_;
            InitializeComponent();
            this.Text = rm.GetString("taskschedule");
            // The grid control exists only after InitializeComponent, so filling it must come
            // after that call.
            set_datagridview_from_singleA(SingleA, rm,f);
        }

        public void set_datagridview_from_singleA(singleA SingleA, System.Resources.ResourceManager rm, Form1 f)
        {
            scheduling_input_with_cardinals1.set_datagridview_from_singleA( SingleA,  rm, f,true);
        }

        /// <summary>
        /// Refreshes the grid using the objects passed to the main constructor.
        /// </summary>
        public void update()
        {
            scheduling_input_with_cardinals1.set_datagridview_from_singleA(SingleA, rm, form1,true);
        }

        public task_schedule_form()
        {
            InitializeComponent();
        }

        private Form1 form1;

        private singleA SingleA;
        private System.Resources.ResourceManager rm;
        private SaveWindowPosition swp;

        public void set_default_cell_width(int w)
        {
            scheduling_input_with_cardinals1.set_default_cell_width(w);
        }

        private void task_schedule_form_FormClosing(object sender, FormClosingEventArgs e)
        {
            CloseReason r = e.CloseReason;
            // swp is created only in Load, so it is null if the form closes before loading.
            if (swp != null)
            {
                swp.Save();
            }
            form1.task_scheduling_form1 = null;
         }


        public void save_to_singleA()
        {
            scheduling_input_with_cardinals1.save_data_grid();
        }

        private void task_schedule_form_Leave(object sender, System.EventArgs e)
        {
            save_to_singleA();
        }

        private void task_schedule_form_Load(object sender, System.EventArgs e)
        {
            // The position restored here is saved again in FormClosing.
            swp = new SaveWindowPosition(this);
            swp.Load();
            int width = form1.get_default_cell_width_sch();
            set_default_cell_width(width);
        }
        private void scheduling_input1_Load(object sender, System.EventArgs e)
        {
            
        }
    }
}
