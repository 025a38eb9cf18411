/*
 * Holds the open project (a singleA) and the one ResourceManager, and opens, reuses and closes
 * every MDI tool window on them through show_child and the gen_ methods. File commands go through
 * ask_file and then open_file, save_file, the two imports or export_xml. Every path that replaces
 * the project ends in set_singleA, which records the shown windows, disposes them and reopens them
 * on the new project. Edits in one window reach the others through solving_parameter_update,
 * update_reference, update_schedule and display_diff, which touch a window only while it is alive.
 * Form1_Load must run before any file command.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Resources;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Windows.Forms;
using System.Xml;

namespace WindowsFormsApplication1
{
    /// <summary>
    /// The main window: the MDI parent of every tool window, holder of the open project and of the
    /// one ResourceManager that every window takes.
    /// </summary>
    public class Form1 : Form
    {
        // Set by Program.Main before Application.Run: the first command-line argument, or "".
        public string Argument = "";
        /// <summary>
        /// Form1_Load opens Argument only when this is true and Argument is not empty.
        /// </summary>
        public bool command_line = false;
        // The file last opened or saved, "" for a project that has none yet.
        public string most_recentfile = "";
        // Cleared by the task schedule window when it closes.
        public task_schedule_form task_scheduling_form1;

        /// <summary>
        /// Field initializers run before the constructor body, so this is ready when
        /// InitializeComponent reads menu texts from it.
        /// </summary>
        private ResourceManager rm = new ResourceManager("WindowsFormsApplication1.strings", typeof(Form1).Assembly);
        /// <summary>
        /// Replaced as a whole by set_singleA; windows created afterwards receive the new instance.
        /// </summary>
        private singleA SingleA;
        /// <summary>
        /// Created in Form1_Load, not in the constructor, so the cell-width getters, ask_file,
        /// open_file and save_file need Load to have run.
        /// </summary>
        private SaveWindowPosition swp;

        /// <summary>
        /// Each field holds the last window created for it, which may since have been disposed;
        /// show_child tests IsDisposed rather than relying on these being null.
        /// </summary>
        private column_constraint_form ccf;
        private excel_form ex;
        private Form2 form2;
        private Form3 form3;
        private Form4 form4;
        private Form5 form5;
        private Form7 form7;
        private Form8 form8;
        private pair_force_form pair_form;
        private row_constraint_form row_constraint_form1;
        private solve_form solve_form1;
        private scheduling_form scheduling_form1;
        private solution_form solution_form1;

        private IContainer components;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem fileToolStripMenuItem;
        private ToolStripMenuItem windowToolStripMenuItem;

        /// <summary>
        /// Builds the menus, then an empty project initialized with the shared ResourceManager.
        /// </summary>
        public Form1()
        {
            InitializeComponent();
            SingleA = new singleA();
            SingleA.initialize(rm);
        }

        public singleA get_singleA()
        {
            return SingleA;
        }

        public ResourceManager get_resource_manager()
        {
            return rm;
        }

        /// <summary>
        /// The resource key is both the source of the item's text and the item's Name.
        /// </summary>
        private ToolStripMenuItem add_item(ToolStripMenuItem parent, string key, EventHandler click)
        {
            ToolStripMenuItem item = new ToolStripMenuItem(rm.GetString(key), null, click);
            item.Name = key;
            parent.DropDownItems.Add(item);
            return item;
        }

        // Shows the window in the saved state (1 normal, 2 minimized, 3 maximized), creating it on
        // the open project when it does not exist yet.
        private T show_child<T>(T f, int state, Func<T> make) where T : Form
        {
            // close_child_windows disposes windows without clearing these fields, so a disposed
            // form is treated like a missing one and rebuilt on the current SingleA.
            if (f == null || f.IsDisposed)
            {
                f = make();
                f.MdiParent = this;
            }
            f.Show();
            // Any state other than 2 or 3 gives Normal; for example 0 and 1 both show the window
            // normally.
            f.WindowState = state == 3 ? FormWindowState.Maximized : state == 2 ? FormWindowState.Minimized : FormWindowState.Normal;
            f.BringToFront();
            return f;
        }

        /// <summary>
        /// Each gen_ method stores the returned form back into its field, so the field follows a
        /// newly created window.
        /// </summary>
        public void gen_ccf(int state) { ccf = show_child(ccf, state, () => new column_constraint_form(SingleA, rm, this)); }
        public void gen_ex(int state) { ex = show_child(ex, state, () => new excel_form(SingleA, rm, this)); }
        public void gen_form2(int state) { form2 = show_child(form2, state, () => new Form2(SingleA, rm, this)); }
        public void gen_form3(int state) { form3 = show_child(form3, state, () => new Form3(SingleA, rm, this)); }
        public void gen_form4(int state) { form4 = show_child(form4, state, () => new Form4(SingleA, rm, this)); }
        // Opens Form5, the external constraint window; SaveForms stores it as "form5".
        public void gen_form9(int state, bool update) { form5 = show_child(form5, state, () => new Form5(SingleA, rm, this)); }
        public void gen_form7(int state) { form7 = show_child(form7, state, () => new Form7(SingleA, rm, this)); }
        public void gen_form8(int state) { form8 = show_child(form8, state, () => new Form8(SingleA, rm, this)); }
        public void gen_pair_form(int state) { pair_form = show_child(pair_form, state, () => new pair_force_form(SingleA, rm, this)); }
        public void gen_row_constraint_form(int state) { row_constraint_form1 = show_child(row_constraint_form1, state, () => new row_constraint_form(SingleA, rm, this)); }
        public void gen_solve_form(int state) { solve_form1 = show_child(solve_form1, state, () => new solve_form(SingleA, rm, this)); }
        public void gen_scheduling_form(int state) { scheduling_form1 = show_child(scheduling_form1, state, () => new scheduling_form(SingleA, rm, this)); }
        public void gen_solution_form(int state) { solution_form1 = show_child(solution_form1, state, () => new solution_form(SingleA, rm, this)); }
        public void gen_task_schedule_form(int state) { task_scheduling_form1 = show_child(task_scheduling_form1, state, () => new task_schedule_form(SingleA, rm, this)); }

        // The soft-constraint levels are rebuilt from the constraints, then the solving window shows them.
        public void solving_parameter_update()
        {
            SingleA.get_solving_parameters().get_solving_parameters(SingleA);
            // No solving window is created just for this; only one that is already alive is
            // refreshed.
            if (solve_form1 != null && !solve_form1.IsDisposed)
            {
                solve_form1.update_parameters();
            }
        }

        // Passes a change made in the task or phase-object window on to the staff window, which
        // shows staff by task.
        public void update_reference(ChangedSource cs)
        {
            // Only the staff window listens. When it is closed the change is dropped, and a staff
            // window opened later builds its grids from SingleA in its constructor.
            if (form4 != null && !form4.IsDisposed)
            {
                form4.update_reference(cs);
            }
        }

        // The schedule input window shows the project's schedule again (a solution was sent to it).
        public void update_schedule(Form sender, bool show)
        {
            // With show set, the window is created or raised first, so the check below finds it;
            // with show cleared only an open window is refreshed.
            if (show)
            {
                gen_scheduling_form(1);
            }
            if (scheduling_form1 != null && !scheduling_form1.IsDisposed)
            {
                scheduling_form1.update_schedule();
            }
        }

        /// <summary>
        /// The history is forwarded only to a schedule window that is alive; otherwise it is
        /// discarded.
        /// </summary>
        public void display_diff(History His)
        {
            if (scheduling_form1 != null && !scheduling_form1.IsDisposed)
            {
                scheduling_form1.display_diff(His);
            }
        }

        /// <summary>
        /// Both getters return the same saved default width.
        /// </summary>
        public int get_default_cell_width_sch()
        {
            return swp.GetDefaultCellWidth();
        }

        public int get_default_cell_width_sol()
        {
            return swp.GetDefaultCellWidth();
        }

        /// <summary>
        /// gen_solution_form guarantees solution_form1 is live before the export call.
        /// </summary>
        public void solution_excel_export()
        {
            gen_solution_form(1);
            solution_form1.solution_excel_export();
        }

        // Replaces the open project. The windows on the old one are closed and the ones that were
        // shown open again, in their states, on the new one.
        public void set_singleA(singleA s, string file)
        {
            SingleA = s;
            most_recentfile = file;
            // An empty file name leaves the bare title, e.g. "schedule_nurse"; otherwise the name
            // is shown without its folder.
            Text = file == "" ? "schedule_nurse" : "schedule_nurse - " + Path.GetFileName(file);
            // With no windows open there is nothing to record or reopen.
            if (MdiChildren.Length == 0)
            {
                return;
            }
            // Form7, Form8 and the task schedule window are not passed to SaveForms, so their
            // visibility is captured here and they return in the Normal state.
            bool f7 = form7 != null && form7.Visible, f8 = form8 != null && form8.Visible;
            // The task schedule window clears this field when it closes, so non-null means open.
            bool ts = task_scheduling_form1 != null;
            // Save must run before close_child_windows disposes the windows, and Load after it.
            // Disposing first makes show_child build fresh windows on the new SingleA assigned
            // above.
            SaveForms sf = new SaveForms(this);
            sf.Save(ccf, ex, form2, form3, form4, form5, pair_form, row_constraint_form1, solve_form1, scheduling_form1, solution_form1);
            close_child_windows(null);
            sf.Load();
            if (f7) gen_form7(1);
            if (f8) gen_form8(1);
            if (ts) gen_task_schedule_form(1);
        }

        // Closes every tool window but the one given (an import replaces the data they show).
        public void close_child_windows(Form except)
        {
            // MdiChildren returns an array, so disposing forms inside the loop does not disturb
            // the iteration.
            foreach (Form f in MdiChildren)
            {
                if (f != except)
                {
                    f.Dispose();
                }
            }
            // Unlike the other fields, this one is read as "open" whenever it is non-null, so it
            // is cleared unless it is the window being kept.
            if (except != task_scheduling_form1)
            {
                task_scheduling_form1 = null;
            }
        }

        public void new_project()
        {
            // Calling set_singleA with an empty file name makes Save fall through to Save As.
            singleA s = new singleA();
            s.initialize(rm);
            set_singleA(s, "");
        }

        // Reads a saved project; a file that is not one leaves the open project in place.
        public bool open_file(string file)
        {
            singleA s;
            try
            {
                using (FileStream fs = new FileStream(file, FileMode.Open, FileAccess.Read))
                {
                    s = (singleA)new BinaryFormatter().Deserialize(fs);
                }
                // This step is inside the try, so a failure here also leaves the current project
                // untouched.
                s.maintenance_after_deserialized(rm);
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
                return false;
            }
            set_singleA(s, file);
            // The stored path is later passed back by ask_file as the initial directory of the
            // file dialogs.
            swp.SaveOpenFileDialog(file);
            return true;
        }

        public void save_file(string file)
        {
            // The version and project name are set before serializing so the saved file carries
            // them. There is no try here, and FileMode.Create overwrites an existing file. Open
            // windows stay, since the project object is unchanged.
            SingleA.update_version();
            SingleA.set_projectname(Path.GetFileNameWithoutExtension(file));
            using (FileStream fs = new FileStream(file, FileMode.Create))
            {
                new BinaryFormatter().Serialize(fs, SingleA);
            }
            most_recentfile = file;
            Text = "schedule_nurse - " + Path.GetFileName(file);
            swp.SaveOpenFileDialog(file);
        }

        // Builds a new project from a SchedulingPeriod XML document.
        public bool import_xml(string file)
        {
            singleA s;
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(file);
                schedule_nurse.SchedulingPeriod sp = new schedule_nurse.SchedulingPeriod();
                sp.make_class(doc.DocumentElement);
                s = sp.make_singleA(rm);
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
                return false;
            }
            // The imported project has no file of its own, so the XML path is not remembered and
            // Save asks for a name.
            set_singleA(s, "");
            return true;
        }

        // Builds a new project from an INRC-II validator command-line file.
        public bool import_nrc2(string file)
        {
            singleA s;
            try
            {
                nrc2.Constraints c = new nrc2.Constraints();
                c.load(file);
                s = c.make_singleA(rm);
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
                return false;
            }
            // As with the XML import, the project starts without a file name.
            set_singleA(s, "");
            return true;
        }

        // Writes the open project as a SchedulingPeriod document; a project it cannot write stays open.
        public bool export_xml(string file)
        {
            try
            {
                // most_recentfile and the title do not change; the project keeps saving to its own
                // file.
                File.WriteAllText(file, SingleA.draw_xml(), Encoding.UTF8);
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns null when the dialog is cancelled; every caller checks for that.
        /// </summary>
        private string ask_file(FileDialog d, string filter)
        {
            d.Filter = filter;
            d.InitialDirectory = swp.LoadOpenFileDIalog();
            return d.ShowDialog(this) == DialogResult.OK ? d.FileName : null;
        }

        private void new_Click(object sender, EventArgs e) { new_project(); }

        private void open_Click(object sender, EventArgs e)
        {
            string f = ask_file(new OpenFileDialog(), rm.GetString("project_filter"));
            if (f != null) open_file(f);
        }

        private void save_Click(object sender, EventArgs e)
        {
            // A project that was never saved or opened from a file goes through Save As.
            if (most_recentfile == "") saveas_Click(sender, e);
            else save_file(most_recentfile);
        }

        private void saveas_Click(object sender, EventArgs e)
        {
            string f = ask_file(new SaveFileDialog(), rm.GetString("project_filter"));
            if (f != null) save_file(f);
        }

        private void import_xml_Click(object sender, EventArgs e)
        {
            string f = ask_file(new OpenFileDialog(), rm.GetString("xml_filter"));
            if (f != null) import_xml(f);
        }
        private void import_nrc2_Click(object sender, EventArgs e)
        {
            string f = ask_file(new OpenFileDialog(), rm.GetString("all_filter"));
            if (f != null) import_nrc2(f);
        }

        private void export_xml_Click(object sender, EventArgs e)
        {
            string f = ask_file(new SaveFileDialog(), rm.GetString("xml_filter"));
            if (f != null) export_xml(f);
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            // swp comes first because open_file writes to it. The SaveForms windows are restored
            // last so they show any project opened from the command line.
            swp = new SaveWindowPosition(this);
            swp.Load();
            if (command_line && Argument != "")
            {
                open_file(Argument);
            }
            new SaveForms(this).Load();
        }

        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Form7, Form8 and the task schedule window are not stored here.
            new SaveForms(this).Save(ccf, ex, form2, form3, form4, form5, pair_form, row_constraint_form1, solve_form1, scheduling_form1, solution_form1);
            swp.Save();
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
        /// MdiWindowListItem makes the Window menu also list the open child windows.
        /// </summary>
        private void InitializeComponent()
        {
            this.menuStrip1 = new MenuStrip();
            this.fileToolStripMenuItem = new ToolStripMenuItem(rm.GetString("menu_file"));
            this.windowToolStripMenuItem = new ToolStripMenuItem(rm.GetString("menu_window"));
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new ToolStripItem[] { this.fileToolStripMenuItem, this.windowToolStripMenuItem });
            this.menuStrip1.MdiWindowListItem = this.windowToolStripMenuItem;
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.TabIndex = 0;
            add_item(fileToolStripMenuItem, "menu_new", new_Click);
            add_item(fileToolStripMenuItem, "menu_open", open_Click);
            add_item(fileToolStripMenuItem, "menu_save", save_Click);
            add_item(fileToolStripMenuItem, "menu_saveas", saveas_Click);
            add_item(fileToolStripMenuItem, "menu_import_xml", import_xml_Click);
            add_item(fileToolStripMenuItem, "menu_import_nrc2", import_nrc2_Click);
            add_item(fileToolStripMenuItem, "menu_export_xml", export_xml_Click);
            add_item(fileToolStripMenuItem, "menu_exit", (s, e) => Close());
            add_item(windowToolStripMenuItem, "menu_days", (s, e) => gen_form2(1));
            add_item(windowToolStripMenuItem, "menu_shifts", (s, e) => gen_form3(1));
            add_item(windowToolStripMenuItem, "menu_staff", (s, e) => gen_form4(1));
            add_item(windowToolStripMenuItem, "menu_phaseobjects", (s, e) => gen_form7(1));
            add_item(windowToolStripMenuItem, "menu_tasks", (s, e) => gen_form8(1));
            add_item(windowToolStripMenuItem, "columnconstraint", (s, e) => gen_ccf(1));
            add_item(windowToolStripMenuItem, "rowconstraint", (s, e) => gen_row_constraint_form(1));
            add_item(windowToolStripMenuItem, "menu_pairconstraints", (s, e) => gen_pair_form(1));
            add_item(windowToolStripMenuItem, "menu_solve", (s, e) => gen_solve_form(1));
            add_item(windowToolStripMenuItem, "menu_external", (s, e) => gen_form9(1, false));
            add_item(windowToolStripMenuItem, "menu_schedule", (s, e) => gen_scheduling_form(1));
            add_item(windowToolStripMenuItem, "solutions", (s, e) => gen_solution_form(1));
            add_item(windowToolStripMenuItem, "taskschedule", (s, e) => gen_task_schedule_form(1));
            add_item(windowToolStripMenuItem, "macrodef", (s, e) => gen_ex(1));
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(1024, 720);
            this.Controls.Add(this.menuStrip1);
            this.IsMdiContainer = true;
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "Form1";
            this.Text = "schedule_nurse";
            this.FormClosing += new FormClosingEventHandler(this.Form1_FormClosing);
            this.Load += new EventHandler(this.Form1_Load);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
