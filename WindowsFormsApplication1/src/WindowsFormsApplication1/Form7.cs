/*
 * Hosts one docked UserControl9 as a tool window. The constructor stores the shared project data,
 * resource strings and main window, builds the control, sets the window title and then fills the
 * control, passing this form along. Column widths are saved through the save_widths hook, and
 * change notices are relayed to the main window.
 */
using System;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;

namespace WindowsFormsApplication1
{
    /// <summary>
    /// The phase-objects window: hosts UserControl9, which edits the project's phase objects.
    /// </summary>
    public class Form7 : tool_window
    {
        private singleA SingleA;
        private ResourceManager rm;
        private Form1 form1;
        private UserControl9 userControl91;

        public Form7(singleA SingleA_, ResourceManager rm_, Form1 form1_)
        {
            SingleA = SingleA_;
            rm = rm_;
            form1 = form1_;
            // This must run before the next two lines, since it creates userControl91; filling the
            // control earlier would meet a null field.
            InitializeComponent();
            this.Text = rm.GetString("menu_phaseobjects");
            userControl91.set_datagridview_from_singleA(SingleA, rm, this);
        }

        public void update_reference(ChangedSource cs)
        {
            // The notice goes to the main window unchanged.
            form1.update_reference(cs);
        }

        protected override void save_widths()
        {
            // The hosted control stores its own widths, so the override only delegates.
            userControl91.Save();
        }

        private void InitializeComponent()
        {
            this.userControl91 = new UserControl9();
            this.SuspendLayout();
            // 
            // userControl91
            // 
            this.userControl91.Dock = DockStyle.Fill;
            this.userControl91.Location = new Point(0, 0);
            this.userControl91.Name = "userControl91";
            this.userControl91.Size = new Size(866, 280);
            this.userControl91.TabIndex = 0;
            // 
            // Form7
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(866, 280);
            this.Controls.Add(this.userControl91);
            this.Name = "Form7";
            this.ResumeLayout(false);
        }
    }
}
