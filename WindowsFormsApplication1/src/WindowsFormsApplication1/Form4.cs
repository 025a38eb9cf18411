/*
 * Shows the staff list and each member's tasks on two tabs, both filled from the project in the
 * constructor. The two controls receive this form, and the accessors below let them read active
 * group properties and tasks from the project, or the staff list kept in staff1. Form1 forwards
 * every ChangedSource here, and both controls receive each one.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;

namespace WindowsFormsApplication1
{
    /// <summary>
    /// The staff window: the staff list with its properties (staff) on one tab and the tasks of
    /// each staff member (UserControlEx) on the other.
    /// </summary>
    public class Form4 : tool_window
    {
        /// <summary>
        /// Fixed at construction; a project replaced later reaches this window only by creating a
        /// new one.
        /// </summary>
        private singleA SingleA;
        private ResourceManager rm;
        private Form1 form1;
        private TabControl tabControl1;
        private TabPage tabPage1;
        private TabPage tabPage2;
        private staff staff1;
        private UserControlEx userControlEx1;

        /// <summary>
        /// staff1 is filled before userControlEx1.
        /// </summary>
        public Form4(singleA SingleA_, ResourceManager rm_, Form1 form1_)
        {
            SingleA = SingleA_;
            rm = rm_;
            form1 = form1_;
            InitializeComponent();
            this.Text = rm.GetString("menu_staff");
            tabPage1.Text = rm.GetString("staff_property");
            tabPage2.Text = rm.GetString("stafftaskproperty");
            staff1.set_datagridview_from_singleA(SingleA, rm, this);
            userControlEx1.set_datagridview_from_singleA(SingleA, rm, this);
        }

        /// <summary>
        /// Both lists are read from the project on every call, not cached.
        /// </summary>
        public List<group_property> get_active_primitive_properties()
        {
            return SingleA.get_group_properties().get_active_primitive_properties();
        }
        public List<task_object> get_active_task_object()
        {
            return SingleA.get_task_objects().get_active_task_objects();
        }
        /// <summary>
        /// The staff list comes from the staff1 control, not from SingleA.
        /// </summary>
        public List<staff_property> get_staff_properties()
        {
            return staff1.get_staff_properties();
        }
        /// <summary>
        /// Passes a list to staff1.
        /// </summary>
        public void set_staff_tasks(List<staff_property> list)
        {
            staff1.set_staff_tasks(list);
        }
        /// <summary>
        /// Each control picks out the changes it shows: staff the group properties, UserControlEx
        /// the tasks and the staff list.
        /// </summary>
        public void update_reference(ChangedSource cs)
        {
            // Every change goes to both controls in this order, whatever its kind.
            staff1.update_reference(cs);
            userControlEx1.update_reference(cs);
        }

        /// <summary>
        /// Both tabs save their column widths.
        /// </summary>
        protected override void save_widths()
        {
            staff1.Save();
            userControlEx1.Save();
        }

        private void InitializeComponent()
        {
            this.tabControl1 = new TabControl();
            this.tabPage1 = new TabPage();
            this.tabPage2 = new TabPage();
            this.staff1 = new staff();
            this.userControlEx1 = new UserControlEx();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Dock = DockStyle.Fill;
            this.tabControl1.Location = new Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new Size(844, 464);
            this.tabControl1.TabIndex = 0;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.staff1);
            this.tabPage1.Location = new Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new Padding(3);
            this.tabPage1.Size = new Size(836, 438);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.userControlEx1);
            this.tabPage2.Location = new Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new Padding(3);
            this.tabPage2.Size = new Size(836, 438);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // staff1
            // 
            this.staff1.Dock = DockStyle.Fill;
            this.staff1.Location = new Point(3, 3);
            this.staff1.Name = "staff1";
            this.staff1.Size = new Size(830, 432);
            this.staff1.TabIndex = 0;
            // 
            // userControlEx1
            // 
            this.userControlEx1.Dock = DockStyle.Fill;
            this.userControlEx1.Location = new Point(3, 3);
            this.userControlEx1.Name = "userControlEx1";
            this.userControlEx1.Size = new Size(830, 432);
            this.userControlEx1.TabIndex = 0;
            // 
            // Form4
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(844, 464);
            this.Controls.Add(this.tabControl1);
            this.Name = "Form4";
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
