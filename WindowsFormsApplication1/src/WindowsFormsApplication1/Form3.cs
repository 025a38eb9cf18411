using System;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;

namespace WindowsFormsApplication1
{
    /// <summary>
    /// The shifts window: hosts shift_def, which edits the project's shift objects.
    /// </summary>
    public class Form3 : tool_window
    {
        private singleA SingleA;
        private ResourceManager rm;
        private Form1 form1;
        private shift_def shift_def1;

        public Form3(singleA SingleA_, ResourceManager rm_, Form1 form1_)
        {
            SingleA = SingleA_;
            rm = rm_;
            form1 = form1_;
            InitializeComponent();
            this.Text = rm.GetString("menu_shifts");
            shift_def1.set_datagridview_from_singleA(SingleA, rm, this);
        }

        /// <summary>
        /// Called by shift_def after new shift objects are stored: the shift aggregates drop the
        /// shifts that are no longer active.
        /// </summary>
        public void update_reference()
        {
            SingleA.get_shift_aggregates().update_shifts(SingleA);
        }

        protected override void save_widths()
        {
            shift_def1.Save();
        }

        private void InitializeComponent()
        {
            this.shift_def1 = new shift_def();
            this.SuspendLayout();
            // 
            // shift_def1
            // 
            this.shift_def1.Dock = DockStyle.Fill;
            this.shift_def1.Location = new Point(0, 0);
            this.shift_def1.Name = "shift_def1";
            this.shift_def1.Size = new Size(832, 354);
            this.shift_def1.TabIndex = 0;
            // 
            // Form3
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(832, 354);
            this.Controls.Add(this.shift_def1);
            this.Name = "Form3";
            this.ResumeLayout(false);
        }
    }
}
