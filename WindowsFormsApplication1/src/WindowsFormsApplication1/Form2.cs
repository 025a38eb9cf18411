/*
 * Hosts three editors for the project's days on three tabs. The controls are created in
 * InitializeComponent, and their tab titles come from the ResourceManager afterwards. The
 * constructor fills every grid from the project at once. Only the day aggregates control saves
 * column widths when the window saves them.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;

namespace WindowsFormsApplication1
{
    /// <summary>
    /// The days window: one tab each for the preset day sets, the user's own day sets and the day
    /// aggregates.
    /// </summary>
    public class Form2 : tool_window
    {
        /// <summary>
        /// Taken from Form1 at construction. A project replaced later reaches this window only by
        /// creating a new one.
        /// </summary>
        private singleA SingleA;
        private ResourceManager rm;
        private Form1 form1;
        private IContainer components;
        private TabControl tabControl1;
        private TabPage tabPage1;
        private TabPage tabPage2;
        private TabPage tabPage3;
        private UserControl4 userControl41;
        private UserControl7 userControl71;
        private UserControl5 userControl51;

        /// <summary>
        /// The grids are filled in the constructor, so a window re-created after a project change
        /// shows the new data.
        /// </summary>
        public Form2(singleA SingleA_, ResourceManager rm_, Form1 form1_)
        {
            SingleA = SingleA_;
            rm = rm_;
            form1 = form1_;
            InitializeComponent();
            this.Text = rm.GetString("menu_days");
            tabPage1.Text = rm.GetString("predefineddates");
            tabPage2.Text = rm.GetString("userdefineddates");
            tabPage3.Text = rm.GetString("dateaggregates");
            set_datagridview_from_singleA();
        }

        /// <summary>
        /// UserControl5 offers day names only once it knows this form, so set_form comes first.
        /// </summary>
        private void set_datagridview_from_singleA()
        {
            // userControl41 is the only control that is not given this form.
            userControl41.set_datagridview_from_singleA(SingleA, rm);
            userControl71.set_form(this);
            userControl71.set_datagridview_from_singleA(SingleA, rm);
            userControl51.set_form(this);
            userControl51.set_datagridview_from_singleA(SingleA, rm);
        }

        /// <summary>
        /// Called after the day aggregates were stored. Nothing in this window shows them but
        /// UserControl5 itself, and the other windows read them from the project when they draw.
        /// </summary>
        public void update_date_aggregates()
        {
        }

        /// <summary>
        /// userControl51 is the only control whose widths are saved.
        /// </summary>
        protected override void save_widths()
        {
            userControl51.Save();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Tab titles are left empty here and set from resources in the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabControl1 = new TabControl();
            this.tabPage1 = new TabPage();
            this.tabPage2 = new TabPage();
            this.tabPage3 = new TabPage();
            this.userControl41 = new UserControl4();
            this.userControl71 = new UserControl7();
            this.userControl51 = new UserControl5();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Dock = DockStyle.Fill;
            this.tabControl1.Location = new Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new Size(800, 560);
            this.tabControl1.TabIndex = 0;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.userControl41);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new Padding(3);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.userControl71);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new Padding(3);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.userControl51);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new Padding(3);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // userControl41
            // 
            this.userControl41.Dock = DockStyle.Fill;
            this.userControl41.Name = "userControl41";
            this.userControl41.TabIndex = 0;
            // 
            // userControl71
            // 
            this.userControl71.Dock = DockStyle.Fill;
            this.userControl71.Name = "userControl71";
            this.userControl71.TabIndex = 0;
            // 
            // userControl51
            // 
            this.userControl51.Dock = DockStyle.Fill;
            this.userControl51.Name = "userControl51";
            this.userControl51.TabIndex = 0;
            // 
            // Form2
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(800, 560);
            this.Controls.Add(this.tabControl1);
            this.Name = "Form2";
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.tabPage3.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
