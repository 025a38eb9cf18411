using System;
using System.Collections.Generic;
using System.Resources;
using System.Windows.Forms;

namespace WindowsFormsApplication1
{
    public class pair_force_form : Form
    {
        private singleA SingleA;
        private ResourceManager rm;
        private Form1 form1;
        private SaveWindowPosition swp;

        public pair_force_form(singleA SingleA_, ResourceManager rm_, Form1 form1_)
        {
            SingleA = SingleA_;
            rm = rm_;
            form1 = form1_;
            this.Text = rm.GetString("menu_pairconstraints");
            this.FormClosing += new FormClosingEventHandler(this.form_FormClosing);
            this.Load += new EventHandler(this.form_Load);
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
