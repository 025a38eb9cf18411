/*
 * Builds a four-tab tool window with one docked control per tab, each filled from the shared
 * project data. Tabs 1 and 2 are filled through draw_tasks, which can be called again to redraw
 * them. Tabs 3 and 4 reuse the same two control types and are filled once in the constructor, with
 * a trailing true in their set-up call. Column widths of all four controls are saved through the
 * save_widths hook. Change notices and the closing of child windows are relayed to the main
 * window.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;

namespace WindowsFormsApplication1
{
    /// <summary>
    /// The tasks window: tasks, task aggregates, Excel import definitions and Excel export
    /// definitions, one tab each.
    /// </summary>
    public class Form8 : tool_window
    {
        private singleA SingleA;
        private ResourceManager rm;
        private Form1 form1;
        private IContainer components;
        private TabControl tabControl1;
        private TabPage tabPage1;
        private TabPage tabPage2;
        private TabPage tabPage3;
        private TabPage tabPage4;
        private task_def task_def1;
        private UserControlEx userControlEx1;
        private task_def task_def2;
        private UserControlEx userControlEx2;

        public Form8(singleA SingleA_, ResourceManager rm_, Form1 form1_)
        {
            SingleA = SingleA_;
            rm = rm_;
            form1 = form1_;
            // The controls and tab pages exist only after this call, so the tab texts and fills
            // below depend on it coming first.
            InitializeComponent();
            this.Text = rm.GetString("menu_tasks");
            tabPage1.Text = rm.GetString("menu_tasks");
            tabPage2.Text = rm.GetString("tab_taskaggregates");
            tabPage3.Text = rm.GetString("tab_excel_import");
            tabPage4.Text = rm.GetString("excel_export");
            draw_tasks();
            // The true flag and, for userControlEx2, the main window are the only differences from
            // the draw_tasks calls for tabs 1 and 2.
            task_def2.set_datagridview_from_singleA(SingleA, rm, this, true);
            userControlEx2.set_datagridview_from_singleA(SingleA, rm, this, form1, true);
        }

        // Draws the project's tasks and task aggregates, also after an import has replaced them.
        // The task grid first: the aggregate grid takes its choices from it.
        public void draw_tasks()
        {
            task_def1.set_datagridview_from_singleA(SingleA, rm, this);
            userControlEx1.set_datagridview_from_singleA(SingleA, rm, this);
        }

        public List<string> get_active_task_defs()
        {
            // Only the tasks tab is asked; the import definitions on tab 3 are not included.
            return task_def1.get_active_task_defs();
        }
        public void update_reference(ChangedSource cs)
        {
            form1.update_reference(cs);
        }
        public void close_child_windows()
        {
            // This form is passed as the argument, so the main window acts relative to this
            // window.
            form1.close_child_windows(this);
        }

        protected override void save_widths()
        {
            task_def1.Save();
            userControlEx1.Save();
            task_def2.Save();
            userControlEx2.Save();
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
        /// Pages and controls are paired by index. Even indexes hold task_def controls and odd ones
        /// UserControlEx. Names come from the index, so i = 2 gives "task_def2" on "tabPage3".
        /// </summary>
        private void InitializeComponent()
        {
            this.tabControl1 = new TabControl();
            this.tabPage1 = new TabPage();
            this.tabPage2 = new TabPage();
            this.tabPage3 = new TabPage();
            this.tabPage4 = new TabPage();
            this.task_def1 = new task_def();
            this.userControlEx1 = new UserControlEx();
            this.task_def2 = new task_def();
            this.userControlEx2 = new UserControlEx();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.tabPage4.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Controls.Add(this.tabPage4);
            this.tabControl1.Dock = DockStyle.Fill;
            this.tabControl1.Location = new Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new Size(866, 420);
            this.tabControl1.TabIndex = 0;
            // 
            // tabPage1 .. tabPage4, one control each
            // 
            TabPage[] pages = { this.tabPage1, this.tabPage2, this.tabPage3, this.tabPage4 };
            Control[] views = { this.task_def1, this.userControlEx1, this.task_def2, this.userControlEx2 };
            for (int i = 0; i < pages.Length; i++)
            {
                views[i].Dock = DockStyle.Fill;
                views[i].Location = new Point(3, 3);
                views[i].Name = i % 2 == 0 ? "task_def" + (i / 2 + 1) : "userControlEx" + (i / 2 + 1);
                views[i].TabIndex = 0;
                pages[i].Controls.Add(views[i]);
                pages[i].Location = new Point(4, 22);
                pages[i].Name = "tabPage" + (i + 1);
                pages[i].Padding = new Padding(3);
                pages[i].Size = new Size(858, 394);
                pages[i].TabIndex = i;
                pages[i].UseVisualStyleBackColor = true;
            }
            // 
            // Form8
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(866, 420);
            this.Controls.Add(this.tabControl1);
            this.Name = "Form8";
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.tabPage3.ResumeLayout(false);
            this.tabPage4.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
