using System;
using System.Collections.Generic;
using System.Resources;
using System.Windows.Forms;

namespace WindowsFormsApplication1
{
    public class Form4 : Form
    {
        private singleA SingleA;
        private ResourceManager rm;
        private Form1 form1;
        private SaveWindowPosition swp;

        public Form4(singleA SingleA_, ResourceManager rm_, Form1 form1_)
        {
            SingleA = SingleA_;
            rm = rm_;
            form1 = form1_;
            this.Text = rm.GetString("menu_staff");
            this.FormClosing += new FormClosingEventHandler(this.form_FormClosing);
            this.Load += new EventHandler(this.form_Load);
        }

        public List<group_property> get_active_primitive_properties()
        {
            return SingleA.get_group_properties().get_active_primitive_properties();
        }
        public List<task_object> get_active_task_object()
        {
            return new List<task_object>();
        }
        public List<staff_property> get_staff_properties()
        {
            return new List<staff_property>();
        }
        public void set_staff_tasks(List<staff_property> list)
        {
        }
        public void update_reference(ChangedSource cs)
        {
        }

        private void form_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Hide();
            }
            if (swp != null)
            {
                swp.Save();
            }
        }

        private void form_Load(object sender, EventArgs e)
        {
            swp = new SaveWindowPosition(this);
            swp.Load();
        }
    }
}
