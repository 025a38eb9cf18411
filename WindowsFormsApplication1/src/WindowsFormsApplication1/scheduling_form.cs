/*
 * Tool window that shows the project's schedule input, not the task schedule, in a single
 * scheduling_input control. The constructor and update_schedule rebuild that control's grid from
 * the project. display_diff is passed on to it. The default cell width from form1 is applied on
 * load, once the grid exists.
 */
using System;
using System.Collections.Generic;
using System.Resources;
using System.Windows.Forms;

namespace WindowsFormsApplication1
{
    public class scheduling_form : tool_window
    {
        private singleA SingleA;
        private ResourceManager rm;
        private Form1 form1;
        private scheduling_input scheduling_input1;

        public scheduling_form(singleA SingleA_, ResourceManager rm_, Form1 form1_)
        {
            SingleA = SingleA_;
            rm = rm_;
            form1 = form1_;
            InitializeComponent();
            this.Text = rm.GetString("menu_schedule");
            scheduling_input1.set_datagridview_from_singleA(SingleA, rm, form1, false);
        }

        // Shows the project's schedule input again (a solution was sent to it).
        public void update_schedule()
        {
            scheduling_input1.set_datagridview_from_singleA(SingleA, rm, form1, false);
        }
        public void display_diff(History His)
        {
            scheduling_input1.display_diff(His);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Runs after the constructor has built the grid, so this also resizes the columns
            // already shown.
            scheduling_input1.set_default_cell_width(form1.get_default_cell_width_sch());
        }

        private void InitializeComponent()
        {
            this.scheduling_input1 = new scheduling_input();
            this.SuspendLayout();
            // 
            // scheduling_input1
            // 
            this.scheduling_input1.Dock = DockStyle.Fill;
            this.scheduling_input1.Name = "scheduling_input1";
            this.scheduling_input1.TabIndex = 0;
            // 
            // scheduling_form
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(784, 438);
            this.Controls.Add(this.scheduling_input1);
            this.Name = "scheduling_form";
            this.ResumeLayout(false);
        }
    }
}
